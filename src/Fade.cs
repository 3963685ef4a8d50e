/// <summary>
/// Direction of a fade, in or out.
/// </summary>
internal enum Fade
{
	In,
	Out
	
} // enum Fade
