using UnityEngine;

public class Scene33 : Scene {
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
	
	protected override void spawnNpc(){
		base.spawnNpc();
	}
	
	// spawn npcs
	protected override void spawnSavedNpcs(){
		// Saved NPCs are only respawned when the scene allows spawning.
		if(!m_bSpawnNpcs)
			return;
		
		int i = 0;
		// Target positions are matched to queued ids by enumeration order of the dictionary keys.
		foreach(int unId in m_akQueueNpcs.Keys){
			m_kNPCSpawner.spawnWithPosition<NPC>(unId, m_akQueueNpcs[unId], m_afQueueTargetPositions[i++]);
			// Stops the timer so regular spawning does not add NPCs on top of restored ones.
			m_kNpcTimer.stop();
		}
	}
	
	// start event
	public override void startEvent(string sEvent){		
	}
}
