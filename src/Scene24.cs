/*
 * Runs the scene with the postman: taps and dialog choices become parser commands, and parser
 * events drive the bell, the postman's trips and the letter plane. The bell path sets RingBell and
 * PostmanGoToBar so the postman is not sent again while he walks or stands at the bar, and speak
 * uses PostmanAtBar to choose between the menu and ringing. m_kLetterObject holds whichever letter
 * plane was placed last, in the mailbox at load or on the table after PlaceLetter, and takeLetter
 * or DestroyMailboxLetter removes it.
 */
using UnityEngine;
using System.Collections;

public class Scene24 : Scene
{
    public GameObject m_kPostmanObject;
    public Texture2D m_kLetter;
    private Postman m_kPostman;
    private ChoiceDialog m_kChoiceDialog;
    private GameObject m_kLetterObject;

    protected override void Awake()
    {
        base.Awake();

        // The mailbox letter only appears when LetterArrived holds and the letter item is not yet
        // in the inventory.
        if(ParserValues.getCondition("LetterArrived") && 
            !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.LetterId]))
        {
            placeLetterInMailbox();
        }

        m_kPostman = (Postman)m_kPostmanObject.GetComponent(typeof(Postman));
        m_kChoiceDialog = Tools.findGameObject<ChoiceDialog>("ChoiceDialog");
    }

    protected override void Update()
    {
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene24.SpawnPosition);
    }

    public override void use(string sCommand)
    {
        // Commands are lowercased first, so Bell and bell both match.
        sCommand = sCommand.ToLower();

        if (sCommand == "bell")
        {
            m_kGameManager.ParserInput.parse("ring bell");
        }
        else if (sCommand == "letter")
        {
            m_kGameManager.ParserInput.parse("acquire letter");
        }
    }

    public override void translateChoice(ref string sChoice)
    {
        // Only the postman menu entry at index 1 is translated; any other choice passes through
        // unchanged.
        if(sChoice == Text.Scene24.PostmanChoices()[1])
        {
            sChoice = "check letter";
        }
    }

    /// <summary>
    /// Always returns string.Empty and never calls the base speak, so other NPC names get no reply;
    /// for Postman the menu opens only while PostmanAtBar holds, otherwise the bell is rung through
    /// the parser.
    /// </summary>
    public override string speak(string sNpc)
    {
        if (sNpc == "Postman")
        {
            if (ParserValues.getCondition("PostmanAtBar"))
            {
                m_kChoiceDialog.show(Text.Scene24.PostmanChoices());
            }
            else
            {
                m_kGameManager.ParserInput.parse("ring bell");
            }
        }

        return string.Empty;
    }

    public override void startEvent(string sEvent)
    {
        Debug.Log("Event: " + sEvent);

        if (sEvent == "GoToBar")
        {
            ParserValues.addCondition("RingBell", false);
        }
        else if (sEvent == "RingBell")
        {
            StartCoroutine(ringBell());
        }
        else if (sEvent == "PostmanStartSpeaking")
        {
            ParserValues.addCondition("PostmanStartSpeaking", true);

            if(!GameData.keyboardMovement())
                m_kChoiceDialog.show(Text.Scene24.PostmanChoices());
        }
        else if(sEvent == "CheckLetter")
        {
            StartCoroutine(m_kPostman.checkLetter());
            // Interaction stays blocked until CheckedLetter or PlaceLetter releases it.
            GameData.preventInteraction(true);
        }
        else if(sEvent == "CheckedLetter")
        {
            ParserValues.addCondition("PostmanCheckedLetter", false);
            GameData.preventInteraction(false);
        }
        else if(sEvent == "GetLetter")
        {
            StartCoroutine(takeLetter());
        }
        else if(sEvent == "GoBehindDoor")
        {
            StartCoroutine(m_kPostman.goBehindDoor());
        }
        else if(sEvent == "PlaceLetter")
        {
            // placeLetter runs as a coroutine, so the flag removal and interaction release below
            // happen at once, about half a second before the letter plane appears.
            StartCoroutine(placeLetter());
            ParserValues.removeCondition("PostmanCheckedLetter");
            GameData.preventInteraction(false);
        }
        else if(sEvent == "DestroyMailboxLetter")
        {
            // The null check covers loads where no letter plane was placed.
            if (m_kLetterObject != null)
                Destroy(m_kLetterObject);
        }
    }

    /// <summary>
    /// Turns Jerrod to HD point (400, 200) before blocking interaction, plays the ring animation,
    /// and plays the bell sound after 0.65 s; interaction returns 0.5 s after the sound, about 1.15
    /// s after blocking.
    /// </summary>
    private IEnumerator ringBell()
    {
        ParserValues.addCondition("RingBell", true);
        
        Jerrod kJerrod = m_kGameManager.Jerrod;
        yield return StartCoroutine(kJerrod.Movement.startLookAt(Calculator.HdPixelToUnity(new Vector2(400.0f, 200.0f))));
        GameData.preventInteraction(true);

        m_kGameManager.Jerrod.Animation.start("RingBell", false);
        yield return new WaitForSeconds(0.65f);
         
        m_kGameManager.Sound.playSfx("RingBell", 1.0f);

        // Only a ring while the postman is neither on his way nor at the bar sends him;
        // PostmanGoToBar is set right after starting his walk, so later rings just play the sound.
        if(!ParserValues.getCondition("PostmanGoToBar") && 
            !ParserValues.getCondition("PostmanAtBar"))
        {
            StartCoroutine(m_kPostman.goToBar());
            ParserValues.addCondition("PostmanGoToBar", true);
        }


        yield return new WaitForSeconds(0.5f);
        GameData.preventInteraction(false);
        yield return null;
    }

    /// <summary>
    /// After the postman's TakeStand animation and 0.5 s, sets LetterOnTable and places the letter
    /// plane at the bottom placement tilted 30 degrees and turned 180, registered as touch texture
    /// 0 so it can be tapped.
    /// </summary>
    private IEnumerator placeLetter()
    {
        m_kPostman.Animation.start("TakeStand", false);
        yield return new WaitForSeconds(0.5f);

        ParserValues.addCondition("LetterOnTable", true);

        PlanePositioningBottom kBottomPositioning = new PlanePositioningBottom();
        kBottomPositioning.setTextures(new Texture2D[] { m_kLetter });
        kBottomPositioning.placePlanes();
        m_kLetterObject = kBottomPositioning.Planes[0];
        m_kLetterObject.transform.localEulerAngles = new Vector3(30.0f, 180.0f, 0.0f);
        m_kGameManager.InputTouch.addTexture(m_kLetter, 0);
        yield return null;
    }

    /// <summary>
    /// Same plane as placeLetter but moved to HD point (315, 60) and turned 210 degrees; it is not
    /// added to InputTouch.
    /// </summary>
    private void placeLetterInMailbox()
    {
        PlanePositioningBottom kBottomPositioning = new PlanePositioningBottom();
        kBottomPositioning.setTextures(new Texture2D[] { m_kLetter });
        kBottomPositioning.placePlanes();
        m_kLetterObject = kBottomPositioning.Planes[0];
        m_kLetterObject.transform.position = Calculator.HdPixelToUnity(new Vector2(315.0f, 060.0f));
        m_kLetterObject.transform.localEulerAngles = new Vector3(30.0f, 210.0f, 0.0f);
    }

    /// <summary>
    /// Adds one envelope item at once, before any animation, then turns Jerrod left, plays
    /// TakeStand and after 0.5 s plays the sound, drops touch texture 0 and destroys the plane; the
    /// index matches the one placeLetter registers.
    /// </summary>
    private IEnumerator takeLetter()
    {
        new ItemHandler().addItem(Defines.Items.EnvelopeId, 1);

        yield return m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition() + Vector3.left);
        m_kGameManager.Jerrod.Animation.start("TakeStand", false);
        yield return new WaitForSeconds(0.5f);

        m_kGameManager.Sound.playSfx("TakeLetter");
        m_kGameManager.InputHandler.InputTouch.removeTexture(0);
        Destroy(m_kLetterObject);
    }
}
