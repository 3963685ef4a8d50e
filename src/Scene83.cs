/*
 * Runs a scene with two staircases by classifying each click through the collision mask color and
 * the current floor. A click either walks Jerrod directly or sends him to a stair's entry
 * rectangle, where the matching Stair is switched on and the floor becomes LeftStairs or
 * RightStairs. Update watches both stairs for FinishedMoving, then stairsFinished recomputes the
 * floor from the reached-top rectangles and optionally resumes a walk to the remembered click.
 * m_eFloor, m_kMousePositionAtClick and m_bMoveAfterStair are shared between the click handlers,
 * the stair coroutines and Update. Update also moves the stairs ground plane in depth depending on
 * Jerrod's height.
 */
using UnityEngine;
using System.Collections;

public class Scene83 : Scene
{
	/// <summary>
	/// Starts at Bottom; it is only ever set to Top or Bottom by checkFloor, or to a stairs value
	/// once a stair walk reaches its entry rectangle.
	/// </summary>
	private Floor m_eFloor = Floor.Bottom;
	private Stair m_kLeftStair;
	private Stair m_kRightStair;
	/// <summary>
	/// Overwritten on every walkTo call, including clicks made while on the stairs, so the walk
	/// after a stair goes to the most recent click.
	/// </summary>
	private Vector2 m_kMousePositionAtClick;
	private bool m_bMoveAfterStair;
	private Jerrod m_kJerrod;
	private Transform m_kStairGroundTransform;
	
	enum Floor {Top, Bottom, LeftStairs, RightStairs}
	
	protected override void Awake()
	{
		base.Awake();
		
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
		
		m_kJerrod = m_kGameManager.Jerrod;
		
		m_kLeftStair = (Stair)new GameObject().AddComponent(typeof(Stair));
		m_kRightStair = (Stair)new GameObject().AddComponent(typeof(Stair));
		
		m_kLeftStair.initialize(12.0f, 6.7f, Defines.Scene83.StairsWidth, 566, 
			Defines.Scene83.GoDownLeftStairRect, Defines.Scene83.GoUpLeftStairRect,
			Defines.Scene83.ReachedLeftStairTopRect, Defines.Scene83.ReachedLeftStairBottomRect, true);
		
		m_kRightStair.initialize(12.0f, 6.7f, Defines.Scene83.StairsWidth, 1244, 
			Defines.Scene83.GoDownRightStairRect, Defines.Scene83.GoUpRightStairRect,
			Defines.Scene83.ReachedRightStairTopRect, Defines.Scene83.ReachedRightStairBottomRect, false);			

		GameObject kGround = Tools.findPlane("stairs2");
		m_kStairGroundTransform = kGround.transform;
	}
	
	protected override void Update()
	{
		// The else-if handles at most one stair per frame; if both finish together, the right one
		// is handled on the next frame.
		if (m_kLeftStair.FinishedMoving)
		{
			m_kLeftStair.IsActive = false;
			m_kLeftStair.FinishedMoving = false;
			
			stairsFinished();
		}
		else if (m_kRightStair.FinishedMoving)
		{
			m_kRightStair.IsActive = false;
			m_kRightStair.FinishedMoving = false;		

			stairsFinished();
		}	
		
		// Above 500 in HD y the plane gets z 17, otherwise z 1, and this is reapplied every frame.
		if(m_kJerrod.getHdPosition().y > 500)
		{
			Vector3 kPosition = m_kStairGroundTransform.position;
			kPosition.z = 17;
			m_kStairGroundTransform.position = kPosition;
		}
		else
		{
			Vector3 kPosition = m_kStairGroundTransform.position;
			kPosition.z = 1;
			m_kStairGroundTransform.position = kPosition;			
		}
	}
	
	private void stairsFinished()
	{
		checkFloor();		
		
		// Only set by the stair coroutines; a stair entered from a light-gray or dark-gray click
		// passes false, so Jerrod stops at the stair's end.
		if (m_bMoveAfterStair)
		{
			StartCoroutine(walkTo(m_kMousePositionAtClick));	
		}		
	}
	
