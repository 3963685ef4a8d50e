/*
 * Draws a small blinking hint marker at a position given in HD pixel coordinates, stepping through
 * five loaded frames and a sixth blank phase.
 */
using UnityEngine;

public class ItemHint : MonoBehaviour
{
    private Texture2D[] m_akFrames = new Texture2D[5];
    private int m_nFrame;
    private float m_fSecondsPerFrame = 0.1f, m_fTimeSinceLastFrame;
    private bool m_bIsVisible = true;
    private Rect m_kPositionRect = new Rect();
    public Vector2 m_kPosition = Vector2.zero;

    public void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            m_akFrames[i] = (Texture2D)Resources.Load("Textures/Touch/hint" + i, typeof(Texture2D));
        }

        // Converts to screen pixels, flips y to the GUI's top-down origin and applies the
        // letterbox offsets; the public field holds screen coordinates after Start.
        m_kPosition = Calculator.HdPixelToScreenPixel(m_kPosition);
        m_kPosition.y = Screen.height - AspectRatioEnforcer.yOffset - m_kPosition.y;
        m_kPosition.x += AspectRatioEnforcer.xOffset;

        m_kPositionRect = new Rect(m_kPosition.x, m_kPosition.y, 7, 7);
    }

    public void Update() 
    {
        m_fTimeSinceLastFrame += Time.deltaTime;

        if (m_fTimeSinceLastFrame > m_fSecondsPerFrame)
        {
            m_fTimeSinceLastFrame -= m_fSecondsPerFrame; 
            // Counts 0 to 5, one step per 0.1 seconds, giving a 0.6 second cycle; subtracting
            // keeps leftover time. Frame 5 has no texture and OnGUI skips it, which makes the
            // marker blink.
            m_nFrame = (m_nFrame + 1) % 6;
        }
    }
    public void OnGUI()
    {
        if (!m_bIsVisible || m_nFrame == 5)
        {
            return;
        }

        GUI.depth = 55;
        GUI.DrawTexture(m_kPositionRect, m_akFrames[m_nFrame]);
    }

    public bool IsVisible
    {
        get { return m_bIsVisible; }
        set { m_bIsVisible = value; }
    }
}
