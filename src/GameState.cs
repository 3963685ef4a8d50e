/// <summary>
/// Overall game state; the numeric values are set explicitly.
/// </summary>
public enum GameState
{
	Running = 0,
	Pause = 1,
	End = 2
	
} // enum GameState
