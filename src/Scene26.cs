/*
 * Shows a poster screen that awards 2 points the first time it is seen, blocks normal interaction,
 * and loads level 23 on any key press.
 */
using UnityEngine;

public class Scene26 : Scene
{
	protected override void Awake()
	{
		base.Awake();
		GameData.preventInteraction(true);

		if(!ParserValues.getCondition("ShowedPoster26"))
		 {
		 	GameData.addPoints(2);
			m_kGameManager.Sound.playSfx("GetPoints", false,0.3f);
			ParserValues.addCityCondition("ShowedPoster26");
		 }
	}

	protected override void Update()
	{
		if(Input.anyKeyDown)
		{
			Application.LoadLevel(23);
		}
	}
	
	protected override void spawnNpc()
	{
		base.spawnNpc();
	}
	
	public override void startEvent(string sEvent)
	{
	}
}
