/*
 * A seated NPC who cannot walk, talks from a distance, and whose animations depend on game state.
 * If the player already holds the Bible item, the prop Bible is removed and he relaxes; otherwise
 * he reads. Under the Storm condition he cannot talk, is turned to a fixed rotation with a
 * breathing animation, and his hover rect is reshaped to match.
 */
using UnityEngine;

public class BibleMan : NPC {

    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);
    public GameObject m_kBible = null;

    protected override void Awake()
    {
        base.Awake();
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        m_bConversationFromDistance = true;
        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
        kSpawner.NPCs.Add((int)NPCID.BIBLEMAN, gameObject);
        m_kDynamicObjects.updateScale();
        m_bIsSitting = true;
        m_bCanWalk = false;
        m_bCanSave = false;
        // giveBible is public, so it can also switch him to the relaxing set once the item is
        // handed over.
        if (new ItemHandler().hasItem(Defines.Items.BibleId))
        {
            giveBible();
            m_kAnimation.MeshNode.animation.Play("BibleMan_Relaxing");

        }else
        {
            m_kAnimation.initialize("BibleMan_Reading", string.Empty, "BibleMan_Speaking", "BibleMan_Relaxing");
            m_kAnimation.MeshNode.animation.Play("BibleMan_Reading");
        }
       
        Tools.lookLeft(m_kTransform);

        m_sSittingListenAnimation = "BibleMan_Relaxing";
        m_sSittingSpeakAnimation = "BibleMan_Speaking";

        // His foot tiles are locked in the path grid so pathfinding routes around him.
        m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

        if (ParserValues.getCondition("Storm"))
        {
            m_bCanTalk = false;
            Vector3 kRotation = new Vector3(-90,3,446);
            m_kTransform.localEulerAngles = kRotation;
            m_kAnimation.initialize("BreathA", string.Empty, string.Empty, string.Empty);
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();


    }

    public override Rect footRect()
    {

        // A fixed scale of 0.1 sets the foot area used for tile locking, whatever his transform's
        // scale is.
        return Calculator.CharacterFootRect(getPosition(), 0.1f);
    }

    public override Rect collisionRect()
    {

        // Returns a zero-size rect instead of the projected box that other characters use.
        return new Rect(); ;
    }

    public override Rect hoverRect()
    {
        Rect kHoverRect = base.hoverRect();


        if (ParserValues.getCondition("Storm"))
        {
            // In the storm pose the box becomes a low, wide strip moved 42 px left and 100 px
            // along y; AspectFactor scales these pixel offsets to the current resolution.
            kHoverRect.height *= 0.2f;
            kHoverRect.width *= 2.2f;
            kHoverRect.x -= 42f * Defines.AspectFactor.x;
            kHoverRect.y += 100f * Defines.AspectFactor.y;
        }
        else
        {
            kHoverRect.x += 42f * Defines.AspectFactor.x;
            kHoverRect.height *= 0.7f;
            kHoverRect.y -= 10f * Defines.AspectFactor.y;
            kHoverRect.width *= 1.1f;
        }

        return kHoverRect;

    }

    public void giveBible()
    {
        if (m_kBible != null)
        {
            Destroy(m_kBible);
        }
        m_kAnimation.initialize("BibleMan_Relaxing", string.Empty, "BibleMan_Speaking", "BibleMan_Relaxing");
    }
}
