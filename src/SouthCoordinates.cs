/// <summary>
/// A south coordinate of the American River map, made from the int that
/// GameData.AmericanRiverSouthCoordinate holds.
/// </summary>
public struct SouthCoordinates
{
    private int m_nSouth;

    public static implicit operator SouthCoordinates(int nSouth)
    {
        SouthCoordinates kCoordinates = new SouthCoordinates();
        kCoordinates.m_nSouth = nSouth;
        return kCoordinates;
    }
}
