/*
 * Scene80 is a plain scene that plays looping wind music, replays queued NPCs and forwards mule
 * pause and resume events. Yellow is its only fixed spawn colour. Spawn positions lie on x = 10,
 * with y taken as a percentage of the colour region's height. Pink forces the walk direction to
 * Up, and yellow forces it to Right.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

#region Scene80 class

public class Scene80 : Scene
{
	public Scene80()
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
        // Falls back to "MuleJames" when "Mule" is missing or tied in the barn; if neither exists,
        // the event is ignored.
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
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow))
        {
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        Database kDatabase = new Database();
        float fHeight = kDatabase.colorHeight(kColor);
        
        // This uses kPercent.x against the height. A height of 600 and kPercent.x of 50 give HD
        // (10, 300).
        float fY = fHeight * kPercent.x / 100.0f;

        Vector2 kHdPosition = new Vector2(10.0f, fY);
        return Calculator.HdPixelToUnity(kHdPosition);

    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            return WalkDirection.Up;
        }
        if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            return WalkDirection.Right;
        }
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}

#endregion