	public override IEnumerator walkTo(Vector2 kMousePosition)
	{	
		// A light-red hit is replaced by a nearby scene color found by searchSceneColor, which may
		// also adjust kMousePosition through ref.
		Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
		
		if (PixelCheck.compare(kColor, PixelCheck.LightRed))
		{
			kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
		}
		
		// Stored before dispatch because every clicked handler reads the click from this field,
		// not from a parameter.
		m_kMousePositionAtClick = kMousePosition;
					
		if (PixelCheck.compare(kColor, PixelCheck.LightGray))
		{
			clickedLightGrayColor();
		}
		else if (PixelCheck.IsWhite(kColor))
		{
			clickedWhiteColor();
		}
		else if (PixelCheck.compare(kColor, PixelCheck.Gray))
		{
			clickedGrayColor();
		}
		else if (PixelCheck.compare(kColor, PixelCheck.DarkGray))
		{
			clickedDarkGrayColor();			
		}
		else if (PixelCheck.IsSceneColor(kColor))
		{
			clickedSceneColor();			
		}
		yield return null;
	}	
	
	/// <summary>
	/// Starts walkTo as a separate coroutine and yields one frame without waiting for it to finish.
	/// </summary>
	public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
	{
		StartCoroutine(walkTo(kMousePosition));		
		yield return null;
	}	

	/// <summary>
	/// Every clicked handler acts only on Top or Bottom, so clicks while m_eFloor is a stairs value
	/// change nothing except the remembered click.
	/// </summary>
	private void clickedSceneColor()
	{	
		if (m_eFloor == Floor.Top)
		{
			float fDistanceLeft = Vector2.Distance(Defines.Scene83.GoDownLeftStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));
			float fDistanceRight = Vector2.Distance(Defines.Scene83.GoDownRightStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));			
			
