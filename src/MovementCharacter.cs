/*
 * Moves a character by layering target tracking, a Walking/Idle state and turning on top of the
 * Movement base, whose moveObject coroutine does the actual travel. initialize must run first,
 * because most methods dereference the character and game manager it stores. The move coroutines
 * set m_kTargetPosition and Walking, wait for moveObject, then fall back to Idle, while
 * lookAtPosition turns the character in parallel. pause, resume and waitIfMovementStopped share
 * m_bPaused, and stop clears the state and ends every coroutine this component started.
 */
using UnityEngine;
using System.Collections;

public class MovementCharacter : Movement
{
		protected Character m_kCharacter = null;
		protected bool m_bIsRotating = false;

		protected Vector3 m_kTargetPosition = Vector3.zero;
		protected Vector3 m_kTargetLookPosition = Vector3.zero;
		protected MovementState m_eMovementState = MovementState.Idle;

		public void initialize(GameManager kGameManager, Character kCharacter)
		{
			m_kGameManager = kGameManager;
			m_kCharacter = kCharacter;
		}

		public virtual void update()
		{

		}

		public override void stop()
		{
			m_eMovementState = MovementState.Idle;
			StopAllCoroutines();
			base.stop();
		}

		public override void pause()
		{
			if(m_bPaused)
				return;
			m_eMovementState = MovementState.Idle;
			m_bPaused = true;
		}

		public override void resume()
		{
			if(!m_bPaused)
				return;
			// Still short of the target, so walking resumes and the turn toward the target
			// restarts. Already there, so only the pause flag is cleared.
			if(m_kTransform.position != m_kTargetPosition) 
			{
				m_eMovementState = MovementState.Walking;
				m_bPaused = false;
				StartCoroutine(startLookAt(m_kTargetPosition));
			}
			else 
				m_bPaused = false;
		}

		protected virtual bool collision()
		{
			return false;
		}

		public virtual void start(Vector2 kTargetPoint)
		{
			// Runs without being awaited and converts with PixelToUnity, whereas
			// moveWithoutAnimation converts with HdPixelToUnity.
			StartCoroutine(moveTo(Calculator.PixelToUnity(kTargetPoint)));
		}

		public IEnumerator moveWithoutAnimation(Vector2 kTargetPoint)
		{
			Vector3 kTargetPosition = Calculator.HdPixelToUnity(kTargetPoint);
			yield return StartCoroutine(moveObject(kTargetPosition));
		}

		public override IEnumerator moveTo(Vector3 kTargetPosition)
		{
			DynamicObjects kDynamicObjects = (DynamicObjects) gameObject.GetComponent(typeof(DynamicObjects));
			if(kDynamicObjects != null)
			{
				// Any nonzero OffsetZ shifts the target's depth. An offset of exactly zero leaves
				// the target unchanged.
				if(kDynamicObjects.OffsetZ > 0f || kDynamicObjects.OffsetZ < 0f)
					kTargetPosition.z += kDynamicObjects.OffsetZ;
			}
			m_kTargetPosition = kTargetPosition;		
			// The turn is skipped while the character is force-looked. The running lookAtPosition
			// is stopped first so that two turns never write the rotation at once. It is started
			// by name because StopCoroutine with a string only stops coroutines that were started
			// by that string.
			if(!m_kCharacter.forceLooked())
			{
				StopCoroutine("lookAtPosition");
				m_kCharacter.Animation.stopTurnAround();
				StartCoroutine("lookAtPosition", m_kTargetPosition);
			}
			m_eMovementState = MovementState.Walking;
			yield return StartCoroutine(moveObject(kTargetPosition));
			m_eMovementState = MovementState.Idle;
		}

		public override IEnumerator moveToWithoutLook(Vector3 kTargetPosition)
		{
			// Holds until the game is Running and movement is unpaused, and only then takes the
			// new target.
			yield return StartCoroutine(waitIfMovementStopped());
			m_kTargetPosition = kTargetPosition;
			m_eMovementState = MovementState.Walking;
			yield return StartCoroutine(moveObject(kTargetPosition));
			m_eMovementState = MovementState.Idle;
		}

		public IEnumerator moveToAndLook(Vector3 kTargetPosition, Vector3 kLookDirection)
		{
			m_eMovementState = MovementState.Walking;
			StopCoroutine("lookAtPosition");
			m_kCharacter.Animation.stopTurnAround();
			StartCoroutine("lookAtPosition", kLookDirection);

			yield return StartCoroutine(moveObject(kTargetPosition));
			m_eMovementState = MovementState.Idle;
		}

		public IEnumerator moveToHdAndLook(Vector2 kTargetPoint, Vector3 kLookPosition)
		{
			yield return StartCoroutine(moveToAndLook(Calculator.HdPixelToUnity(kTargetPoint), kLookPosition));
			yield return null;
		}

