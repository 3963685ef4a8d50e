/*
 * Runs a mine cave scene in which the player digs through a wall and has a scripted meeting with
 * m_kJames. Awake grants one-time points and starts the cave loop, then takes one of three paths
 * from parser conditions: it restores a hole already dug, starts the locked first-visit sequence,
 * or just walks the player in. The sequence is a chain in which EnterRoom(n) sets condition
 * "EnterRoom"+n and startEvent maps each event "EnterRoomN" to the next step. Digging also runs
 * through startEvent: each "HitHole" event raises m_nHitHole, and evaluateHoleCount turns that
 * count into one pickAndOpenHole run.
 */
using UnityEngine;
using System.Collections;
using System;

public class Scene162 : MineScene
{
    /// <summary>
    /// Current hole size, from 0 (wall intact) to 4. removeHoles restores it from the saved
    /// HoleSize condition, so new hits carry on from the saved size instead of starting at 1.
    /// </summary>
    private int m_nHitHole = 0;
	
	private James m_kJames = null;
	
    public Scene162()
    {
    }

    protected override void Awake()
    {	
        base.Awake();
		
		// The "MetJames" id keeps the 7 points to one award across every visit to this scene.
		if (!GameData.AddedPointsIds.Contains("MetJames"))
		{
			GameData.addPoints(7);
			GameData.AddedPointsIds.Add("MetJames");
		}
		
		m_kGameManager.Sound.playSfx("Cave", true, 0.25f);
		
		m_kJames = Tools.findGameObject<James>("James");
		
		// Destroy is given the Torchlight component, so only that component is removed and the
		// "JerrodOld" object stays.
		Torchlight kTorchlight = Tools.findGameObject<Torchlight>("JerrodOld");
		if (kTorchlight!=null)
			Destroy(kTorchlight);
		
		// The order of checks matters: a visible hole wins over a first visit, and only a scene
		// with no hole and no earlier visit runs the locked entry sequence from EnterRoom(1).
		if(ParserValues.getCondition("HoleVisible"))
		{
			removeHoles();
		}
		else if(!ParserValues.getCondition("VisitedEndScene"))
		{
			m_kPlayer.stopMovement();
			GameData.preventInteraction(true);
			StartCoroutine(EnterRoom(1));
		}
		else	
			StartCoroutine(m_kPlayer.Movement.moveToHd(new Vector2(1800, 235)));
		
		// Set after the branch above has been chosen, so the first visit still sees the condition
		// as missing.
		ParserValues.addCityCondition("VisitedEndScene");
    }
	
	/// <summary>
	/// Rebuilds the dug state from the saved HoleSize flags, checking from largest to smallest. For
	/// example, with HoleSize3 set, m_nHitHole becomes 3 and the loop destroys hole1 and hole2, so
	/// the hole3 layer stays visible. With no flag set, only wall2 is removed and the count stays
	/// 0.
	/// </summary>
	private void removeHoles()
	{
		destroyLayer("wall2");
		
		int nMaxHole = 0;
		
		if (ParserValues.getCondition("HoleSize4"))
		{
			nMaxHole = 4;
			m_nHitHole = 4;
			
			Texture2D kTexture = null;
			
			// This is the same rename pickAndOpenHole does at size 4, so a restored size-4 hole
			// matches one dug in place.
			kTexture = m_kGameManager.InputTouch.getTexture("cave", "look");
			if (kTexture!=null)
				kTexture.name = System.Text.RegularExpressions.Regex.Replace(kTexture.name, "look", "use");
			
		}
		else if (ParserValues.getCondition("HoleSize3"))
		{
			nMaxHole = 3;
			m_nHitHole = 3;
		}
		else if (ParserValues.getCondition("HoleSize2"))
		{
			nMaxHole = 2;
			m_nHitHole = 2;
		}
		else if (ParserValues.getCondition("HoleSize1"))
		{
			nMaxHole = 1;
			m_nHitHole = 1;
		}
		
		for(int nHole=1; nHole<nMaxHole; nHole++)
		{
			destroyLayer("hole"+nHole);
		}
	}
	
	
	/// <summary>
	/// Steps the sequence on from "EnterRoom6". m_kJames and the player walk at the same time, the
	/// hug starts once the player arrives, and after 5.5 seconds EnterRoom(7) sets the final
	/// condition.
	/// </summary>
	private IEnumerator acclaimJames()
	{
		
		ParserValues.removeCondition("EnterRoom6");
		
		// Not yielded, so m_kJames walks while the player's walk below is awaited.
		StartCoroutine( moveJamesToJerrod() );
		
		yield return StartCoroutine(m_kPlayer.Movement.moveToHd(new Vector2(695, 235)));
		
		m_kGameManager.Sound.playMusic("22. Reunion with Brother", 0.4f, false);

		m_kPlayer.Animation.start("Hug", false);
		m_kJames.Animation.start("Hug", false);
		
		yield return new WaitForSeconds(5.5f);
		
		StartCoroutine( EnterRoom(7) );
	}
	
