/*
 * Runs a seated NPC who plays random work animations at his desk and can walk out to meet Jerrod
 * and then walk back. FixedUpdate drives him. It restarts goToJerrod when that coroutine has put
 * itself off, and otherwise starts startWorking once m_kWorkingTimer passes a random threshold.
 * The parser condition "MrQuailInOffice" gates the work loop, and goToJerrod and goToOffice switch
 * it along with other conditions. Setting PauseWork stops the coroutines started on this
 * component.
 */
using UnityEngine;
using System.Collections;

public class MrQuail : NPC
{
    /// <summary>
    /// goToJerrod sets this when a message is visible; FixedUpdate clears it and starts goToJerrod
    /// again on the next tick, so the walk keeps retrying until the message closes.
    /// </summary>
    private bool m_bGoToJerrod;
    private bool m_bPauseWork;

    private Vector2 m_kSpawnPosition = new Vector2(310,85);
    /// <summary>
    /// Seconds the timer must exceed before the next work animation: 5 to 10 for the first one,
    /// then 1 to 10.
    /// </summary>
    private float m_fStartWorkingTime;
    /// <summary>
    /// Pixel waypoints walked in order when leaving; goToOffice walks back through index 0 before
    /// the spawn position.
    /// </summary>
    private Vector2[] m_akLeaveOfficeWaypoints = new Vector2[] { new Vector2(520,200), new Vector2(720,200) };

    private Timer m_kWorkingTimer = new Timer();
    private string m_sWorkAnimation = "Sitting_Turning";

    protected override void Awake()
    {
        base.Awake();

        m_bCanSave = false;

        ParserValues.addCondition("MrQuailInOffice", true);
        m_bConversationFromDistance = true;
       
        Tools.lookDown(m_kTransform);
        Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0,gameObject);
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnPosition);

        // Moving SitDown to its last frame shows the finished seated pose at once instead of
        // playing the sit-down motion.
        m_kAnimation.MeshNode.animation["SitDown"].time = m_kAnimation.MeshNode.animation["SitDown"].length;
        m_kAnimation.start("SitDown",true);
        m_kAnimation.start("SittingIdle",true);
        m_kAnimation.initialize("BreathA","Walking","Talking","BreathA");

        m_fStartWorkingTime = Random.Range(5.0f,10.0f);
        m_kWorkingTimer.start();
    }

    protected override void FixedUpdate()
    {
        if(m_bGoToJerrod)
        {
            m_bGoToJerrod = false;
            StartCoroutine(goToJerrod());
        }
        else if(!m_bPauseWork && ParserValues.getCondition("MrQuailInOffice") && m_kWorkingTimer.IsRunning && m_kWorkingTimer.timeElapsedInSeconds() > m_fStartWorkingTime)
        {
            StartCoroutine(startWorking());
        }
    }

    private IEnumerator startWorking()
    {
        // The timer is stopped first because FixedUpdate requires IsRunning, so no second
        // startWorking starts while this one plays.
        m_kWorkingTimer.stop();
        if(m_sWorkAnimation == string.Empty || m_bGoToJerrod)
        {
            yield break;
        }
        // While talking, the timer restarts with the same threshold, so the attempt repeats after
        // that delay.
        if(m_bIsTalking)
        {
            m_kWorkingTimer.start();
            yield break;
        }

        // The integer overload excludes the upper bound, so the roll is 1 to 10 and values 1 to 5
        // pick the first animation, an even split.
        if(Random.Range(1,11) <= 5)
        {
            m_sWorkAnimation = "Sitting_Turning"; 
        }
        else
        {
            m_sWorkAnimation = "sitting_turning2";
        }

        yield return StartCoroutine(m_kAnimation.startOnce(m_sWorkAnimation));
        m_kAnimation.start("SittingIdle",true);

        m_fStartWorkingTime = Random.Range(1.0f,10.0f);
        m_kWorkingTimer.start();
    }
	
	public IEnumerator goToJerrod()
	{
        if(m_kGameManager.MessageHandler.IsVisible)
        {
            m_bGoToJerrod = true;
            yield break;
        }
		
		m_kAnimation.startWalkingAnimation();
        yield return StartCoroutine(m_kMovement.startLookAt(m_kTransform.position+Vector3.right));

        // Clearing this condition stops FixedUpdate from starting work animations while he is
        // away.
        ParserValues.addCondition("MrQuailInOffice",false);
        Events.addScene("BankerGoBehindCounter"); 
        Events.triggerSceneEvent("BankerGoBehindCounter");

        int nLeaveOffice = 0;

        yield return StartCoroutine(m_kMovement.moveToHd(m_akLeaveOfficeWaypoints[nLeaveOffice]));
        ++nLeaveOffice;
        yield return StartCoroutine(m_kMovement.moveToHd(m_akLeaveOfficeWaypoints[nLeaveOffice]));

        ParserValues.addCondition("QuailSpeakToJerrod", true);
        ParserValues.addCondition("QuailReachedJerrod", true);
	}

    public IEnumerator goToOffice()
    {
        ParserValues.addCondition("MrQuailGoBack", true);
        ParserValues.removeCondition("QuailSpeakToJerrod");
        yield return StartCoroutine(waitForMessage());
        yield return StartCoroutine(m_kMovement.moveToHd(m_akLeaveOfficeWaypoints[0]));
        yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnPosition));
        // These are started without yield, so the turn animation, looking back and the condition
        // changes all happen in the same step.
        StartCoroutine(m_kAnimation.startOnce("Sitting_Turning"));
        StartCoroutine(m_kMovement.startLookAt(m_kTransform.position+Vector3.back));
        ParserValues.addCondition("MrQuailInOffice", true);
        ParserValues.removeCondition("MrQuailGoBack");
    }

    private IEnumerator waitForMessage()
    {
        while(m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
        // After the message closes, one more physics step passes before the caller continues.
        yield return new WaitForFixedUpdate();
    }

    public override void die()
    {
        // The office condition is removed before base.die runs.
        ParserValues.removeCondition("MrQuailInOffice");
        base.die();
    }

    public bool PauseWork
    {
        get
        {
            return m_bPauseWork;
        }
        set
        {
            if(value)
            {
                // Stops any running startWorking, goToJerrod or goToOffice part-way through.
                // Setting false only clears the flag, and work resumes only if the timer is still
                // running.
                StopAllCoroutines();
                m_kAnimation.start("SittingIdle",true);
            }
            m_bPauseWork = value;
        }
    }
}
