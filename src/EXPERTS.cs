/// <summary>
/// Keys under which these characters register in NPCSpawner.NPCs, above every spawner range and
/// every literal key (0 to 6).
/// </summary>
public enum EXPERTS
{
	BIBLE_DUDE = 29,
	JAMES = 30
	
} // enum EXPERTS
