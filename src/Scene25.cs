/*
 * Runs a room with a roll-top desk, a photo album, a bank statement and a door whose opening fades
 * out a wall plane. Awake registers the clickable objects, shows the desk open and sets the
 * DesktopOpen condition to match. use turns clicks into parser commands, and the parser's reply
 * comes back as named events in startEvent, which start coroutines that animate, play sounds and
 * change items and conditions. Most of these coroutines block interaction while they run and
 * release it at the end. Update fades the wall each frame to follow the door state.
 */
using UnityEngine;
using System.Collections;

public class Scene25 : Scene
{
	public UseObject m_kBook;
	public UseObject m_kDesk;
	public UseObject m_kStatement;
	public GameObject m_kRollTop;
	public GameObject m_kClosedPlane;
	public GameObject m_kStatementObject;
	public GameObject m_kBookObject;
	public AutomaticDoor m_kDoor;
	public LookObject m_kPicture;
	public LookObject m_kTable;
	public LookObject m_kLamp;
	
	
	/// <summary>
	/// Set when a wall fade has finished. Each fade clears the opposite flag on its steps, so a
	/// fade runs once per change of door state and then stops.
	/// </summary>
	private bool m_bWallFadedOut = false;
	private bool m_bWallFadedIn = false;
	private LookObject m_kWallObject;
	
	protected override void Awake()
	{
		base.Awake();

		// The statement is only clickable while it is not held. Otherwise its scene object is
		// removed so it cannot be taken twice.
		if (!new ItemHandler().hasItem(Defines.Items.StatementId))
		{
			m_akUseObjects.Add(m_kStatement);
		}
		else
		{
			Destroy(m_kStatementObject);
		}
			m_akLookObjects.Add(m_kPicture);
			m_akLookObjects.Add(m_kLamp);
			m_akLookObjects.Add(m_kTable);
		m_akUseObjects.Add(m_kBook);
		
		m_akUseObjects.Insert(m_akUseObjects.Count, m_kDesk);
		
		// The statement starts inactive because the desk starts open. closeDesk makes it clickable
		// again and openDesk disables it, so it can only be taken while the desk is closed.
		m_kStatement.IsActive = false;
		
		m_akUseObjects.Add (m_kDoor);
		
		m_kWallObject = (LookObject)m_kClosedPlane.GetComponent (typeof(LookObject));

		m_akLookObjects.Add (m_kWallObject);
		// Playing OpenTable at speed -1 runs it backwards, the same way openDesk shows the desk
		// opening. The scene therefore starts with the desk open, and DesktopOpen is set to agree.
		m_kRollTop.animation["OpenTable"].speed = -1;
        m_kRollTop.animation.CrossFade("OpenTable");
		ParserValues.addCondition("DesktopOpen", true);

		//Set Background Sound
		
		m_kGameManager.Sound.playMusic("2. Entering the House", 0.8f, false);

	}

	protected override void Update()
	{
		base.Update();
		if (m_kDoor.IsOpen && !m_bWallFadedOut) 
		{					
			fadeOutWall();
		} 
		else if (!m_kDoor.IsOpen && !m_bWallFadedIn) 
		{
			fadeInWall();
		}
	}
	
	private void fadeOutWall()
	{		
		// Alpha drops by about 1 per second. At roughly 60 frames per second that is near 0.017
		// per frame, so an alpha of 1 goes below 0 after about a second. Only then do the wall and
		// the picture stop being lookable.
		if (m_kClosedPlane.renderer.material.color.a >= 0) 
		{
			Color t_color = m_kClosedPlane.renderer.material.color;
			t_color.a -= 1f*Time.smoothDeltaTime;
			m_kClosedPlane.renderer.material.color = t_color;
			m_bWallFadedIn = false;
		}
		else
		{
			m_kWallObject.IsActive = false;
			m_kPicture.IsActive = false;
			m_bWallFadedOut = true;
		}
	}
	
	private void fadeInWall()
	{
		// This mirrors fadeOutWall. Alpha rises until it passes 1, and then the wall and the
		// picture become lookable again.
		if (m_kClosedPlane.renderer.material.color.a <= 1) 
		{
			Color t_color = m_kClosedPlane.renderer.material.color;
			t_color.a += 1f*Time.smoothDeltaTime;
			m_kClosedPlane.renderer.material.color = t_color;	
			m_bWallFadedOut = false;
		}
		else
		{
			m_kWallObject.IsActive = true;
			m_kPicture.IsActive = true;
			m_bWallFadedIn = true;
		}
	}
	
	protected override void spawnNpc()
	{
		base.spawnNpc();
	}
	
	public override void change()
	{
		ParserValues.removeCondition("DesktopOpen");
	}
		
