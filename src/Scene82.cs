/*
 * Scene82 is a plain scene with looping wind music, a replayed NPC queue and mule pause and resume
 * forwarding. Both light green and pink spawns are fixed. Pink spawns start on x = 10 at a
 * percentage of the region's height, and light green spawns start on y = 10 at a mirrored
 * percentage of its width. Either point is then pushed out of the screen before use. Pink sends
 * walkers Right, and light green sends them Up.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

#region Scene82 class

public class Scene82 : Scene
{
	public Scene82()
	{
		
	}
	
	protected override void Awake()
	{
	    base.Awake();
        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void spawnNpc()
	{
	    base.spawnNpc();
	}

    /// <summary>
    /// The counter i pairs the nth queued NPC key with the nth target position, so both must
    /// enumerate in the same order.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
        if (!m_bSpawnNpcs)
        {
            return;
        }
        int i = 0;
        foreach (int nId in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(nId, m_akQueueNpcs[nId], m_afQueueTargetPositions[i]);
            m_kNpcTimer.stop();
            ++i;
        }
    }
    
    public override void startEvent(string sEvent)
    {
        Mule kMule = Tools.findGameObject<Mule>("Mule");
        // Falls back to "MuleJames" when "Mule" is missing or tied in the barn.
        if (kMule == null || kMule.status() == Mule.Status.TiedInBarn) kMule = Tools.findGameObject<Mule>("MuleJames");
        if (kMule != null)
        {
            if (sEvent == "PauseMule")
            {
                kMule.pause();
            }
            else if (sEvent == "ResumeMule")
            {
                kMule.resume();
            }
        }
    }

    public override void useItemWith(string sItem, string sObject)
    {
    }

    public override void use(string sCommand)
    {
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.LightGreen) || PixelCheck.compare(kSpawnColor, PixelCheck.Pink))
        {
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        Database kDatabase = new Database();

        Vector2 kHdPixel = Vector2.zero;

        if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            float fHeight = kDatabase.colorHeight(kColor);
            // For pink, a height of 600 and kPercent.x of 50 give HD (10, 300).
            float fY = fHeight * kPercent.x / 100.0f;
            kHdPixel = new Vector2(10.0f, fY);
        }
        else
        {
            float fWidth = kDatabase.colorWidth(kColor);
            // For other colours, a width of 800 and kPercent.y of 25 give HD (600, 10).
            float fX = fWidth * (100.0f - kPercent.y) / 100.0f;
            kHdPixel = new Vector2(fX, 10.0f);
        }

        // Whether the colour lies on a left or right edge is passed on, so Tools can choose the
        // direction in which the converted point is moved off screen.
        bool bOnLeftRight = kDatabase.isLeftRightColor(kColor);
        Vector3 kPosition = Tools.outOfScreenSpawnPosition(Calculator.HdPixelToUnity(kHdPixel), bOnLeftRight);
        return kPosition;
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            return WalkDirection.Right;
        }
        if (PixelCheck.compare(kColor, PixelCheck.LightGreen))
        {
            return WalkDirection.Up;
        }
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}

#endregion
