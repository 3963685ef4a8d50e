using UnityEngine;

/// <summary>
/// Gate - a blockade of sorts, but with an animation, too
/// </summary>
public class Gate : Blockade
{
    private bool m_bStartNextAnimation; /** m_bStartNextAnimation - next animation will be started */
    private bool m_bCloseAnimation;     /** m_bCloseAnimation - we want to animate in the other direction */


    /// <summary>
    /// Gate - constructor
    /// </summary>
    public Gate()
    {
    }

    /// <summary>
    /// Awake - called at initialisation
    /// </summary>
    public override void Awake()
    {
        // Blockade awake -----------------------------
        base.Awake();
    }

    /// <summary>
    /// Update - called once per frame
    /// </summary>
    public override void Update()
    {
        // my rect?
        if (m_bIsBlocking)
        {
            DebugDraw.rectangle(Calculator.HdRectToScreenRect(m_kUseRectangle), Color.green, 1f);
        }
        else
        {
            DebugDraw.rectangle(Calculator.HdRectToScreenRect(m_kOpenRect), Color.yellow, 1f);
        }

        // start next animation?
        if (m_bStartNextAnimation && !animation.isPlaying)
        {
            // The flag is cleared before re-calling open or close, because those calls set it
            // again if an animation is still playing.
            m_bStartNextAnimation = false;
            if (m_bCloseAnimation)
            {
                close();
            }
            else
            {
                open();
            }
        }
    }

    /// <summary>
    /// open - opens the blockade
    /// </summary>
    public override void open()
    {
        // another animation is playing, so we must wait
        if (animation.isPlaying)
        {
            // Only the latest request is kept, so open then close while busy ends with just a
            // close.
            m_bStartNextAnimation   = true;
            m_bCloseAnimation       = false;
            return;
        }

        // play animation
        animation["Open"].speed = 0.6f;
        // The clip plays forward at 0.6 speed; close reuses this same clip backwards.
        transform.animation.CrossFade("Open");

        // Let Player-object know that it should stop its update-routine, while
        // the door is opening, otherwise Jerrod will glide along with the door.
        StartCoroutine(preventMovement());

        // Blockade open -----------------------------
        base.open();

        // start sound
        m_kGameManager.Sound.playSfx("OpenGate", 1.0f);
    }

    /// <summary>
    /// close - closes the blockade
    /// </summary>
    public override void close()
    {
        // another animation is playing, so we must wait
        if (animation.isPlaying)
        {
            // A pending close overrides any earlier pending open; Update replays it once the
            // current clip ends.
            m_bStartNextAnimation   = true;
            m_bCloseAnimation       = true;
            return;
        }

        // play animation
        animation["Open"].speed = -0.9f;
        // Reverse playback must start from the clip's end, or it would begin at time zero and
        // finish at once.
        animation["Open"].time  = animation["Open"].length;
        transform.animation.CrossFade("Open");
        
        // Blockade closed ---------------------------
        base.close();

        // start sound
        m_kGameManager.Sound.playSfx("CloseGate", 1.0f);
    }
}
