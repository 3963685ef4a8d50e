/*
 * Runs a scene where NPCs and carriages enter from the left or right screen edge. NPC indexes run
 * from 2 to 3 once ShipLeft holds, otherwise from 2 to 5, and only indexes not already in the
 * spawner are picked. m_nNpcs counts NPCs sent out and startTimer counts them back in. While fewer
 * than two are out, the NPC timer restarts by itself. Carriages use a separate timer and the
 * spawnpoint pair at y 285, choosing Carriage or Carriage2 at random.
 */
using UnityEngine;

public class Scene10 : Scene
{
	#region ATTRIBUTES
	/// <summary>
	/// HD pixel spawn pairs. Each even index is a left-edge point and the next odd index is the
	/// right-edge point at the same height. spawnNpc passes one pair as a two-point array.
	/// </summary>
	private Vector2[] m_akTopSpawnpoints = new Vector2[]
	{
		new Vector2(5.0f,345.0f),
		new Vector2(1910.0f,345.0f),
		new Vector2(5.0f,385.0f),
		new Vector2(1910.0f,385.0f)
	};
	
	private Vector2[] m_akBottomSpawnpoints = new Vector2[]
	{
		new Vector2(5.0f,210.0f),
		new Vector2(1910.0f,210.0f),
		new Vector2(5.0f,150.0f),
		new Vector2(1910.0f,150.0f)
	};
	
	private Vector2[] m_akCarriageSpawnpoints = new Vector2[]
	{
		new Vector2(5.0f,285.0f),
		new Vector2(1910.0f,285.0f)
	};
	
	/// <summary>
	/// Redrawn after each carriage spawn, 2 to 8 seconds.
	/// </summary>
	private float m_fCarriageSpawnTime;
	/// <summary>
	/// The sum nIndex + nHalf of the last NPC spawn. Its values 1 to 4 identify one of the four
	/// pairs, and it is 0 before the first spawn.
	/// </summary>
	private int m_nSpawnpoint;
	/// <summary>
	/// The number of NPCs spawned and not yet reported back through startTimer.
	/// </summary>
	private int m_nNpcs;
	
	public Texture2D m_kPoster;
	#endregion
	
	#region Inherited
	protected override void Awake()
	{
		base.Awake();
		
		if(!ParserValues.getCondition("GoldRush")) {
		}
		else {
			placePoster();
		}
		
		m_nNpcStartIndex = 2;
		// After ShipLeft, the NPC range ends at 3 instead of 5.
		if(ParserValues.getCondition("ShipLeft"))
		{
			m_nNpcEndIndex = 3;
		}
		else
		{
			m_nNpcEndIndex = 5;
		}
		m_fCarriageSpawnTime = UnityEngine.Random.Range (2, 9);
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	}
	
	protected override void Update()
	{
		spawnNpc();
	}
	
	protected override void spawnNpc()
	{
		// Unlike the base version, this runs without the level or range checks.
		if (m_kNpcTimer.IsRunning && m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime) {
			int nNpcIndex = 2;
			bool bLoop = true;
			m_nNpcs++;
			m_kNpcTimer.stop();
			
			while(bLoop)
			{
				// Rerolls until the index is not a key in the spawner's NPCs dictionary.
				nNpcIndex = UnityEngine.Random.Range(m_nNpcStartIndex, m_nNpcEndIndex + 1);
				
				if(!m_kGameManager.NPCSpawner.NPCs.ContainsKey(nNpcIndex))
				{
					bLoop=false;
				}
			}
			
			Vector2[] v2Spawnpoint = new Vector2[2];
			// Picks pair start 0 or 2 and array 1 or 2, rerolling only the start while the sum
			// matches the last one. For example, if the last spawn was 0+1 and array 1 is drawn
			// again, start 0 is rejected until 2 comes up.
			int nIndex = UnityEngine.Random.Range(0, 2) == 0 ? 0 : 2;  
			int nHalf =  UnityEngine.Random.Range (1, 3);
			
			while(m_nSpawnpoint == nHalf+nIndex)
			{
				nIndex = UnityEngine.Random.Range(0, 2) == 0 ? 0 : 2;
			}
			
			if(nHalf == 1) {
				v2Spawnpoint[0] = m_akTopSpawnpoints[nIndex];
				v2Spawnpoint[1] = m_akTopSpawnpoints[nIndex + 1];  
			} else {
				v2Spawnpoint[0] = m_akBottomSpawnpoints[nIndex];
				v2Spawnpoint[1] = m_akBottomSpawnpoints[nIndex + 1];  
			}
			
			m_nSpawnpoint = nIndex + nHalf;
			m_fNpcSpawnTime = UnityEngine.Random.Range (2, 9);
			m_kNPCSpawner.spawn<NPC>(nNpcIndex, UnityEngine.Random.Range(0, 2), false, v2Spawnpoint, new Vector2[0]);
			
			// The timer restarts itself only while fewer than two NPCs are out. Otherwise
			// startTimer restarts it.
			if(m_nNpcs < 2) {
				m_kNpcTimer.start();
			}
		}
		
		if (m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime) {
			
			int nCarriageType = UnityEngine.Random.Range(0, 2);
			
			m_kCarriageTimer.stop();
			m_fCarriageSpawnTime = UnityEngine.Random.Range (2, 9);
		
			// Both carriage points are passed as the pair. Type 0 spawns a Carriage and type 1 a
			// Carriage2, and the type also serves as the spawner index.
			Vector2[] v2Spawnpoint = new Vector2[]{m_akCarriageSpawnpoints[0],m_akCarriageSpawnpoints[1]};
				
				
			if(nCarriageType == 0) {
				m_kNPCSpawner.spawn<Carriage>(nCarriageType, UnityEngine.Random.Range(0, 2), false, v2Spawnpoint, new Vector2[0]);
			}
			else {
				m_kNPCSpawner.spawn<Carriage2>(nCarriageType, UnityEngine.Random.Range(0, 2), false, v2Spawnpoint, new Vector2[0]);
			}
		}
	}
	
	/// <summary>
	/// Any non-driver name counts one NPC as returned and starts the NPC timer if it is stopped.
	/// </summary>
	public override void startTimer(string sName)
	{
		if(sName == "DrivingMan" || sName == "DrivingMan2") {
			m_kCarriageTimer.start();
		}
		else
		{
			m_nNpcs--;
			if(!m_kNpcTimer.IsRunning)
			{
				m_kNpcTimer.start();
			}
		}
	}
	
	protected override void spawnSavedNpcs()
	{
		base.spawnSavedNpcsWithCarriages();
	}
	
	/// <summary>
	/// Events are ignored here, so no parser condition is removed.
	/// </summary>
	public override void startEvent(string sEvent)
	{
		return;
	}

	public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
	{
		// Light blue spawns walk to x 1722 and keep the caller's y.
		if (PixelCheck.compare(kSpawnColor, PixelCheck.LightBlue)) {
			kTargetPosition.x = 1722.0f;
			return true;
		}
		return false;
	}
	#endregion
	
	#region Poster
	/// <summary>
	/// Places the poster plane at position 590 and registers its texture with touch input at index
	/// 0.
	/// </summary>
	private void placePoster()
	{
		PlanePositioning kPlanePositioning = new PlanePositioning();

		kPlanePositioning.setTextures(new Texture2D[] {m_kPoster});
		kPlanePositioning.Positions = new float[] {590.0f};
		kPlanePositioning.placePlanes();
		m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
	}
	#endregion
}
