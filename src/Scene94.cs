/*
 * Runs a jungle scene with a disc that can be activated and taken, and a snake that can fall on
 * Jerrod. Awake hides the disc hint and adds the disc as an inactive use object only when item 42
 * is not held. Arriving with AfterScene52 set awards 4 points once. Events from startEvent
 * activate or take the disc, start death animations or music, and run snakeFalling. snakeFalling
 * accelerates the snake downward and starts Jerrod's death animation partway through the fall.
 */
using System.Collections;
using UnityEngine;

public class Scene94 : Scene
{
    public UseObject m_kDisc;    
    public GameObject m_kSnake;

    private ItemHint m_kDiscHint;
    private Jerrod m_kJerrod;

    protected override void Awake()
    {
        base.Awake();
        m_kJerrod = m_kGameManager.Jerrod;
        m_kDiscHint = Tools.findGameObject<ItemHint>("Disk_Use");
        m_kDiscHint.IsVisible = false;
        ParserValues.addCityCondition("AfterScene95");
        if (!ParserValues.containItem(42))
        {
            m_kDisc.IsActive = false;
            m_akUseObjects.Add(m_kDisc);
        }
        m_kGameManager.Sound.playSfx("JungleNoise", true, 0.1f);
        // Removing AfterScene52 right after awarding the points makes the bonus one-time.
        if (ParserValues.getCondition("AfterScene52"))
        {
            GameData.addPoints(4);
            m_kGameManager.Sound.playSfx("GetPoints", false, 0.3f);
            ParserValues.removeCityCondition("AfterScene52");
        }
    }

    /// <summary>
    /// Empty override, so the base scene's Update is not called in this scene.
    /// </summary>
    protected override void Update()
    {
    }

    public override void startEvent(string sName)
    {
        if (sName == "JerrodDies")
        {
            ParserValues.addCondition("JerrodDead", true);
            StartCoroutine(m_kGameManager.jerrodDies());
        }
        else if (sName == "TakeDisk")
        {
            // Deactivating the disc and its hint means it can be taken only once; one disc is
            // added to the inventory.
            m_kJerrod.Animation.start("TakeGround", false);
            m_kDisc.IsActive = false;
            m_kDiscHint.IsVisible = false;
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.DiscId, 1);
        }
        else if (sName == "ActivateDisk")
        {
            // Activating makes the disc and its hint interactive and records DiscActive.
            ParserValues.addCondition("DiscActive", true);
            m_kDisc.IsActive = true;
            m_kDiscHint.IsVisible = true;
        }
        else if (sName == "DieFromPlants")
        {
            GameData.preventInteraction(true);
            m_kJerrod.Animation.start("DieFromMeat", true);
        }
        else if (sName == "SnakeFallDown")
        {
            GameData.preventInteraction(true);
            ParserValues.addCondition("SnakeFallDown");
            StartCoroutine(snakeFalling());
        }
        else if (sName == "DeathSong")
        {
            m_kGameManager.Sound.playMusic("10. Death Song (You're Dead)", 0.4f, false);
        }
    }

    private IEnumerator snakeFalling()
    {
        m_kSnake.animation.CrossFade("SnakeFall");
        m_kGameManager.Sound.playSfx("Snake", false, 0.4f);
        Transform kSnake = m_kSnake.transform;
        // The speed starts at 3.5 units per second and grows by 0.15 every frame, so after 10
        // frames it is 5.0.
        float fSnakeSpeed = 3.5f;
        while (kSnake.position.y > -1.5f)
        {
            float fSpeed = fSnakeSpeed * Time.smoothDeltaTime;
            kSnake.position = new Vector3(kSnake.position.x, kSnake.position.y - fSpeed, kSnake.position.z);

            fSnakeSpeed += 0.15f;

            yield return null;
        }

        // Below y -1.5, SnakeMessage is set and Jerrod starts DieFromMeat. The snake then keeps
        // accelerating down to y -2.75.
        ParserValues.addCondition("SnakeMessage");
        m_kJerrod.Animation.start("DieFromMeat", true);

        while (kSnake.position.y > -2.75f)
        {
            float fSpeed = fSnakeSpeed * Time.smoothDeltaTime;
            kSnake.position = new Vector3(kSnake.position.x, kSnake.position.y - fSpeed, kSnake.position.z);

            fSnakeSpeed += 0.15f;

            yield return null;
        }
    }

    public override void use(string sCommand)
    {
        if (sCommand == "Disk")
        {
            m_kGameManager.ParserInput.parse("acquire disk");
        }
    }

    public override void change()
    {
        base.change();
    }

    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        m_kJerrod.MovementMouse.MoveToSceneEnd = false;
        m_kJerrod.MovementMouse.startMoveToSceneEnd(kMousePosition);
        yield return null;
    }
}
