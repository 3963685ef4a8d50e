/// <summary>
/// Animation states, with None as the last value.
/// </summary>
public enum AnimationStates
{
	Idle,
	Walking,
	Talking,
	Listening,
	PlayOnce,
	PlayLoop,
	None
	
} // enum AnimationStates
