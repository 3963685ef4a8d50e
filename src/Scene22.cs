/*
 * Runs the bank scene by turning choice-dialog text, NPC talk and named parser events into teller
 * and MrQuail coroutines, ParserValues conditions and the banker menu. Awake caches the MrQuail
 * and Banker components and the ChoiceDialog, which the dialog and event handlers rely on, so it
 * must run before them. Conditions such as TellerGiveMoney, MrQuailInOffice and TellerAtWindow
 * decide which branch runs. parserValues strips the short-lived ones from the condition dictionary
 * it returns. Whenever the banker menu is reopened, holding the statement item selects
 * BankerChoicesWithoutQuail instead of BankerChoices.
 */
using UnityEngine;
using System.Collections;

public class Scene22 : Scene
{
    public GameObject m_kQuailObject;
    public GameObject m_kBankTellerObject;
    private ChoiceDialog m_kChoiceDialog;
    private MrQuail m_kQuail;
    private Banker m_kBanker;

    protected override void Awake()
    {
        base.Awake();

        // Once ShipLeft holds, the MiniShip object, the ship plane and its InputTouch texture are
        // removed before anything else is set up.
        if (ParserValues.getCondition("ShipLeft"))
        {
            DestroyImmediate(GameObject.Find("MiniShip"));
            DestroyImmediate(Tools.findPlane("ship"));
            m_kGameManager.InputTouch.removeTexture("ship");
        }
            
        m_kGameManager.Sound.playMusic("BankWorking", 0.1f, true);
        // GetComponent returns a plain Component, hence the casts; the two inspector objects must
        // carry MrQuail and Banker components for the later calls to work.
        m_kQuail = (MrQuail)m_kQuailObject.GetComponent(typeof(MrQuail));
        m_kBanker = (Banker)m_kBankTellerObject.GetComponent(typeof(Banker));
        m_kChoiceDialog = Tools.findGameObject<ChoiceDialog>("ChoiceDialog");
    }

    /// <summary>
    /// Replaces the base update with only a debug outline of the teller window in HD pixels (x
    /// 1125, y 170, 145 by 130); the base Update is not called.
    /// </summary>
    protected override void Update()
    {
        // Window
        DebugDraw.hdRectangle(1125, 170, 145, 130, Color.blue, 5.0f);
    }

    /// <summary>
    /// Rewrites a picked menu line into the parser command it stands for by comparing it with the
    /// menu lists; the branches are tested in order, the first match wins, and a line matching none
    /// keeps its text.
    /// </summary>
    public override void translateChoice(ref string sChoice)
    {
        if (sChoice == Text.Scene22.BankerChoices()[Defines.Scene22.ChoiceAskForQuail])
        {
            sChoice = "speak boss";
        }
        else if (sChoice == Text.Scene22.BankerChoices()[Defines.Scene22.AskBankerForMoney]
            && ParserValues.getCondition("MrQuailInOffice"))
        {
            sChoice = "acquire saving";
        }
        else if (sChoice == Text.Scene22.BankerChoices()[Defines.Scene22.AskBankerCheckAccount])
        {
            sChoice = "check account";

            // After this command the banker menu is shown again at once, so the dialog stays open
            // for the next pick.
            if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
            else
                m_kChoiceDialog.show(Text.Scene22.BankerChoices());
        }
        else if (sChoice == Text.Scene22.BankerChoices()[Defines.Scene22.HoldUpBank])
        {
            sChoice = "hold up bank";

            if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
            else
                m_kChoiceDialog.show(Text.Scene22.BankerChoices());
        }
        else if (sChoice == Text.Scene22.MrQuailChoices()[Defines.Scene22.AskQuailForStatement])
        {
            sChoice = "ask statement";

            // The menu only reopens when MrQuail is already in the office; otherwise sChoice is
            // still rewritten but no menu appears.
            if(ParserValues.getCondition("MrQuailInOffice"))
            {
                if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                    m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
                else
                    m_kChoiceDialog.show(Text.Scene22.BankerChoices());
            }
        }
        else if (sChoice == Text.Scene22.MrQuailChoices()[Defines.Scene22.AskQuailForMoney])
        {
            sChoice = "acquire saving";
        }
        else if (sChoice == "Bye" && !ParserValues.getCondition("MrQuailInOffice"))
        {
            StartCoroutine(m_kQuail.goToOffice());
        }
    }

