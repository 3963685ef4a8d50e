/*
 * Runs a door scene. It registers the inspector-assigned door as a usable object, sets the NPC
 * index range to 0–3 and plays wind. A red entry opens the door at once and uses the red spawn
 * point. A blue entry uses the blue point and walks 300 pixels further right. Any other color is
 * not fixed.
 */
using UnityEngine;

public class Scene17 : Scene
{	
	public AutomaticDoor m_kDoor = null;

    public Scene17()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_akUseObjects.Add(m_kDoor);
		
		m_nNpcStartIndex = 0;
		m_nNpcEndIndex = 3;
		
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
	
	public override void use(string sCommand)
	{
	    // Using the door only walks the player to it while it is closed. Every other command is
	    // ignored, because base.use is not called.
	    if (sCommand == "Door" && !m_kDoor.IsOpen)
	        StartCoroutine( m_kGameManager.Jerrod.MovementMouse.startHd(m_kDoor.goToPosition()));
	}

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Red))
		{
			// The door is opened instantly, because this branch spawns the player at the red
			// point.
			m_kDoor.openInstantly();
			return true;
		}
		else if (PixelCheck.compare(kSpawnColor, PixelCheck.Blue))
			return true;
			
		return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
		if (PixelCheck.compare(kColor, PixelCheck.Red))
			return Calculator.HdPixelToUnity(Defines.Scene17.RedSpawnPosition);
		else
			return Calculator.HdPixelToUnity(Defines.Scene17.BlueSpawnPosition);
    }

	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
	    if (PixelCheck.compare(kColor, PixelCheck.Blue))
		{
			// The offset is added to whatever target the caller passed in, so it is relative, not
			// absolute.
			kTargetPosition.x += 300;
			return true;
		}
		
		return false;
	}
	
    public override void startEvent(string sEvent)
    {	
    }
}
