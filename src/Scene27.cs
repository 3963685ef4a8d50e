/*
 * Runs a two-floor room whose upper floor is a separate plane, with m_bUpstairs recording which
 * floor Jerrod is on. Clicks go through walkTo, which picks a floor from the collision-mask
 * colour. When the floor changes, it first walks Jerrod to the nearer stair point. Stair events
 * arriving in startEvent then run moveUpstairs or moveDownstairs, which change the depth of the
 * second floor and of Jerrod. Look, use and speak do the same stair walk before sending a parser
 * command. The current floor is saved and restored through saveValues and load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Scene27 : Scene
{
	public GameObject m_kTheBossObject;
	public GameObject m_kSecondFloor;
	public UseObject m_kClipping;
	public LookObject m_kDesk1;
	public LookObject m_kDesk2;
	public LookObject m_kDesk3;
	public LookObject m_kDesk4;
	
	private TheBoss m_kTheBoss;
	/// <summary>
	/// True while a scripted route crosses the stairs. When it is set, moveUpstairs and
	/// moveDownstairs skip their own wait and their step off the stairs. walkTo clears it on every
	/// click.
	/// </summary>
	private bool m_bMovingUpOrDown = false;
	private bool m_bUpstairs = false;
	
	protected override void Awake()
	{
		base.Awake();
	
		m_kTheBoss = (TheBoss)m_kTheBossObject.GetComponent(typeof(TheBoss));
		// Random.Range with int arguments excludes the upper bound, so this sets exactly one of
		// Random1, Random2 or Random3.
		int iRandom = UnityEngine.Random.Range(1,4);
		ParserValues.addCondition("Random" + iRandom.ToString(),true);

		m_akUseObjects.Add(m_kClipping);
		
		m_akLookObjects.Add(m_kDesk1);
		m_akLookObjects.Add(m_kDesk2);
		m_akLookObjects.Add(m_kDesk3);
		m_akLookObjects.Add(m_kDesk4);

		m_kGameManager.InputTouch.addTexture((Texture2D)m_kSecondFloor.renderer.material.mainTexture,0);
	}
	
	protected override void Update()
	{
	}

	protected override void spawnNpc()
	{
		base.spawnNpc();
	}

	public override IEnumerator walkTo (Vector2 kMousePosition)
	{		
		m_bMovingUpOrDown = false;
		
        // A gray pixel in the collision mask under the click marks the upper floor. Any other
        // colour counts as the ground floor.
        Color pixelColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        if (PixelCheck.compare(pixelColor, PixelCheck.Gray)) 
        {
			Debug.Log("Upstairs: " + m_bUpstairs);
			// On the same floor Jerrod walks straight to the click. Crossing floors only starts if
			// the target is reachable, and goes through the stair coroutine, which is started by
			// name.
			if(m_bUpstairs)
			{
				m_kGameManager.Jerrod.MovementMouse.start(kMousePosition);
			}
			else
			{
				if(m_kGameManager.Jerrod.MovementMouse.isPointReachable(kMousePosition))
				{
					StartCoroutine("moveUpstairsTo", kMousePosition);
				}
			}
        }
        else
        {
			Debug.Log("Upstairs: " + m_bUpstairs);
			if(!m_bUpstairs)
			{
		        m_kGameManager.Jerrod.MovementMouse.start(kMousePosition);
			}
			else
			{
				if(m_kGameManager.Jerrod.MovementMouse.isPointReachable(kMousePosition))
				{		
			        StartCoroutine("moveDownstairsTo", kMousePosition);
				}
			}
        }
		yield return null;
	}
	
	IEnumerator moveUpstairsTo(Vector2 kTargetPosition)
	{
		m_bMovingUpOrDown = true;
		Jerrod kJerrod = m_kGameManager.Jerrod;
		// Of the two stair entries, the one nearer to Jerrod's current position is used. After
		// arriving, the coroutine waits 1.5 seconds and then starts the walk to the clicked point
		// without waiting on it.
		if (Vector2.Distance(kJerrod.getHdPosition(), Defines.Scene27.MoveLeftUpStairsPosition) < Vector2.Distance(kJerrod.getHdPosition(), Defines.Scene27.MoveRightUpStairsPosition))
		{

			Debug.Log("Move Upstairs Left");
			yield return StartCoroutine(kJerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftUpStairsPosition));
		}
		else
		{
			Debug.Log("Move Upstairs Right");
			yield return StartCoroutine(kJerrod.MovementMouse.startHd(Defines.Scene27.MoveRightUpStairsPosition));
		}
		
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(kJerrod.MovementMouse.startPixel(kTargetPosition));
	}
	IEnumerator moveDownstairsTo(Vector2 kTargetPosition)
	{		
		m_bMovingUpOrDown = true;
		Jerrod kJerrod = m_kGameManager.Jerrod;
		if (Vector2.Distance(kJerrod.getHdPosition(), Defines.Scene27.MoveLeftDownStairsPosition) < Vector2.Distance(kJerrod.getHdPosition(), Defines.Scene27.MoveRightDownStairsPosition))
		{
			Debug.Log("Move DownStairs Left");
			
			yield return StartCoroutine(kJerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftDownStairsPosition));
		}
		else
		{
			Debug.Log("Move DownStairs Right");
			
			yield return StartCoroutine(kJerrod.MovementMouse.startHd(Defines.Scene27.MoveRightDownStairsPosition));
		}
		
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(kJerrod.MovementMouse.startPixel(kTargetPosition));
	}	
	
	public override void look(string sObject)
	{
		if("Clipping" == sObject)
		{
			StartCoroutine(readClipping());
		}
		else if("Desk1" == sObject)
		{
			StartCoroutine(lookDesk(1));
		}
		else if("Desk2" == sObject)
		{					
			StartCoroutine(lookDesk(2));								
		}
		else if("Desk3" == sObject)
		{			
			StartCoroutine(lookDesk(3));		
		}
		else if("Desk4" == sObject)
		{			
			StartCoroutine(lookDesk(4));			
		}
		else
		{
			base.look(sObject);
		}
	}
	
	IEnumerator lookDesk(int nDesk)
	{
		// Desks 1 and 2 are treated as upstairs, and desks 3 and 4 as downstairs. From the other
		// floor Jerrod first goes to the left stair point and examines after 1.5 seconds. The
		// command is built from the number, so desk 3 gives "examine desk3".
		if(nDesk == 1 || nDesk == 2)
		{
			if(m_bUpstairs)
			{
				m_kGameManager.ParserInput.parse("examine desk" + nDesk);
			}
			else
			{
				m_bMovingUpOrDown = true;
				yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftUpStairsPosition));
				yield return new WaitForSeconds(1.5f);
				m_kGameManager.ParserInput.parse("examine desk" + nDesk);
			}
		}
		else
		{
			if(!m_bUpstairs)
			{
				m_kGameManager.ParserInput.parse("examine desk" + nDesk);
			}
			else
			{
				m_bMovingUpOrDown = true;
				yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftDownStairsPosition));
				yield return new WaitForSeconds(1.5f);
				m_kGameManager.ParserInput.parse("examine desk" + nDesk);
			}
		}
	}
	
	IEnumerator readClipping()
	{
		// The clipping is treated as upstairs and is reached by the right up-stairs point. The
		// same holds in useClippings.
		if(!m_bUpstairs)
		{
			m_bMovingUpOrDown = true;
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveRightUpStairsPosition));
			yield return new WaitForSeconds(1.5f);
		}
		m_kGameManager.ParserInput.parse("read clipping");
		yield return null;
	}
	
	public override void use(string sCommand)
	{
		if("Clipping" == sCommand)
		{
			StartCoroutine(useClippings());
		}
	}
	
	IEnumerator useClippings()
	{
		if(m_bUpstairs)
		{
		}
		else
		{
			m_bMovingUpOrDown = true;
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveRightUpStairsPosition));
			yield return new WaitForSeconds(1.5f);
		}
		m_kGameManager.ParserInput.parse("acquire clipping");
	}
	
	
	public override string speak(string sNpc)
	{	
		// Each handled NPC starts a walk-and-talk coroutine and returns an empty string at once.
		// Any other name falls back to base.speak.
		if("ManFloor1" == sNpc)
		{
			StartCoroutine(moveToManFloor());
			return string.Empty;
		}
		
		if("Expert" == sNpc)
		{
			StartCoroutine(moveToExpert());
			return string.Empty;
		}
		
		if("TheBoss" == sNpc)
		{
			StartCoroutine(moveToBoss());
			return string.Empty;
		}
		
		if("Louis" == sNpc)
		{
			// Louis is only approached from the ground floor. From upstairs the click does
			// nothing.
			if(!m_bUpstairs)
			{
				StartCoroutine(moveToLouise());
			}
			else
			{
			}
			return string.Empty;
		}
		
		return base.speak(sNpc);
	}
	
	public override void translateChoice(ref string sChoice)
	{
		
		// Only choices 1 and 2 of the boss dialog are rewritten. Choice 1 becomes the quit command
		// and releases interaction. Choice 2 becomes a talk and shows the same choices again.
		// Other choices pass through unchanged.
		if(Text.Scene27.BossChoices()[1] == sChoice)
		{
			sChoice = "quit job";
			GameData.preventInteraction(false);
		}
		else if(Text.Scene27.BossChoices()[2] == sChoice)
		{
			sChoice = "speak boy";
			m_kGameManager.ChoiceDialog.show(Text.Scene27.BossChoices());
		}
	}
	
	IEnumerator moveToManFloor()
	{
		if(m_bUpstairs)
		{
			m_bMovingUpOrDown = true;
			// The man on the first floor counts as downstairs and is reached by the right
			// down-stairs point.
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveRightDownStairsPosition));
			yield return new WaitForSeconds(1.5f);
		}

		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.ManFloor1.SpeakPosition));
		m_kGameManager.ParserInput.parse("speak boy");
	}
	IEnumerator moveToExpert()
	{
		if(!m_bUpstairs)
		{
			m_bMovingUpOrDown = true;
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftUpStairsPosition));
			yield return new WaitForSeconds(1.5f);
		}
		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Expert.SpeakPosition));
		m_kGameManager.ParserInput.parse("speak boy");
	}
	
	IEnumerator moveToBoss()
	{
		if(m_bUpstairs)
		{
			m_bMovingUpOrDown = true;
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftDownStairsPosition));
			yield return new WaitForSeconds(1.5f);
		}
		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Boss.SpeakPosition));
		// Until JobQuit is set, the boss offers the choice dialog. After that he is simply spoken
		// to.
		if (!ParserValues.getCondition ("JobQuit")) {
			m_kGameManager.ChoiceDialog.show(Text.Scene27.BossChoices());
		} else {
			m_kGameManager.ParserInput.parse("speak boy");
		}
	}
	
	IEnumerator moveToLouise()
	{
		if(m_bUpstairs)
		{
			m_bMovingUpOrDown = true;
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene27.MoveLeftDownStairsPosition));
			yield return new WaitForSeconds(1.5f);
		}
		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Louise.SpeakPosition));
		m_kGameManager.ParserInput.parse("speak boy");
	}
	
	
	public override void startEvent(string sEvent)
	{
		Debug.Log("Event: " + sEvent);
		if("QuitJob" == sEvent)
		{
			ParserValues.addCityCondition("JobQuit");
		}
		else if("MoveUpstairsLeft" == sEvent)
		{
			// Floor events carry a sideways step of 0.4, positive for the left stairs and negative
			// for the right. The sign also sets Jerrod's facing in moveUpstairs and
			// moveDownstairs.
			StartCoroutine(moveUpstairs(0.4f));
		}
		else if("MoveUpstairsRight" == sEvent)
		{
			StartCoroutine(moveUpstairs(-0.4f));
		}	
		else if("MoveDownstairsLeft" == sEvent)
		{
			StartCoroutine(moveDownstairs(0.4f));
		}
		else if("MoveDownstairsRight" == sEvent)
		{
			StartCoroutine(moveDownstairs(-0.4f));
		}else if("ReadClippings" == sEvent)
		{			
			StartCoroutine(clippingSound());
			// The condition is set at once, while the music change follows 3.5 seconds later in
			// clippingSound.
			ParserValues.addCityCondition("NewspaperClipping");
		}else if("Random" == sEvent)
		{
			// Random1 to Random3 are cleared first, so this event leaves just one of them set. For
			// example, a roll of 2 leaves only Random2.
			removeRandomValues();	
			int iRandom = UnityEngine.Random.Range(1,4);
			ParserValues.addCondition("Random" + iRandom.ToString(), true);
		}
	}
	
	IEnumerator clippingSound()
	{	
		yield return new WaitForSeconds(3.5f);
		m_kGameManager.Sound.playMusic("9. Graveyard (parents) - piano", 0.15f, false);	
	}
	
	private void removeRandomValues()
	{
		for(int iIndex = 1; iIndex <= 3; ++iIndex)
		{
			ParserValues.removeCondition("Random" + iIndex.ToString());
		}
	}
	
	public override void change()
	{
		// Clears the extra depth given to Jerrod upstairs before the base change runs.
		if(m_bUpstairs)
		{
			DynamicObjects kDynamicObject = Tools.jerrodDynamic();
			kDynamicObject.addPositionZ(0f,false);
		}
		base.change();
	}
	
	IEnumerator moveDownstairs(float fOffsetX)
	{
		// The event is ignored if Jerrod is already downstairs. The flag flips before any wait, so
		// a repeated event during the wait is ignored too.
		if(!m_bUpstairs)
		{
			yield break;
		}
		
		m_bUpstairs = false;
		
		// With keyboard control Jerrod is stopped and input is blocked. With mouse control the
		// current walk is allowed to finish first.
		if(GameData.keyboardMovement())
		{
			GameData.preventInteraction(true);
			m_kGameManager.Jerrod.MovementKeyboard.changeDirection(WalkDirection.None);
		}
		else
		{
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.waitTillFinished());			
		}
		
		// Moves the second-floor plane to z 1 and resets Jerrod's depth offset to 0, undoing what
		// moveUpstairs set. Jerrod is then shifted sideways by the offset and faces its way: 0.4
		// faces right, -0.4 faces left.
		m_kSecondFloor.transform.position = new Vector3(m_kSecondFloor.transform.position.x, m_kSecondFloor.transform.position.y, 1f);
		DynamicObjects kDynamicObject = Tools.jerrodDynamic();
		kDynamicObject.addPositionZ(0f,false);
		Transform kJerrod = m_kGameManager.Jerrod.Transform;
		kJerrod.position = new Vector3(kJerrod.position.x + fOffsetX, kJerrod.position.y, kJerrod.position.z);
		if(fOffsetX >= 0)
		{
			Tools.lookRight(kJerrod);			
		}
		else
		{
			Tools.lookLeft(kJerrod);			
		}
		
		// During a scripted crossing the caller continues the walk. The step to the fixed floor
		// point and the release of interaction are then skipped here, and the same applies in
		// moveUpstairs.
		if(m_bMovingUpOrDown)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(Defines.Scene27.DownStairsMovePosition));
		GameData.preventInteraction(false);
	}
	
	IEnumerator moveUpstairs(float fOffsetX)
	{
		if(m_bUpstairs)
		{
			yield break;
		}
		
		m_bUpstairs = true;
		
		if(GameData.keyboardMovement())
		{
			m_kGameManager.Jerrod.MovementKeyboard.changeDirection(WalkDirection.None);
			GameData.preventInteraction(true);
		}
		else
		{
			yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.waitTillFinished());	
		}
		
		// The second floor is placed 0.1 in front of the background depth, and Jerrod gets a depth
		// offset of 5. These are the same values that load applies when restoring an upstairs
		// save.
		m_kSecondFloor.transform.position = new Vector3(m_kSecondFloor.transform.position.x, m_kSecondFloor.transform.position.y, Defines.BackgroundPosition - 0.1f);
		DynamicObjects kDynamicObject = Tools.jerrodDynamic();
		kDynamicObject.addPositionZ(5f,false);
		Transform kJerrod = m_kGameManager.Jerrod.Transform;
		kJerrod.position = new Vector3(kJerrod.position.x + fOffsetX, kJerrod.position.y, kJerrod.position.z);
		
		if(fOffsetX >= 0)
		{
			Tools.lookRight(kJerrod);			
		}
		else
		{
			Tools.lookLeft(kJerrod);			
		}
		
		if(m_bMovingUpOrDown)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(Defines.Scene27.UpStairsMovePosition));
		GameData.preventInteraction(false);
	}
	
	public override void load(List<string> asValues) 
	{
		// Missing or empty saved values keep the default ground floor.
		if(null == asValues || 0 == asValues.Count)
		{
			return;
		}
		// saveValues writes bool.ToString, which gives "True" or "False", so the value is
		// lowercased before it is compared with "true".
		if ("true" == asValues[0].ToLower())
		{
			m_bUpstairs = true;
			// Looks up the GameManager itself rather than using the field. It then lowers Jerrod's
			// z by 5 and applies the same upstairs depth setup as moveUpstairs.
			m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
			m_kGameManager.Jerrod.setPosition (new Vector3 (m_kGameManager.Jerrod.getPosition().x, m_kGameManager.Jerrod.getPosition().y, m_kGameManager.Jerrod.getPosition().z - 5f));
			DynamicObjects kDynamicObject = Tools.jerrodDynamic();
			kDynamicObject.addPositionZ(5f,false);
			m_kSecondFloor.transform.position = new Vector3(m_kSecondFloor.transform.position.x, m_kSecondFloor.transform.position.y, Defines.BackgroundPosition - 0.1f);
		}
		else
		{
			m_bUpstairs = false;
		}
	}
	
	public override List<string> saveValues()
	{
		List<string> asValues = new List<string>();
		asValues.Add(m_bUpstairs.ToString());
		return asValues;
	}
}
