/*
 * Runs an oxen-and-wagon cutscene. In the normal case, the wagon group drives to HD (550,120), and
 * ResumeMap then sets "AfterScene118" and changes to scene 60. With m_bOxenCrash set, the hero is
 * shrunk to zero size and a faster crash run replaces the drive. animalsDrink either crashes
 * (without "UntiedAnimals") or hides the carriage and sends each ox to drink and walk off, which
 * ends in a change to scene 118. The oxen, carriage and group object are read in Awake and the
 * coroutines, so they must be assigned beforehand.
 */
using UnityEngine;
using System.Collections;

public class OuttakeScene119 : Scene
{
	/// <summary>
	/// Read in both Awake and driveWithCarriage, so it must be set before Awake runs.
	/// </summary>
	public bool m_bOxenCrash;
	
	public Oxen m_kOxen1;
	public Oxen m_kOxen2;
	public Oxen m_kOxen3;
	public Oxen m_kOxen4;
	public TrekCarriage m_kCarriage;
	
	public GameObject m_kAnimalsWithWagon;
	
	private Movement m_kAnimalsWithWagonMovement;
	private Vector3 m_kStartPosition = Vector3.zero;
	
    public OuttakeScene119() : base()
    {
    }
	
	protected override void Awake()
	{
		base.Awake();
		
		// In a crash the hero is hidden by shrinking it to zero size. Otherwise the hero is moved
		// to the HD origin.
		if (m_bOxenCrash)
			m_kGameManager.Jerrod.DynamicObjects.changeSize(0f, 0f);
		else
			m_kGameManager.Jerrod.Transform.position = Calculator.HdPixelToUnity(new Vector2(0, 0));
		m_kStartPosition = m_kAnimalsWithWagon.transform.position;
		
		// The Movement is added at runtime with speed 7. carriageCrash raises it to 20.
		m_kAnimalsWithWagonMovement = m_kAnimalsWithWagon.AddComponent<Movement>();
		m_kAnimalsWithWagonMovement.Speed = 7f;
		
		StartCoroutine(driveWithCarriage());
	}
	
	private IEnumerator driveWithCarriage()
	{
		if (m_bOxenCrash)
		{
			StartCoroutine(carriageCrash());
			yield break;
		}
		
		animateWalkOxen();
		// Idle and the ResumeMap event wait until the group has arrived.
		yield return StartCoroutine(m_kAnimalsWithWagonMovement.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(550, 120))));
		animateIdleOxen();
		
		startEvent("ResumeMap");
		yield return null;
	}
	
	private IEnumerator animalsDrink()
	{
		if (!ParserValues.getCondition("UntiedAnimals"))
		{
			StartCoroutine(carriageCrash());
			yield break;
		}
		
		m_kCarriage.hide();
		moveAnimals();
		yield return null;
	}
	
	private void moveAnimals()
	{
		// All four oxen run at the same time, each with its own drinking spot and exit spot.
		StartCoroutine(moveOx(m_kOxen1, new Vector2(480, 55), new Vector2(1050, 700)));
		StartCoroutine(moveOx(m_kOxen2, new Vector2(520, 55), new Vector2(1070, 700)));
		StartCoroutine(moveOx(m_kOxen3, new Vector2(500, 55), new Vector2(1050, 650)));
		StartCoroutine(moveOx(m_kOxen4, new Vector2(540, 55), new Vector2(1070, 650)));
	}
	
	private IEnumerator moveOx(Oxen kAnimal, Vector2 kStartPosition, Vector2 kEndPosition)
	{
		// move to drink
		kAnimal.Animation.start("OxWalk", true);
		yield return StartCoroutine(kAnimal.Movement.moveToHd(kStartPosition));
		kAnimal.Animation.start("OxDrink", true);
		yield return new WaitForSeconds(2.5f);
		// move away
		kAnimal.Animation.start("OxWalk", true);
		yield return StartCoroutine(kAnimal.Movement.moveToHd(kEndPosition));
		kAnimal.Animation.start("OxIdle", true);
		
		// This runs once per ox, so the first ox to finish starts the change to scene 118.
		ParserValues.addCityCondition("AnimalsReturn");
		
		ParserValues.addCityCondition("AnimalsDrank");
		
		StartCoroutine(changeScene(118));
	}
	
	private IEnumerator carriageCrash()
	{
		// The crash plays OxWalk and WagonDrive at 3x and moves at speed 20 to (925,550). It then
		// switches to WagonCrash while moving on to (875,475).
		oxWalkSpeed(3.0f);
		animateWalkOxen();
		m_kAnimalsWithWagonMovement.Speed = 20f;
		m_kCarriage.Animation.speedFor(3.0f, "WagonDrive");
		m_kCarriage.Animation.start("WagonDrive", true);
		yield return StartCoroutine(m_kAnimalsWithWagonMovement.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(925, 550))));
		m_kCarriage.Animation.start("WagonCrash", true);
		yield return StartCoroutine(m_kAnimalsWithWagonMovement.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(875, 475))));
		animateIdleOxen();
		yield return null;
	}
	
	private void oxWalkSpeed(float fSpeed)
	{
		m_kOxen1.Animation.speedFor(fSpeed, "OxWalk");
		m_kOxen2.Animation.speedFor(fSpeed, "OxWalk");
		m_kOxen3.Animation.speedFor(fSpeed, "OxWalk");
		m_kOxen4.Animation.speedFor(fSpeed, "OxWalk");
	}
	
	private void animateWalkOxen()
	{
		m_kOxen1.Animation.start("OxWalk", true);
		m_kOxen2.Animation.start("OxWalk", true);
		m_kOxen3.Animation.start("OxWalk", true);
		m_kOxen4.Animation.start("OxWalk", true);
	}
	
	private void animateIdleOxen()
	{
		m_kOxen1.Animation.start("OxIdle", true);
		m_kOxen2.Animation.start("OxIdle", true);
		m_kOxen3.Animation.start("OxIdle", true);
		m_kOxen4.Animation.start("OxIdle", true);
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public override void startEvent (string sEvent)
	{
		if (sEvent == "ResumeMap")
		{
			ParserValues.addCityCondition("AfterScene118");
			StartCoroutine(changeScene(60));
		}
	}
	
	public override void useItemWith(string sItem, string sObject)
	{
	
	}
	
	public override void use(string sCommand)
	{
	
	}
}
