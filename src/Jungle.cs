/*
 * Adds nothing of its own: Start, Update and startEvent only call City.
 */
using UnityEngine;

/// <summary>
/// GoldMine Shack Street-Class
/// </summary>
public class Jungle : City
{
    public Jungle()
    {
	}
	
	protected override void Start()
    {
        base.Start();

	}
	
	protected override void Update()
    {
		base.Update();
	}

    public override void startEvent(string sEvent)
    {
        base.startEvent(sEvent);
    }

    
	
}
