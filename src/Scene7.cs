/*
 * Runs the harbor scene, where Jerrod can board a ship; once the ShipLeft condition holds, the
 * ship and its pieces are removed instead. Each frame, jerrodOffsetZ watches Jerrod's z position
 * to flip an on-board flag and re-target his movement. If Jerrod talks to an NPC or shows an item
 * to the Captain while ashore, the NPC name is stored and he walks to the on-board point first.
 * jerrodOffsetZ uses that pending name once he crosses onto the deck. The ShowTicket event waits
 * for open messages to close, then startVoyage sets city conditions, and ShipLeaving switches
 * scene once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene7 : Scene
{
    public GameObject		m_kShip			= null;
    public GameObject		m_kDoorShip		= null;
    public GameObject		m_kShipWheel	= null;
    /// <summary>
    /// When the ship has left, its BlockingRect is locked in the mouse path grid. In both branches
    /// it is the only entry that getBlockades returns.
    /// </summary>
    public Blockade			m_kShipLeftBlockade = null;
    
    private List<Blockade>	m_akBlockades	= null;
    /// <summary>
    /// Times crew member spawns separately from the base NPC timer.
    /// </summary>
    private Timer			m_kCrewMateTimer= new Timer();
    /// <summary>
    /// Holds a whole number of seconds from 2 to 9, because the int overload of Random.Range
    /// excludes its upper bound of 10.
    /// </summary>
    private float			m_fCrewMateSpawnTime = 0.0f;
    /// <summary>
    /// Set and cleared only by jerrodOffsetZ. goTo and showTicketToCaptain read it to choose
    /// between walking straight to an NPC and walking first to the on-board point.
    /// </summary>
    private bool			m_bJerrodOnBoard = false;
    
    /// <summary>
    /// Target replayed when mouse walking is restarted after a deck crossing. walkTo sets it to a
    /// click; an NPC approach sets it to the on-board point.
    /// </summary>
    private Vector2			m_kMousePosition;
    /// <summary>
    /// NPC to walk to once Jerrod is on board. It is checked before m_sNpcShowTicket, so it wins if
    /// both are set.
    /// </summary>
    private string			m_sNpcToSpeak = string.Empty;
	private string			m_sNpcShowTicket = string.Empty;
    /// <summary>
    /// Makes the ShipLeaving event act only once per scene instance.
    /// </summary>
    private bool			m_bStartVoyage = false;
    
    protected override void Awake()
    {
        base.Awake();
        
        m_akBlockades		= new List<Blockade>();
        
        // Regular NPCs use indices 0 to 2 inclusive; the crew member spawns at index 3, one past
        // this range.
        m_nNpcStartIndex = 0;
        m_nNpcEndIndex = 2;
        
        // With the ship gone, its object and named planes are destroyed, their textures are
        // dropped from touch input, and the blockade's area is locked for mouse path finding.
        if(ParserValues.getCondition("ShipLeft"))
        {
            DestroyImmediate(m_kShip);
            m_kGameManager.AStarMouseMovement.lockTiles(m_kShipLeftBlockade.BlockingRect, true);
            DestroyImmediate(Tools.findPlane("mast"));
            DestroyImmediate(Tools.findPlane("rope"));
            DestroyImmediate(Tools.findPlane("ship"));
            DestroyImmediate(Tools.findPlane("smokestack"));
            DestroyImmediate(Tools.findPlane("wheel"));
            m_kGameManager.InputTouch.removeTexture("mast");
            m_kGameManager.InputTouch.removeTexture("rope");
            m_kGameManager.InputTouch.removeTexture("ship");
            m_kGameManager.InputTouch.removeTexture("smokestack");
            m_kGameManager.InputTouch.removeTexture("wheel");
        }
        else
        {
            // Setting the clip time to its length before the cross-fade shows the door in the
            // final pose of Open right away instead of playing the opening.
            m_kDoorShip.animation["Open"].time = m_kDoorShip.animation["Open"].length;
            m_kDoorShip.animation.CrossFade("Open");
            m_kCrewMateTimer.start();
            m_fCrewMateSpawnTime = Random.Range(2, 10);
        }
        
        // Added in both branches, so getBlockades returns this blockade whether or not the ship is
        // present.
        m_akBlockades.Add(m_kShipLeftBlockade);
        m_kGameManager.Sound.playMusic("Wind_Harbor", 0.25f, true);
    }
    
    protected override void spawnSavedNpcs()
    {
    }
    
    protected override void Update()
    {
        base.Update();
        
        //Moves Jerrod along the boat when walking and interupts other movments based on his movments
        jerrodOffsetZ();
    }
    
    /// <summary>
    /// Toggles the on-board state with a gap between thresholds. Boarding needs z above 11.25;
    /// leaving needs z between 10.0 and 11.2. At z = 11.22 neither branch fires, so small jitter at
    /// the line does not flip the state back and forth. Each toggle changes Jerrod's depth offset
    /// (12 on board, 0 ashore) and restarts his current movement.
    /// </summary>
    private void jerrodOffsetZ()
    {
        //This is where the boat is turning around 
        if(m_kGameManager.Jerrod.Transform.position.z > 11.25f && !m_bJerrodOnBoard)
        {
            m_bJerrodOnBoard = true;
            Tools.jerrodDynamic().offsetZ(12.0f);
            
            // Mouse walking is stopped and restarted toward one pending target, in this order: an
            // NPC to talk to, an NPC to show the item to, else the remembered click. Each pending
            // name is cleared once used.
            if(!GameData.keyboardMovement())
            {
                m_kGameManager.Jerrod.MovementMouse.stop();
                if(m_sNpcToSpeak != string.Empty)
                {
                    m_kGameManager.Jerrod.MovementMouse.startMoveToNpc(m_sNpcToSpeak);
                    m_sNpcToSpeak = string.Empty;
                }
				else if (m_sNpcShowTicket != string.Empty)
				{
					// Re-enters useItemWith with m_bJerrodOnBoard now true, so showTicketToCaptain
					// takes its on-board path this time.
					useItemWith(Tools.ItemName(27), m_sNpcShowTicket);
					m_sNpcShowTicket = string.Empty;
				}
                else
                {
                    m_kGameManager.Jerrod.MovementMouse.start(m_kMousePosition);
                }
            }
            else
            {
                // Keyboard walking is stopped and the same direction is reapplied, so Jerrod keeps
                // going the way he was heading.
                WalkDirection eDirection = m_kGameManager.Jerrod.MovementKeyboard.walkDirection();
                m_kGameManager.Jerrod.MovementKeyboard.stop();
                m_kGameManager.Jerrod.MovementKeyboard.changeDirection(eDirection);
            }
        }
        
        else if(m_kGameManager.Jerrod.getPosition().z < 11.2f)
        {
            // Leaving ignores pending NPC names and only resumes the remembered mouse target.
            if(m_kGameManager.Jerrod.getPosition().z > 10.0f && m_bJerrodOnBoard)
            {
                m_bJerrodOnBoard = false;
                Tools.jerrodDynamic().offsetZ(0.0f);
                
                if(!GameData.keyboardMovement())
                {
                    m_kGameManager.Jerrod.MovementMouse.stop();
                    m_kGameManager.Jerrod.MovementMouse.start(m_kMousePosition);
                }
                else
                {
                    WalkDirection eDirection = m_kGameManager.Jerrod.MovementKeyboard.walkDirection();
                    m_kGameManager.Jerrod.MovementKeyboard.stop();
                    m_kGameManager.Jerrod.MovementKeyboard.changeDirection(eDirection);
                }
            }
        }
    }
    
    /// <summary>
    /// Stores the click so a later deck crossing can restart toward it. It clears m_sNpcToSpeak, so
    /// a plain click cancels a queued conversation.
    /// </summary>
    public override IEnumerator walkTo(Vector2 kMousePosition)
    {   
        m_kMousePosition = kMousePosition;
        m_sNpcToSpeak = string.Empty;
        m_kGameManager.Jerrod.MovementMouse.start(kMousePosition);
        
        yield return null;
    }
    
    protected override void spawnNpc()
    {  
        if(ParserValues.getCondition("ShipLeft"))
        {
            return;
        }
        
        // Regular spawns wait for the base timer to run past m_fNpcSpawnTime; the timer stays
        // stopped until startTimer restarts it.
        if(m_kNpcTimer.IsRunning && m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime)
        {
            m_kNpcTimer.stop();
            m_fNpcSpawnTime = Random.Range(2, 9);
            int nIndex = 0;
            
            // Rerolls until the pick differs from the previous one, so the index range must hold
            // at least two values for the loop to end.
            do
            {
                // The +1 makes m_nNpcEndIndex reachable: with start 0 and end 2, the result is 0,
                // 1 or 2.
                nIndex = Random.Range(m_nNpcStartIndex, m_nNpcEndIndex+1);
            }
            while(nIndex == m_nPreviousSpawnedNpcIndex);
            
            m_nPreviousSpawnedNpcIndex = nIndex;
            
            m_kNPCSpawner.spawn<NPC>(nIndex);
            
            NPC kNpc = (NPC)m_kNPCSpawner.NPCs[nIndex].GetComponent(typeof(NPC));
            kNpc.conversationFromDistance(true);
            
            DynamicObjects kDynamicObject = (DynamicObjects)m_kNPCSpawner.NPCs[nIndex].GetComponent(typeof(DynamicObjects));
            kDynamicObject.offsetZ(12.0f);
        }
        
        // The crew member follows the same timer-stop pattern as regular spawns;
        // startTimer("CrewMan") restarts it.
        if(m_kCrewMateTimer.IsRunning && m_kCrewMateTimer.timeElapsedInSeconds() > m_fCrewMateSpawnTime)
        {
            m_kCrewMateTimer.stop();
            m_fCrewMateSpawnTime = Random.Range(2, 10);
            
            m_kNPCSpawner.spawnSpecialNpc<CrewMan>(m_nNpcEndIndex + 1);
            NPC kNpc = (NPC)m_kNPCSpawner.NPCs[m_nNpcEndIndex + 1].GetComponent(typeof(NPC));
            kNpc.conversationFromDistance(true);
            DynamicObjects kDynamicObject = (DynamicObjects)Tools.findGameObject<CrewMan>("CrewMan").GetComponent(typeof(DynamicObjects));
        }
    }
    
    /// <summary>
    /// Only red spawn pixels count as fixed here. getSpawnPosition, isWalkingToFixedPosition and
    /// moveDirection use the same red test.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if(PixelCheck.compare(kSpawnColor, PixelCheck.Red))
        {
            return true;
        }
        
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        if(PixelCheck.compare(kColor, PixelCheck.Red))
        {
            return Calculator.HdPixelToUnity(Defines.Scene7.RedSpawnPosition);
        }
        
        return base.getSpawnPosition(kColor, kPercent);
    }
    
    public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
    {
        if(PixelCheck.compare(kSpawnColor, PixelCheck.Red))
        {
            // Only x is overwritten; y keeps whatever value the caller passed in.
            kTargetPosition.x = 560.0f;
            return true;
        }
        
        return false;
    }
    
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if(PixelCheck.compare(kColor, PixelCheck.Red))
        {
            return WalkDirection.Right;
        }
        
        return eWalkDirection;
    }
    
    public override void change()
    {
        // Drops Jerrod's deck depth offset so it does not carry into the next scene.
        base.change();
        Tools.jerrodDynamic().offsetZ(0.0f);
    }
    
    public override string speak(string sNpc)
    {
        NPC kNpc = m_kNPCSpawner.npc(sNpc);
        
        // Compares distance in HD pixels. Within 250, the response text is returned at once;
        // otherwise goTo starts walking and an empty string is returned.
        if(Vector2.Distance(Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition()), Calculator.UnityToHd(kNpc.getPosition())) < 250.0f)
        {
            return "speak boy";
        }
        
        StartCoroutine(goTo(sNpc));
        return string.Empty;
    }
    
    public override void useItemWith(string sItem, string sObject)
    {
		// Only this item used on the Captain does anything; every other pairing is ignored.
		if (sItem == Tools.ItemName(27) && sObject == "Captain")
		{
			StartCoroutine(showTicketToCaptain());
		}
    }
    
    /// <summary>
    /// Pauses the Captain so he stays put during the approach. On board, the item is shown at once
    /// within 150 HD pixels, or after walking to him. Ashore, the Captain is stored as pending and
    /// Jerrod walks to the on-board point; jerrodOffsetZ then calls useItemWith again.
    /// </summary>
    private IEnumerator showTicketToCaptain()
    {
        NPC kCaptain = Tools.findGameObject<NPC>("Captain");
        kCaptain.Movement.pause();
        
        if(m_bJerrodOnBoard)
        {
            Vector2 kCaptainHdPosition = kCaptain.getHdPosition();
            Vector2 kJerrodHdPosition = m_kGameManager.Jerrod.getHdPosition();
            if(Vector2.Distance(kCaptainHdPosition, kJerrodHdPosition) <= 150.0f)
            {
                showTicket("Captain");
            }
            else
            {
                yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.moveToNpc("Captain"));
                showTicket("Captain");
            }
        }
        else
        {
            m_kMousePosition = Calculator.HdPixelToScreenPixel(Defines.Scene7.OnBoardPosition);
			m_sNpcShowTicket = "Captain";
            yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene7.OnBoardPosition));
        }
    }
    
    private IEnumerator showTicketToCrewMan()
    {
        yield return null;
        
    }
    
    /// <summary>
    /// Resumes the NPC paused by the approach. NPC conditions are cut down to sNpc's alone while
    /// "show ticket" is parsed, then added back for every spawned NPC name.
    /// </summary>
    private void showTicket(string sNpc)
    {
        NPC kNpc = m_kNPCSpawner.npc(sNpc);
        kNpc.Movement.resume();
        
        Tools.removeNpcConditionsExcept(m_kGameManager.NPCSpawner.getNpcNames(), new string[]{sNpc});
        m_kGameManager.ParserInput.parse("show ticket");
        Tools.addNpcConditions(m_kGameManager.NPCSpawner.getNpcNames());
    }
    
    /// <summary>
    /// Pauses the NPC, then either walks Jerrod to it directly when on board, or stores it as
    /// pending and walks to the on-board point so jerrodOffsetZ can finish the trip.
    /// </summary>
    public IEnumerator goTo(string sNpc)
    {
        NPC kNpc = m_kNPCSpawner.npc(sNpc);
        kNpc.pauseMovement();
        DebugDraw.point(Calculator.HdPixelToScreenPixel(Defines.Scene7.OnBoardPosition), Color.green, 5.0f);
        
        if(m_bJerrodOnBoard)
        {
            m_kGameManager.Jerrod.MovementMouse.startMoveToNpc(sNpc);
        }
        else
        {
            m_kMousePosition = Calculator.HdPixelToScreenPixel(Defines.Scene7.OnBoardPosition);
            m_sNpcToSpeak = sNpc;
            yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene7.OnBoardPosition));
        }
        
        yield return null;
    }
    
    /// <summary>
    /// StartVoyage also stops city timings and removes the Brooklyn city condition. ShowTicket
    /// defers to showedTicket. ShipLeaving runs only once.
    /// </summary>
    public override void startEvent(string sEvent)
    {
        if(sEvent == "StartVoyage")
        {
            StartCoroutine(startVoyage());
            m_kGameManager.City.stopTimings();
            ParserValues.removeCityCondition("Brooklyn");
        }
        
        else if(sEvent == "ShowTicket")
        {
            StartCoroutine(showedTicket());
        }
        
        else if(sEvent == "ShipLeaving")
        {
            if(!m_bStartVoyage)
            {
                m_bStartVoyage = true;
                
                if(!ParserValues.getCondition("Points73"))
                {
	                // Adds a score line with the current points out of 73, in English or German;
	                // it is skipped when the Points73 condition is set.
	                string [,] sNewDialog = GameData.English ? new string[,]{{"7_200", "You have "+GameData.points()+" out of 73 points!", "Story-Teller", string.Empty, string.Empty, string.Empty}} : new string [,] {{"7_200", "Du hast "+GameData.points()+" von 73 Punkten!", "Story-Teller", string.Empty, string.Empty, string.Empty}};
	                m_kGameManager.MessageHandler.addText(sNewDialog);
				}
				
				ParserValues.removeCityCondition("StartVoyage");
                
                StartCoroutine(changeScene(6));
            }
        }
    }
    
    /// <summary>
    /// Blocks interaction and opens the door. After one second it adds the ShipLeaving and
    /// StartVoyage city conditions.
    /// </summary>
    private IEnumerator startVoyage()
    {
        GameData.preventInteraction(true);
        m_kDoorShip.animation.CrossFade("Open");
        yield return new WaitForSeconds(1.0f);
        
        ParserValues.addCityCondition("ShipLeaving");
        ParserValues.addCityCondition("StartVoyage");
        
        yield return null;
    }
    
    /// <summary>
    /// Waits frame by frame until no message is visible before starting the voyage.
    /// </summary>
    private IEnumerator showedTicket()
    {
        while(m_kGameManager.MessageHandler.IsVisible)
        {
            yield return null;
        }
        
        StartCoroutine(startVoyage());
    }
    
    /// <summary>
    /// Any name other than CrewMan restarts the regular NPC timer.
    /// </summary>
    public override void startTimer(string sName)
    {
        if(sName == "CrewMan")
        {
            m_kCrewMateTimer.start();
        }
        else
        {
            m_kNpcTimer.start();
        }
    }
    
    public override List<Blockade> getBlockades()
    {
        return m_akBlockades;
    }
}
