/// <summary>
/// Sinking direction, up or down, with None for neither.
/// </summary>
public enum Sink 
{
	Up, 
	Down, 
	None
	
} // Sink enum
