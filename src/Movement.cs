/*
 * Moves this object toward a target through Unity coroutines, optionally turning it to face the
 * target as it goes. moveToHd converts an HD pixel coordinate and hands off to moveTo, which
 * shifts Z, starts a separate turning coroutine and then waits on moveObject; moveToWithoutLook
 * skips the turn. Every movement step first passes through waitIfMovementStopped, so game state,
 * pause state and the local paused flag together gate progress. lookAtPosition reads the cached
 * transform without a null check, so it relies on Start having run.
 */
using UnityEngine;
using System.Collections;

public class Movement : MonoBehaviour
{
	protected GameManager m_kGameManager;
	protected Transform m_kTransform;
	protected bool m_bPaused;
	protected float m_fSpeed;
	protected bool m_bIsMoving;
	/// <summary>
	/// Cleared, and interaction re-enabled through GameData, when moveObject completes or stop is
	/// called.
	/// </summary>
	protected bool m_bPreventInteractionWhileMoving;
	private bool m_bDebugSpeed;
	
	protected void Start()
	{
		m_kTransform = gameObject.transform;
		m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
	}	
	
	public void Update() {}

	public virtual void stop()
	{
		if (m_bPreventInteractionWhileMoving)
			GameData.preventInteraction(false);
		m_bPreventInteractionWhileMoving = false;
		// Stopping the coroutines skips the end of moveObject, so the interaction flag is cleared
		// and interaction is re-enabled here.
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Only sets the flag; a running move freezes at its next waitIfMovementStopped check, partway
	/// along its path.
	/// </summary>
	public virtual void pause()
	{
		if (m_bPaused)
			return;
		
		m_bPaused = true;
	}

	public virtual void resume()
	{
		if (!m_bPaused)
			return;
		
		m_bPaused = false;
	}
	
	// move to a coordinate in HD space.  The coordinate is the same coordinate as the HD pixel
	public virtual IEnumerator moveToHd(Vector2 kTargetHdPosition)
	{
		DebugDraw.point(Calculator.HdPixelToScreenPixel(kTargetHdPosition), Color.green, 5.0f);
		yield return StartCoroutine(moveTo(Calculator.HdPixelToUnity(kTargetHdPosition)));
	}
	
	public virtual IEnumerator moveTo(Vector3 kTargetPosition)
	{
		if (m_kGameManager == null)
			m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
		
		yield return StartCoroutine(waitIfMovementStopped());
		
		DynamicObjects kDynamicObjects = (DynamicObjects)gameObject.GetComponent(typeof(DynamicObjects));
		// Only a positive offset is added; zero or negative leaves the target as given.
		if (kDynamicObjects != null && kDynamicObjects.OffsetZ > 0.0f)
		{
			kTargetPosition.z += kDynamicObjects.OffsetZ;
		}
		
		// Starting and stopping by name keeps one turning coroutine at a time, since StopCoroutine
		// with a string only finds coroutines started with that string.
		StopCoroutine("lookAtPosition");
		StartCoroutine("lookAtPosition", kTargetPosition);
		
		yield return StartCoroutine(moveObject(kTargetPosition));
			
	}
	

	public virtual IEnumerator moveToWithoutLook(Vector3 kTargetPosition)
	{
		yield return StartCoroutine(waitIfMovementStopped());
		yield return StartCoroutine(moveObject(kTargetPosition));
	}
	
	public virtual IEnumerator lookAtPosition(Vector3 kTargetPosition)
	{
		Debug.Log("START LOOK AT POSITION");
		// Both points are flattened to y = 0 so the turn is purely about the vertical axis.
		Vector3 kNormalizedPosition = new Vector3(m_kTransform.position.x, 0.0f, m_kTransform.position.z);
		Vector3 kNormalizedTargetPosition = kTargetPosition;
		kNormalizedTargetPosition.y = 0.0f;
		
		Vector3 kLookDirection = kNormalizedTargetPosition - kNormalizedPosition;
		Quaternion kTargetRotation = Quaternion.LookRotation(kLookDirection);
		
		// Time is angle divided by 100 seconds: a 90 degree turn takes 0.9 s, and turns under 10
		// degrees are skipped.
		float fRotationTime = Quaternion.Angle(m_kTransform.rotation, kTargetRotation) * 0.01f;
		if (fRotationTime < 0.1f)
			yield break;
		
		float fRotationSteps = 1.0f / fRotationTime;
		float fRotatedTime = 0.0f;
		
		while (fRotatedTime < 1.0f)
		{
			fRotatedTime += fRotationSteps * Time.deltaTime;
			// Slerp starts from the already rotated value each frame, so it closes on the target
			// faster than a linear sweep.
			m_kTransform.rotation = Quaternion.Slerp(m_kTransform.rotation, kTargetRotation, fRotatedTime);
			
			float fRotationY = normalizeY(m_kTransform.eulerAngles.y);
			
			// X and Z tilt are rebuilt from yaw each frame; rotationX gives -10 at yaw 0, 0 at 90,
			// 10 at 180 and 0 at 270.
			Vector3 kRotation = new Vector3(rotationX(fRotationY), fRotationY, rotationZ(fRotationY));
			m_kTransform.eulerAngles = kRotation;
			
			yield return null;
		}
	}
	
	protected float normalizeY(float fRotationY)
	{
		if (fRotationY < 0.0f)
			return fRotationY;
		return fRotationY;
	}
		
	public static float rotationX(float fRotationY)
	{
		// values from 180-360
		if (fRotationY > 180.0f)
			return (-0.111111f * fRotationY) + 30.0f;
		
		return (0.111111f * fRotationY) - 10.0f;
	}
	
	public static float rotationZ(float fRotationY)
	{
		// values from 270 - 90
		if (fRotationY < 90.0f)
			return (-0.111111f * fRotationY);
		
		if (fRotationY > 270.0f)
			return (-0.111111f * fRotationY) + 40.0f;
		
		// Example: yaw 0 gives 0, 90 gives -10, 180 gives 0 and 270 gives 10.
		return (0.111111f * fRotationY) - 20.0f;
	}
	
	protected IEnumerator moveObject(Vector3 kTargetPosition)
	{
		if (m_kTransform == null)
		{
			m_kTransform = gameObject.transform;
			if (m_kTransform == null)
				yield break;
		}
		
		Vector3 kStartPosition = m_kTransform.position;

		// Base duration in seconds, e.g. 10 units at speed 5 is 2 s; a zero distance ends the move
		// at once.
		float fTime = Vector3.Distance(kStartPosition, kTargetPosition) / m_fSpeed;

		
		if (fTime <= 0.0f)
			yield break;
		
		float fElapsedTime = 0.0f;
		float fMoveRate = 1.0f / fTime;
		
		while (fElapsedTime < 1.0f)
		{
			yield return StartCoroutine(waitIfMovementStopped());
			
			// Scale 4 moves at the base rate; with scale 2 the 2 s example stretches to 4 s.
			fElapsedTime += (fMoveRate * speedAdjustment() * Time.smoothDeltaTime);
			
			// Lerp clamps its factor at 1, so the last frame lands exactly on the target.
			m_kTransform.position = Vector3.Lerp(kStartPosition, kTargetPosition, fElapsedTime);
			yield return null;
		}
		
		if (m_bPreventInteractionWhileMoving)
		{
			m_bPreventInteractionWhileMoving = false;
			GameData.preventInteraction(false);
		}
	}

	private float speedAdjustment()
	{
		return m_kTransform.localScale.x * 0.25f;
	}
	
	protected virtual IEnumerator waitIfMovementStopped()
	{
		// Holds while the game is not running, except during a message pause, or while locally
		// paused.
		while ((m_kGameManager.Gamestate != GameState.Running && m_kGameManager.PauseState != PauseState.Message) || m_bPaused)
		{
			yield return new WaitForFixedUpdate();
		}
		
		yield return new WaitForEndOfFrame();
	}
	
	public float Speed
	{
		get
		{
			return m_fSpeed;
		}
		set
		{
			m_fSpeed = value;
		}
	}
	
	public bool Paused
	{
		get
		{
			return m_bPaused;
		}
	}
}
