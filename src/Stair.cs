using UnityEngine;

/// <summary>
/// Stair that moves the hero along x and sets his z by how far he is across the stair's width.
/// </summary>
public class Stair : ShiftObject
{
    private float m_fWidth = 0.0f;
    private float m_fStartPositionX = 0.0f;

    private bool m_bLeft = false;

    private float m_fPositionZPerPixel = 0.0f;
    private float m_fCharacterTopPositionZ = 0.0f;
    private float m_fCharacterBottomPositionZ = 0.0f;

    public Stair()
        : base()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Initialize stair
    /// </summary>
    /// <param name="fCharacterTopPositionZ">
    /// The Z position of the character when he is on the higher stair block.
    /// </param>
    /// <param name="fCharacterBottomPositionZ">
    /// The Z position of the character when he is on the lower stair block.
    /// </param>
    /// <param name="fWidth">
    /// The with of the stair.
    /// </param>
    /// <param name="fStartPositionX">
    /// The start position of the stair - x value.
    /// </param>
    /// <param name="kStartTopRect">
    /// Defines the rectangle where the stair should start to be in use.
    /// Orientated at the upper block of the stair.
    /// </param>
    /// <param name="kStartBottomRect">
    /// Defines the rectangle where the stair should start to be in use.
    /// Orientated at the lower block of the stair.
    /// </param>
    /// <param name="kStopTopRect">
    /// Defines the rectangle where the stair should stop to be in use.
    /// Orientated at the upper block of the stair.
    /// </param>
    /// <param name="kStopBottomRect">
    /// Defines the rectangle where the stair should stop to be in use.
    /// Orientated at the lower block of the stair.
    /// </param>
    public void initialize(float fCharacterTopPositionZ, float fCharacterBottomPositionZ, float fWidth, float fStartPositionX, Rect kStartTopRect, Rect kStartBottomRect, Rect kStopTopRect, Rect kStopBottomRect, bool bLeft)
    {
        m_fCharacterTopPositionZ = fCharacterTopPositionZ;
        m_fCharacterBottomPositionZ = fCharacterBottomPositionZ;
        m_fWidth = fWidth;
        // z change per pixel. With top z 2, bottom z 0 and width 100, this is 0.02.
        m_fPositionZPerPixel = (m_fCharacterTopPositionZ - m_fCharacterBottomPositionZ) / m_fWidth;
        m_fStartPositionX = fStartPositionX;
        m_kStartTopRect = kStartTopRect;
        m_kStartBottomRect = kStartBottomRect;
        m_kStopTopRect = kStopTopRect;
        m_kStopBottomRect = kStopBottomRect;

        m_bLeft = bLeft;
    }

    public override void Update()
    {
        base.Update();

        DebugDraw.hdRectangle(m_kStartTopRect, PixelCheck.Orange, 0.1f);
        DebugDraw.hdRectangle(m_kStartBottomRect, PixelCheck.Orange, 0.1f);
        DebugDraw.hdRectangle(m_kStopTopRect, PixelCheck.DarkGreen, 0.1f);
        DebugDraw.hdRectangle(m_kStopBottomRect, PixelCheck.DarkGreen, 0.1f);
                    
        if (m_bInUse)
        {
            updateHeight();
        }
    }


    protected override void checkStart()
    {
        // Runs only if the stair is active or keyboard movement is on.
        if (!m_bIsActive && !GameData.keyboardMovement())
        {
            return;
        }

        // check the stair start position
        if (m_kStartTopRect.Contains(m_kJerrodHdPosition) && !m_bInUse)
        {
            m_bInUse = true;

            // start moving on the stair from top to bottom
            if (m_kJerrod.MovementKeyboard.walkDirection() == WalkDirection.Left || !GameData.keyboardMovement())
            {
                // m_bLeft means the top block is on the right, so going down is walking left.
                if (m_bLeft)
                {
                    startMoving(WalkDirection.Left, Vector3.left);
                }
            } 

            if (m_kJerrod.MovementKeyboard.walkDirection() == WalkDirection.Right || !GameData.keyboardMovement())
            {
                if (!m_bLeft)
                {
                    startMoving(WalkDirection.Right, Vector3.right);
                }
            }
        }
        else if (m_kStartBottomRect.Contains(m_kJerrodHdPosition) && !m_bInUse)
        {
            m_bInUse = true;

            // start moving on the stair from bottom to top
            if (m_kJerrod.MovementKeyboard.walkDirection() == WalkDirection.Right || !GameData.keyboardMovement())
            {
                if (m_bLeft)
                {
                    startMoving(WalkDirection.Right, Vector3.right);
                }
            }

            if (m_kJerrod.MovementKeyboard.walkDirection() == WalkDirection.Left || !GameData.keyboardMovement())
            {
                if (!m_bLeft)
                {
                    startMoving(WalkDirection.Left, Vector3.left);
                }
            }   
        }
    }

