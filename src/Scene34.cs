using UnityEngine;

/// <summary>
/// Short cutscene that hides the hero and moves to scene 51 after 6 seconds.
/// </summary>
public class Scene34 : Scene {
	Timer m_kChangeSceneTimer = new Timer();
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		m_kChangeSceneTimer.start();
		
		GameData.cutScene(true);
		m_kGameManager.Jerrod.hide();
		
		m_kGameManager.Sound.playMusic("11. Panama - looped", 1f, true);
	}
	
	// Update is called once per frame
	protected override void Update () {
		// if timer is running and after 6 seconds change scene automatically
		if(m_kChangeSceneTimer.IsRunning && m_kChangeSceneTimer.timeElapsedInSeconds() >= 6){
			// Stopping first keeps the load from being triggered again on later frames.
			m_kChangeSceneTimer.stop();
						
			// allow user input again
			GameData.cutScene(false);
			
			Application.LoadLevel(51);
		}
	}
}
