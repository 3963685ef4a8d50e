/*
 * Loads a recorded start scene once, resetting the stored index to zero first so the next Start
 * does not load it again.
 */
using UnityEngine;

public class DebugChangeScene : MonoBehaviour {
	public DebugChangeScene(){}

	public void Start()
	{
		if(GameData.startedScene() != 0)
		{
			int nStartedScene = GameData.startedScene();

			GameData.startedScene(0);
			
			GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
			kGameManager.collectGarbage();
			kGameManager.Menu.hide();
			Application.LoadLevel(nStartedScene);
		}
	}
	
	public void Update()
	{
	}
}
