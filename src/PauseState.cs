/// <summary>
/// Pause states explicitly numbered 0 to 7, with None last as 7.
/// </summary>
public enum PauseState
{
	Menu = 0,
	SceneChange = 1,
	Message = 2,
	MouseChoices = 3,
	AgiInventory = 4,
	ItemInspector = 5,
	Parser = 6,
	None = 7
	
} // enum PauseState
