/*
 * An animal character that adds its own movement and animation components on wake, moves to its
 * spawn point and walks an endless loop through its waypoint list. Awake registers it with
 * AnimalCollector and as a parser condition under its object name, and changeName keeps both in
 * step with a new name. The moving coroutine walks to the next waypoint, sometimes waits, then
 * starts itself again. collisionRect projects a box a short step ahead of the feet toward the
 * current movement target.
 */
using UnityEngine;
using System.Collections;

public class Animal : Character {

    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);
    protected MovementAnimal m_kMovement = null;
    protected string m_sName = string.Empty;
    protected int m_nWaypoint = 0;

    public Vector2[] m_akWaypoints = new Vector2[0];
    protected Timer m_kTurnAroundTimer = new Timer();

    protected override void Awake()
    {
        m_kDynamicObjects = (DynamicObjects)gameObject.GetComponent(typeof(DynamicObjects));
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
        
        m_bCanSave = false;

        m_kTransform = gameObject.transform;
        // Resizing needs both a DynamicObjects component and a loaded scene; otherwise the size is
        // left unchanged.
        if (m_kDynamicObjects != null && m_kGameManager.Scene != null)
        {
            m_kDynamicObjects.changeSize(m_kGameManager.Scene.m_fCharacterMinSize, m_kGameManager.Scene.m_fCharacterMaxSize);
        }
        // Movement is added and initialized before animation because the animation is initialized
        // with this movement component.
        m_kMovement = (MovementAnimal)gameObject.AddComponent(typeof(MovementAnimal));
        m_kAnimation = (AnimationAnimal)gameObject.AddComponent(typeof(AnimationAnimal));
        m_kMovement.initialize(m_kGameManager, this);
        m_kMovement.Speed = 3f;


        gameObject.name = Tools.getNameFromClone(gameObject.name);
        m_sName = gameObject.name;

        m_kAnimation.initialize(m_kMovement, string.Empty, string.Empty);
        m_kAnimation.gameManager(m_kGameManager);

        m_nWaypoint = 0;
        AnimalCollector.add(gameObject);

        spawn();
        ParserValues.addCondition(m_sName);
    }

    protected override void FixedUpdate()
    {
        DebugDraw.point(Calculator.UnityToPixel(getPosition()), PixelCheck.Orange);
        DebugDraw.rectangle(footRect(), PixelCheck.DarkGreen);
        DebugDraw.rectangle(hoverRect(), PixelCheck.Pink);
    }


    protected virtual void spawn()
    {
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        StartCoroutine(moving());
    }

    protected IEnumerator moving()
    {
        // With no waypoints the animal stays at its spawn point and no loop is started.
        if (m_akWaypoints == null || m_akWaypoints.Length <= 0)
        {
            yield break;
        }

        m_kTurnAroundTimer.start();
        // The index is advanced before use, so the first target is waypoint 1, or 0 when there is
        // only one; with three waypoints the order is 1, 2, 0, 1 and so on.
        m_nWaypoint = (m_nWaypoint + 1) % m_akWaypoints.Length;
        object kTargetPosition = Calculator.HdPixelToUnity(m_akWaypoints[m_nWaypoint]);
        yield return m_kMovement.StartCoroutine("moveTo", kTargetPosition);
        // Integer Random.Range excludes its max, so this draws 1 to 10 and values 1 to 4 give a
        // 40% chance of a pause of 1 to 5 whole seconds.
        if (Random.Range(1, 11) <= 4)
        {
            yield return new WaitForSeconds(Random.Range(1, 6));
        }

        // Each leg runs in a newly started coroutine instead of a loop inside this one.
        StartCoroutine(moving());
    }

    public void die()
    {
        AnimalCollector.remove(gameObject);
        Destroy(gameObject);
    }

    public virtual Rect hoverRect()
    {
        return Calculator.CharacterRect(getPosition(), m_kTransform.localScale.x);
    }

    public virtual Rect footRect()
    {
        return Calculator.CharacterFootRect(m_kTransform.position, m_kTransform.localScale.x);
    }


    public override Rect collisionRect()
    {
        Vector2 kPixelOrigin = Calculator.UnityToPixel(m_kTransform.position);
        Vector2 kPixelTarget = Calculator.UnityToPixel(m_kMovement.TargetPosition);

        // The distance is scaled by 0.1, so dividing the offset by it gives a step of about 10
        // pixels toward the target; a target 50 px to the right gives fDistance 5 and vectorX 10.
        float fDistance = Vector2.Distance(kPixelOrigin, kPixelTarget) * 0.1f;

        float vectorX = (kPixelTarget.x - kPixelOrigin.x) / fDistance;
        float vectorY = (kPixelTarget.y - kPixelOrigin.y) / fDistance;

        Rect kFootRect = footRect();
        // Width and height are taken crosswise from the foot rect and shrunk to 80%, and the box
        // is inset by 5% of the other dimension.
        float fNewWidth = kFootRect.height * 0.8f;
        float fNewHeight = kFootRect.width * 0.8f;

        Rect kCollisionRect = new Rect(kFootRect.x + vectorX + kFootRect.height * 0.05f, kFootRect.y + vectorY + kFootRect.width * 0.05f, fNewHeight, fNewWidth);

        DebugDraw.rectangle(kCollisionRect, Color.cyan);

        return kCollisionRect;
    }

    public AnimationCharacter Animation
    {
        get { return m_kAnimation; }
    }

    public MovementCharacter Movement
    {
        get { return m_kMovement; }
    }

    public virtual bool isUsable()
    {
        return false;
    }


    public virtual bool dontDestroyOnLoad()
    {
        return false;
    }

    public void changeName(string sName)
    {
        // The object is taken out of AnimalCollector before the rename and added back afterwards.
        AnimalCollector.remove(gameObject);
        m_sName = sName;
        ParserValues.addCondition(sName);
        gameObject.name = sName;
        AnimalCollector.add(gameObject);
    }
}
