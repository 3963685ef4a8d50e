/*
 * Runs the wagon scene in which Jerrod has to secure the team before it bolts. Awake shows only
 * the mules or only the oxen, chooses a countdown length, starts it and places Jerrod. Update
 * raises "AnimalsMoving" once that countdown runs out. Tying the wheels can raise the same
 * condition earlier. startEvent carries out the tie, untie and leave actions, which move on to
 * scene 119, and use turns clicks on the animals or the wagon into parser commands.
 */
using UnityEngine;

public class Scene118 : Scene
{
    public TrekMules m_kMule1;
    public TrekMules m_kMule2;
    public TrekMules m_kMule3;
    public TrekMules m_kMule4;
    public Oxen m_kOxen1;
    public Oxen m_kOxen2;
    public Oxen m_kOxen3;
    public Oxen m_kOxen4;
    public UseObject m_kCarriage;

    private Jerrod m_kJerrod;
    private Timer m_kMuleStartRunningTimer = new Timer();
    private float m_fMuleStartRunningTime;

    protected override void Awake()
    {
        base.Awake();

        m_kGameManager.Sound.playMusic("Wind", 0.45f, true);

        GameData.preventInteraction(false);
        GameData.cutScene(false);

        m_kJerrod = m_kGameManager.Jerrod;

        // Only one team is shown: the "HasMules" condition picks mules, otherwise oxen.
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

        // The countdown is 320 seconds if the animals already drank and 240 seconds otherwise, and
        // only the second case records "ReachedScene118".
        if(ParserValues.getCondition("AnimalsDrank"))
        {
            m_fMuleStartRunningTime = 320.0f;
        }
        else
        {
            m_fMuleStartRunningTime = 240.0f;
            ParserValues.addCondition("ReachedScene118");
        }
        m_kMuleStartRunningTimer.start();

        // If the wheels were tied on an earlier visit, the animals are marked as moving at once
        // instead of after the countdown.
        if (ParserValues.getCondition("TiedWheels"))
        {
            ParserValues.addCondition("AnimalsMoving");
        }

        m_kJerrod = m_kGameManager.Jerrod;
        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(255.0f, 430.0f)));

        m_akUseObjects.Add(m_kCarriage);
    }

    protected override void Update()
    {
        // The IsRunning check together with stop() makes this fire only once; without stop() the
        // condition would be added again every frame.
        if (m_kMuleStartRunningTimer.IsRunning && m_kMuleStartRunningTimer.timeElapsedInSeconds() >= m_fMuleStartRunningTime)
        {
            m_kMuleStartRunningTimer.stop();
            ParserValues.addCondition("AnimalsMoving");
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "MuleStartRunning")
        {
            StartCoroutine(changeScene(119));
        }
        else if (sEvent == "TieWheel")
        {
            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("PutChainOnWheel"));
            ParserValues.addCityCondition("TiedWheels");
            // Tying the wheel after the animals have drunk starts them moving right away, without
            // waiting for the countdown.
            if(ParserValues.getCondition("AnimalsDrank")) 
            {
                ParserValues.addCondition("AnimalsMoving");
            }
        }
        else if (sEvent == "UntieAnimals")
        {
            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("UniteAnimal"));
            ParserValues.addCityCondition("UntiedAnimals");
            StartCoroutine(changeScene(119));
        }
        else if (sEvent == "NextScene")
        {
            // "AnimalsMoving" is cleared before the scene change so the flag is not left set on
            // the way to scene 119.
            ParserValues.removeCondition("AnimalsMoving");
            StartCoroutine(changeScene(119));
        }
        else
            base.startEvent(sEvent);
    }

    public override void use(string sCommand)
    {
        // A single trailing digit is cut off so that numbered click targets such as "Mule3" or
        // "Ox1" match the plain names below. Only one digit is removed, and an empty command skips
        // the cut and then matches nothing.
        if (sCommand.Length > 0)
        {
            char lastChar = sCommand[sCommand.Length - 1];
            if (char.IsNumber(lastChar))
                sCommand = StringHelper.cutString(sCommand, 0, sCommand.Length - 1);
        }

        if (sCommand == "Mule" || sCommand == "Ox")
        {
            m_kGameManager.ParserInput.parse("untie animals");
        }
        else if (sCommand == "Wagon")
        {
            m_kGameManager.ParserInput.parse("apply chain");
        }
    }

    public override string debugState()
    {
        // Reports the countdown's elapsed seconds for the debug display.
        return "OxTime: " + m_kMuleStartRunningTimer.timeElapsedInSeconds();
    }
}
