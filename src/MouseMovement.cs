/*
 * Wraps an AStarMovement to turn a player position and a target into a list of path tiles,
 * replacing a null result with an empty list. start converts the player's Unity position to pixels
 * before asking for waypoints, and sets the walking flag when the path is non-empty. getWaypoints
 * passes both positions through as given. The flag stays set until a caller clears it with
 * setWaypointMovementStarted, and setAStar swaps in another pathfinder.
 */
using UnityEngine;
using System.Collections.Generic;


public class MouseMovement
{
    public MouseMovement(AStarMovement kAStar)
    {
        m_kAStarMouseMovement = kAStar;
    }
    public void update()
    {
        m_kAStarMouseMovement.update();
    }
    public List<Tile> start(Vector3 kPlayerPosition, Vector2 kTargetPosition)
    {
        // The helper takes the target first, the reverse of this method's parameter order.
        List<Tile> kPath = startWaypointMovement(kTargetPosition, kPlayerPosition);
        // An empty path leaves the flag unchanged rather than clearing it.
        if (kPath.Count > 0)
        {
            m_bStartWalking = true;
        }
        return kPath;
    }
    public List<Tile> getWaypoints(Vector2 kPlayerPosition, Vector2 kTargetPosition)
    {
        List<Tile> kPath = m_kAStarMouseMovement.getWaypoints(kPlayerPosition, kTargetPosition);
        DebugDraw.point(kTargetPosition, Color.yellow, 12);
        DebugDraw.point(kPlayerPosition, Color.cyan, 12);

        if (kPath != null)
        {
            return kPath;
        }
        else
        {
            return new List<Tile>();
        }
    }
    public bool isWaypointMovementStarted()
    {
        return m_bStartWalking;
    }
    public void setWaypointMovementStarted(bool bMovementStarted)
    {
        m_bStartWalking = bMovementStarted;
    }
    public void setAStar(AStarMovement kAStar)
    {
        m_kAStarMouseMovement = kAStar;
    }
    private List<Tile> startWaypointMovement(Vector2 kTargetPosition, Vector3 kPlayerPosition)
    {
        // AStarMovement is queried in pixel coordinates here, so the world position is converted
        // first.
        Vector2 kPlayerPositionInPixels = Calculator.UnityToPixel(kPlayerPosition);

        DebugDraw.point(kTargetPosition, Color.yellow, 2);
        DebugDraw.point(kPlayerPositionInPixels, Color.cyan, 2);
        List<Tile> kPath = m_kAStarMouseMovement.getWaypoints(kPlayerPositionInPixels, kTargetPosition);
        if (kPath != null)
        {
            return kPath;
        }
        else
        {
            return new List<Tile>();
        }
    }
    
    private bool m_bStartWalking;
    private bool m_bStopWalking;
    private AStarMovement m_kAStarMouseMovement;
}