		public IEnumerator moveLeft()
		{
			m_eMovementState = MovementState.Walking;
			while(true)
			{
				// Shifts x by m_fSpeed units per second. The loop never ends, so the caller has to
				// stop this coroutine, for example with stop().
				m_kTransform.position = new Vector3((m_kTransform.position.x - m_fSpeed * Time.smoothDeltaTime), m_kTransform.position.y, m_kTransform.position.z);
				yield return null;
			}
		}

		public IEnumerator moveToPositionY(float fPositionY)
		{
			// Keeps x and z and changes neither the movement state nor m_kTargetPosition.
			Vector3 kTargetPosition = new Vector3(m_kCharacter.Transform.position.x, fPositionY, m_kCharacter.Transform.position.z);
			yield return StartCoroutine(moveObject(kTargetPosition));
		}

		public IEnumerator moveToPositionZ(float fPositionZ)
		{
			Vector3 kTargetPosition = new Vector3(m_kCharacter.Transform.position.x, m_kCharacter.Transform.position.y, fPositionZ);
			yield return StartCoroutine(moveObject(kTargetPosition));
		}

		public MovementState MovementState
		{
			get
			{
				return m_eMovementState;
			}
			set
			{
				m_eMovementState = value;
			}
		}

		public Vector3 TargetPosition
		{
			get
			{
				return m_kTargetPosition;
			}
			set
			{
				m_kTargetPosition = value;
			}
		}

		public Character Character
		{
			get
			{
				return m_kCharacter;
			}
		}

		public bool Paused
		{
			get
			{
				return m_bPaused;
			}
		}

		public virtual IEnumerator startLookAt(Vector3 kTargetPosition)
		{
			StopCoroutine("lookAtPosition");
			m_kCharacter.stopLookAts();
			m_kCharacter.Animation.stopTurnAround();
			yield return StartCoroutine("lookAtPosition", kTargetPosition);
		}

		public override IEnumerator lookAtPosition(Vector3 kTargetPosition)
		{
			// Both points are flattened to y = 0, so the resulting rotation is yaw only.
			Vector3 kNormalizedPosition = new Vector3(m_kCharacter.Transform.position.x, 0f, m_kCharacter.Transform.position.z);
			Vector3 kNormalizedTargetPosition = kTargetPosition;
			kNormalizedTargetPosition.y = 0f;
			Vector3 kLookDirection = kNormalizedTargetPosition - kNormalizedPosition;
			Quaternion kTargetRotation = Quaternion.LookRotation(kLookDirection);
			// Each degree costs 0.01 s, so a 90° turn takes 0.9 s. Turns under 10° (0.1 s) are
			// skipped entirely.
			float fRotationTime = Quaternion.Angle(m_kCharacter.Transform.rotation, kTargetRotation) * 0.01f;

			if(fRotationTime < 0.1f)
				yield break;

			// Progress per second. For 0.9 s this is about 1.11, so fRotatedTime reaches 1 after
			// 0.9 s.
			float fRotationSteps = 1f/fRotationTime;
			float fRotatedTime  = 0f;
				if(m_kCharacter.IsFemale)
					m_kCharacter.Animation.startTurnAround();
				else
			m_kCharacter.Animation.startTurnAround();
			while(fRotatedTime < 1f)
			{
				fRotatedTime += fRotationSteps * Time.deltaTime;
				// The turn animation is stopped once a quarter of the progress is done, and again
				// on each frame after that.
				if(fRotatedTime >= 0.25f)
				{
						m_kCharacter.Animation.stopTurnAround();
				}
				// Slerps from the current rotation on every frame rather than from the start, so
				// the turn eases in faster than linear. The yaw is then normalized and the x/z
				// tilt is rebuilt from it.
				m_kTransform.rotation = Quaternion.Slerp(m_kCharacter.Transform.rotation, kTargetRotation, fRotatedTime);
				float fRotationY = normalizeY(m_kTransform.eulerAngles.y);
				Vector3 kRotation = new Vector3(rotationX(fRotationY), fRotationY, rotationZ(fRotationY));
				m_kTransform.eulerAngles = kRotation;
				yield return null;
			}
		}

		protected override IEnumerator waitIfMovementStopped()
		{
			while(m_kGameManager.Gamestate != GameState.Running || m_bPaused)
			{
				m_eMovementState = MovementState.Idle;
				// While blocked, the state is forced to Idle and checked once per fixed update. On
				// release the state returns to Walking after one end-of-frame wait.
				yield return new WaitForFixedUpdate();
			}
			m_eMovementState = MovementState.Walking;
			yield return new WaitForEndOfFrame();
		}

		public void preventInteractionWhileMoving()
		{
			m_bPreventInteractionWhileMoving = true;
			// Sets the local flag and also blocks interaction globally through GameData.
			GameData.preventInteraction(true);
		}

		public bool isInteractionPreventedWhileMoving()
		{
			return m_bPreventInteractionWhileMoving;
		}

}
