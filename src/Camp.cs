using UnityEngine;

/// <summary>
/// Class Create-Gold Mine Street
/// </summary>
public class Camp : City 
{
	public Camp()
    {
	}

	protected override void Start ()
    {
        base.Start();
		ParserValues.addCityCondition("Camp");

		// Setup the timing for the dried grass / the snow in the
		// broken_falls scene
		if(!Timings.GrassTimer.IsRunning)
		{
			Timings.GrassTimer.start();
		}
	}
	
	private void Update()
    {
		// Update the GrassTiming based on the timer
		if(Timings.GrassTimer.IsRunning)
		{
			updateGrassTime();
		}
	}

	private void updateGrassTime()
	{
		// Set the condition for changing the grass state based
		// on the state of the grasstimer
		// If the grass is middle-long, but the longgrass condition is
		// given set check if the middle long condition already exists
		
		if(Timings.GrassTimer.timeElapsedInMinutes() > 10 && 
		   !ParserValues.getCondition("MiddleLongGrass") && 
		   !ParserValues.getCondition("LongGrass"))
		{
			ParserValues.addCityCondition("MiddleLongGrass");
			ParserValues.removeCityCondition("ShortGrass");
			
		}
		
		// Set the LONG Grass condition or changing it for different check reasons
		else if(Timings.GrassTimer.timeElapsedInMinutes() > 17 && 
		        !ParserValues.getCondition("LongGrass"))
		{
			ParserValues.addCityCondition("LongGrass");
			ParserValues.removeCityCondition("MiddleLongGrass");
		}
		
		else if(!ParserValues.getCondition("ShortGrass") && 
		   !ParserValues.getCondition("MiddleLongGrass") && 
		   !ParserValues.getCondition("LongGrass"))
		{
			ParserValues.addCityCondition("ShortGrass");
		}
	}

	public override void changeScene()
	{
	}

	public override void stopTimings()
	{
		Timings.GrassTimer.stop();
	}
	
	public override void startEvent(string sEvent)
    {
		base.startEvent(sEvent);
    }
	
	public override string debugState()
	{
		return "Grass: " + Timings.GrassTimer.timeElapsedInSeconds();
	}
}
