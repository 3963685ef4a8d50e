/*
 * Plays out what happens after scene 118, based on the conditions set there. Awake shows one team
 * and attaches a Movement to the group of animals and wagon. It then branches on "AnimalsDrank":
 * if that is set, the group drives off, and if not, the animals walk away to drink. Each branch
 * first checks its safety condition, "TiedWheels" or "UntiedAnimals", and without it runs
 * carriageCrash, which ends in Jerrod's death. A good drive reaches scene 60 through "ResumeMap",
 * and a finished drinking trip sets conditions and returns to scene 118.
 */
using UnityEngine;
using System.Collections;

public class Scene119 : Scene
{
    public TrekMules m_kMule1;
    public TrekMules m_kMule2;
    public TrekMules m_kMule3;
    public TrekMules m_kMule4;
    public Oxen m_kOxen1;
    public Oxen m_kOxen2;
    public Oxen m_kOxen3;
    public Oxen m_kOxen4;
    public TrekCarriage m_kCarriage;
    public GameObject m_kAnimalsWithWagon;

    private Movement m_kAnimalsWithWagonMovement;
    private Vector3 m_kStartPosition = Vector3.zero;


    protected override void Awake()
    {
        base.Awake();

        m_kGameManager.Jerrod.Animation.startIdleAnimation();
        m_kGameManager.Sound.playMusic("Wind", 0.45f, true);
        m_kGameManager.Jerrod.DynamicObjects.changeSize(0.0f, 0.0f);

        m_kStartPosition = m_kAnimalsWithWagon.transform.position;
        // The Movement component is added at runtime and moves the whole animals-and-wagon group;
        // its speed of 7 is raised to 20 in carriageCrash.
        m_kAnimalsWithWagonMovement = m_kAnimalsWithWagon.AddComponent<Movement>();
        m_kAnimalsWithWagonMovement.Speed = 7.0f;

        if (ParserValues.getCondition("HasMules"))
        {
            m_kOxen1.hide();
            m_kOxen2.hide();
            m_kOxen3.hide();
            m_kOxen4.hide();
        }
        else
        {
            m_kMule1.hide();
            m_kMule2.hide();
            m_kMule3.hide();
            m_kMule4.hide();
        }

        if (ParserValues.getCondition("AnimalsDrank"))
        {
            // Clearing "AnimalsDrank" here means scene 118 will again use its 240-second countdown
            // and record "ReachedScene118" on the next visit.
            ParserValues.removeCondition("AnimalsDrank");
            StartCoroutine(driveWithCarriage());
        }
        else
        {
            StartCoroutine(animalsDrink());
        }
    }

