/*
 * Places a hotel worker at its spawn point facing back, registered with the spawner, talkable from
 * a distance and not saved, with empty foot and collision rects. getLetter waits for the message
 * box to close, walks to a fixed point, faces up and plays a take animation. It then walks back,
 * turns toward Jerrod and sets GotLetter.
 */
using UnityEngine;
using System.Collections;

public class HotelMate : NPC
{
    /// spawn position (HD Pixel)
    public Vector2 m_kSpawnpoint = new Vector2(0, 0);
    
	
	protected override void Awake()
	{
        base.Awake();

        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add((int)GAMEDATACODES.NPC.HOTEL_MATE, gameObject);   
		
        m_bConversationFromDistance = true;
        m_bCanSave = false;        
		
		m_kMovement.TargetPosition = m_kTransform.position + Vector3.back;
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}
    
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override Rect collisionRect()
    {
        return new Rect();
    }

    public override Rect footRect()
    {
		return new Rect();
    }
	
	public IEnumerator getLetter()
	{
		// Polled each frame, so the walk starts only after the current message is dismissed.
		while (m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}
		
		yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(620, 420)));
		yield return StartCoroutine(m_kMovement.lookAtPosition(m_kTransform.position + Vector3.up));
		
		yield return StartCoroutine(m_kAnimation.startOnceAndResume("TakeStand"));
				
		yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));
		yield return StartCoroutine(m_kMovement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
		
		ParserValues.addCondition("GotLetter", true);
	}
}
