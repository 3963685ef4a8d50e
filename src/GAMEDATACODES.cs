/// <summary>
/// Game data codes; NPC holds the keys under which these characters register in
/// NPCSpawner.NPCs, above every spawner range and every literal key (0 to 6).
/// </summary>
public static class GAMEDATACODES
{
	public enum NPC
	{
		CORALMAN = 12,
		ERIC = 13,
		EXPERT = 14,
		FIRSTMATE = 15,
		FORT_STANDING_GUARD = 16,
		GUY_STANDING_BEHIND_BAR = 17,
		HOMEOWNER = 18,
		HOTEL_MATE = 19
	}
	
} // class GAMEDATACODES