			// The strict comparison sends an exact tie to the right stairs.
			if (fDistanceLeft < fDistanceRight)
			{
				StartCoroutine(goLeftStairs(false, true));
			}
			else
			{
				StartCoroutine(goRightStairs(false, true));
			}			
		}
		else if (m_eFloor == Floor.Bottom)
		{
			m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
		}
	}	
	
	private void clickedLightGrayColor()
	{	
		if (m_eFloor == Floor.Top)
		{
			StartCoroutine(goRightStairs(false, false));	
		}
		else if (m_eFloor == Floor.Bottom)
		{
			StartCoroutine(goRightStairs(true, false));
		}
	}	
	
	private void clickedGrayColor()
	{	
		if (m_eFloor == Floor.Bottom)
		{
			// Measures from Jerrod's current position rather than the click, choosing the up stair
			// nearest to where he stands.
			float fDistanceLeft = Vector2.Distance(Defines.Scene83.GoUpLeftStairRect.center, m_kJerrod.getHdPosition());
			float fDistanceRight = Vector2.Distance(Defines.Scene83.GoUpRightStairRect.center, m_kJerrod.getHdPosition());
			
			if (fDistanceLeft < fDistanceRight)
			{
				StartCoroutine(goLeftStairs(true, true));
			}
			else
			{
				StartCoroutine(goRightStairs(true, true));
			}
		}
		else if (m_eFloor == Floor.Top)
		{
			m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
		}
	}		
	
	/// <summary>
	/// On Top, a white click is measured against the down-stair centres in HD space, e.g. a click
	/// nearer the left centre starts goLeftStairs(false, true).
	/// </summary>
	private void clickedWhiteColor()
	{	
		if (m_eFloor == Floor.Top)
		{			
			float fDistanceLeft = Vector2.Distance(Defines.Scene83.GoDownLeftStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));
			float fDistanceRight = Vector2.Distance(Defines.Scene83.GoDownRightStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));			

			if (fDistanceLeft < fDistanceRight)
			{
				StartCoroutine(goLeftStairs(false, true));	
			}
			else
			{
				StartCoroutine(goRightStairs(false, true));		
			}
		}
		else if (m_eFloor == Floor.Bottom)
		{
			m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
		}
	}
	
	private void clickedDarkGrayColor()
	{	
		if (m_eFloor == Floor.Top)
		{
			StartCoroutine(goLeftStairs(false, false));
		}
		else if (m_eFloor == Floor.Bottom)
		{
			StartCoroutine(goLeftStairs(true, false));		
		}
	}
	
	IEnumerator goLeftStairs(bool bUp, bool bMoveAfterStair)
	{			
		// Both branches wait for the walk to the rectangle centre; if Jerrod ends outside the
		// rectangle, the coroutine stops before the stair is activated or the floor changes.
		if (bUp)
		{
			yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene83.GoUpLeftStairRect.center));	
			
			if (!Defines.Scene83.GoUpLeftStairRect.Contains(m_kJerrod.getHdPosition()))
			{
				yield break;
			}
		}
		else
		{
			yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene83.GoDownLeftStairRect.center));		
			
			if (!Defines.Scene83.GoDownLeftStairRect.Contains(m_kJerrod.getHdPosition()))
			{
				yield break;
			}
		}		
		
		m_kLeftStair.IsActive = true;
		m_bMoveAfterStair = bMoveAfterStair;
		
		m_eFloor = Floor.LeftStairs;		
	}
	
	/// <summary>
	/// Same sequence as goLeftStairs, but for the right stair rectangles and m_kRightStair.
	/// </summary>
	IEnumerator goRightStairs(bool bUp, bool bMoveAfterStair)
	{	
		if (bUp)
		{
			yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene83.GoUpRightStairRect.center));
			
			if (!Defines.Scene83.GoUpRightStairRect.Contains(m_kJerrod.getHdPosition()))
			{
				yield break;
			}
		}
		else
		{
			yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene83.GoDownRightStairRect.center));		
			
			if (!Defines.Scene83.GoDownRightStairRect.Contains(m_kJerrod.getHdPosition()))
			{
				yield break;
			}
		}
		
		m_kRightStair.IsActive = true;
		m_bMoveAfterStair = bMoveAfterStair;
		
		m_eFloor = Floor.RightStairs;
	}	

	private void checkFloor()
	{
		// Any position outside both reached-top rectangles counts as Bottom.
		if ((Defines.Scene83.ReachedLeftStairTopRect.Contains(m_kJerrod.getHdPosition()))
		    || (Defines.Scene83.ReachedRightStairTopRect.Contains(m_kJerrod.getHdPosition())))
		{
			m_eFloor = Floor.Top;
		}
		else
		{
			m_eFloor = Floor.Bottom;
		}	
	}
	
	public override void startEvent(string sEvent)
    {
		// Prefers the object named "Mule" and falls back to "MuleJames" when it is missing or tied
		// in the barn; if neither exists, the event is ignored.
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		
		if (kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if (kMule != null)
		{
	        if (sEvent == "PauseMule")
			{
				kMule.pause();
			}
			else if (sEvent == "ResumeMule")
			{
				kMule.resume();
			}
		}
	}	
	
	public override void useItemWith(string sItem, string sObject)
    {

    }

    public override void use(string sCommand)
    {

    }
	
	// return true if the given color is a fixed spawn color
	public override bool isSpawnPositionFixed(Color kSpawnColor)
	{	
		// Only Blue and LightGreen count as fixed spawn colors; getSpawnPosition's else branch is
		// the one that serves LightGreen.
		if (PixelCheck.compare(kSpawnColor, PixelCheck.Blue))
		{	
			return true;	
		}
		else if (PixelCheck.compare(kSpawnColor, PixelCheck.LightGreen))
		{	
			return true;	
		}
		return false;
	}		

	// get fixed spawn position
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		// get data file
		Database kData = new Database();
		
		// heights
		float fHeight = kData.colorHeight(kColor);
		
		// For a color height of 400 and kPercent.x of 25, Blue gives y = 400 * 75 / 100 = 300 at x
		// 1910, and any other color gives y = 100 at x 10.
		Vector2 kSpawnPosition;

		if (PixelCheck.compare(kColor, PixelCheck.Blue))
		{
			// right side
			float fResultY = fHeight * (100-kPercent.x) / 100;
			kSpawnPosition = new Vector2(1910, fResultY);
		}	
		else
		{
			// left side
			float fResultY = fHeight * kPercent.x / 100;
			kSpawnPosition = new Vector2(10, fResultY);						
		}		
		
		return Calculator.HdPixelToUnity(kSpawnPosition);
	}	
	
	// move direction when mouse-moving in the scene
	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		// LightGreen, Pink and Blue force a direction; every other color keeps the direction
		// passed in.
		if (PixelCheck.compare(kColor, PixelCheck.LightGreen))
		{
			return WalkDirection.Right;
		}	
		else if (PixelCheck.compare(kColor, PixelCheck.Pink))
		{
			return WalkDirection.Up;
		}	
		else if (PixelCheck.compare(kColor, PixelCheck.Blue))
		{
			return WalkDirection.Left;
		}			
		
		return eWalkDirection;
	}
	
	// change direction to the certain direction
	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)	
	{	
		return false;	
	}
	
	public override string debugState()
	{
		// Reports the up-right stair rectangle for debugging output.
		return "StairStart: " + Defines.Scene83.GoUpRightStairRect;
	}
}
