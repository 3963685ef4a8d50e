/*
 * Plays a timed cut-scene. Awake starts a timer, turns on cut-scene mode and hides Jerrod. Update,
 * which does not call base.Update, ends the scene after six seconds: it clears cut-scene mode,
 * adds the ThirdMap city condition and loads level 37.
 */
using UnityEngine;

public class Scene71 : Scene
{
    private Timer m_kChangeSceneTimer = new Timer();
    
    protected override void Awake()
    {
        base.Awake();
        
        m_kChangeSceneTimer.start();
        GameData.cutScene(true);
        m_kGameManager.Jerrod.hide();
    }
    
    protected override void Update()
    {
        // Stopping the timer inside the check makes the load happen once, even though Update runs
        // every frame after six seconds.
        if(m_kChangeSceneTimer.IsRunning && m_kChangeSceneTimer.timeElapsedInSeconds() >= 6.0f)
        {
            m_kChangeSceneTimer.stop();
            GameData.cutScene(false);
            ParserValues.addCityCondition("ThirdMap");
            Application.LoadLevel(37);
        }
    }
    
    protected override void spawnNpc()
    {
        base.spawnNpc();
    }
    
    /// <summary>
    /// Pairs each queued NPC with a target position by enumeration order, so
    /// m_afQueueTargetPositions needs one entry per key in m_akQueueNpcs. Nothing spawns when
    /// m_bSpawnNpcs is false.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
	    if(!m_bSpawnNpcs)
	    {
	        return;
	    }
	    
	    int nCount = 0;
	    int nIndex;
	    foreach(int nNpcIndex in m_akQueueNpcs.Keys)
	    {
	        nIndex = nNpcIndex;
	        m_kNPCSpawner.spawnWithPosition<NPC>(nNpcIndex, m_akQueueNpcs[nNpcIndex], m_afQueueTargetPositions[nCount]);
	        ++nCount;
	        m_kNpcTimer.stop();
	    }
    }
    
    public override void startEvent(string sEvent)
    {
        
    }
    
    public override void useItemWith(string sItem, string sObject)
    {
        
    }
    
    public override void use(string sCommand)
    {
        
    }
    
    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }
    
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}
