/*
 * Base component for characters. It caches the transform and DynamicObjects in Awake and gives
 * positions in world, pixel and HD space, using Calculator for every conversion. getPosition
 * subtracts the DynamicObjects z offset to give the body centre, while getRealPosition returns the
 * raw transform position; the foot and collision rectangles and the on-screen test are built on
 * getPosition. Subclasses override the virtual members to add movement, talking and rotation
 * behaviour.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

/// <summary> Base class for every character.
/// </summary>
public class Character : MonoBehaviour
{
	public float 		m_fMovementSpeed;

    protected GameManager       m_kGameManager;

	protected Transform			m_kTransform;
    protected AnimationCharacter      m_kAnimation;
    protected DynamicObjects    m_kDynamicObjects;

	protected bool  			m_bIsFemale;

    protected bool              m_bCanWalk = true;
    protected bool              m_bCanSave = true;

    protected bool              m_bIsTalking;
    protected bool              m_bForceLooked;
    private bool                m_bStopLookRoutine;


    protected virtual void Awake()
    {
        m_kTransform = gameObject.transform;
        // Every character object needs a DynamicObjects component, because getPosition reads its
        // OffsetZ.
        m_kDynamicObjects = (DynamicObjects)gameObject.GetComponent(typeof(DynamicObjects));
    }

    protected virtual void FixedUpdate()
    {
        
    }

    public virtual Vector2[] GetConversationPositions()
    {
        Vector2 kPosition = Calculator.UnityToPixel(getPosition());

        Vector2[] positions = new Vector2[4];
        // Four candidate spots five tiles away on each side of the character in pixel space, in
        // the order right, left, plus y, minus y.
        positions[0] = new Vector2(kPosition.x + Defines.TileWidth * 5, kPosition.y);
        positions[1] = new Vector2(kPosition.x - Defines.TileWidth * 5, kPosition.y);
        positions[2] = new Vector2(kPosition.x, kPosition.y + Defines.TileHeight * 5);
        positions[3] = new Vector2(kPosition.x, kPosition.y - Defines.TileHeight * 5);

        return positions;
    }

    public virtual IEnumerator lookAtPosition(Vector3 kTargetPosition)
    {
        // Both points are flattened to y 0 so the character turns only around the vertical axis.
        Vector3 kNormalizedPosition = new Vector3(m_kTransform.position.x, 0, m_kTransform.position.z);
        Vector3 kNormalizedTargetPosition = kTargetPosition;
        kNormalizedTargetPosition.y = 0;
        Vector3 kLookDirection = kNormalizedTargetPosition - kNormalizedPosition;

        Quaternion qTargetRotation = Quaternion.LookRotation(kLookDirection);

        // The turn takes 0.05 seconds per degree; for example, a 90 degree turn takes 4.5 seconds,
        // so the rate is about 0.22 per second.
        float fTime = Quaternion.Angle(m_kTransform.rotation, qTargetRotation) * 0.05f;
        float fRotatetRate = 1.0f / fTime;

        float fRotatedTime = 0;

        Debug.Log("LookAtPosition: 1");

        while (fRotatedTime < 1.0f)
        {
            fRotatedTime += fRotatetRate * Time.deltaTime;
            // Slerps from the current, already rotated value with a growing t, so the turn speeds
            // up toward the end and stops once t reaches 1.
            m_kTransform.rotation = Quaternion.Slerp(m_kTransform.rotation, qTargetRotation, fRotatedTime);
            yield return null;
        }

        Debug.Log("LookAtPosition: 2");
    }

    public virtual Rect footRect()
    {
        // Off-screen characters get an empty, zero-sized rectangle, so they have no foot area.
        if (isOutOfScreen())
            return new Rect();

        return Calculator.CharacterFootRect(getPosition(), m_kTransform.localScale.x);
    }

    public bool isOutOfScreen()
    {
        Vector2 kPosition = getHdPosition();
        // The bounds include the edges, so a position exactly at 1920 or 1080 still counts as on
        // screen.
        if (kPosition.x < 0 || kPosition.x > 1920.0f ||
            kPosition.y < 0 || kPosition.y > 1080.0f)
            return true;

        return false;
    }

    public Rect tileRect()
    {
        return m_kGameManager.AStarMouseMovement.tileRect(getPosition());
    }

    /// <summary>
    /// This is the same as FootRect()
    /// </summary>
    public virtual Rect collisionRect()
    {
        // Unlike footRect, this does not check whether the character is on screen.
        return Calculator.CharacterFootRect(getPosition(), m_kTransform.localScale.x);
    }

    /// <summary>
	/// Returns the position of the characters/objects body center.
	/// </summary>
	/// <returns>The model position.</returns>
	public virtual Vector3 getPosition()
	{
		Vector3 kPosition = m_kTransform.position;
		// The body centre is the transform position moved back by the object's z offset.
		kPosition.z -= m_kDynamicObjects.OffsetZ;
		return kPosition;
    }

    public virtual void stopLookAts()
    {
    }

    public Vector2 getHdPosition()
    {
        return Calculator.UnityToHd(getPosition());
    }

    public virtual Vector3 getRealPosition()
    {
        return m_kTransform.position;
    }

    public Vector2 getRealHdPosition()
    {
        return Calculator.UnityToHd(getRealPosition());
    }

    public void forceLooked(bool bForceLooked)
    {
        m_bForceLooked = bForceLooked;
    }

    public bool forceLooked()
    {
        return m_bForceLooked;
    }

    /// <summary>
    /// Since the character is only scaled by x value.
    /// </summary>
    /// <returns>x value of the scale.</returns>
    public float scale()
    {
        return m_kTransform.localScale.x;
    }

    public Transform Transform { get { return m_kTransform; } }
    public AnimationCharacter Animation { get { return m_kAnimation; } }
    public bool IsFemale { get { return m_bIsFemale; } }
    public bool CanWalk { get { return m_bCanWalk; } }
    public bool CanSave { get { return m_bCanSave; } }
    public DynamicObjects DynamicObjects { get { return m_kDynamicObjects; } }

    public virtual bool IsTalking
    {
        get { return m_bIsTalking; }
        set { m_bIsTalking = value; }
    }

    public virtual MovementCharacter Movement
    {
        // The base character has no movement component; subclasses that walk override this.
        get { return null; }
    }
}