	public override void use(string sCommand)
	{
		if ("Book" == sCommand)
		{
			// Before the picture is held, clicking the album takes it. Afterwards the click only
			// examines the book.
			if (!ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.PictureId]))
			{
				m_kGameManager.ParserInput.parse("acquire picture");
			}
			else
			{
				m_kGameManager.ParserInput.parse("examine book");
			}
		}
		else if ("Desk Roll" == sCommand)
		{
			// Clicking the desk toggles it. The parser command is chosen from DesktopOpen, which
			// openDesk and closeDesk update only after their animation has played.
			if(ParserValues.getCondition("DesktopOpen"))
			{
				m_kGameManager.ParserInput.parse("close desk");
			}
			else
			{
				m_kGameManager.ParserInput.parse("open desk");
			}
		}
		else if ("Statement" == sCommand)
		{
			m_kGameManager.ParserInput.parse("acquire bank statement");
		}
		else if("Door" == sCommand && !m_kDoor.IsOpen)
		{
			StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kDoor.goToPosition()));
		}
	}
	public override void startEvent(string sEvent)
	{
		if ("CloseDesk" ==  sEvent)
		{
			StartCoroutine(closeDesk());
		}
		else if ("OpenDesk" ==  sEvent)
		{
			StartCoroutine(openDesk());
		}
		else if ("TakePicture" ==  sEvent)
		{
			StartCoroutine(takePicture());
		}
		else if ("TakeStatement" == sEvent)
		{
			StartCoroutine(takeStatement());
		}
		else if ("LookAlbum" == sEvent)
		{
			StartCoroutine(openAlbum());
		}
		else if ("TurnOverPage" == sEvent)
		{
			// Stops every coroutine on this scene, so a running album open or page turn is cut
			// short before the new animation starts.
			StopAllCoroutines();
			StartCoroutine(TurnOverPage());
		}
		else if ("CloseAlbum" == sEvent)
		{	
			StopAllCoroutines();
			StartCoroutine(closeBook());
		}
	}
	
	IEnumerator openAlbum()
	{
		m_kGameManager.Jerrod.Animation.start("BookOpen", false);
		m_kBookObject.animation["BookOpen"].speed = 1f;
		m_kBookObject.animation.CrossFade("BookOpen");
		m_kGameManager.Sound.playSfx("OpenAlbum");
		// The trailing wait makes callers that yield on this coroutine, such as takePicture, pause
		// until the album has opened.
		yield return new WaitForSeconds(2f);
	}
	
	IEnumerator TurnOverPage()
	{
		GameData.preventInteraction(true);
        m_kBookObject.animation.CrossFade("BookTurnPage");

        yield return new WaitForSeconds(0.5f);
        m_kGameManager.Sound.playSfx("TurnPage");
		// Interaction stays blocked until Jerrod's page-turn animation has run once.
		yield return StartCoroutine(m_kGameManager.Jerrod.Animation.startOnceAndResume("BookTurnPage"));
		
		GameData.preventInteraction(false);
	}
	
	IEnumerator TurnOverLastPage()
	{
		GameData.preventInteraction(true);
		yield return StartCoroutine(TurnOverPage());
		yield return StartCoroutine (closeBook());
		GameData.preventInteraction(false);
	}
		
	IEnumerator takePicture()
	{		
		GameData.preventInteraction(true);
		yield return StartCoroutine(openAlbum());
		
		m_kGameManager.Jerrod.Animation.start("BookTakePicture", false);
        new ItemHandler().addItem(Defines.Items.PictureId, 1);
		yield return new WaitForSeconds(4);
		
		yield return StartCoroutine(closeBook());
		
		GameData.preventInteraction(false);
	}
	
	IEnumerator closeBook()
	{
		GameData.preventInteraction(true);
		
		m_kGameManager.Jerrod.Animation.start ("BookClose", false);

        // Jumping to the end of BookOpen and setting speed -1 plays it backwards, closing the
        // album from its fully open pose.
        m_kBookObject.animation["BookOpen"].time = m_kBookObject.animation["BookOpen"].length;
		m_kBookObject.animation["BookOpen"].speed = -1f;
		m_kBookObject.animation.CrossFade("BookOpen");
		
		
		yield return new WaitForSeconds(3.5f);
		GameData.preventInteraction(false);
	}
	
	IEnumerator openDesk()
	{
		GameData.preventInteraction(true);
		m_kGameManager.Jerrod.Animation.start("TakeStand", false);
		yield return new WaitForSeconds(1f);
		// This uses the same end-and-reverse trick as closeBook. OpenTable played backwards from
		// its end shows the roll top opening.
		m_kRollTop.animation["OpenTable"].time = m_kRollTop.animation["OpenTable"].length;
		m_kRollTop.animation["OpenTable"].speed = -1;
        m_kRollTop.animation.CrossFade("OpenTable");
		m_kStatement.IsActive = false;

		m_kGameManager.Sound.playSfx("OpenRollDesk");
		yield return new WaitForSeconds(2f);
		// DesktopOpen only changes after the 2 second animation has played.
		ParserValues.addCondition("DesktopOpen", true);
		GameData.preventInteraction(false);
		yield return null;
	}
	
	IEnumerator closeDesk()
	{
		GameData.preventInteraction(true);
		m_kGameManager.Jerrod.Animation.start("TakeStand", false);
		yield return new WaitForSeconds(1f);
		m_kRollTop.animation["OpenTable"].speed = 1;
		m_kRollTop.animation.CrossFade("OpenTable");
		

		m_kGameManager.Sound.playSfx("CloseRollDesk");
		yield return new WaitForSeconds(2f);
		GameData.preventInteraction(false);
		ParserValues.addCondition("DesktopOpen", false);
		// Closing the desk makes the statement clickable again unless it is already in the item
		// list.
		if (!ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId])) 
		{
			m_kStatement.IsActive = true;
		}
		
		yield return null;
	}
	
	IEnumerator takeStatement()
	{
		// The take animation is started without waiting, so the item is added and the statement
		// disabled at once. The object is destroyed 0.5 seconds later, together with the sound.
		StartCoroutine(m_kGameManager.Jerrod.Animation.startTakeAnimation ("TakeStand"));
		new ItemHandler().addItem(Defines.Items.StatementId, 1);
		m_kStatement.IsActive = false;
		yield return new WaitForSeconds(0.5f);
		m_kGameManager.Sound.playSfx("TakeStatement");
		Destroy (m_kStatementObject);
	}
}
