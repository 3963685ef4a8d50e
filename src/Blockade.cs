/*
 * Serves as a base for use-objects that block the way until opened. m_bIsBlocking selects whether
 * UseRectangle reports the normal use rectangle or m_kOpenRect, and open and close only flip that
 * flag.
 */
using UnityEngine;
using System.Collections;

public class Blockade : UseObject 
{
	public Rect m_kBlockingRect;
    public Rect m_kOpenRect;

    protected GameManager m_kGameManager = null;

    protected bool m_bIsBlocking = true;

    public Blockade()
    {
    }

    public override void Awake()
    {
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
    }

    public virtual void open()
    {
        m_bIsBlocking = false;
    }

    public virtual void close()
    {
        m_bIsBlocking = true;
    }

    public override void Update()
    { }

    protected IEnumerator preventMovement()
    {
        GameData.preventInteraction(true);

        // Polls at each end of frame while this object's Animation plays; if nothing is playing,
        // interaction is released on the first check.
        while(GetComponent<Animation>().isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        GameData.preventInteraction(false);
        yield return null;
    }

    public bool IsBlocking
    {
        set
        {
            m_bIsBlocking = value;
        }
        get
        {
            return m_bIsBlocking;
        }
    }

    public Rect BlockingRect
    {
        get
        {
            // The stored rectangle is in HD coordinates and is converted on read, while the setter
            // stores its value unchanged.
            return Calculator.HdRectToScreenRect(m_kBlockingRect);
        }
        set
        {
            m_kBlockingRect = value;
        }
    }

    public override Rect UseRectangle
    {
        get
        {
            if(m_bIsBlocking)
            {
                return m_kUseRectangle;
            }
            else
            {
                return m_kOpenRect;
            }
        }
    }
}
