/*
 * Controls a mule that moves through a status machine (bought, caught, tied and following Jerrod,
 * paused, tied at a bar or in a barn, freed, lost) and keeps parser city conditions and GameData
 * in step with it. Every status change goes through status(Status), which swaps the matching
 * conditions. Tied statuses keep the object alive across scene loads, and OnLevelWasLoaded then
 * either destroys it or rebinds it to the new scene's GameManager and places it from the scene and
 * position it stored. hoverRect and footRect derive screen rectangles from the mule's facing
 * angle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Mule : Animal
{
	public enum Status {
		None = 0,
		Caught,
		Bought,
		OutOfTheBarn,
		Tied,
		Untied,
		Follow,
		ReachedMine,
        Pause,
        TiedAtBar,
        TiedInBarn,
        Lost,
		/// <summary>
		/// Count is also a name returned by Enum.GetNames, so status(Status) clears conditions for
		/// it and for None as well.
		/// </summary>
		Count
	}

    private Status m_eStatus;
    private bool m_bDestroyOnLoad;
    private bool m_bLoaded;
    private int m_nTiedAtBarScene;
	private int m_nTiedInBarnScene;
    private Vector3 m_kTiedAtBarPosition = Vector3.zero;
    private Vector3 m_kTiedInBarnPosition = Vector3.zero;
    /// <summary>
    /// Set by untie, tieAtBar and tieInBarn. While true footRect returns an empty rect; FixedUpdate
    /// clears it once Jerrod is more than 200 HD pixels away.
    /// </summary>
    private bool m_bReleasedRange;
	
	/// <summary>
	/// Leave targets in HD pixels that leaveScreen picks by index.
	/// </summary>
	private static List<Vector2> MineLeavePositions = new List<Vector2>() { new Vector2(960,700), new Vector2(2120,540), new Vector2(960,-200), new Vector2(-200,540) };

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        m_kAnimation.initialize(m_kMovement as MovementCharacter,"Mule_Stand","Mule_Walk");
        m_kMovement.Speed = 8;
        m_kAnimation.speedFor(1.35f,"Mule_Walk");
        m_kMovement.RotationSpeed = 0.02f;
    }

    public void OnLevelWasLoaded()
    {
        // untie sets this flag, so an untied mule that survived the load removes itself from
        // AnimalCollector and is destroyed in the new scene.
        if(m_bDestroyOnLoad)
        {
            AnimalCollector.remove(gameObject);
            Object.Destroy(gameObject);
        }
        else
        {
            // The previous GameManager belonged to the old scene, so movement, animation and size
            // limits are rebound to the new one before any placement.
            m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
            m_kMovement.initialize(m_kGameManager,this);
            m_kAnimation.gameManager(m_kGameManager);
            m_kDynamicObjects.changeSize(m_kGameManager.Scene.m_fCharacterMinSize, m_kGameManager.Scene.m_fCharacterMaxSize);
            if(status() == Status.TiedAtBar)
            {
                // The stored position is only valid in the scene where it was recorded; in any
                // other scene the mule is moved to (5000,0,0).
                if(Application.loadedLevel == m_nTiedAtBarScene)
                {
                    gameObject.transform.position = m_kTiedAtBarPosition;
                }
                else
                {
                    gameObject.transform.position = new Vector3(5000,0,0);
                }
            }
            else if(status() == Status.ReachedMine)
            {
                if(Application.loadedLevel == 244)
                {
                    // reachedMine stores its position in m_kTiedAtBarPosition, so that field is
                    // reused here.
                    gameObject.transform.position = m_kTiedAtBarPosition;
                }
                else
                {
                    gameObject.transform.position = new Vector3(5000,0,0);
                }
            }
            else if(status() == Status.TiedInBarn)
            {
                if(Application.loadedLevel == m_nTiedInBarnScene)
                {
                    gameObject.transform.position = m_kTiedInBarnPosition;
                }
                else
                {
                    gameObject.transform.position = new Vector3(5000,0,0);
                }
            }
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if(m_bReleasedRange && Vector2.Distance(getHdPosition(),m_kGameManager.Jerrod.getHdPosition()) > 200)
        {
            m_bReleasedRange = false;
        }
    }

    protected override void spawn()
    {
        if(!m_bLoaded)
        {
            // loaded() sets m_bLoaded, which skips the spawn point so a loaded or carried-over
            // position is kept.
            m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        }
    }

    public IEnumerator followJerrod()
    {
        // The mule does not move until the game is running again.
        while(m_kGameManager.Gamestate != GameState.Running)
        {
            yield return new WaitForEndOfFrame();
        }
        // Unity reports a destroyed object as equal to null, so the loop ends if the mule was
        // destroyed while waiting.
        if(this == null)
        {
            yield break;
        }
        yield return StartCoroutine(m_kMovement.moveToJerrod());
        if(m_eStatus == Status.Tied)
        {
            // The coroutine restarts itself after each move while the status is still Tied, which
            // makes the mule keep following. pause, untie and the tie variants change the status
            // or stop coroutines, and that ends the chain.
            StartCoroutine(followJerrod());
        }
    }

	public void stopAllCoroutines()
	{
        StopAllCoroutines();
		if(m_kMovement != null)
		{
        	m_kMovement.StopAllCoroutines();
		}
	}

    public void movementSpeed(float fSpeed)
	{
		m_kMovement.Speed = fSpeed;		
	}
	
	public override Rect hoverRect()
	{
        Vector2 kPosition = Calculator.UnityToPixel(getPosition());
		
	    // The facing angle feeds a piecewise linear width factor that rises from 1.5 at 0° to 3.0
	    // at 90°, drops to 1.5 at 180°, rises to 3.0 at 270° and returns to 1.5 at 360°.
	    float fRotationY = m_kTransform.localRotation.eulerAngles.y;

	    if(fRotationY < 0)
	    {
	        fRotationY += 360;
	    }
		
        // modifier is modeled after a function through 4 points
        // the x-values of these points are 0, 90, 180 and 270
        // the y-values modify how wide the mule is displayed in a certain angle
	    float fYAngleModifierTop = 1.5f;
	    float fYAngleModifierMiddle = 3.0f;
	    
	    float fYAngleModifierDiff = fYAngleModifierMiddle - fYAngleModifierTop;
	    float fYAngleModifierPerDegree = fYAngleModifierDiff / 90.0f;

        // using reflection on the function around 90 degree and 270 degree
        // calculation: fYAngleModifierTop - ((x - 90) * fYAngleModifierPerDegree) + fYAngleModifierDiff
        // same as    : -fYAngleModifierPerDegree * x + (fYAngleModifierMiddle + fYAngleModifierDiff)
	    if(fRotationY > 90 && fRotationY < 180)
	    {
	        // Example at 135°: -(1.5/90)*135 + (3.0+1.5) = -2.25 + 4.5 = 2.25.
	        fRotationY = -fYAngleModifierPerDegree * fRotationY + (fYAngleModifierMiddle + fYAngleModifierDiff);
	    }
        // same here
	    else if(fRotationY <= 90)
	    {
	        // Example at 45°: (1.5/90)*45 + 1.5 = 0.75 + 1.5 = 2.25.
	        fRotationY = fYAngleModifierPerDegree * fRotationY + fYAngleModifierTop;
	    }
        // linear function at points (180,y1) and (270,y2)
        // calculation: fYAngleModifierPerDegree * x + (fYAngleModifierTop - 2 * fYAngleModifierDiff)
	    else if(fRotationY >= 180 && fRotationY < 270)
	    {
	        // Example at 225°: (1.5/90)*225 + (1.5 - 3.0) = 3.75 - 1.5 = 2.25.
	        fRotationY = fYAngleModifierPerDegree * fRotationY + (fYAngleModifierTop - 2 * fYAngleModifierDiff);
	    }
        // same here
	    else
	    {
	        // Example at 315°: -(1.5/90)*315 + (3.0 + 4.5) = -5.25 + 7.5 = 2.25.
	        fRotationY = -fYAngleModifierPerDegree * fRotationY + (fYAngleModifierMiddle + 3 * fYAngleModifierDiff);
	    }

        float fWidth = m_kTransform.localScale.x * Defines.PixelPerUnitX * fRotationY ;
        float fHeight = m_kTransform.localScale.x * Defines.PixelPerUnitY * 3.0f;
        float fX = kPosition.x - fWidth * 0.5f;
        // The rect is centred horizontally on the mule and starts at its pixel y, with a fixed
        // height factor of 3.
        float fY = kPosition.y;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public override Rect footRect()
    {
        // No foot area is reported while the mule is tied, following, paused, at the mine or at a
        // bar, or still within its released range of Jerrod.
        if(m_eStatus == Status.Tied || m_bReleasedRange || m_eStatus == Status.Follow || m_eStatus == Status.ReachedMine || m_eStatus == Status.TiedAtBar || m_eStatus == Status.Pause)
        {
            return new Rect();
        }
        Vector2 kPosition = Calculator.UnityToPixel(getPosition());
	    float fRotationY = m_kTransform.localRotation.eulerAngles.y;
	    if(fRotationY < 0)
	    {
	        fRotationY += 360;
	    }
        float fYAngleModifierTop = 1.5f;
	    float fYAngleModifierMiddle = 3.0f;
	    float fYAngleModifierDiff = fYAngleModifierMiddle - fYAngleModifierTop;
	    float fYAngleModifierPerDegree = fYAngleModifierDiff / 90.0f;
	    if(fRotationY > 90 && fRotationY < 180)
	    {
	        fRotationY = -fYAngleModifierPerDegree * fRotationY + (fYAngleModifierMiddle + fYAngleModifierDiff);
	    }
	    else if(fRotationY <= 90)
	    {
	        fRotationY = fYAngleModifierPerDegree * fRotationY + fYAngleModifierTop;
	    }
	    else if(fRotationY >= 180 && fRotationY < 270)
	    {
	        fRotationY = fYAngleModifierPerDegree * fRotationY + (fYAngleModifierTop - 2 * fYAngleModifierDiff);
	    }
	    else
	    {
	        fRotationY = -fYAngleModifierPerDegree * fRotationY + (fYAngleModifierMiddle + 3 * fYAngleModifierDiff);
	    }
        float fWidth = m_kTransform.localScale.x * Defines.PixelPerUnitX * fRotationY ;
        // Height shrinks as the width factor grows: at a factor of 1.5 it is 3.55 - 1.425 = 2.125,
        // at 3.0 it is 3.55 - 2.85 = 0.7. Unlike hoverRect, this rect is centred vertically on the
        // position too.
        float fHeight = m_kTransform.localScale.x * Defines.PixelPerUnitY * (fYAngleModifierMiddle + 0.55f - fRotationY * 0.95f);
        float fX = kPosition.x - fWidth * 0.5f;
        float fY = kPosition.y - fHeight * 0.5f;
        return new Rect(fX, fY, fWidth, fHeight);
    }

    public override bool isUsable()
    {
        return true;
    }

    public void buy()
    {
        status(Status.Bought);
    }

    public override Vector2[] GetConversationPositions()
    {
        Vector2 kJerrod = Calculator.UnityToPixel(getPosition());
        // Four candidate spots, 7 tiles to the right, left, above and below the mule's pixel
        // position.
        Vector2[] kPositions = new Vector2[4];
        kPositions[0] = new Vector2(kJerrod.x + Defines.TileWidth * 7, kJerrod.y);
        kPositions[1] = new Vector2(kJerrod.x - Defines.TileWidth * 7, kJerrod.y);
        kPositions[2] = new Vector2(kJerrod.x, kJerrod.y + Defines.TileHeight * 7);
        kPositions[3] = new Vector2(kJerrod.x, kJerrod.y - Defines.TileHeight * 7);
        return kPositions;
    }


    public IEnumerator moveOutOfTheBarn()
    {
        yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(1100,75)));
        status(Status.OutOfTheBarn);
    }

    public void caught()
    {
        status(Status.Caught);
        // Catching clears the paid condition.
        ParserValues.removeCityCondition("MulePaid");
    }

    public void tie()
    {
        status(Status.Tied);
        StartCoroutine(followJerrod());
        // Keeps the mule alive across scene loads, and clearing m_bDestroyOnLoad stops
        // OnLevelWasLoaded from destroying it.
        DontDestroyOnLoad(gameObject);
        m_bDestroyOnLoad = false;
        ParserValues.addCityCondition("Tied"+gameObject.name);
        GameData.MuleName = gameObject.name;
        GameData.MuleStatus = Status.Tied;
    }

    public void untie()
    {
        m_kMovement.stop();
        // Stopping the movement component's coroutines ends the move in progress, after which
        // followJerrod does not restart because the status is no longer Tied.
        Movement.StopAllCoroutines();
        status(Status.Untied);
        m_bDestroyOnLoad = true;
        ParserValues.removeCityCondition("Tied"+gameObject.name);
        m_bReleasedRange = true;
        GameData.MuleName = string.Empty;
    }

    public void free()
    {
        stopAllCoroutines();
        // The status must be Follow before leaveScreen, which returns early for any other status.
        status(Status.Follow);
        ParserValues.removeCityCondition("Tied"+gameObject.name);

        // AddedPointsIds guards the award, so the 7 points for MuleJames are given only once.
        if(gameObject.name == "MuleJames" && !GameData.AddedPointsIds.Contains("FollowedJamesMule"))
        {
            GameData.AddedPointsIds.Add("FollowedJamesMule");
            GameData.addPoints(7);
        }

        leaveScreen();
        GameData.MuleStatus = Status.Follow;
    }
    
    public void tieAtBar()
    {
        status(Status.TiedAtBar);
        stopAllCoroutines();
        ParserValues.removeCityCondition("Tied"+gameObject.name);
        // The scene index and position recorded here are what OnLevelWasLoaded uses later to place
        // or park the mule.
        m_nTiedAtBarScene = Application.loadedLevel;
        m_kTiedAtBarPosition = gameObject.transform.position;
        GameData.MuleStatus = Status.TiedAtBar;
        m_bReleasedRange = true;
        m_kGameManager.Sound.playSfx("TieMuleOnPost_B",false,0.25f);
    }

    public void tieInBarn()
    {
        status(Status.TiedInBarn);
        stopAllCoroutines();
        GameData.MuleName = string.Empty;
        GameData.TiedInBarnMuleName = gameObject.name;
        m_nTiedInBarnScene = Application.loadedLevel;
        m_bReleasedRange = true;
        m_kTiedInBarnPosition = getPosition();
        ParserValues.removeCityCondition("Tied"+gameObject.name);
        // Both condition spellings are removed, the "Tied" prefix form and the mule-name suffix
        // form.
        ParserValues.removeCityCondition(gameObject.name+"Tied");
    }

    public int tiedAtBarScene()
    {
        return m_nTiedAtBarScene;
    }

    public void tiedAtBarScene(int nTiedAtBarScene)
    {
        m_nTiedAtBarScene = nTiedAtBarScene;
    }

    public Vector3 tiedAtBarPosition()
    {
        return m_kTiedAtBarPosition;
    }

    public void tiedAtBarPosition(Vector3 kTiedAtBarPosition)
    {
        m_kTiedAtBarPosition = kTiedAtBarPosition;
    }

    public void reachedMine()
    {
        m_kMovement.stop();
        Movement.StopAllCoroutines();
        status(Status.ReachedMine);
        ParserValues.removeCityCondition("Tied"+gameObject.name);
        GameData.MuleStatus = Status.ReachedMine;
        // The mine position is kept in the bar position field, which OnLevelWasLoaded reads for
        // ReachedMine.
        m_kTiedAtBarPosition = gameObject.transform.position;
    }

    public void status(Status eStatus) 
    {
        m_eStatus = eStatus;
        
        // Removes every status condition under both the "Mule" prefix and the object name before
        // adding the current one. This leaves at most one status condition per prefix, and setting
        // the same status again just re-adds it.
        foreach(string name in System.Enum.GetNames(typeof(Status)))
        {
            ParserValues.removeCityCondition("Mule"+name);
            ParserValues.removeCityCondition(gameObject.name+name);
        }

        ParserValues.addCityCondition("Mule" + m_eStatus.ToString());
        ParserValues.addCityCondition(gameObject.name + m_eStatus.ToString());
    }

    public Status status() 
    {
        return m_eStatus;
    }

    public override bool dontDestroyOnLoad()
    {
        // TiedInBarn is not in this list; OnLevelWasLoaded handles that status through its stored
        // scene instead.
        return m_eStatus == Status.Tied || m_eStatus == Status.Follow || m_eStatus == Status.TiedAtBar || m_eStatus == Status.ReachedMine || m_eStatus == Status.Pause;
    }

    public void loaded()
    {
        m_bLoaded = true;
        DontDestroyOnLoad(gameObject);
    }
	
	public void leaveScreen()
	{
		if(status() != Status.Follow) 
		{ 
			return;
		}
		
		Vector2 kPosition = Vector2.zero;
		// The south coordinate is compared first, so the east coordinate only decides when south
		// equals Scene121.MineSouth. If both are equal to the mine's, the target stays at
		// Vector2.zero.
		if(GameData.AmericanRiverSouthCoordinate < Scene121.MineSouth)
		{
			kPosition = MineLeavePositions[2];
		}
		else if(GameData.AmericanRiverSouthCoordinate > Scene121.MineSouth)
		{
			kPosition = MineLeavePositions[0];
		}
		else if(GameData.AmericanRiverEastCoordinate < Scene121.MineEast)
		{
			kPosition = MineLeavePositions[1];
		}
		else if(GameData.AmericanRiverEastCoordinate > Scene121.MineEast)
		{
			kPosition = MineLeavePositions[3];
		}
		
		StartCoroutine(lookAtPosition(Calculator.HdPixelToUnity(kPosition)));
		StartCoroutine(Movement.moveToHd(kPosition));
	}
	
	public void brand()
    {
        ParserValues.addCityCondition("MuleBranding");
    }
	
	public void pause()
	{
        // Only a Tied mule can pause, and only a Paused mule can resume.
        if(status() != Status.Tied)
        {
            return;
        }
		
		m_kMovement.stop();
        Movement.StopAllCoroutines();

        status(Status.Pause);
        GameData.MuleStatus = Status.Pause;
	}
	
	public void resume()
	{
        if(status() != Status.Pause)
        {
            return;
        }
		
		m_kMovement.resume();
        // tie() sets Tied again and restarts the followJerrod loop.
        tie();
	}

    public void lost()
    {
        Movement.StopAllCoroutines();
        ParserValues.removeCityCondition("Tied"+gameObject.name);
        // Conditions depend on the object name: "Mule" loses its paid condition, "MuleJames" is
        // marked Lost, and any other name only loses its tied condition before it is destroyed.
        if(gameObject.name == "Mule")
        {
            ParserValues.removeCityCondition("MulePaid");
        }
        else if(gameObject.name == "MuleJames")
        {
            status(Status.Lost);      
            ParserValues.addCityCondition("LostMule");
        }
        AnimalCollector.remove(gameObject);
        Object.Destroy(gameObject);
        GameData.MuleName = string.Empty;
    }

    public Vector3 TiedInBarnPosition
    {
        get
        {
            return m_kTiedInBarnPosition;
        }
        set
        {
            m_kTiedInBarnPosition = value;
        }
    }
    
    public int TiedInBarnScene
    {
        get
        {
            return m_nTiedInBarnScene;
        }
        set
        {
            m_nTiedInBarnScene = value;
        }
    }
}
