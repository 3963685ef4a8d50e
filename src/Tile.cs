using UnityEngine;

/// <summary>
/// A node of the A* search in AStarMovement: one cell of the tile grid, Defines.TileWidth by
/// Defines.TileHeight screen pixels. Costs are 10 for a straight step and 14 for a diagonal one;
/// the estimate to the target is the same measure over a free grid, so it never overestimates.
/// </summary>
public class Tile
{
    private const int ms_nStraightCosts = 10;
    private const int ms_nDiagonalCosts = 14;

    private Vector2 m_kIndex;
    private Tile m_kParent;
    private int m_nMovementCosts;
    private int m_nEstimatedCosts;

    /// <summary>
    /// A tile without parent or target, e.g. the start tile or one used for its rectangle or
    /// position. A fractional index (a pixel divided by the tile size) is cut to its cell.
    /// </summary>
    public Tile(Vector2 kIndex)
    {
        m_kIndex = new Vector2((int)kIndex.x, (int)kIndex.y);
        m_kParent = null;
        m_nMovementCosts = 0;
        m_nEstimatedCosts = 0;
    }

    /// <summary>
    /// A tile reached from kParent on the way to the tile holding kTargetIndex.
    /// </summary>
    public Tile(Vector2 kIndex, Tile kParent, Vector2 kTargetIndex) : this(kIndex)
    {
        int nDistanceX = System.Math.Abs((int)m_kIndex.x - (int)kTargetIndex.x);
        int nDistanceY = System.Math.Abs((int)m_kIndex.y - (int)kTargetIndex.y);
        m_nEstimatedCosts = stepCosts(nDistanceX, nDistanceY);

        changeParent(kParent);
    }

    /// <summary>
    /// Grid cell (x, y) of the tile.
    /// </summary>
    public Vector2 index
    {
        get { return m_kIndex; }
    }

    /// <summary>
    /// The tile this one is reached from on the cheapest path found so far; null for the start.
    /// </summary>
    public Tile parent
    {
        get { return m_kParent; }
    }

    /// <summary>
    /// Costs of the path from the start to this tile through its parent.
    /// </summary>
    public int movementCosts
    {
        get { return m_nMovementCosts; }
    }

    /// <summary>
    /// Costs of the path from the start to this tile if it were reached from kParent.
    /// </summary>
    public int calculateMovementCosts(Tile kParent)
    {
        if (kParent == null)
        {
            return 0;
        }

        int nDistanceX = System.Math.Abs((int)m_kIndex.x - (int)kParent.index.x);
        int nDistanceY = System.Math.Abs((int)m_kIndex.y - (int)kParent.index.y);

        return kParent.movementCosts + stepCosts(nDistanceX, nDistanceY);
    }

    public void changeParent(Tile kParent)
    {
        m_kParent = kParent;
        m_nMovementCosts = calculateMovementCosts(kParent);
    }

    /// <summary>
    /// Costs so far plus the estimate to the target; the open tile with the lowest value is
    /// expanded next.
    /// </summary>
    public int totalMovementCosts()
    {
        return m_nMovementCosts + m_nEstimatedCosts;
    }

    /// <summary>
    /// The tile's area in screen pixels.
    /// </summary>
    public Rect rectangle()
    {
        return new Rect(m_kIndex.x * Defines.TileWidth, m_kIndex.y * Defines.TileHeight,
                        Defines.TileWidth, Defines.TileHeight);
    }

    /// <summary>
    /// The world position of the tile's centre, the point a character walks to.
    /// </summary>
    public Vector3 unityPosition()
    {
        return Calculator.PixelToUnity(centre());
    }

    /// <summary>
    /// Same world position as unityPosition; MovementMouse keeps it as the walk target.
    /// </summary>
    public Vector3 position()
    {
        return unityPosition();
    }

    private Vector2 centre()
    {
        return new Vector2((m_kIndex.x + 0.5f) * Defines.TileWidth, (m_kIndex.y + 0.5f) * Defines.TileHeight);
    }

    /// <summary>
    /// Costs of crossing nX columns and nY rows, going diagonally as far as possible.
    /// </summary>
    private static int stepCosts(int nX, int nY)
    {
        int nDiagonal = System.Math.Min(nX, nY);
        int nStraight = System.Math.Max(nX, nY) - nDiagonal;

        return nDiagonal * ms_nDiagonalCosts + nStraight * ms_nStraightCosts;
    }
}
