using UnityEngine;
using System.Collections;

/// <summary>
/// InfoImage - holds an info image for a given time
/// </summary>
public class InfoImage : MonoBehaviour
{
    private float m_fDuration;	    /** m_fDuration - display duration         */
    private bool m_bIsVisible;      /** m_bIsVisible - we must render this?    */
    private Texture2D m_kTexture;   /** m_kTexture - texture to display        */
    private Rect m_kRect = new Rect();

    /// <summary>
    /// InfoImage - constructor
    /// </summary>
    public InfoImage()
    {
    }

    /// <summary>
    /// Start - called at initialisation
    /// </summary>
    public void Start()
    {
        // The object survives scene loads, so a shown image can outlast a room change.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Update - called once per frame
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// show - displays the given texture
    /// </summary>
    public void show(Texture2D kTexture, float fDuration, Vector2 kHdPosition)
    {
        // save info
        m_fDuration	    = fDuration;

        // convert to screen pixel
        Vector2 kPosition = Calculator.HdPixelToScreenPixel(kHdPosition);

        // The rect is the texture's own pixel size at the converted position, so the image is not
        // scaled.
        m_kRect = new Rect(kPosition.x, kPosition.y, kTexture.width, kTexture.height);
        m_kTexture      = kTexture;
        m_bIsVisible    = true;

        // fade out
        StartCoroutine(startHide());
    }

    /// <summary>
    /// show - displays the given texture
    /// </summary>
    public void show(Texture2D kTexture, Vector2 kHdPosition)
    {
        // convert to screen pixel
        Vector2 kPosition = Calculator.HdPixelToScreenPixel(kHdPosition);

        // This overload starts no timer; the image stays until hide is called or a timed show ends
        // it.
        m_kRect = new Rect(kPosition.x, kPosition.y, kTexture.width, kTexture.height);
        m_kTexture      = kTexture;
        m_bIsVisible    = true;
    }

    /// <summary>
    /// hide - hides whatever info might be available right now
    /// </summary>
    public void hide()
    {
        // no longer visible
        m_bIsVisible = false;
        // Dropping the texture reference with the flag keeps a hidden image from being drawn
        // later.
        m_kTexture   = null;
    }

    /// <summary>
    /// startHide - times down the show-duration and hides the message afterwards
    /// </summary>
    private IEnumerator startHide()
    {
        // The countdown uses frame time, so it pauses while Time.timeScale is zero; a duration of
        // zero or less hides on the next frame.
        while (m_fDuration > 0)
        {
            m_fDuration -= 1f * Time.deltaTime;
            yield return null;
        }

        // no longer visible
        m_bIsVisible = false;
        m_kTexture   = null;
        
        // done
        yield return null;
    }

    private void OnGUI()
    {
        // texture here?
        if (!m_bIsVisible)
        {
            return;
        }
    }
}
