/*
 * Sets up a scripted character that stands at its spawn point facing a fixed point, breathes idly,
 * and on request runs the getMule sequence. getMule waits for the message box to close and adds
 * CoralManGetsMule. It then walks to one point, turns, plays a take animation and starts the
 * scene's OpenGate event. After that it walks to a second point and swaps the condition for
 * CoralManReachedMule.
 */
using UnityEngine;
using System.Collections;

public class CoralMan : NPC
{
    public Vector2 m_kSpawnpoint = new Vector2(0, 0);

    protected override void Awake() 
	{
        base.Awake();
        m_bCanSave = false;

        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

        Vector3 kDestination = Calculator.HdPixelToUnity(new Vector2(800, 310));

        m_kMovement.TargetPosition = Calculator.HdPixelToUnity(new Vector2(800, 310));
        Tools.lookAtPosition(m_kTransform, kDestination);

        Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add((int)GAMEDATACODES.NPC.CORALMAN, gameObject);

		m_kAnimation.MeshNode.animation.Play("BreathA");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public IEnumerator getMule()
    {
	    yield return new WaitForSeconds(2.2f);

		// Polls every frame until the message box closes, so the walk never begins while text is
		// still shown.
		while(m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}

        ParserValues.addCondition("CoralManGetsMule");

		yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(1344, 53)));
		yield return StartCoroutine(m_kMovement.lookAtPosition(Calculator.HdPixelToUnity(new Vector2(1575, 100))));

		m_kAnimation.start("TakeStand", false);

		m_kGameManager.Scene.startEvent("OpenGate");

		yield return new WaitForSeconds(2.75f);

        yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(1344, 184)));
        yield return StartCoroutine(m_kMovement.lookAtPosition(Calculator.HdPixelToUnity(new Vector2(1500, 100))));

        ParserValues.removeCondition("CoralManGetsMule");
        ParserValues.addCondition("CoralManReachedMule", true);
    }

    public IEnumerator goBack()
    {
        yield return null;
    }
}
