using UnityEngine;
using System.Collections;

/// <summary>
/// InfoBox - shows a timed info text and plays its voice
/// </summary>
public class InfoBox : MonoBehaviour
{
    private float m_fDuration;	    /** m_fDuration - display duration */
    private MessageBox m_kMessageBox;
    private CaptionBar m_kCaptionBar;
    private Sound m_kSound;

    /// <summary>
    /// InfoBox - constructor
    /// </summary>
    public InfoBox()
    {
    }

    /// <summary>
    /// Start - called at initialisation
    /// </summary>
    public void Start()
    {
        m_kMessageBox = Tools.findGameObject<MessageBox>("MessageBox");
        m_kCaptionBar = Tools.findGameObject<CaptionBar>("CaptionBar");
        m_kSound = Tools.findGameObject<Sound>("Sound");
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Update - called once per frame
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// show - displays the given text
    /// </summary>
    public void show(string[,] asText, float fDuration)
    {
        // save info
        m_fDuration = fDuration;

        // stop running coroutines before starting a new one
        StopAllCoroutines();

        // StopAllCoroutines above cancels any earlier hide timer, so a new text gets its full
        // duration.
        if (GameData.keyboardMovement())
        {
            // Only cell [0, 1] is used as the text and [0, 0] as the voice key; other rows and
            // columns are ignored.
            m_kMessageBox.showWithText(asText[0, 1]);
        }
        else
        {
            m_kCaptionBar.showMessage(asText[0, 1], true);
        }
        
        // The voice plays only in the caption mode; the message-box mode is text only.
        if (!GameData.keyboardMovement())
        {
            m_kSound.playVoice(asText[0, 0]);
        }

        // fade out
        StartCoroutine(hideWithTimer());
    }

    /// <summary>
    /// hideWithTimer - hides the text with a timer
    /// </summary>
    private IEnumerator hideWithTimer()
    {
        yield return new WaitForSeconds(m_fDuration);

        // The mode is checked again when the timer ends, so a mode change meanwhile hides the
        // other widget.
        if (GameData.keyboardMovement())
        {
            m_kMessageBox.hide();
        }
        else
        {
            m_kCaptionBar.showMessage(string.Empty, false);
        }
    }
}
