/*
 * Places a stage driver beside the livery only when ParserValues.Items contains StageTicket;
 * otherwise it removes its own condition and destroys itself. When present, it registers with the
 * spawner under key 1, sets StageDriver, faces left and stands idle. Its coroutines play door
 * animations, walk to the point in front of the livery and set CarriageInFrontOfHutch on arrival,
 * or walk to a point left of the screen.
 */
using UnityEngine;
using System.Collections;

public class DrivingMan3 : NPC
{
    private Vector2 m_kSpawnpoint = new Vector2(1450, 210);
    private Vector2 m_kFrontOfLiveryPoint = new Vector2(1200,210);

    protected override void Awake()
    {
        base.Awake();
        if(!ParserValues.Items.Contains("StageTicket"))
        {
            ParserValues.removeCondition(m_sName);
            Destroy(gameObject);
            return;
        }

        Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(1, gameObject);
        
        ParserValues.addCondition("StageDriver", true);

        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        m_bConversationFromDistance = true;

        // Looking at a point one unit left of its own position turns it to face left.
        StartCoroutine(lookAtPosition(new Vector3(m_kTransform.position.x - 1, m_kTransform.position.y, m_kTransform.position.z)));

        m_kAnimation.start("Standing", true);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public IEnumerator openDoor()
    {
        yield return StartCoroutine(m_kAnimation.startOnceAndResume("OpenDoor"));
    }

    public IEnumerator closeDoor()
    {
        yield return StartCoroutine(m_kAnimation.startOnceAndResume("CloseDoor"));
    }

    public IEnumerator moveInFrontOfLivery()
    {
        yield return StartCoroutine(Tools.waitForMessageHandler(m_kGameManager));

        m_kAnimation.startWalkingAnimation();
        
        yield return StartCoroutine(m_kMovement.moveToHd(m_kFrontOfLiveryPoint));
        m_kAnimation.start("Standing", true);
        
        ParserValues.addCondition("CarriageInFrontOfHutch", true);
    }
    public IEnumerator moveToScreen15()
    {
        yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(-500, 210)));
    }
}
