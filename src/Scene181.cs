/*
 * Runs a map tile at river coordinate east 16, south 0. It turns on the map, plays wind, sets
 * "MineOutOfRange" and clears "SuttersFort". Saved NPCs respawn at their stored target positions.
 * Only light-green and blue entries spawn at fixed points.
 */
using UnityEngine;

public class Scene181 : Scene
{
	private Jerrod m_kJerrod;
	
    public Scene181()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_kJerrod = m_kGameManager.Jerrod;
		
		m_bDrawMap = true;
		
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		GameData.AmericanRiverEastCoordinate = 16;
		GameData.AmericanRiverSouthCoordinate = 0;
		
		ParserValues.addCityCondition("MineOutOfRange");
		ParserValues.removeCityCondition("SuttersFort");
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }
	
	/// <summary>
	/// Walks the queue keys in the order they enumerate and uses the counter nIndex to index the
	/// parallel target and spawn-index arrays. Those arrays must follow the same order and be at
	/// least as long. The NPC timer is stopped after each spawn.
	/// </summary>
	protected override void spawnSavedNpcs()
	{
		if (!m_bSpawnNpcs)
			return;
		
		int nIndex = 0;
		
        foreach (int nIndie in m_akQueueNpcs.Keys)
        {
			m_kNPCSpawner.spawnWithPosition<NPC>(nIndie, m_akQueueNpcs[nIndie],m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
			m_kNpcTimer.stop();
			nIndex++;
		}
	}

    public override void startEvent(string sEvent)
    {
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.LightGreen == kSpawnColor)
            return true;

        if (PixelCheck.Blue == kSpawnColor)
            return true;

        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Any color other than light green, blue included, spawns at (400,-50) above the top edge.
        if (kColor == PixelCheck.LightGreen)
            return Calculator.HdPixelToUnity(new Vector2(-50, 150));
        else
            return Calculator.HdPixelToUnity(new Vector2(400, -50));
    }
}
