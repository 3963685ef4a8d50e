/*
 * Sets up a seated character who cannot walk and either reads a bible or relaxes, depending on
 * whether the item handler reports the bible item. If it does, the separate bible object is
 * destroyed and the relaxing animation serves for both idle and playback; otherwise the reading
 * animation is used. giveBible removes the bible object and sets a relaxing idle with a speaking
 * animation. relax switches to relaxing after 1.25 seconds.
 */
using UnityEngine;
using System.Collections;

public class JungleBibleMan : NPC
{
    public GameObject m_kBible;
	/// spawn position (HD Pixel)
	public Vector2 m_kSpawnpoint = new Vector2(0,0);
	
	protected override void Awake() 
	{
        base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		
		m_bCanSave = false;
		
		m_bIsSitting = true;
		m_bCanWalk = false;
		
        Tools.lookRight(m_kTransform);
        
		
		// hinzufuegen des NPCs 
		Tools.addNpc((int)EXPERTS.BIBLE_DUDE, gameObject);
		
		m_kAnimation.initialize(m_kMovement, m_bIsFemale, "BibleMan_Relaxing","BibleMan_Relaxing"); 
        
        if (new ItemHandler().hasItem(Defines.Items.BibleId))
        {
            if (m_kBible != null)
                Destroy(m_kBible);

            m_kAnimation.initialize("BibleMan_Relaxing","","","BibleMan_Relaxing"); 
        }
        else
        {
		    m_kAnimation.initialize("BibleMan_Reading","","","BibleMan_Relaxing"); 
        }
		m_sSittingListenAnimation = "BibleMan_Relaxing";
		m_sSittingSpeakAnimation = "BibleMan_Speaking";
        
        if (new ItemHandler().hasItem(Defines.Items.BibleId))
        {
            m_kAnimation.start("BibleMan_Relaxing", true);
            m_kAnimation.MeshNode.animation.Play("BibleMan_Relaxing");
        }
        else
        {
            m_kAnimation.start("BibleMan_Reading", true);
            m_kAnimation.MeshNode.animation.Play("BibleMan_Reading");
        }
	}
    
    protected override void FixedUpdate()
    {	
    }
    
    public void giveBible()
    {   
        if(m_kBible != null)
            Destroy(m_kBible);
            
        m_kAnimation.initialize("BibleMan_Relaxing","","BibleMan_Speaking","BibleMan_Relaxing"); 
    }   
    
    public IEnumerator relax()
    {    
        yield return new WaitForSeconds(1.25f);
        m_kAnimation.start("BibleMan_Relaxing", true);        
    }


    public override Rect hoverRect()
    {
        Rect kResult = base.hoverRect();
        kResult.x -= 50;
        // Example: a base rect with x 200, width 100 and height 300 becomes x 150, width 110 and
        // height 210, with y reduced by 10.
        kResult.height *= 0.7f;
        kResult.y -= 10;
        kResult.width *= 1.1f;
        return kResult;
    }
}
