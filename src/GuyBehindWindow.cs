/*
 * Moves a character behind a window between its spawn point and a second point, pausing a random
 * two to four seconds at each end. Each physics tick checks whether it stands inside a fixed HD
 * rectangle within 25 units of Jerrod. If so, and JerrodDied is not set, it clears the message
 * handler and sets WomenAtWindow; otherwise it removes that condition. pushJerrod stops all
 * movement, blocks interaction and runs jerrodFlyDown. jerrodFlyDown drops Jerrod with rising
 * speed until his HD y falls below zero, starts the death routine and keeps him falling.
 */
using UnityEngine;
using System.Collections;

public class GuyBehindWindow : NPC
{
    private bool m_bLeft = false;
    private float m_fJerrodFallDownSpeed = 7.0f;
    Rect m_kPushJerrodRect = new Rect(1198,410,135,70);
    
    /// spawn position (HD Pixel)
    public Vector2 m_kSpawnpoint = new Vector2(0, 0);

    protected override void Awake() 
	{
        base.Awake();
        
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

        m_akWaypoints = new Vector2[2]
        {
            m_kSpawnpoint,
            new Vector2(1400, 450)
        };
        
        m_kDynamicObjects.offsetZ(2.5f);

        StartCoroutine(moveAlongsideWindow());      
		
		m_kAnimation.MeshNode.animation.Play("BreathA");
    }

    private IEnumerator moveAlongsideWindow()
    {
        while (m_bLeft)
        {
            yield return new WaitForEndOfFrame();
        }
        
        uint unWaypoint = 0;
        yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[unWaypoint]));
        
        // With integer arguments Random.Range excludes the top, so the pause is 2, 3 or 4 whole
        // seconds.
        yield return new WaitForSeconds(Random.Range(2, 5));
        
        unWaypoint++;
        yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[unWaypoint]));

        yield return new WaitForSeconds(Random.Range(2, 5));

        StartCoroutine(moveAlongsideWindow());        
    }

    public void pushJerrod()
    {
        StopAllCoroutines();
		m_kMovement.StopAllCoroutines();		
		StartCoroutine(m_kMovement.lookAtPosition(m_kTransform.position + Vector3.back));
		m_kAnimation.start("PullFromLedge", true);		
		
		GameData.preventInteraction(true);
		m_kGameManager.Jerrod.stopMovement();
		
		StartCoroutine(jerrodFlyDown());
    }

    public override Rect footRect()
    {
        return new Rect();
    }

    public override Rect collisionRect()
    {
        return new Rect();
    }
    
    private IEnumerator jerrodFlyDown()
    {
        Jerrod kJerrod = m_kGameManager.Jerrod;

        yield return new WaitForSeconds(0.22f);
        kJerrod.Animation.start("FallFromLedge", true);

        yield return new WaitForSeconds(1.1f);

        float fGravity = 0.0f;
        while (true)
        {
            // Speed grows by 0.04 per frame. With smoothDeltaTime 0.02, the first step moves 7 ×
            // 0.02 = 0.14 units toward negative z; after 100 frames it moves (7 + 4) × 0.02 =
            // 0.22.
            float fSpeed = (m_fJerrodFallDownSpeed + fGravity) * Time.smoothDeltaTime * -1;
            kJerrod.setPosition(kJerrod.getPosition() + new Vector3(0, 0, fSpeed));
            if (m_kGameManager.Jerrod.getHdPosition().y < 0)
                break;
            
            // increase gravity
            fGravity += 0.04f;
            yield return null;
        }
        
        StartCoroutine(m_kGameManager.jerrodDies());

        // Once the death routine has started, the fall continues at constant speed until Jerrod's
        // HD y drops below -400.
        while (true)
        {
            float fSpeed = (m_fJerrodFallDownSpeed) * Time.smoothDeltaTime * -1;
            m_kGameManager.Jerrod.setPosition(m_kGameManager.Jerrod.getPosition() + new Vector3(0, 0, fSpeed));
            if (m_kGameManager.Jerrod.getHdPosition().y < -400)
                break;
            yield return null;
        }


        yield return null;//wait for next frame
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (m_kPushJerrodRect.Contains(getHdPosition()) && Vector2.Distance(getHdPosition(), m_kGameManager.Jerrod.getHdPosition()) < 25)
        {
            if (!ParserValues.getCondition("JerrodDied"))
            {
                m_kGameManager.MessageHandler.clear();
                ParserValues.addCondition("WomenAtWindow", true);
            }
        }
        else
        {
            ParserValues.removeCondition("WomenAtWindow");
        }
    }
}
