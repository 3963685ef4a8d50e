/*
 * Map scene that runs only the base Map setup and handles no events.
 */
using UnityEngine;

public class Scene112 : Map
{
	#region MonoBehaviour
	protected override void Awake ()
	{
		base.Awake();
	}

	protected override void Update ()
	{
	}

	public override void startEvent (string sEvent)
	{
	}
	#endregion //MonoBehaviour
}