    private IEnumerator driveWithCarriage()
    {
        // Driving off without tied wheels leads to the crash. The crash runs as its own coroutine
        // while yield break ends this one.
        if(!ParserValues.getCondition("TiedWheels"))
        {
            StartCoroutine(carriageCrash());
            yield break;
        }
        if (ParserValues.getCondition("HasMules"))
            animateWalkMules();
        else
            animateWalkOxen();

        // The animals keep walking until the group reaches the HD pixel point (550, 120); only
        // then do they switch to idle and the map resumes.
        yield return StartCoroutine(m_kAnimalsWithWagonMovement.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(550.0f, 120.0f))));

        if (ParserValues.getCondition("HasMules"))
            animateIdleMules();
        else
           animateIdleOxen();

        startEvent("ResumeMap");
        yield return null;
    }

    private IEnumerator animalsDrink()
    {
        // The animals can only go to drink once they have been untied; otherwise the crash
        // sequence plays instead.
        if(!ParserValues.getCondition("UntiedAnimals"))
        {
            StartCoroutine(carriageCrash());
            yield break;
        }
        // The carriage is hidden because only the animals walk away in this sequence.
        m_kCarriage.hide();
        moveAnimals();
        yield return null;
    }

    private void moveAnimals()
    {
        if (ParserValues.getCondition("HasMules"))
        {
            // Each animal gets its own drinking spot and return point in HD pixels, and the four
            // coroutines run at the same time.
            StartCoroutine(moveMule(m_kMule1, new Vector2(480.0f, 55.0f), new Vector2(1050.0f, 700.0f)));
            StartCoroutine(moveMule(m_kMule2, new Vector2(520.0f, 55.0f), new Vector2(1070.0f, 700.0f)));
            StartCoroutine(moveMule(m_kMule3, new Vector2(500.0f, 55.0f), new Vector2(1050.0f, 650.0f)));
            StartCoroutine(moveMule(m_kMule4, new Vector2(540.0f, 55.0f), new Vector2(1070.0f, 650.0f)));
        }
        else
        {
            StartCoroutine(moveOx(m_kOxen1, new Vector2(480.0f, 55.0f), new Vector2(1050.0f, 700.0f)));
            StartCoroutine(moveOx(m_kOxen2, new Vector2(520.0f, 55.0f), new Vector2(1070.0f, 700.0f)));
            StartCoroutine(moveOx(m_kOxen3, new Vector2(500.0f, 55.0f), new Vector2(1050.0f, 650.0f)));
            StartCoroutine(moveOx(m_kOxen4, new Vector2(540.0f, 55.0f), new Vector2(1070.0f, 650.0f)));
        }
    }

    /// <summary>
    /// Walks one mule to its drinking spot, plays the drink loop for 2.5 seconds, then walks it to
    /// its end point and leaves it standing. After that it sets the return conditions and starts
    /// the change back to scene 118. All four animal coroutines do this when they finish.
    /// </summary>
    private IEnumerator moveMule(TrekMules kAnimal, Vector2 kStartPosition, Vector2 kEndPosition)
    {
        kAnimal.Animation.start("Mule_Walk", true);
        yield return StartCoroutine(kAnimal.Movement.moveToHd(kStartPosition));

        kAnimal.Animation.start("Mule_Drink", true);
        yield return new WaitForSeconds(2.5f);

        kAnimal.Animation.start("Mule_Walk", true);
        yield return StartCoroutine(kAnimal.Movement.moveToHd(kEndPosition));

        kAnimal.Animation.start("Mule_Stand", true);
        ParserValues.addCityCondition("AnimalsReturn");
        ParserValues.addCityCondition("AnimalsDrank");
        StartCoroutine(changeScene(118));
    }

    /// <summary>
    /// Same walk, drink, walk and stand sequence as moveMule, using the ox animation names.
    /// </summary>
    private IEnumerator moveOx(Oxen kAnimal, Vector2 kStartPosition, Vector2 kEndPosition)
    {
        kAnimal.Animation.start("OxWalk", true);
        yield return StartCoroutine(kAnimal.Movement.moveToHd(kStartPosition));

        kAnimal.Animation.start("OxDrink", true);
        yield return new WaitForSeconds(2.5f);

        kAnimal.Animation.start("OxWalk", true);
        yield return StartCoroutine(kAnimal.Movement.moveToHd(kEndPosition));

        kAnimal.Animation.start("OxIdle", true);
        ParserValues.addCityCondition("AnimalsReturn");
        ParserValues.addCityCondition("AnimalsDrank");
        StartCoroutine(changeScene(118));
    }

    /// <summary>
    /// Triples the walk animation speed and raises the group speed to 20, then drives to (925,
    /// 550). It then switches the wagon to its crash animation, moves on to (875, 475) and starts
    /// Jerrod's death.
    /// </summary>
    private IEnumerator carriageCrash()
    {
        if (ParserValues.getCondition("HasMules"))
        {
            muleWalkSpeed(3.0f);
            animateWalkMules();
        }
        else
        {
            oxWalkSpeed(3.0f);
            animateWalkOxen();
        }

        m_kAnimalsWithWagonMovement.Speed = 20.0f;
        m_kCarriage.Animation.speedFor(3.0f, "WagonDrive");
        // The wagon's drive loop starts only when the wheels are untied. When the crash comes from
        // animalsDrink with the wheels tied, the wagon keeps its current animation.
        if (!ParserValues.getCondition("TiedWheels"))
        {
            m_kCarriage.Animation.start("WagonDrive", true);
        }
        yield return StartCoroutine(m_kAnimalsWithWagonMovement.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(925.0f, 550.0f))));

        m_kCarriage.Animation.start("WagonCrash", true);
        yield return StartCoroutine(m_kAnimalsWithWagonMovement.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(875.0f, 475.0f))));
        StartCoroutine(m_kGameManager.jerrodDies());
        yield return null; 
    }

    /// <summary>
    /// Sets the playback speed of the walk clip on all four mules; oxWalkSpeed does the same for
    /// the oxen.
    /// </summary>
    private void muleWalkSpeed(float fSpeed)
    {
        m_kMule1.Animation.speedFor(fSpeed, "Mule_Walk");
        m_kMule2.Animation.speedFor(fSpeed, "Mule_Walk");
        m_kMule3.Animation.speedFor(fSpeed, "Mule_Walk");
        m_kMule4.Animation.speedFor(fSpeed, "Mule_Walk");
    }

    private void oxWalkSpeed(float fSpeed)
    {
        m_kOxen1.Animation.speedFor(fSpeed, "OxWalk");
        m_kOxen2.Animation.speedFor(fSpeed, "OxWalk");
        m_kOxen3.Animation.speedFor(fSpeed, "OxWalk");
        m_kOxen4.Animation.speedFor(fSpeed, "OxWalk");
    }

    /// <summary>
    /// These looping helpers act on all four animals of one kind, and their callers choose the kind
    /// by "HasMules".
    /// </summary>
    private void animateWalkMules()
    {
        m_kMule1.Animation.start("Mule_Walk", true);
        m_kMule2.Animation.start("Mule_Walk", true);
        m_kMule3.Animation.start("Mule_Walk", true);
        m_kMule4.Animation.start("Mule_Walk", true);
    }

    private void animateWalkOxen()
    {
        m_kOxen1.Animation.start("OxWalk", true);
        m_kOxen2.Animation.start("OxWalk", true);
        m_kOxen3.Animation.start("OxWalk", true);
        m_kOxen4.Animation.start("OxWalk", true);
    }

    private void animateIdleMules()
    {
        m_kMule1.Animation.start("Mule_Stand", true);
        m_kMule2.Animation.start("Mule_Stand", true);
        m_kMule3.Animation.start("Mule_Stand", true);
        m_kMule4.Animation.start("Mule_Stand", true);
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

    /// <summary>
    /// Only "ResumeMap" is handled here: it records "AfterScene118" and loads scene 60.
    /// </summary>
    public override void startEvent(string sEvent)
    {
        if (sEvent == "ResumeMap")
        {
            ParserValues.addCityCondition("AfterScene118");
            StartCoroutine(changeScene(60));
        }
    }

    /// <summary>
    /// Empty overrides, so items and clicks have no effect in this scene.
    /// </summary>
    public override void useItemWith(string sItem, string sObject) { }

    public override void use(string sCommand) { }
}
