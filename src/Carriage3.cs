/*
 * Handles a stagecoach that exists only while the player holds a StageTicket item or the
 * ShowTicket condition is set; otherwise it removes its condition, its door and itself at once. It
 * starts at the spawn point facing left, or already in front of the livery when ShowTicket is set.
 * On each step it moves its door's use rectangle to follow its hover rect. Its coroutines open and
 * close the door, drive it to the livery while relocking path tiles, and drive it off to the left.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Carriage3 : NPC
{
	public UseObject m_kDoor = null;

	Vector2 m_kSpawnpoint = new Vector2(1450, 210);
	Vector2 m_kFrontOfLiveryPoint = new Vector2(1180, 210);

	protected override void Awake()
    {
		base.Awake();
		m_bCanSave = false;

		if (!ParserValues.Items.Contains("StageTicket") 
            && !ParserValues.getCondition("ShowTicket"))
		{
            ParserValues.removeCondition(m_sName);
            Destroy(m_kDoor.gameObject);
			Destroy(this.gameObject);

            // The early return stops the rest of Awake from running on an object that is being
            // destroyed.
            return;
		}

		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(1, this.gameObject);
        ParserValues.addCondition("StageDriver", true);

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
 
		m_bConversationFromDistance = true;
        
		// Looking at a point one unit to the left turns the coach to face left.
		StartCoroutine(lookAtPosition(new Vector3(m_kTransform.position.x - 1, m_kTransform.position.y, m_kTransform.position.z)));
		m_kAnimation.initialize(m_kMovement, m_bIsFemale);

		m_kMovement.Speed = 10;

		if (ParserValues.getCondition("ShowTicket"))
		{
			ParserValues.addCondition("CarriageInFrontOfHutch", true); 
			m_kTransform.position = Calculator.HdPixelToUnity(m_kFrontOfLiveryPoint);
		}

		m_kDynamicObjects.updateScale();
		// The tiles are locked after any move to the livery point, so the blocked area matches
		// where the coach stands.
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);
	}

    /// <summary>
    /// The given manager is passed on to movement and animation as well, so all three refer to the
    /// same one.
    /// </summary>
    public void setGameManager(GameManager kGameManager)
    {
		m_kGameManager = kGameManager; 
        m_kMovement.initialize(m_kGameManager, this);
		m_kAnimation.gameManager(m_kGameManager);  
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

		if (m_kDoor == null)
			return;		

		DebugDraw.hdRectangle(m_kDoor.UseRectangle, Color.black, 0.5f);
        // Example: a hover rect at HD x 900 gives the door a use rectangle at x 1015 with the same
        // size.
        Rect kRect = Calculator.ScreenRectToHdRect(hoverRect());
		kRect.x += 115;
		m_kDoor.UseRectangle = kRect;
	}

	public UseObject door()
    {
		return m_kDoor;
	}

    public override Rect collisionRect()
    {
        return new Rect();
    }
	
	public override Rect footRect()
    {
        return Calculator.StageCarriageFootRect(getPosition(), m_kTransform.localScale.x);
	}
	
    public override Rect hoverRect()
    {
        Vector3 kPosition = getPosition();
        return Calculator.CarriageRect(kPosition, m_kTransform.localScale.x);
	}

    public IEnumerator openDoor()
    {
        yield return StartCoroutine(m_kAnimation.startOnceAndResume("OpenDoor"));
    }

	public IEnumerator closeDoor()
    {
		yield return StartCoroutine(m_kAnimation.startOnceAndResume("CloseDoor"));
	}

	public IEnumerator moveInFrontOfLivery()
	{
		// Tiles are freed at the old spot before the move and locked again at the new spot
		// afterwards.
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), false);
	    m_kGameManager.Sound.playSfx("Coach", true, 1.0f);

		// Driving starts only after Tools.waitForMessageHandler completes.
		yield return StartCoroutine(Tools.waitForMessageHandler(m_kGameManager));

		m_kAnimation.startWalkingAnimation();
		yield return StartCoroutine(m_kMovement.moveToHd(m_kFrontOfLiveryPoint));
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);
        
		m_kGameManager.Sound.stop("Coach", 0.2f);
		ParserValues.addCondition("CarriageInFrontOfHutch", true);
	}
	
	public IEnumerator moveToScreen15()
	{
		m_kGameManager.Sound.playSfx("Coach", true, 1.0f);
		// An x of -500 lies left of the HD origin, so the coach drives out on the left.
		yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(-500, 210)));
		m_kGameManager.Sound.stop("Coach", 0.2f);
	}
}
