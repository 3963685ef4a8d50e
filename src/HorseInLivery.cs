/*
 * A horse that stands in place on a looping standing animation, which resumeStand restarts. Its
 * hover rect keeps 15 percent of the horse rect's width, shifted by 65 on x and -10 on y, each
 * scaled by the aspect factor.
 */
using UnityEngine;

public class HorseInLivery : Horse
{
    protected override void Awake()
    {
        base.Awake();    
		m_kAnimation.start("Horse_Stand", true);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
    
    protected override void spawn()
    {
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);        
    }
    
    public override Rect hoverRect()
    {
        Rect kRect = Calculator.HorseRect(m_kTransform.position, m_kTransform.localScale.x);
        kRect.width *= 0.15f; // just as small as the hind legs of the horse
        
        kRect.x += 65 * Defines.AspectFactor.x;
        kRect.y -= 10 * Defines.AspectFactor.y;     
        return kRect;
    }
    
    public void resumeStand()
    {
        m_kAnimation.start("Horse_Stand", true);
    }
}