    /// <summary>
    /// Update the height of the character while walking on the stair
    /// </summary>
    private void updateHeight()
    {
        // calculate the delta position - from bottom stair block to current position
        float fDelta = m_kJerrodHdPosition.x - m_fStartPositionX;

        // clamp the position value - important: sets the end position -  
        fDelta = Mathf.Clamp(fDelta, 0.0f, m_fWidth);

        // get the position offset by using the delta
        float fNewPositionZ = fDelta * m_fPositionZPerPixel;

        // apply to start position
        if (m_bLeft)
        {
            // A left stair rises from the bottom z as x grows; a right stair falls from the top z.
            fNewPositionZ = m_fCharacterBottomPositionZ + fNewPositionZ;
        }
        else
        {
            fNewPositionZ = m_fCharacterTopPositionZ - fNewPositionZ;
        }

        // Adds the offset set in startMoving, so the hero stays in front while on the stair.
        fNewPositionZ += m_kJerrod.DynamicObjects.OffsetZ;

        m_kJerrod.setPosition(new Vector3(m_kJerrod.Transform.position.x, m_kJerrod.Transform.position.y, fNewPositionZ));
    }

    protected override void updateMoving()
    {
        // Stops in a stop rect only once the hero has left the matching start rect, so starting
        // inside an overlap does not end the walk at once.
        if ((m_kStopTopRect.Contains(m_kJerrodHdPosition) && !m_kStartTopRect.Contains(m_kJerrodHdPosition)) ||
            (m_kStopBottomRect.Contains(m_kJerrodHdPosition) && !m_kStartBottomRect.Contains(m_kJerrodHdPosition)))
        {
            stopMoving();
            return;
        }

        Vector3 kJerrodPosition = m_kJerrod.getRealPosition();
        float fNewPositionX = kJerrodPosition.x;

        if (m_eWalkDirection == WalkDirection.Left)
        {
            // Moves one unit per second; smoothDeltaTime evens out frame hitches.
            fNewPositionX = kJerrodPosition.x - 1.0f * Time.smoothDeltaTime;
        }
        else if (m_eWalkDirection == WalkDirection.Right)
        {
            fNewPositionX = kJerrodPosition.x + 1.0f * Time.smoothDeltaTime;
        }

        m_kJerrod.setPosition(new Vector3(fNewPositionX, kJerrodPosition.y, kJerrodPosition.z));

        // did we switch walking direction?
        if (GameData.keyboardMovement())
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.Keypad4))
            {
                leftInput();
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Keypad6))
            {
                rightInput();
            }
        }
    }

    protected override void startMoving(WalkDirection kWalkDirection, Vector3 kMoveDirection)
    {
        m_kJerrod.stopMovement();

        base.startMoving(kWalkDirection, kMoveDirection);

        m_kJerrod.Animation.start("WalkingStairsDown", true);
    }

    private void leftInput()
    {
        // Pressing the current direction again stops the hero on the stair; pressing the other way
        // turns him.
        if (m_eWalkDirection == WalkDirection.Left)
        {
            m_eWalkDirection = WalkDirection.None;
            m_kJerrod.Animation.startIdleAnimation();
        }
        else
        {
            m_eWalkDirection = WalkDirection.Left;
            m_kJerrod.Animation.start("WalkingStairsDown", true);
            StartCoroutine(m_kJerrod.Movement.startLookAt(m_kJerrod.getRealPosition() + Vector3.left));
        }
    }

    /// <summary>
    /// Handles key input right
    /// </summary>
    private void rightInput()
    {
        // Unlike leftInput, this only changes the movement state and starts no animation.
        if (m_eWalkDirection == WalkDirection.Right)
        {
            m_eWalkDirection = WalkDirection.None;
            m_kJerrod.Movement.MovementState = MovementState.Idle;
        }
        else
        {
            m_eWalkDirection = WalkDirection.Right;
            m_kJerrod.Movement.MovementState = MovementState.Walking;
            StartCoroutine(m_kJerrod.Movement.startLookAt(m_kJerrod.getRealPosition() + Vector3.right));
        }
    }
}
