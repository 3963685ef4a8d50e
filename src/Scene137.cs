/*
 * Runs the hotel scene where the player talks to the hotel man and picks up a letter. On wake, a
 * tied mule is marked lost and a condition is raised so a message can be shown. Speaking opens the
 * hotel man's choice dialog at once if Jerrod is already inside the speak rectangle; otherwise he
 * first walks to the speak point and both characters turn to face each other. translateChoice
 * turns the chosen dialog text into parser commands. startEvent reacts to parser events by setting
 * or clearing conditions, adding or dropping the message item and reopening the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene137 : Scene
{
    public HotelMate m_kHotelMate;

    public Scene137()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // here we have to change the state and the position of the mule because he is not started from the taskfile
        Mule kMule = Tools.findGameObject<Mule>("Mule");

        // If there is no "Mule" object, or that mule is tied in the barn, the "MuleJames" object
        // is checked instead. Only a mule whose status is exactly Tied is marked lost below.
        if (kMule == null || kMule.status() == Mule.Status.TiedInBarn)
        {
            kMule = Tools.findGameObject<Mule>("MuleJames");
        }

        if (kMule != null && kMule.status() == Mule.Status.Tied)
        {
            // The condition is added before lost() is called. The "LostMuleMessage" event in
            // startEvent removes it again.
            ParserValues.addCondition("LostMuleMessage");
            kMule.lost();
        }
    }

    protected override void Update()
    {
        // Only a debug rectangle is drawn each frame; base.Update is not called here.
        DebugDraw.orangeHdRectangle(530, 230, 345, 80);
    }

    // Checks if all requirements are met to spawn all other npc's.
    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    // Respawn all the npc's that this Scene queued.
    protected override void spawnSavedNpcs()
    {
        // Nothing is respawned unless m_bSpawnNpcs is set.
        if (!m_bSpawnNpcs)
        { return; }

        int nIndex = 0;

        // nIndex pairs the n-th dictionary key with the n-th entry of m_afQueueTargetPositions and
        // m_anQueueSpawnIndexes. Those lists must hold at least as many entries as m_akQueueNpcs
        // has keys, in the same order.
        foreach (int nType in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(nType, m_akQueueNpcs[nType], m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
            // The NPC timer is stopped after every respawned NPC, not just once.
            m_kNpcTimer.stop();
            ++nIndex;
        }
    }

    // using this to activate a topic while speaking
    public override string speak(string sNpc)
    {
        // speak always returns an empty string. The dialog either opens now or is opened at the
        // end of speakWithHotelMan.
        if (Defines.Scene137.SpeakRect.Contains(m_kGameManager.Jerrod.getHdPosition()))
        {
            m_kGameManager.ChoiceDialog.show(Text.Scene137.HotelManChoices());
        }
        else
        {
            StartCoroutine(speakWithHotelMan());
        }

        return string.Empty;
    }

    IEnumerator speakWithHotelMan()
    {
        // The walk is awaited. The hotel man's turn is then started without waiting, while
        // Jerrod's turn is awaited, so both turn together and the dialog appears once Jerrod has
        // finished turning.
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene137.SpeakPoint));
        StartCoroutine(m_kHotelMate.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.lookAtPosition(m_kHotelMate.getPosition()));
        m_kGameManager.ChoiceDialog.show(Text.Scene137.HotelManChoices());
    }

    public override void translateChoice(ref string sChoice)
    {
        // The base translation runs first, and its result is then compared with entries 1 to 5 of
        // the choice list. Entry 0, or any text that matches none of them, is left as it is. Only
        // choices 2 and 3 reopen the dialog, so the player returns to the menu after asking for
        // the key or the letter.
        base.translateChoice(ref sChoice);

        if (sChoice == Text.Scene137.HotelManChoices()[1])
        { sChoice = "rent room 11"; }

        else if (sChoice == Text.Scene137.HotelManChoices()[2])
        {
            sChoice = "acquire house key";
            m_kGameManager.ChoiceDialog.show(Text.Scene137.HotelManChoices());
        }

        else if (sChoice == Text.Scene137.HotelManChoices()[3])
        {
            sChoice = "acquire letter";
            m_kGameManager.ChoiceDialog.show(Text.Scene137.HotelManChoices());
        }

        else if (sChoice == Text.Scene137.HotelManChoices()[4])
        { sChoice = "rent room 12"; }

        else if (sChoice == Text.Scene137.HotelManChoices()[5])
        { sChoice = "rent room"; }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "AskReservation")
        {
            // Each question sets its own condition and opens a yes/no dialog. "AskDelivery" also
            // clears the reservation question so only one question is pending at a time.
            ParserValues.addCondition("AskForReservation", true);
            m_kGameManager.ChoiceDialog.showYesNo();
        }

        else if (sEvent == "AskDelivery")
        {
            ParserValues.addCondition("AskForDelivery", true);
            ParserValues.removeCondition("AskForReservation");
            m_kGameManager.ChoiceDialog.showYesNo();
        }

        else if (sEvent == "GoForLetter")
        { StartCoroutine(m_kHotelMate.getLetter()); }

        else if (sEvent == "GetLetter")
        {
            // The hotel man plays his giving animation while one message item is added. "Resume"
            // then releases interaction and clears both question conditions. takeMessage locks
            // interaction again straight away, because a coroutine runs synchronously up to its
            // first yield. Finally "GotLetter" is cleared.
            StartCoroutine(m_kHotelMate.Animation.startOnceAndResume("GiveSthToChar"));

            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.MessageId, 1);
            
            ParserValues.addCityCondition("GotMessage");

            startEvent("Resume");
            StartCoroutine(takeMessage());
            ParserValues.removeCondition("GotLetter");
        }

        else if (sEvent == "Resume")
        {
            GameData.preventInteraction(false);
            ParserValues.removeCondition("AskForDelivery");
            ParserValues.removeCondition("AskForReservation");
        }

        else if (sEvent == "GiveMessage")
        {
            // Hands the message on by dropping it from the inventory.
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.dropItem(Defines.Items.MessageId);
        }

        else if (sEvent == "ShowChoices")
        {
            m_kGameManager.ChoiceDialog.show(Text.Scene137.HotelManChoices());
        }

        else if (sEvent == "LostMuleMessage")
        { ParserValues.removeCondition("LostMuleMessage"); }
    }

    IEnumerator takeMessage()
    {
        // Interaction stays locked until Jerrod's giving animation has finished.
        GameData.preventInteraction(true);
        yield return StartCoroutine(m_kGameManager.Jerrod.Animation.startOnceAndResume("GiveSthToChar"));
        GameData.preventInteraction(false);
    }

    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        ItemHandler kItemHandler = new ItemHandler();

        // While the message item is carried, MoveToSceneEnd is switched off before the base
        // scene-end walk runs.
        if (kItemHandler.hasItem(Defines.Items.MessageId))
        { m_kGameManager.Jerrod.MovementMouse.MoveToSceneEnd = false; }
        
        return base.moveToSceneEnd(kMousePosition);
    }

    public override void useItemWith(string sItem, string sObject)
    {  }

    public override void use(string sCommand)
    { }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        // Yellow walk-mask pixels force a walk to the right and blue pixels stop walking. Every
        // other color keeps the requested direction.
        if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        { return WalkDirection.Right; }

        if (PixelCheck.compare(kColor, PixelCheck.Blue))
        { return WalkDirection.None; }

        return eWalkDirection;
    }

    /// <summary>
    /// Clicks in this scene never lead to a fixed target position.
    /// </summary>
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    { return false; }
}
