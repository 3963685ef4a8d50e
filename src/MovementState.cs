/// <summary>
/// Whether a character is walking or idle, with None as neither.
/// </summary>
public enum MovementState
{
	Walking,
	Idle,
	None,
	Stop
	
} // enum MovementState
