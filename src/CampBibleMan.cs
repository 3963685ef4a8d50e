/*
 * Seats an NPC who cannot walk or be saved. If the player already holds the Bible item he relaxes
 * without it; otherwise he is shown reading it. giveBible removes the Bible prop and switches him
 * to relaxing, with speaking as the talk animation.
 */
using UnityEngine;

public class CampBibleMan : NPC
{
    public GameObject m_kBible = null;
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

    protected override void Awake()
    {
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_bCanSave = false;
		m_bIsSitting = true;
        m_bCanWalk = false;

		Tools.lookRight(m_kTransform);
		Tools.addNpc(1, this.gameObject);

        m_kAnimation.initialize(m_kMovement, m_bIsFemale, "BibleMan_Relaxing", "BibleMan_Relaxing");

		// Once the player owns the Bible, the prop object is destroyed so it does not appear in
		// the scene as well.
		if (new ItemHandler().hasItem(Defines.Items.BibleId))
		{
		    if (m_kBible != null) 
		        Destroy(m_kBible);
            m_kAnimation.initialize("BibleMan_Relaxing", string.Empty, string.Empty, "BibleMan_Relaxing");
		    m_kAnimation.MeshNode.animation.Play("BibleMan_Relaxing");
        }
		else
		{
		    m_kAnimation.initialize("BibleMan_Reading", string.Empty, string.Empty, "BibleMan_Relaxing");
		    m_kAnimation.MeshNode.animation.Play("BibleMan_Reading");
        }

		m_sSittingListenAnimation = "BibleMan_Relaxing";
		m_sSittingSpeakAnimation = "BibleMan_Speaking";
	}

	protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}

    public override Rect collisionRect()
    {
        return new Rect();
    }

    public void giveBible()
    {
        if (m_kBible != null)
            Destroy(m_kBible);

        m_kAnimation.initialize("BibleMan_Relaxing", string.Empty, "BibleMan_Speaking", "BibleMan_Relaxing");
    }

    /// <summary>
    /// Example: a base rect of (100, 200, 80, 100) becomes (50, 190, 88, 70). The result is shifted
    /// left and up, shorter, and slightly wider.
    /// </summary>
    public override Rect hoverRect()
    {
        Rect kRect = base.hoverRect();
        
        kRect.x -= 50;
        kRect.height *= 0.7f;
        kRect.y -= 10;
        kRect.width *= 1.1f;
		
		return kRect;
	}
}
