/*
 * Base behaviour for scene objects that take over Jerrod's movement while he crosses them. Start
 * resolves the GameManager and Jerrod, so it must run before the first Update. Each Update stores
 * Jerrod's HD position in a shared field and then calls the subclass's checkStart. While m_bInUse
 * is set, it also calls updateMoving. startMoving blocks interaction, stops keyboard and mouse
 * movement, raises Jerrod's Z offset and turns him towards the move direction. stopMoving undoes
 * all of this and marks the object as finished.
 */
using UnityEngine;

public abstract class ShiftObject : MonoBehaviour
{
    protected GameManager m_kGameManager = null;
    protected Jerrod m_kJerrod = null;

    protected Vector2 m_kJerrodHdPosition = new Vector2();

    protected Rect m_kStartTopRect = new Rect();
    protected Rect m_kStartBottomRect = new Rect();
    protected Rect m_kStopTopRect = new Rect();
    protected Rect m_kStopBottomRect = new Rect();

    protected bool m_bIsActive = false;
    protected bool m_bInUse = false;
    protected bool m_bFinishedMoving = false;

    protected WalkDirection m_eWalkDirection = WalkDirection.None;

    protected bool m_bPause = false;

    public virtual void Start()
    {
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
        m_kJerrod = m_kGameManager.Jerrod;
    }

    public virtual void Update()
    {
        // Read first, so that checkStart and updateMoving work from the same position within a
        // frame.
        m_kJerrodHdPosition = m_kGameManager.Jerrod.getHdPosition();

        checkStart();

        if (m_bInUse)
        {
            updateMoving();
        }
    }

    protected virtual void startMoving(WalkDirection kWalkDirection, Vector3 kMoveDirection)
    {
        // Interaction stays blocked until stopMoving is called, because that is the only call here
        // that lifts it.
        GameData.preventInteraction(true);

        m_eWalkDirection = kWalkDirection;

        m_kJerrod.Movement.MovementState = MovementState.Walking;
        m_kJerrod.MovementKeyboard.stop();
        m_kJerrod.MovementMouse.stop(true);
        // The 6.0 offset stays in effect for the whole move, and stopMoving sets it back to 0.
        m_kJerrod.DynamicObjects.offsetZ(6.0f);

        StartCoroutine(m_kJerrod.Movement.startLookAt(m_kJerrod.getRealPosition() + kMoveDirection));
    }

    public void stopMoving()
    {
        m_kJerrod.Movement.MovementState = MovementState.Idle;
        m_eWalkDirection = WalkDirection.None;
        m_bInUse = false;
        // Stays true after the move until a caller resets it through FinishedMoving.
        m_bFinishedMoving = true;
        m_kJerrod.DynamicObjects.offsetZ(0.0f);
        m_kJerrod.Animation.startIdleAnimation();

        GameData.preventInteraction(false);
    }

    protected abstract void checkStart();
    protected abstract void updateMoving();

    // --------------------------------------------------------------------------------
    // Getter | Setter
    // --------------------------------------------------------------------------------
    public bool FinishedMoving
    {
        get { return m_bFinishedMoving; }
        set { m_bFinishedMoving = value; }
    }

    public bool IsActive
    {
        get { return m_bIsActive; }
        set { m_bIsActive = value; }
    }

    public bool Pause
    {
        get { return m_bPause; }
        set { m_bPause = value; }
    }
}