	private IEnumerator moveJamesToJerrod()
	{
		yield return StartCoroutine(m_kJames.Movement.moveToHd(new Vector2(635, 235)));
		// Uses the player's position at the moment m_kJames arrives, not where the player ends up.
		StartCoroutine(m_kJames.Movement.lookAtPosition(m_kPlayer.getPosition()));
	}
	
    protected override void Update()
    {	
        base.Update();
    }
	
    public override void useItemWith(string sItem, string sObject)
    {
		// Only the pick item reacts. Any other item, or the pick on any other object, does
		// nothing, because base is not called.
		if (sItem == Defines.Items.Names[Defines.Items.PickId])
		{
			if (sObject == "wall" || 
			    sObject == "wall2" ||
			    sObject == "cave"  ||
			    sObject == "hole1" ||
			    sObject == "hole2" ||
			    sObject == "hole3")
				StartCoroutine( moveToWallAndPick() );
		}
    }

    public override void use(string sCommand)
	{
		// Clicking a hole starts digging just as using the pick on it does. "cave" becomes the
		// parsed command "climb hole".
		if (sCommand == "hole1" ||
		    sCommand == "hole2" ||
		    sCommand == "hole3")
		    StartCoroutine( moveToWallAndPick() );
		else if (sCommand == "cave")
			m_kGameManager.ParserInput.parse("climb hole");
		else
			base.use(sCommand);
    }

    public override void look(string sObject)
    {
        // All four hole layers give the same "examine hole" text.
        if (sObject == "hole1" ||
		    sObject == "hole2" ||
		    sObject == "hole3" ||
		    sObject == "hole4")
			m_kGameManager.ParserInput.parse("examine hole");
		else
		    base.look(sObject);
    }

    public override void startEvent(string sEvent)
    {	
		if (sEvent == "TakeGold18")
			takeGold(18);
		else if (sEvent == "PickGold18")
			StartCoroutine(pickForGold(18));
		else if (sEvent == "TakeGold19")
			takeGold(19);
		else if (sEvent == "PickGold19")
			StartCoroutine(pickForGold(19));
		else if (sEvent == "TakeGold20")
			takeGold(20);
		else if (sEvent == "PickGold20")
			StartCoroutine(pickForGold(20));
		else if (sEvent == "PickGold0")
			StartCoroutine(pickForGold(0));
		else if (sEvent == "FoundNothing"){
			ParserValues.removeCondition("Nothing");
		}
		else if (sEvent == "HitHole"){
			// Each hit grows the hole by one size. Past 4, evaluateHoleCount matches no case and
			// nothing happens.
			m_nHitHole++;
			evaluateHoleCount();
		}else if (sEvent == "JamesLook")
			m_kJames.lookToJerrod();
		
		else if (sEvent == "EnterRoom1")
			StartCoroutine( EnterRoom(2) );
		else if (sEvent == "EnterRoom2")
			StartCoroutine(  EnterRoom(3) );
		else if (sEvent == "EnterRoom3")
			StartCoroutine(  EnterRoom(4) );
		else if (sEvent == "EnterRoom4"){
			// m_kJames reacts before step 5 starts its 2-second wait.
			m_kJames.noticeJerrod();
			StartCoroutine(  EnterRoom(5) );
		}else if (sEvent == "EnterRoom5")
			StartCoroutine( EnterRoom(6) );
		else if (sEvent == "EnterRoom6")
			StartCoroutine(acclaimJames());
		else if (sEvent == "EnterRoom7"){
			// Last step of the sequence: it clears its own condition, lets m_kJames go back to
			// picking, and releases the input lock set in Awake.
			ParserValues.removeCondition("EnterRoom7");
			StartCoroutine(m_kJames.startPickingAgain());
			GameData.preventInteraction(false);
		}else if (sEvent == "CrawlHole")
			StartCoroutine(crawlIntoHole());
		else
			base.startEvent(sEvent);
    }
	
	
	
	/// <summary>
	/// Locks input, walks the player to (805,360) and then (805,367), turns toward (880,460), and
	/// plays the climb. After about 2.35 seconds in all it changes scene. Input is not released
	/// here because the scene is left.
	/// </summary>
	private IEnumerator crawlIntoHole()
	{
		GameData.preventInteraction(true);
		
		yield return StartCoroutine(m_kPlayer.MovementMouse.startHd(new Vector2(805, 360)));
		
		yield return StartCoroutine(m_kPlayer.Movement.moveToHd(new Vector2(805, 367)));
		
		StartCoroutine(m_kPlayer.Movement.lookAtPosition(Calculator.HdPixelToUnity(new Vector2(880, 460))));
		
		yield return new WaitForSeconds(0.45f);
		
		m_kPlayer.Animation.start("ClimbThroughHole", true);
		
		yield return new WaitForSeconds(0.6f);
		
		yield return new WaitForSeconds(1.3f);
		
		m_kGameManager.changeScene(PixelCheck.Yellow);
	}
	
