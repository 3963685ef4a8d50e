/*
 * Finds walking routes over a coarse tile grid built from a collision texture. setCollisionMask
 * samples the texture tile by tile into m_aakCollisionGrid, where true marks a blocked tile.
 * lockTiles and lockTilesFor then block or release tiles under a rectangle while the game runs.
 * getWaypoints runs an open/closed-list search over all eight neighbours on that grid, and
 * searchReachableTile and searchFreeTile move a blocked point to a nearby free tile. Pixel
 * positions map to tile indices by dividing by Defines.TileWidth and Defines.TileHeight. The grid
 * must be built through setCollisionMask before any method that indexes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AStarMovement
{
    /// <summary>
    /// Indexed [column, row]; true means the tile is blocked, either by the mask or by lockTiles.
    /// </summary>
    private bool[,]     m_aakCollisionGrid;
    /// <summary>
    /// Texture read by includeCollision; it is kept so that unlocking can check again whether the
    /// mask itself blocks a tile.
    /// </summary>
    private Texture2D   m_kCollisionMask;
	private bool m_bDebugShow;

	private void Start () {
    }

    public void update () {
    }

    /// <summary>
    /// Returns the mouse position unchanged when its tile is free. Otherwise it walks a square
    /// spiral outward from that tile and returns the top-left pixel of the first free tile. A point
    /// outside the grid is first clamped to the nearest edge tile.
    /// </summary>
    public Vector2 searchReachableTile (Vector2 kMousePosition) {
        int nX = Mathf.Clamp ((int)(kMousePosition.x / Defines.TileWidth), 0, m_aakCollisionGrid.GetLength (0) - 1);
        int nY = Mathf.Clamp ((int)(kMousePosition.y / Defines.TileHeight), 0, m_aakCollisionGrid.GetLength (1) - 1);
        Vector2 kTileIndex = new Vector2 (nX, nY);

        if (!m_aakCollisionGrid[(int)kTileIndex.x, (int)kTileIndex.y]) {
            return kMousePosition;
        }

        // Spiral state: nMoveCounter is the length of the current leg, sX counts legs and picks
        // the axis by parity, tX is the direction, and nCounter flips the direction and lengthens
        // the legs every second leg. Traced from the start tile, the offsets go +1 x, +1 y, then
        // -2 x, -2 y, then +3 x, +3 y, and so on.
        int nMoveCounter = 1, nCounter = 1;
        int sX = 0;
        int tX = 1;

        // At most 101 legs are walked before giving up.
        while (sX <= 100) {
            // change search direction for each 3 steps
            if (nCounter % 3 == 0) {
                tX *= -1;
                nMoveCounter++;
                nCounter++;
            }

            for (int i = 0; i < nMoveCounter; i++) {
                // alternate between x- and y axis 
                if (sX % 2 == 0) {            
                    nX += tX;
                }
                else {    		
                    nY += tX;
                }    
    
                // check bounds     
                if(nX < 0 || nY < 0 || nX >= m_aakCollisionGrid.GetLength (0) || nY >= m_aakCollisionGrid.GetLength (1)) {
                    continue;
                }

                // reachable tile found!
                if (!m_aakCollisionGrid[nX, nY]) {
                    return new Vector2(nX * Defines.TileWidth, nY * Defines.TileHeight);
                }
            }    
            sX++;
            nCounter++;
        }
            
        // Callers get Vector2.zero here, the same value a hit at tile (0, 0) would produce.
        Debug.LogError ("AStarMovement: No Reachable Tiles Found");
        return Vector2.zero;
    }

    /// <summary>
    /// Returns the tiles to step through from the start's tile to the target's tile, leaving out
    /// the first tile of the chain and including the destination. An empty list means start and
    /// target share a tile or the target tile is blocked. Null means the open list ran out before
    /// the target was reached.
    /// </summary>
    public List<Tile> getWaypoints (Vector2 kStartPosition, Vector2 kTargetPosition) {
        // Clamping to one pixel short of the grid's extent keeps both derived indices inside the
        // grid.
        kTargetPosition.x = Mathf.Clamp (kTargetPosition.x, 0, (m_aakCollisionGrid.GetLength (0) * Defines.TileWidth) - 1);
        kTargetPosition.y = Mathf.Clamp (kTargetPosition.y, 0, (m_aakCollisionGrid.GetLength (1) * Defines.TileHeight) - 1);
        kStartPosition.x  = Mathf.Clamp (kStartPosition.x, 0,  (m_aakCollisionGrid.GetLength (0) * Defines.TileWidth) - 1);
        kStartPosition.y  = Mathf.Clamp (kStartPosition.y, 0,  (m_aakCollisionGrid.GetLength (1) * Defines.TileHeight) - 1); 

        // The indices stay fractional here; they are truncated with (int) wherever they are
        // compared or used to index the grid.
        Vector2 kAgiStartIndex      = new Vector2(kStartPosition.x / Defines.TileWidth, kStartPosition.y / Defines.TileHeight);
        Vector2 kAgiDestinationIndex  = new Vector2(kTargetPosition.x / Defines.TileWidth, kTargetPosition.y / Defines.TileHeight);
        
        if ((int)kAgiStartIndex.x == (int)kAgiDestinationIndex.x && (int)kAgiStartIndex.y == (int)kAgiDestinationIndex.y) {
            return new List<Tile> ();
        }

		if (null == m_aakCollisionGrid 
		    || kAgiDestinationIndex.x < 0 || kAgiDestinationIndex.y < 0
			|| kAgiDestinationIndex.x >= m_aakCollisionGrid.GetLength (0) || kAgiDestinationIndex.y >= m_aakCollisionGrid.GetLength (1)
		    || m_aakCollisionGrid[(int)kAgiDestinationIndex.x, (int)kAgiDestinationIndex.y]) {
            return new List<Tile> ();
        }

        List<Tile> akOpenList   = new List<Tile>();
        List<Tile> akClosedList = new List<Tile>();

        // The start tile is closed straight away, so it is never added again as a neighbour.
        Tile m_kStartTile = new Tile(kAgiStartIndex);
		akClosedList.Add(m_kStartTile);
        
		// Each pass expands the tile closed most recently, then closes the open tile with the
		// lowest total cost. The loop ends when that tile is the destination.
		while(akClosedList[akClosedList.Count - 1].index.x != (int)kAgiDestinationIndex.x || akClosedList[akClosedList.Count-1].index.y != (int)kAgiDestinationIndex.y) {
			checkTilesAround(akClosedList[akClosedList.Count - 1], ref akOpenList,akClosedList, kAgiDestinationIndex);
            
			int nLowestIndex = lowestMovementCostsIndex(akOpenList);
            
            // An empty open list means every reachable tile has been closed without meeting the
            // destination.
            if (nLowestIndex < 0) {
                return null;
            }
            
			akClosedList.Add(akOpenList[nLowestIndex]);
			akOpenList.RemoveAt(nLowestIndex);
		}
		return path(akClosedList);
    }

    /// <summary>
    /// With bIsLocked true, tiles overlapping kBlockingRect become blocked. With false, those tiles
    /// are freed unless includeCollision says the mask itself blocks them. The scan starts at the
    /// tile holding the rectangle's origin, with a negative column clamped to 0, and moves right
    /// and down. It stops a column or row at the first tile that no longer overlaps. Example: with
    /// 16-pixel tiles, a rectangle at x = 40 starts at column 2.
    /// </summary>
    public void lockTiles (Rect kBlockingRect, bool bIsLocked) {
        int nStartX = (int)(kBlockingRect.x / Defines.TileWidth); 
        int nStartY = (int)(kBlockingRect.y / Defines.TileHeight);

        if (null == m_aakCollisionGrid) {
            Debug.LogError ("CollisionGridIsNull");
            return;
        }    

        if (nStartX < 0) {
            nStartX = 0;
        }

		for (int x = nStartX; x < m_aakCollisionGrid.GetLength (0); x++) {
			// A start row off the grid ends the whole scan, so nothing changes.
			if (nStartY < 0 || nStartY >= m_aakCollisionGrid.GetLength (1)) {
				break;
			}
             
			// The column loop ends at the first column whose top tile no longer touches the
			// rectangle.
			if (!new Tile (new Vector2 (x, nStartY)).rectangle().Overlaps(kBlockingRect)) {
				break;
			}
                        
			for (int y = nStartY; y < m_aakCollisionGrid.GetLength (1); y++) {
				Tile tempTile = new Tile (new Vector2 (x, y));
				if (tempTile.rectangle().Overlaps(kBlockingRect)) {
                    // Unlocking leaves mask-blocked tiles blocked, so releasing a rectangle cannot
                    // free tiles that the texture marks as solid.
                    if (!bIsLocked) {
                        if (!includeCollision (x, y)) {
                            m_aakCollisionGrid[x, y] = bIsLocked;
                        }
                    }
                    else {
                        m_aakCollisionGrid[x, y] = bIsLocked;
                    }
				}
				else {
					break; 
				}
			}
		}
	}

    public void lockTilesFor (Blockade kBlockade, bool bIsLocked) {
        Rect kBlockingRect = kBlockade.BlockingRect;
        lockTiles (kBlockingRect, bIsLocked);
    }
    
    /// <summary>
    /// Returns true when more than half of a tile's pixels have blocking colours in the mask. It
    /// walks the TileWidth by TileHeight pixel area starting at (nX * TileWidth, nY * TileHeight)
    /// and maps each screen pixel to mask coordinates with Calculator.ScreenToCollision. It counts
    /// pixels that are real black or match DarkGray, LightGray or LightRed. Example: an 8 by 8 tile
    /// starts the counter at 32, so the 33rd matching pixel returns true.
    /// </summary>
    private bool includeCollision (int nX, int nY) {
        int nBlackTilesCounter = Defines.TileWidth * Defines.TileHeight / 2;
        
        for (int y = nX * Defines.TileWidth; y < (nX * Defines.TileWidth + Defines.TileWidth); y++) {
            for (int x = nY * Defines.TileHeight; x < (nY * Defines.TileHeight + Defines.TileHeight); x++) {
                Vector2 kCollisionPixel = Calculator.ScreenToCollision (new Vector2 (y, x));
                Color kColor = m_kCollisionMask.GetPixel ((int)kCollisionPixel.x, (int)kCollisionPixel.y);
                if (PixelCheck.RealBlack(kColor) 
                    || PixelCheck.compare(kColor, PixelCheck.DarkGray)
                    || PixelCheck.compare(kColor, PixelCheck.LightGray)
                    || PixelCheck.compare(kColor, PixelCheck.LightRed)) {
                        
                    nBlackTilesCounter--;
                    
                    // Returning as soon as the counter drops below zero skips sampling the rest of
                    // the tile.
                    if (nBlackTilesCounter < 0) {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Adds or updates the eight neighbours of kParentTile, diagonals included; i gives the x
    /// offset -1..1 and j the y offset +1..-1. Neighbours that are off the grid, already closed or
    /// blocked are skipped. A new neighbour gets kParentTile as its parent and kTargetIndex for its
    /// estimate. One already open is given the new parent only if the route through kParentTile is
    /// strictly cheaper.
    /// </summary>
    private void checkTilesAround (Tile kParentTile, ref List<Tile> akOpenList, List<Tile> akClosedList, Vector2 kTargetIndex) { 
		for(int i = 0;i < 3; i++) { 
			for(int j = 0;j < 3;j++) {
				//skip the current checked Tile...                
                if(i == 1 && j == 1) {
                    continue;
                }            
           
                int nIndexX = (int)kParentTile.index.x - 1 + i;
                int nIndexY = (int)kParentTile.index.y + 1 - j;
       			
				//check for out of bounds...
				if (nIndexX < 0 || nIndexY < 0) {
                    continue;
                }

				if (nIndexX >= m_aakCollisionGrid.GetLength (0) || nIndexY >= m_aakCollisionGrid.GetLength (1)) {
                    continue;
                }
                
				//check for Tiles in closedList(already checked ones)
 				if (tileIndex(ref akClosedList,nIndexX,nIndexY) >= 0) {
                    continue;
                }
				//only judge if the Tile is not locked
				if (!m_aakCollisionGrid[nIndexX,nIndexY]) {  
                    int nIndex = tileIndex (ref akOpenList, nIndexX, nIndexY);
                     
					if (nIndex < 0) {
						Tile kNewTile = new Tile (new Vector2 (nIndexX, nIndexY), kParentTile, kTargetIndex);
						akOpenList.Add(kNewTile);
					}
					//when the Tile is already in OpenList, we check wether the movement costs are lower now
					else {
						int nOldCosts = akOpenList[nIndex].movementCosts;
						int nNewCosts = akOpenList[nIndex].calculateMovementCosts (kParentTile);
						if (nOldCosts > nNewCosts) {
                            akOpenList[nIndex].changeParent(kParentTile);
						}
					}
				}
			}
		}
	}

    // helper functions:
    private int tileIndex (ref List<Tile> akOpenList, int nIndexX,int nIndexY) {
		// This is a linear scan of any tile list, open or closed, by index. It returns the
		// position of the first match or -1, so each lookup costs a pass over the list.
		for(int i = 0;i < akOpenList.Count; i++) {
			if(akOpenList[i].index.x == nIndexX) {
                if (akOpenList[i].index.y == nIndexY) {
                    return i;
                }
            }
		}
		return -1;
	}

	/// <summary>
	/// Returns -1 for an empty list. Ties keep the earliest tile, because only a strictly smaller
	/// total replaces the current best.
	/// </summary>
	private int lowestMovementCostsIndex (List<Tile> akOpenList) {
		if (akOpenList.Count == 0) {
			return -1;
		}
		int nLowest         = akOpenList[0].totalMovementCosts();
		int nLowestIndex    = 0;

		for(int i = 1; i < akOpenList.Count; i++) {
			int nTotal = akOpenList[i].totalMovementCosts ();
			if (nTotal < nLowest) {
				nLowest = nTotal;
				nLowestIndex = i;
			}
		}
		return nLowestIndex;
	}

	/// <summary>
	/// Follows parent links back from the last closed tile, which is the destination, inserting at
	/// the front so the list runs from start to destination. It then drops the first entry, the
	/// root of the chain. Example: the chain start, A, B, destination yields [A, B, destination].
	/// </summary>
	private List<Tile> path(List<Tile> akClosedList) {
		List<Tile> akPath = new List<Tile>();
		Tile kCheckingTile = akClosedList[akClosedList.Count-1];
		
		while (kCheckingTile != null) {
			akPath.Insert (0, kCheckingTile);
			kCheckingTile = kCheckingTile.parent;
		}
        if (akPath.Count < 1) {
            return akPath;
        }
		akPath.RemoveAt (0);
		return akPath;
	}

	/// <summary>
	/// Snaps a pixel position to its tile and returns that tile's Unity-space position from
	/// Tile.unityPosition.
	/// </summary>
	public Vector3 tilePosition (Vector2 kPixelPosition) {
		// The cast binds before the division, so the pixel value is truncated first and the
		// integer division then truncates toward zero.
		int tileIndexX  = (int)kPixelPosition.x / Defines.TileWidth;
		int tileIndexY  = (int)kPixelPosition.y / Defines.TileHeight;

		Tile caclulatedTile = new Tile (new Vector2 (tileIndexX, tileIndexY));
		return caclulatedTile.unityPosition ();
	}
    
    /// <summary>
    /// Converts a pixel position to a tile index with no bounds check.
    /// </summary>
    public Vector2 tileIndex (Vector2 kPosition) {
		int tileIndexX  = (int)kPosition.x / Defines.TileWidth;
		int tileIndexY  = (int)kPosition.y / Defines.TileHeight;
        return new Vector2 (tileIndexX, tileIndexY);
    }

    /// <summary>
    /// Converts a Unity position to pixels, finds its tile and returns that tile's pixel rectangle.
    /// It also draws the rectangle in blue with DebugDraw.
    /// </summary>
    public Rect tileRect (Vector3 kPosition) {
        Vector2 kPixelPosition = Calculator.UnityToPixel (kPosition);
        Vector2 kIndex = tileIndex (kPixelPosition);

        DebugDraw.rectangle (new Rect (kIndex.x * Defines.TileWidth, kIndex.y * Defines.TileHeight, Defines.TileWidth, Defines.TileHeight), Color.blue);

        return new Rect(kIndex.x * Defines.TileWidth, kIndex.y * Defines.TileHeight, Defines.TileWidth, Defines.TileHeight);
    }

    /// <summary>
    /// Positions outside the grid count as not free.
    /// </summary>
    public bool isTileFree (Vector2 kPosition) {
        int nPositionX = (int)kPosition.x / Defines.TileWidth;
        int nPositionY = (int)kPosition.y / Defines.TileHeight;

        if (nPositionX >= m_aakCollisionGrid.GetLength (0) || nPositionX < 0 
            || nPositionY >= m_aakCollisionGrid.GetLength (1) || nPositionY < 0) {
            return false;
        }

        return !m_aakCollisionGrid[nPositionX, nPositionY];
    }

    /// <summary>
    /// Probes tiles in straight lines from kTargetPoint, one tile further out each round, in the
    /// order right, left, smaller y, larger y, for up to 150 rounds. The first free probe is
    /// snapped to its tile, turned into Unity space by tilePosition and converted back to pixels.
    /// The point's own tile and the diagonals are never probed, and kTargetPoint comes back
    /// unchanged when nothing is free.
    /// </summary>
    public Vector2 searchFreeTile (Vector2 kTargetPoint, bool bDebug) {
        const int nSteps = 150;

        int nIndex = 1;
        float fX = kTargetPoint.x;
        float fY = kTargetPoint.y;

        while (nIndex <= nSteps) {
            fX = kTargetPoint.x + (Defines.TileWidth * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);

            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            fX = kTargetPoint.x - (Defines.TileWidth * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            fX = kTargetPoint.x;
            fY = kTargetPoint.y - (Defines.TileHeight * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }
            
            fY = kTargetPoint.y + (Defines.TileHeight * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            // Resetting y keeps the next round's horizontal probes on the target's row.
            fY = kTargetPoint.y;
            nIndex++;
        }
 
        return kTargetPoint;
    }

    /// <summary>
    /// Uses the same probe order as the overload above, limited to 10 rounds.
    /// </summary>
    public Vector2 searchFreeTile (Vector2 kTargetPoint) {
        const int nSteps = 10;

        int nIndex = 1;
        float fX = kTargetPoint.x;
        float fY = kTargetPoint.y;

        while (nIndex <= nSteps) {
            fX = kTargetPoint.x + (Defines.TileWidth * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            fX = kTargetPoint.x - (Defines.TileWidth * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            fX = kTargetPoint.x;
            fY = kTargetPoint.y - (Defines.TileHeight * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            fY = kTargetPoint.y + (Defines.TileHeight * nIndex);
            DebugDraw.point (new Vector2 (fX, fY), Color.green, 5);
            if (isTileFree (new Vector2 (fX, fY))) {
                return Calculator.UnityToPixel (tilePosition (new Vector2 (fX, fY)));
            }

            fY = kTargetPoint.y;
            nIndex++;
        }
        
        return kTargetPoint;
    }

    /// <summary>
    /// Sizes the grid to the aspect screen area divided into tiles and fills each cell from
    /// includeCollision. That call reads the whole tile from the mask, so building the grid costs
    /// one texture read per screen pixel.
    /// </summary>
    private void initializeCollisionMask () {
        m_aakCollisionGrid = new bool[(int)Defines.AspectScreenWidth / Defines.TileWidth, (int)Defines.AspectScreenHeight / Defines.TileHeight];

        for (int y = 0; y < m_aakCollisionGrid.GetLength (0); ++y)
        {
            for (int x = 0; x < m_aakCollisionGrid.GetLength (1); ++x)
            {
                m_aakCollisionGrid[y, x] = includeCollision (y, x);
            }
        }
    }

    /// <summary>
    /// Must run before pathfinding. A null texture is stored but leaves any earlier grid in place.
    /// </summary>
    public void setCollisionMask (Texture2D kCollisionMask) {
        m_kCollisionMask = kCollisionMask;

        if (m_kCollisionMask != null) {
            initializeCollisionMask ();
        }
    }
}