    /// <summary>
    /// For TheTeller this returns string.Empty in both cases, either opening the banker menu at the
    /// window or walking Jerrod over; every other NPC name goes to the base handler.
    /// </summary>
    public override string speak(string sNpc)
    {
        if (sNpc == "TheTeller")
        {
            if (ParserValues.getCondition("TellerAtWindow"))
            {
                if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                    m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
                else
                    m_kChoiceDialog.show(Text.Scene22.BankerChoices());

                return string.Empty;
            }
            else
            {
                // When the teller is not at the window, Jerrod is walked toward the counter
                // instead and no menu opens here.
                StartCoroutine(goToBanker());

                return string.Empty;
            }
        }

        return base.speak(sNpc);
    }

    /// <summary>
    /// Waits until the mouse-driven walk to HD point (1200, 220) finishes, then turns Jerrod toward
    /// one unit along -z from where he stands, without waiting for the turn.
    /// </summary>
    private IEnumerator goToBanker()
    {
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(new Vector2(1200.0f, 220.0f)));
        StartCoroutine(m_kGameManager.Jerrod.lookAtPosition(m_kGameManager.Jerrod.getPosition() + Vector3.back));
    }

    /// <summary>
    /// Spawning is fixed for every colour, always at Defines.Scene22.SpawnPosition.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene22.SpawnPosition);
    }

    /// <summary>
    /// Handles events by name, one branch per name, first match wins.
    /// </summary>
    public override void startEvent(string sEvent)
    {
        Debug.Log("Event: " + sEvent);

        if (sEvent == "TellerGoToWindow")
        {
            StartCoroutine(m_kBanker.goToWindow());
        }
        else if(sEvent == "TellerStartSpeaking")
        {
            // Clears the flag that raised this event; in mouse mode the banker menu opens, while
            // with keyboard movement no menu is shown.
            ParserValues.addCondition("TellerStartSpeaking", false);

            if(!GameData.keyboardMovement())
            {
                if(ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                    m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
                else
                    m_kChoiceDialog.show(Text.Scene22.BankerChoices());
            }
        }
        else if(sEvent == "TellerGoToQuail")
        {
            // Interaction stays blocked and MrQuail's work paused from here until QuailGoToOffice
            // undoes both; QuailReachedJerrod releases interaction earlier only under keyboard
            // movement.
            StartCoroutine(m_kBanker.goToQuail());
            GameData.preventInteraction(true);
            m_kQuail.PauseWork = true;
        }
        else if (sEvent == "MrQuailGoToJerrod")
        {
            ParserValues.addCondition("TellerSpeakToQuail", false);
            StartCoroutine(m_kBanker.Movement.startLookAt(m_kQuail.getPosition()));
            StartCoroutine(m_kQuail.goToJerrod());
        }
        else if (sEvent == "QuailGoToOffice")
        {
            // Ends the MrQuail visit by restoring interaction and work, halting the teller,
            // turning MrQuail toward the teller and sending him to the office.
            GameData.preventInteraction(false);
            m_kQuail.PauseWork = false;
            m_kBanker.pauseMovement();
            StartCoroutine(m_kQuail.Movement.startLookAt(m_kBanker.getPosition()));
            StartCoroutine(m_kQuail.goToOffice());

            // When BankTellerGiveMoney has set TellerGiveMoney, the teller is handing over money,
            // so its return to work is skipped; giveMoney removes the flag later.
            if(!ParserValues.getCondition("TellerGiveMoney"))
                StartCoroutine(m_kBanker.startWorkingAfterMessage());

            ParserValues.addCondition("QuailSpeakToJerrod", false);
            ParserValues.addCondition("SpeakedMrQuail", true);
        }
        else if (sEvent == "QuailReachedJerrod")
        {
            // With mouse input the quail menu opens while interaction is still blocked; with
            // keyboard movement no menu opens and interaction is released instead.
            ParserValues.addCondition("QuailReachedJerrod", false);

            if(!GameData.keyboardMovement())
            {
                m_kChoiceDialog.show(Text.Scene22.MrQuailChoices());
            }
            else
            {
                GameData.preventInteraction(false);
            }
        }
        else if (sEvent == "TellerStartWorking")
        {
            ParserValues.addCondition("TellerWorking", true);
            m_kBanker.startWorking();
        }
        else if (sEvent == "TellerGoToWindow")
        {
            StartCoroutine(m_kBanker.goBehindCounter());
        }
        else if (sEvent == "BankerGoBehindCounter")
        {
            StartCoroutine(m_kBanker.goBehindCounter());
        }
        else if (sEvent == "GetMoney")
        {
            // Marks the account as emptied for the city before paying out through giveMoney.
            ParserValues.addCondition("GiveMoney", false);
            ParserValues.addCityCondition("BankAccountEmpty");

            giveMoney();
        }
        else if (sEvent == "BankTellerGiveMoney")
        {
            // Setting TellerGiveMoney makes a later QuailGoToOffice leave the teller paused; both
            // characters are turned toward each other before the teller's giveMoney coroutine
            // starts.
            ParserValues.addCityCondition("HasAccountNumber");

            m_kBanker.pauseMovement();
            ParserValues.addCondition("TellerGiveMoney", true);
            StartCoroutine(m_kQuail.Movement.startLookAt(m_kBanker.getPosition()));
            StartCoroutine(m_kBanker.Movement.startLookAt(m_kQuail.getPosition()));
            StartCoroutine(m_kBanker.giveMoney());
        }
        else if (sEvent == "GetAccountNumber")
        {
            ParserValues.addCityCondition("HasAccountNumber");
            ParserValues.addCityCondition("SpeakedMrQuail");
        }
        else if(sEvent == "OpenMoneyDrawer")
        {
            StartCoroutine(m_kBanker.openMoneyDrawer());
        }
        else if(sEvent == "ShowChoices")
        {
            if (!GameData.keyboardMovement())
            {
                if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                    m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
                else
                    m_kChoiceDialog.show(Text.Scene22.BankerChoices());
            }
        }
        else if (sEvent == "QuailGoBack")
        {
            StartCoroutine(m_kQuail.goToOffice());
        }
        else if (sEvent == "JerrodGoCounter")
        {
            // Nothing happens when Jerrod's HD position already lies inside CounterRect, so he is
            // not walked to CounterPoint again.
            if(Defines.Scene22.CounterRect.Contains(m_kGameManager.Jerrod.getHdPosition()))
            {
                return;
            }

            StartCoroutine(jerrodGoToCounter());
        }
        else if (sEvent == "ClosedWindow")
        {
            ParserValues.addCondition("ClosedWindow", true);
        }
        else if (sEvent == "!ClosedWindow")
        {
            ParserValues.removeCondition("ClosedWindow");
        }
    }

    /// <summary>
    /// Walks Jerrod to CounterPoint, waiting for arrival, then turns him toward -z without waiting.
    /// </summary>
    private IEnumerator jerrodGoToCounter()
    {
        Jerrod kJerrod = m_kGameManager.Jerrod;
        yield return StartCoroutine(kJerrod.Movement.moveToHd(Defines.Scene22.CounterPoint));
        StartCoroutine(kJerrod.Movement.startLookAt(kJerrod.getPosition() + Vector3.back));
    }

    /// <summary>
    /// Pays out Defines.Scene22.BankMoney: both characters play GiveSthToChar, interaction is
    /// restored, the banker menu reopens in mouse mode, and TellerGiveMoney is removed so a
    /// following QuailGoToOffice lets the teller resume work.
    /// </summary>
    private void giveMoney()
    {
        m_kBanker.Animation.start("GiveSthToChar", false);
        m_kGameManager.Jerrod.Animation.start("GiveSthToChar", false);

        GameData.addMoney(Defines.Scene22.BankMoney);
        GameData.preventInteraction(false);

        if (!GameData.keyboardMovement())
        {
            if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StatementId]))
                m_kChoiceDialog.show(Text.Scene22.BankerChoicesWithoutQuail());
            else
                m_kChoiceDialog.show(Text.Scene22.BankerChoices());
        }

        ParserValues.removeCondition("TellerGiveMoney");
    }

    /// <summary>
    /// Takes the dictionary from ParserValues.Conditions, removes the five listed keys where
    /// present, and returns it.
    /// </summary>
    public override System.Collections.Generic.Dictionary<string, bool> parserValues()
    {
        System.Collections.Generic.Dictionary<string, bool> kValues = ParserValues.Conditions;

        System.Collections.Generic.List<string> kRemoveKeys = new System.Collections.Generic.List<string>();
        kRemoveKeys.Add("TellerGiveMoney");
        kRemoveKeys.Add("TellerAtWindow");
        kRemoveKeys.Add("TellerStartSpeaking");
        kRemoveKeys.Add("MrQuailInOffice");
        kRemoveKeys.Add("MrQuailGoBack");

        for(int i = 0; i < kRemoveKeys.Count; ++i)
        {
            if (kValues.ContainsKey(kRemoveKeys[i])) kValues.Remove(kRemoveKeys[i]);
        }

        return kValues;
    }
}
