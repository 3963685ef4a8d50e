using UnityEngine;

/// <summary>
/// Scene with no own behaviour; events are ignored.
/// </summary>
public class Scene30 : Scene {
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
	
	public override void startEvent(string sEvent){
	}
}
