/// <summary>
/// Level numbers compared with Application.loadedLevel; DIAG_TEST_2 is a test level that is not
/// in the game, so it is a number no level has.
/// </summary>
public enum SCENES
{
	DIAG_TEST_2 = -1,
	SCENE_6 = 6
	
} // enum SCENES
