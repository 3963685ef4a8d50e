/// <summary>
/// Slot kinds numbered 0 to 2, with Empty as the last value.
/// </summary>
public enum SlotType 
{
	Item = 0, 
	CountableItem = 1, 
	Empty = 2
	
} // SlotType
