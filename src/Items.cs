/// <summary>
/// Item ids that Defines.Items has no constant for: the last of the match items (34 to 38), and an
/// id no item carries.
/// </summary>
public enum Items
{
	HornBullets = 38,
	SawWeapon = 50
	
} // enum Items
