/*
 * Young man placed at his spawn point and registered under key 2 in the NPC spawner, who locks the
 * path tiles under a small foot rect. During the Storm condition, he cannot be talked to, is
 * rotated to fixed angles with only a breathing idle, and uses a reshaped hover rect.
 */
using UnityEngine;

public class YoungMan4 : NPC
{
    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

    protected override void Awake()
    {
        base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_bConversationFromDistance = true;
		m_bCanSave = false;

        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>( "NPCSpawner" );
        kSpawner.NPCs.Add(2, gameObject);

        // Targeting one unit forward sets his facing direction.
        m_kMovement.TargetPosition = m_kTransform.position + Vector3.forward;

        m_kDynamicObjects.updateScale();

        // The lock reads footRect, which depends on his position, so it follows the spawn
        // placement.
        m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

        if (ParserValues.getCondition("Storm"))
		{
			m_bCanTalk = false;
			Vector3 kEulers = new Vector3(-90f, 3f, 446f);
			m_kTransform.localEulerAngles = kEulers;
			m_kAnimation.initialize("BreathA", string.Empty, string.Empty, string.Empty);
		}

        m_kAnimation.MeshNode.animation.Play("BreathA");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override Rect footRect()
    {
        float fUnityFootSize = 0.1f;
        // The foot rect is 0.1 units around his position.
        return Calculator.CharacterFootRect(getPosition(), fUnityFootSize);
    }

    public override Rect collisionRect() { return new Rect(); }

    public override Rect hoverRect()
    {
		if (ParserValues.getCondition("Storm"))
		{
			// During a storm, a 100 by 300 character rect becomes 220 by 60, shifted 42 left and
			// 100 along y, both scaled by the aspect factor.
			Rect kRect = Calculator.CharacterRect(getPosition(), m_kTransform.localScale.x);
			kRect.height *= 0.2f;
			kRect.width *= 2.2f;
			kRect.x -= 42f * Defines.AspectFactor.x;
			kRect.y += 100f * Defines.AspectFactor.y;
			return kRect;
		}

        return base.hoverRect();
    }
}
