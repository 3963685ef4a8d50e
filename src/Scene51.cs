/*
 * Shows a six-second cut scene with the player hidden, then clears the cut-scene flag, records the
 * AfterScene51 city condition and loads level 40; the timer is stopped on the first frame past six
 * seconds, so the load is requested once.
 */
using UnityEngine;

public class Scene51 : Scene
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
        if (m_kChangeSceneTimer.IsRunning &&
            m_kChangeSceneTimer.timeElapsedInSeconds() >= 6)
        {
            m_kChangeSceneTimer.stop();
            GameData.cutScene(false);
            ParserValues.addCityCondition("AfterScene51");
            Application.LoadLevel(40);
        }
    }
}
