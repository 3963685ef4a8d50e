/*
 * Queues conversation lines by id and plays them one at a time while the game is paused. addText
 * fills parallel dictionaries keyed by id and appends to an ordered id list. startMessageStates
 * waits while Wait is set, pauses the game and calls showMessage, which takes the head id,
 * animates the speaker, plays sounds, shows the text and fires the id's event. When update is
 * called, any key, a touch or the end of the voice starts hideMessage. hideMessage removes the id
 * and either shows the next one or restores the game state, and deleteId keeps every collection in
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // necessary for the use of Dictionary
using System.Text.RegularExpressions; // necessary for regular expressions

public class MessageHandler : MonoBehaviour
{
    private void Start ()
    {
        m_asMessages = new Dictionary<string, string>();
        m_asSpeaker = new Dictionary<string, string>();
        m_asSounds = new Dictionary<string, string>();
        m_asOriginalIds = new Dictionary<string, string>();
        m_asEvents = new Dictionary<string, string>();
        m_kHideTimer = new Timer();
        m_asIdsOrder = new List<string>();
        // GameObject.Find returns null if no object of that name exists, and GetComponent on it
        // then throws, so MessageBox, CaptionBar and Sound objects must exist when Start runs.
        m_kMessageBox = (MessageBox)GameObject.Find("MessageBox").GetComponent(typeof(MessageBox));
        m_kCaptionBar = (CaptionBar)GameObject.Find("CaptionBar").GetComponent(typeof(CaptionBar));
        m_kSound = (Sound)GameObject.Find("Sound").GetComponent(typeof(Sound));
        m_akValidKeyCodes = (KeyCode[])System.Enum.GetValues(typeof(KeyCode));
        DontDestroyOnLoad(gameObject);
    }
    public void initialize(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
    }
    
    // Update is called once per frame
    public void update()
    {
        // Three triggers advance the dialogue: a newly pressed key or mouse button, a voice that
        // was playing and has now stopped, or a first touch that just began.
        if (Input.anyKeyDown ||
            (m_bIsSoundPlaying && m_kSound.isVoicePlaying() == false) ||
            (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            // Start coroutine that only starts when the end of the current frame was reached, otherwise continueConverationResult will
            // not be visible immediately but only after the next frame
            StartCoroutine(hideMessage());
        }
    }
    IEnumerator hideMessage()
    {
        yield return new WaitForEndOfFrame();
        
        // Stop NPCs talking animation if it's an NPC's idle talk
        if (m_kTalkingNpc != null)
        {
            m_kTalkingNpc.Animation.startIdleAnimation();
            m_kTalkingNpc = null;
        }
        else
        {
            // The indexer throws if m_sId is no longer in the speaker dictionary, so this relies
            // on m_sId being the id last shown by showMessage and not yet deleted.
            if (m_asSpeaker[m_sId] == "Jerrod")
            {
                m_kGameManager.Jerrod.Animation.checkIdleAnimation();
            }
        }

        // Removing the shown id makes the next id the head of m_asIdsOrder, which showMessage
        // reads at index 0.
        deleteId(m_sId);
        m_kMessageBox.hide();
        m_bIsSoundPlaying = false;
        m_kSound.stopVoice();
        if (nextMessage() == true)
        {
            StartCoroutine(showMessage());
        }
        else
        {
            // Once the queue is empty, the dialogue state is released and control returns to the
            // item inspector pause if it is still open, otherwise to normal play.
            Conversation.IsRunning = false;
            m_bIsVisible = false;
            m_kGameManager.CaptionBar.showMessage(string.Empty, false);
            
            // If item inspector is still visible then display it
            if (m_kGameManager.ItemInspector.IsVisible)
            {
                m_kGameManager.PauseState = PauseState.ItemInspector;
            }
            else
            {
                m_kGameManager.Gamestate = GameState.Running;
            }
        }
    }
    public void clear()
    {
        // The ids are copied first because deleteId removes entries from m_asIdsOrder, which would
        // shift indices while looping over it.
        List<string> asIdsCopy = new List<string>();
        for (int i = 0; i < m_asIdsOrder.Count; i++)
        {
            asIdsCopy.Add(m_asIdsOrder[i]);
        }
        
        for (int i = 0; i < asIdsCopy.Count; i++)
        {
            deleteId(asIdsCopy[i]);
        }
        
        m_kMessageBox.hide();
        m_bIsSoundPlaying = false;
        m_kSound.stopVoice();
        Conversation.IsRunning = false;
        m_bIsVisible = false;
        m_kGameManager.CaptionBar.showMessage(string.Empty, false);
        
        // Stop NPCs talking animation if it's an NPC's idle talk
        if (m_kTalkingNpc != null)
        {
            m_kTalkingNpc.Animation.startIdleAnimation();
            m_kTalkingNpc = null;
        }
        // Unlike hideMessage, clearing always resumes play, even when the item inspector is open.
        m_kGameManager.Gamestate = GameState.Running;
    }
    public void addText(string[,] asTexts)
    {        
        // Each row needs six columns: id, text, speaker, sound, optional original voice id, and
        // event. Rows whose id is already queued, or whose text StringHelper.isConversation
        // rejects, are skipped.
        for (int i = 0; i < asTexts.GetLength(0); i++)
        {
            // If the ID is not known yet, then add the text
            if (m_asMessages.ContainsKey(asTexts[i, 0]) == false && m_asIdsOrder.Contains(asTexts[i, 0]) == false && StringHelper.isConversation(asTexts[i,1]))
            {
                m_asMessages.Add(asTexts[i, 0], asTexts[i, 1]);
                m_asIdsOrder.Add(asTexts[i, 0]);
                m_asSpeaker.Add(asTexts[i, 0], asTexts[i, 2]);
                m_asSounds.Add(asTexts[i, 0], asTexts[i, 3]);
                // Only non-empty original ids are stored, so showMessage's ContainsKey check alone
                // decides which voice file plays.
                if (asTexts[i, 4] != string.Empty)
                {
                    m_asOriginalIds.Add(asTexts[i, 0], asTexts[i, 4]);
                }
                m_asEvents.Add(asTexts[i, 0], asTexts[i, 5]);
            }
        }

        if (nextMessage() == true)
        {
            // Don't show messagebox while cutscene movie is running
            StartCoroutine(startMessageStates());
        }
    }
    IEnumerator startMessageStates()
    {
        // Polls once per frame end until Wait is cleared, then pauses the game.
        while (m_bWait == true)
        {
            yield return new WaitForEndOfFrame();
        }

        m_kGameManager.Gamestate = GameState.Pause;
        m_kGameManager.PauseState = PauseState.Message;
        m_bIsVisible = true;
        StartCoroutine(showMessage());
    }
    public bool nextMessage()
    {
        // Both the text dictionary and the order list must be non-empty for a message to be
        // pending.
        if (m_asMessages.Count < 1 || m_asIdsOrder.Count < 1)
        {
            return false;
        }
        return true;
    }
    IEnumerator showMessage()
    {
        // Messages come out in the order they were added, always from the head of the list.
        string sId = m_asIdsOrder[0];

        // Make sender or receiver js the talking npc
        if (Conversation.contains(sId))
        {
            string sName = Conversation.getNpcFromId(sId);
            NPC kNpc = m_kGameManager.NPCSpawner.npc(sName);
            if (kNpc != null && m_asMessages.ContainsKey(sId) && m_asSpeaker.ContainsKey(sId))
            {
                Jerrod kJerrod = m_kGameManager.Jerrod;
                string sNpcName = kNpc.name();
                // When the NPC speaks, Jerrod's turn runs alongside. The NPC's own turn toward
                // Jerrod is awaited, unless forceLooked reports true, before its talking animation
                // starts.
                if (m_asSpeaker[sId] == kNpc.name())
                {
                    m_kTalkingNpc = kNpc;
                    
                    // let jerrod look at NPC
                    StartCoroutine(kJerrod.Movement.startLookAt(kNpc.getRealPosition()));

                    // make npc look at jerrod and talk
                    if (kNpc.IsSitting)
                    {
                        kNpc.Animation.start(kNpc.SittingSpeakAnimation, true);
                    }
                    else
                    {
                        if (kNpc.forceLooked() == false)
                        {
                            yield return StartCoroutine(kNpc.Movement.startLookAt(kJerrod.getRealPosition()));
                        }
                        if (kNpc.IsFemale == false)
                        {
                            kNpc.Animation.start("Talking", true);
                        }
                        else
                        {
                            kNpc.Animation.start("TalkingFemale", true);
                        }
                    }
                }
                else if (m_asSpeaker[sId] == "Jerrod")
                {
                    // When Jerrod speaks, the NPC listens and the coroutine waits for Jerrod to
                    // face the NPC before Jerrod's talking animation.
                    if (kNpc.IsSitting)
                    {
                        kNpc.Animation.start(kNpc.SittingListenAnimation, true);
                        yield return StartCoroutine(kJerrod.Movement.startLookAt(kNpc.getRealPosition()));
                    }
                    else
                    {
                        kNpc.Animation.startListenAnimation(); // only do listen animation for walking NPCs
                        if (kNpc.forceLooked() == false)
                        {
                            StartCoroutine(kNpc.Movement.startLookAt(kJerrod.getRealPosition()));
                        }
                        yield return StartCoroutine(kJerrod.Movement.startLookAt(kNpc.getRealPosition()));
                    }
                   // make jerrod talk
                   kJerrod.Animation.start("Talking", true);
                }
            }
        }
        // Play sound or sound for german imagined speech
        if (m_asOriginalIds.ContainsKey(sId) && GameData.keyboardMovement() == false)
        {
            m_kSound.playVoice(m_asOriginalIds[sId]);
        }
        else if (GameData.keyboardMovement() == false)
        {
            m_kSound.playVoice(sId);
        }

        // Let message handler know when a sound is playing so that the player can reject it and then show the next message
        if (m_kSound.isVoicePlaying() == true)
        {
            m_bIsSoundPlaying = true;
        }

        showText(m_asMessages[sId], m_asSpeaker[sId]);
        // The points sound plays at 0.3 volume only while GameData.PointsSound is set, and the
        // flag is then cleared. Every other sound plays at 0.6.
        if (m_asSounds[sId] == "GetPoints" || m_asSounds[sId] == "GetPointsww")
        {
            if (GameData.PointsSound == true)
            {
                m_kSound.playSfx(m_asSounds[sId], 0.3f);
                GameData.PointsSound = false;
            }
        }
        else
        {
            m_kSound.playSfx(m_asSounds[sId], 0.6f);
        }

        // Remembered so hideMessage knows which id to remove and whose animation to stop.
        m_sId = sId;
        startEvent(sId);
        yield return null;
    }
    void startEvent(string sId)
    {
        if (sId == string.Empty)
        {
            return;
        }
        string sEvent = m_asEvents[sId];
        // The first character of the part before the first underscore picks the target: "43_158"
        // starts with '4' and goes to Scene, while an id starting with a letter goes to City.
        string[] asSentenceSlices = Regex.Split(sId, "_");
        char cFirst = asSentenceSlices[0][0];
        if (char.IsNumber(cFirst) == false)
        {
            Debug.Log("StartCityEvent");
            m_kGameManager.City.startEvent(sEvent);
        }
        else
        {
            Debug.Log("StartSceneEvent");
            m_kGameManager.Scene.startEvent(sEvent);
        }
    }
    public void showText(string sText)
    {
        // With keyboard movement, text goes to the centred message box; otherwise it goes to the
        // caption bar.
        if (GameData.keyboardMovement())
        {
            m_kMessageBox.showWithText(sText);
        }
        else
        {
            m_kCaptionBar.showMessage(sText, true);
        }
    }
    public void showText(string sText, string sSpeaker)
    {
        if (Tools.isNpcSpeaker(sSpeaker))
        {
            // For a speaker "X" and text "Hi", the shown string is "X:\nHi".
            showText(sSpeaker + ":\n" + sText);
        }
        else
        {
            showText(sText);
        }
    }

    /// <summary>
    /// Dictionary.Remove returns false for a missing key rather than throwing, so deleting an id
    /// that is absent from some collections is harmless.
    /// </summary>
    private void deleteId(string sId)
    {
        m_asMessages.Remove(sId);
        m_asSpeaker.Remove(sId);
        m_asSounds.Remove(sId);
        m_asOriginalIds.Remove(sId);
        m_asEvents.Remove(sId);
        m_asIdsOrder.Remove(sId);
        Conversation.remove(sId);
    }

    // All methods for special messages come here
    public void manFarAway()
    {
        if (m_kGameManager.City.GetType() == typeof(WestAmerica))
        {
            // These fixed ids begin with a digit, so startEvent passes their empty event string to
            // the Scene.
            addText(new string[,] {{"43_157_v2", Text.Standard.ManFarAway(), "Story-Teller", string.Empty, string.Empty, string.Empty}});
        }
        else
        {
            addText(new string[,] {{"43_157_v2", Text.Standard.ManFarAway(), "Story-Teller", string.Empty, string.Empty, string.Empty}});
        }
    }
    public void itemFarAway()
    {
        addText(new string[,] {{"43_158", Text.Standard.ItemFarAway(), "Story-Teller", string.Empty, string.Empty, string.Empty}});
    }
    public void lookFarAway()
    {
        addText(new string[,] { { "43_159", Text.Standard.LookFarAway(), "Story-Teller", string.Empty, string.Empty, string.Empty } });
    }

    public bool IsVisible
    {
        get
        {
            return m_bIsVisible;
        }
    }
    /// <summary>
    /// While true, startMessageStates holds before pausing the game, so a caller can delay queued
    /// messages.
    /// </summary>
    public bool Wait
    {
        get
        {
            return m_bWait;
        }
        set
        {
            m_bWait = value;
        }
    }

    private MessageBox m_kMessageBox;
    private CaptionBar m_kCaptionBar;
    private Sound m_kSound;
    private string m_sId = string.Empty;
    /// <summary>
    /// Set only when a voice actually started, so the end of that voice can advance the dialogue in
    /// update.
    /// </summary>
    private bool m_bIsSoundPlaying;
    private bool m_bIsVisible;
    private bool m_bIsKeyPressed;
    private bool m_bWait;
    private GameManager m_kGameManager;
    private Dictionary<string, string> m_asMessages;    // Stores IDs and texts that are already spoken
    private Dictionary<string, string> m_asSpeaker;     // Stores IDs and their speakers
    private Dictionary<string, string> m_asSounds;      // Stores IDs and their sounds that go with it
    private Dictionary<string, string> m_asOriginalIds;      // Stores IDs and their original German files that contain the imagined speech
    private Dictionary<string, string> m_asEvents;      // Stores IDs and their events
    private List<string> m_asIdsOrder;                  // IDs in their order
    private KeyCode m_kLastPressedKey;                  // Last pressed key
    private KeyCode[] m_akValidKeyCodes;
    private Timer m_kHideTimer;
    private NPC m_kTalkingNpc;                               // is null when the idle talk belongs to the player
}
