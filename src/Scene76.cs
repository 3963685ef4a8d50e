/*
 * Up to two carriage NPCs, one of each kind, drive across at random intervals, and Jerrod may
 * arrive by carriage or at a fixed spawn. m_anCarriages records which kinds are out. spawnNpc adds
 * to it and stops the carriage timer at two; startTimer removes a kind by name and restarts the
 * timer. Awake raises the speeds that change resets to 8, and may spawn a delivering carriage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene76 : Scene
{
	public  GameObject				m_kCarriage	= null;
    private float 					m_fCarriageSpawnTime;
    private SacramentoCarriage 		m_kSacramentoCarriage;
    private bool					m_bDrawMobileSplashPartTwo;
    private bool					m_bShowedMobilePointsPartOne;
    private bool					m_bShowMobilePointsPartOne;
    private Texture2D				m_kSplashScreen;
    /// <summary>
    /// Holds 0 for Carriage and 1 for Carriage2 while each is out; spawnNpc adds each value at most
    /// once.
    /// </summary>
    private List<int>				m_anCarriages = new List<int>();
    /// <summary>
    /// Each row has a point at x 0 and at x 1920. getSpawnpoints picks the top row (y 287) or the
    /// bottom row (y 318) with even odds.
    /// </summary>
    private Vector2[]				m_akTopSpawnpoints = new Vector2[]
																	{ 
																		new Vector2(0.0f, 287.0f),
																		new Vector2(1920.0f, 287.0f),
																	};
    private Vector2[]				m_akBottomSpawnpoints = new Vector2[]
																	{ 
																		new Vector2(0.0f, 318.0f),
																		new Vector2(1920.0f, 318.0f),
																	};
	
	protected override void Awake()
	{
		base.Awake();
		
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if(kMule != null)
		{
			kMule.movementSpeed(14.0f);
		}
		
		m_kGameManager.Jerrod.Movement.Speed = 15.0f;
		
		// The first carriage wait is a whole 2 to 11 seconds, since the int overload of
		// Random.Range excludes 12.
		m_fCarriageSpawnTime = Random.Range(2, 12);
        m_kCarriageTimer.start();
        GameData.cutScene(false);
        
        if(ParserValues.getCondition("AfterScene72"))
        {
            ParserValues.removeCityCondition("AfterScene72");
			// x -100 and 2020 lie just outside the 0 to 1920 span of the spawnpoints. Removing the
			// condition makes each delivery happen once.
			GameObject kCarriageObject = (GameObject)Instantiate(m_kCarriage, Calculator.HdPixelToUnity(new Vector2(-100.0f, 300.0f)), Quaternion.identity);
			m_kSacramentoCarriage = kCarriageObject.GetComponent<SacramentoCarriage>();
            StartCoroutine(m_kSacramentoCarriage.deliverJerrod(true));
        }
        
        else if(ParserValues.getCondition("AfterScene113"))
        {
            ParserValues.removeCityCondition("AfterScene113");
			GameObject kCarriageObject = (GameObject)Instantiate(m_kCarriage, Calculator.HdPixelToUnity(new Vector2(2020.0f, 300.0f)), Quaternion.identity);
			m_kSacramentoCarriage = kCarriageObject.GetComponent<SacramentoCarriage>();
            StartCoroutine(m_kSacramentoCarriage.deliverJerrod(false));
        }
        
        // An Orange spawn puts Jerrod and, if found, the mule at HD point (1250, 350); the mule's
        // movement is stopped first.
        if(GameData.spawnColor() == PixelCheck.Orange)
        {
            m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1250.0f, 350.0f)));
            
            if(kMule != null)
            {
            	kMule.Movement.stop();
				kMule.Transform.position = Calculator.HdPixelToUnity(new Vector2(1250.0f, 350.0f));
			}
        }
	}
	
	protected override void Update() 
	{
		base.Update();
	}
	
	protected override void spawnNpc()
	{	
		if(m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
        {
            m_fCarriageSpawnTime = Random.Range(2, 9);
                        
            // Picks Carriage when it is not out and a 1 to 10 roll is 5 or less, or whenever
            // Carriage2 is already out; otherwise Carriage2. With neither out, the odds are even;
            // with only Carriage out, the roll is ignored and Carriage2 spawns.
            if((Random.Range(1,11) <= 5 && !m_anCarriages.Contains(0)) || m_anCarriages.Contains(1))
            {
                m_kNPCSpawner.spawn<Carriage>(0);
                m_anCarriages.Add(0);
            }
            else
            {
                m_kNPCSpawner.spawn<Carriage2>(1);
                m_anCarriages.Add(1);
            }
            
            // At two carriages the timer stops, so this block is not reached again until
            // startTimer frees a kind.
            if(m_anCarriages.Count >= 2)
            {
                m_kCarriageTimer.stop();
            }
            else
            {
                m_kCarriageTimer.start();
            }
            
            foreach(GameObject kObject in m_kNPCSpawner.NPCs.Values)
            {
            }
        }
	}
	
	protected override void spawnSavedNpcs()
	{
	    if(!m_bSpawnNpcs)
	    {
	        return;
	    }
	    
	    int nCount = 0;
	    int nIndex;
	    foreach(int nNpcIndex in m_akQueueNpcs.Keys)
	    {
	        nIndex = nNpcIndex;
	        m_kNPCSpawner.spawnWithPosition<NPC>(nNpcIndex, m_akQueueNpcs[nNpcIndex], m_afQueueTargetPositions[nCount]);
	        ++nCount;
	        m_kNpcTimer.stop();
	    }
	}
	
	public override void startEvent(string sEvent)
	{	
	}
	
	public override void useItemWith(string sItem, string sObject)
	{
	}
	
	public override void use(string sCommand)
	{
	}
    
    public override void change()
	{
		base.change();
		
		m_kGameManager.Jerrod.Movement.Speed = 8.0f;
		
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if(kMule != null)
		{
			kMule.movementSpeed(8.0f);
		}
	}
    
    public override void startTimer(string sName)
    {
        // Only the name DrivingMan frees Carriage; any other name frees Carriage2.
        if(sName == "DrivingMan")
        {
            m_anCarriages.Remove(0);
        }
        else
        {
            m_anCarriages.Remove(1);
        }
        
        if(m_anCarriages.Count < 2)
        {
            m_kCarriageTimer.start();
        }
    }

    public override Vector2[] getSpawnpoints(int nIndex)
    {
        // Random.Range(0,10) gives 0 to 9, so 0 to 4 pick the top row, half the time.
        if(Random.Range(0,10) < 5)
        {
            return m_akTopSpawnpoints;
        }
        
        return m_akBottomSpawnpoints;
    }
    
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Colors are matched with == here rather than PixelCheck.compare. Any color except Orange
        // and DarkBlue makes getSpawnPosition return Vector3.zero.
        if(kSpawnColor == PixelCheck.Orange || kSpawnColor == PixelCheck.DarkBlue)
        {
            return true;
        }
        
        return false;
    }
    
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        if(kColor == PixelCheck.Orange)
        {
            return Calculator.HdPixelToUnity(new Vector2(1250.0f, 350.0f));
        }
        
        if(kColor == PixelCheck.DarkBlue)
        {
            return Calculator.HdPixelToUnity(new Vector2(1250.0f, 350.0f));
        }
        
        return Vector3.zero;
    }
    
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if(kColor == PixelCheck.Yellow)
        {
            return WalkDirection.Down;
        }
        
        if(kColor == PixelCheck.Purple)
        {
            return WalkDirection.Left;
        }
        
        return eWalkDirection;
    }
    
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}
