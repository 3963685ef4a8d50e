/// <summary>
/// Light sources numbered 0 to 2; Torchlight blacks out the whole screen when this is None.
/// </summary>
public enum Lit 
{
	Lantern = 0, 
	Matches = 1, 
	None = 2
	
} // Lit
