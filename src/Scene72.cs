/*
 * When the AfterScene41 condition is set, the ship sails in and Jerrod walks off before input is
 * unlocked; without it, the scene starts with no arrival. The JumpOnStage event hides Jerrod and
 * sends the carriage off, and the Coach command is parsed as "enter coach". startTimer removes the
 * named NPC from the spawner found in Awake. Update is empty and does not call base.Update.
 */
using UnityEngine;
using System.Collections;

public class Scene72 : Scene
{
    public SacramentoCarriage	m_kCarriage	= null;
    public UseObject			m_kDoor		= null;
    public GameObject			m_kShip		= null;
    public AnimateUV			m_kWater	= null;
    public AnimateUV			m_kWaterBack= null;
    
    private SacramentoNpcSpawner m_kSacramentoNpcSpawner	= null;
    private Jerrod				m_kJerrod	= null;

    protected override void Awake()
    {
        base.Awake();
        
        m_kGameManager.Sound.playMusic("17. Sacramento _ Sutter's fort - Harmonica", 0.25f, false);
        
        GameData.cutScene(false);
        
        // The wheel animation runs at triple speed while the ship moves; arrive stops it once
        // Jerrod is ashore.
        m_kShip.animation["WheelRotation"].speed = 3.0f;
        m_kShip.animation.CrossFade("WheelRotation");
        
        m_akUseObjects.Add(m_kDoor);
        
        StartCoroutine(arrive());
        
        m_kSacramentoNpcSpawner = Tools.findGameObject<SacramentoNpcSpawner>("SacramentoNpcSpawner");
        m_kJerrod = m_kGameManager.Jerrod;
    }
    
    protected override void Update()
    {
        
    }
    
    /// <summary>
    /// The condition is removed once read, so the arrival plays only once. The ship slides left at
    /// 0.4 units per second until x is at most 2; from x = 4 that takes about 5 seconds.
    /// </summary>
    private IEnumerator arrive()
    {
        if(!ParserValues.getCondition("AfterScene41"))
        {
            yield break;
        }
        
        ParserValues.removeCityCondition("AfterScene41");
        GameData.preventInteraction(true);
        
        float fShipSpeed = 0.4f;
        Transform kShipTransform = m_kShip.transform;
        while(kShipTransform.position.x > 2.0f)
        {
            kShipTransform.position = new Vector3(kShipTransform.position.x - fShipSpeed * Time.smoothDeltaTime,
                                                    kShipTransform.position.y,
                                                    kShipTransform.position.z);
            yield return null;
        }
        
        m_kWater.renderer.renderer.enabled = false;
        m_kWaterBack.renderer.enabled = false;
        
        // Jerrod is placed at one HD point and walks to another before input is released.
        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1200.0f, 60.0f)));
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1250.0f, 125.0f)));
        
        m_kShip.animation.Stop();
        GameData.preventInteraction(false);
    }
    
    protected override void spawnSavedNpcs()
    {
        
    }
    
    public override void startEvent(string sEvent)
    {
        // Blocks input and sets InStage at once, while enterCarriage runs as its own coroutine.
        if(sEvent == "JumpOnStage")
        {
            GameData.preventInteraction(true);
            StartCoroutine(enterCarriage());
            ParserValues.addCondition("InStage");
        }
    }
    
    private IEnumerator enterCarriage()
    {
        m_kJerrod.hide();
        
        // Stores LightGreen as the spawn color, then starts the carriage drive without waiting for
        // it.
        GameData.spawnColor(PixelCheck.LightGreen);
        StartCoroutine(m_kCarriage.driveToSuttersFort());
        
        yield return null;
    }
    
    public override void use(string sCommand)
    {
        if(sCommand == "Coach")
        {
            m_kGameManager.ParserInput.parse("enter coach");
        }
    }
    
    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }
    
    public override void startTimer(string sName)
    {
        m_kSacramentoNpcSpawner.removeNpc(sName);
    }
}
