/*
 * A character that runs just the base Awake; its empty FixedUpdate skips the base per-tick update.
 */
using UnityEngine;

public class HotelMateDebug : NPC
{
	/// spawn position (HD Pixel)
	private Vector2 m_kSpawnpoint = new Vector2(0,0);
	
	
	protected override void Awake() 
	{
        base.Awake();
	}
    
    protected override void FixedUpdate()
    {
    }
}
