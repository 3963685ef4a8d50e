/*
 * Runs a gravestone scene with random bird song. If "ShipLeft" is set, it removes the ship, its
 * plane and its touch texture. The first song comes after 2–7 seconds; after each song the next
 * gap is 8–13 seconds.
 */
using UnityEngine;
using System;

public class Scene18 : Scene
{
    private int m_nBirdSingingTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();

    public Scene18()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		if (ParserValues.getCondition("ShipLeft"))
		{
			DestroyImmediate(GameObject.Find("MiniShip"));
			DestroyImmediate(Tools.findPlane("ship"));
			m_kGameManager.InputTouch.removeTexture("ship");
		}
		
		// The int Range excludes 7, so this gives 1 to 6, and the check below fires once elapsed
		// time passes it.
		m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
    	m_kBirdSingingTimer.start();
    }

    protected override void Update()
    {
        base.Update();
		
		if(m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime)
        {
            float fVolume = UnityEngine.Random.Range(0.3f, 0.55f);
            m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);

            // After a song, Range again gives 1–6, plus 7 this makes 8–13 seconds. For example, a
            // roll of 3 means the next song comes once more than 10 seconds have passed.
            m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();
        }
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    public override void startEvent(string sEvent)
    {
    }
	
	public override void useItemWith(string sItem, string sObject)
	{
		// Flowers used on any object whose name contains "gravestone" run the parsed command
		// "contribute bouquet". Other combinations do nothing.
		if(sItem == Defines.Items.Names[Defines.Items.FlowersId] && sObject.Contains("gravestone"))
			m_kGameManager.ParserInput.parse("contribute bouquet");
	}
}
