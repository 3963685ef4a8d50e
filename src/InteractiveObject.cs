/*
 * Unity component holding a rectangle in HD coordinates that input code hit-tests, plus an active
 * flag, and drawing that rectangle each frame through DebugDraw.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{
    public Rect m_kUseRectangle;

    /// <summary>
    /// Starts true; checkObject ignores inactive objects.
    /// </summary>
    protected bool m_bIsActive = true;

    // Unity:
    public virtual void Awake()
    {
        
    }
    
    /// <summary>
    /// Debug outline of the use rectangle, with its values truncated to integers.
    /// </summary>
    public virtual void Update()
    {
        DebugDraw.blueHdRectangle((int)m_kUseRectangle.x, (int)m_kUseRectangle.y, (int)m_kUseRectangle.width, (int)m_kUseRectangle.height);
    }
    
    public virtual Rect UseRectangle
    {
        get
        {
            return m_kUseRectangle;
        }
        set
        {
            m_kUseRectangle = value;
        }
    }
    
    public bool IsActive
    {
        get
        {
            return m_bIsActive;
        }
        set
        {
            m_bIsActive = value;
        }
    }
}
