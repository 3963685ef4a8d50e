/// <summary>
/// Eight walking directions, including the diagonals, plus None.
/// </summary>
public enum WalkDirection
{
	Up,
	Down,
	Left,
	Right,
	UpLeft,
	UpRight,
	DownLeft,
	DownRight,
	None
	
} // enum WalkDirection
