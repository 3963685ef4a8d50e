/// <summary>
/// Keys under which these characters register in NPCSpawner.NPCs; above every spawner range and
/// every literal key (0 to 6), so they meet no other key of their level.
/// </summary>
public enum NPCID
{
	ABORIGINE = 7,
	BANKER = 8,
	BANKER_TWO = 9,
	BIBLEMAN = 10,
	HEAD_TELLER = 11
	
} // enum NPCID