	/// <summary>
	/// Clears the previous step's condition, so EnterRoom(1) clears "EnterRoom0". It waits until no
	/// message is shown, then walks (steps 1 and 3) or waits a set time (steps 2 and 5 wait 2
	/// seconds, steps 4 and 6 wait 3). Step 7 matches no case and just sets its condition. For
	/// example, EnterRoom(4) clears EnterRoom3, waits 3 seconds, then adds EnterRoom4.
	/// </summary>
	private IEnumerator EnterRoom(int nEnterRoom)
	{
		ParserValues.removeCondition("EnterRoom"+(nEnterRoom-1));
		
		while(m_kGameManager.MessageHandler.IsVisible)
			yield return new WaitForEndOfFrame();
		
		int nWaitTime = 0;
		
		if (nEnterRoom == 1)
			yield return StartCoroutine(m_kPlayer.Movement.moveToHd(new Vector2(1565, 235)));
		else if(nEnterRoom == 2)
			nWaitTime = 2;
		else if(nEnterRoom == 3)
			yield return StartCoroutine(m_kPlayer.Movement.moveToHd(new Vector2(1053, 260)));
		else if(nEnterRoom == 4)
			nWaitTime = 3;
		else if(nEnterRoom == 5)
			nWaitTime = 2;
		else if(nEnterRoom == 6)
			nWaitTime = 3;
			
		yield return new WaitForSeconds(nWaitTime);
		
		ParserValues.addCondition("EnterRoom"+nEnterRoom);
	}

	
	private void evaluateHoleCount()
	{
		// Only the first hit sets "HoleVisible", which sends later visits down the removeHoles
		// branch of Awake.
		if (m_nHitHole == 1){
			ParserValues.addCityCondition("HoleVisible");
			StartCoroutine(pickAndOpenHole(1));
		}
		else if(m_nHitHole == 2)
			StartCoroutine(pickAndOpenHole(2));
		else if(m_nHitHole == 3)
			StartCoroutine(pickAndOpenHole(3));
		else if(m_nHitHole == 4)
			StartCoroutine(pickAndOpenHole(4));
	}
	
	
	/// <summary>
	/// Locks input, faces the player forward and runs the pick animation for two pickSound rounds
	/// (about 4.4 seconds). It then replaces the HoleSize flag for the previous size with the one
	/// for nHoleSize, so at most one size flag stays set. For example, size 3 removes HoleSize2,
	/// destroys hole2, and adds HoleSize3 and TextHole3.
	/// </summary>
	private IEnumerator pickAndOpenHole(int nHoleSize)
	{
		GameData.preventInteraction(true);

		
		yield return StartCoroutine(m_kPlayer.Movement.startLookAt(m_kPlayer.getPosition() + Vector3.forward));

		m_kPlayer.Animation.start(Defines.Animations.Pick, true);				
		m_kPlayer.pick(true);
		
		yield return StartCoroutine(pickSound());
		yield return StartCoroutine(pickSound());
		
		ParserValues.removeCityCondition("HoleSize"+(nHoleSize-1)); 
		// Size 1 opens the intact wall by destroying the wall2 plane and its touch texture. Larger
		// sizes remove the previous hole layer so the next one shows.
		if(nHoleSize == 1)
		{
			Destroy(Tools.findPlane("wall2"));
			m_kGameManager.InputTouch.removeTexture("wall2");
		}
		else
			destroyLayer("hole"+(nHoleSize-1));
			
		ParserValues.addCityCondition("HoleSize"+nHoleSize);
		ParserValues.addCondition("TextHole"+nHoleSize);
		
		// Reaching size 4 changes the cave texture name from "look" to "use", the same change
		// removeHoles makes on restore.
		if (nHoleSize == 4)
		{
			Debug.Log("ChangeName");
			
			Texture2D kTexture = null;
			kTexture = m_kGameManager.InputTouch.getTexture("cave", "look");
			Debug.Log("NameBefore: " + kTexture.name);
			kTexture.name = System.Text.RegularExpressions.Regex.Replace(kTexture.name, "look", "use");
			Debug.Log("NameAfter: " + kTexture.name);
			
		}
		
		m_kPlayer.Animation.startIdleAnimation(); 
		m_kPlayer.pick(false);
		
		GameData.preventInteraction(false);
	}
	
	/// <summary>
	/// Two picking sounds spaced over 2.2 seconds: 0.6, then a sound, then 1, then a sound, then
	/// 0.6.
	/// </summary>
	private IEnumerator pickSound()
	{
		yield return new WaitForSeconds(0.6f);
		m_kGameManager.Sound.playSfx("Picking", false, 0.35f);
		
		yield return new WaitForSeconds(1);
		m_kGameManager.Sound.playSfx("Picking", false, 0.35f);
		
		yield return new WaitForSeconds(0.6f);
	}
	

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
       // Every entry color spawns at HD pixel (2020,235).
       return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(new Vector2(2020, 235));
    }

    public override string speak(string sNpc)
    {
		return base.speak(sNpc);
    }
}
