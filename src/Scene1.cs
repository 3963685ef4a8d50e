/*
 * Sets up a scene with wind music, an optional poster, and, when ShipLeaving holds, a cutscene
 * that moves the ship right to x 11.6 and then loads level 2. On top of base NPC spawning with
 * indexes 2 to 4, it spawns carriages from the carriage timer, choosing Carriage (index 0) or
 * Carriage2 (index 1) with equal odds. Indexes 0 and 1 get carriage spawnpoints and no waypoints.
 * Saved state is restored with the carriage-aware method. startTimer sends the two driver names to
 * the carriage timer and everything else to the NPC timer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Scene1 : Scene 
{
	/// <summary>
	/// Returned by getSpawnpoints for the carriage indexes 0 and 1.
	/// </summary>
	public Vector2[] m_akCarriageSpawnpoints;
	public Texture2D m_kPoster;
	public AnimateUV m_kWaterFront;
	public AnimateUV m_kWaterBack;
	public GameObject m_kShip;
	
	private float m_fCarriageSpawnTime;
	
	protected override void Awake()
	{
		Debug.Log("Start Scene Awake");
		
		base.Awake();
		
		if(ParserValues.getCondition("NewGame"))
		{
			// A new game places the player at the defined start point and starts the walk to it as
			// a coroutine.
			m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(Defines.Jerrod.StartPoint));
			StartCoroutine(m_kGameManager.Jerrod.moveToStartingPoint());
		}
		
		if(ParserValues.getCondition("GoldRush"))
		{
			placePoster();
		}
		// The first carriage delay is 3 to 11 seconds, because the integer upper bound is
		// excluded.
		m_fCarriageSpawnTime = UnityEngine.Random.Range (3, 12);
		m_nNpcStartIndex = 2;
		m_nNpcEndIndex = 4;
		
		m_kGameManager.Sound.playMusic("Wind_Harbor", 0.15f, true);
		
		if(ParserValues.getCondition("ShipLeaving"))
		{
			GameData.cutScene(true);
			
			m_kShip.animation["WheelRotation"].speed = 3.0f;
			m_kShip.animation.CrossFade("WheelRotation");
			
			StartCoroutine(moveShip());
		}
		else
		{
			// Without the departure cutscene, both animated water layers are hidden.
			m_kWaterFront.renderer.enabled = false;
			m_kWaterBack.renderer.enabled = false;
		}
		
		Debug.Log("End Scene Awake");
	}
	
	/// <summary>
	/// Moves the ship 0.8 units per second along x, one step per frame, using smoothDeltaTime.
	/// Starting from x 2.0, it would take about 12 seconds to pass 11.6 and trigger the level load.
	/// </summary>
	private IEnumerator moveShip()
	{
		float fShipSpeed = 0.8f;
		Transform kShipTransform = m_kShip.transform;
		
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.2f, true);
		while(kShipTransform.position.x < 11.6f)
		{
			kShipTransform.position = new Vector3(kShipTransform.position.x + fShipSpeed * Time.smoothDeltaTime,
													kShipTransform.position.y,
													kShipTransform.position.z);
			yield return null;
		}
		
		Application.LoadLevel(2);
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	/// <summary>
	/// After the base NPC check, the carriage timer is checked. Once it passes the delay, the timer
	/// stops and a new 3 to 11 second delay is drawn.
	/// </summary>
	protected override void spawnNpc()
	{
		base.spawnNpc();
		
		if (m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
		{
			m_kCarriageTimer.stop();
			m_fCarriageSpawnTime = UnityEngine.Random.Range (3, 12);
			
			// The roll gives 1 to 10. Values 1 to 5 spawn a Carriage at index 0 and values 6 to 10
			// spawn a Carriage2 at index 1. Each driver's DynamicObjects then gets a z offset of
			// 0.5.
			int nChance = UnityEngine.Random.Range(1,11);
			
			if(nChance <= 5)
			{
				m_kNPCSpawner.spawn<Carriage>(0);
				
				DynamicObjects kNpcDynamicObjects = (DynamicObjects)Tools.findGameObject<Carriage>("DrivingMan").GetComponent(typeof(DynamicObjects));
				kNpcDynamicObjects.offsetZ(0.5f);
			}
			else
			{
				m_kNPCSpawner.spawn<Carriage2>(1);
				
				DynamicObjects kNpcDynamicObjects = (DynamicObjects)Tools.findGameObject<Carriage2>("DrivingMan2").GetComponent(typeof(DynamicObjects));
				kNpcDynamicObjects.offsetZ(0.5f);
			}
		}
	}
	
	/// <summary>
	/// Uses the carriage-aware restore so saved keys 0 and 1 return as carriages.
	/// </summary>
	protected override void spawnSavedNpcs()
	{
		base.spawnSavedNpcsWithCarriages();
	}
	
	public override void change()
	{
		base.change();
	}
	
	public override void pause()
	{
		base.pause();
		m_kCarriageTimer.pause();
	}
	
	public override void resume()
	{
		base.resume();
		m_kCarriageTimer.resume();
	}
	
	/// <summary>
	/// Indexes 0 and 1 are the carriages spawned in spawnNpc.
	/// </summary>
	public override Vector2[] getSpawnpoints(int nIndex)
	{
		if(nIndex == 0 || nIndex == 1) {
			return m_akCarriageSpawnpoints;
		} else {
			return m_akNpcSpawnpoints;
		}
	}
	
	public override Vector2[] getWaypoints(int nIndex)
	{
		if(nIndex == 0 || nIndex == 1) {
			return new Vector2[0];
		} else {
			return m_akNpcWaypoints;
		}
	}
	
	/// <summary>
	/// Only the orange spawn colour is fixed. For it, getSpawnPosition returns
	/// Defines.Scene1.OrangeSpawnPosition, whatever colour it is passed.
	/// </summary>
	public override bool isSpawnPositionFixed(Color kSpawnColor)
	{
		if (PixelCheck.compare(kSpawnColor, PixelCheck.Orange)) {
			return true;
		}
		return false;
	}
	
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		return Calculator.HdPixelToUnity(Defines.Scene1.OrangeSpawnPosition);
	}
	
	/// <summary>
	/// NPCs spawned on orange always walk right.
	/// </summary>
	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		if (PixelCheck.compare(kColor, PixelCheck.Orange)) {
			return WalkDirection.Right;
		}
		return eWalkDirection;
	}
	
	/// <summary>
	/// Light green spawns walk to x 1430 and keep the caller's y.
	/// </summary>
	public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
	{
		if (PixelCheck.compare(kSpawnColor, PixelCheck.LightGreen)) {
			kTargetPosition.x = 1430.0f;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Driver names restart the carriage timer so the next carriage can be spawned.
	/// </summary>
	public override void startTimer(string sName)
	{
		if(sName == "DrivingMan" || sName == "DrivingMan2") {
			m_kCarriageTimer.start();
		} else {
			m_kNpcTimer.start();
		}
	}
	
	//place the poster
	private void placePoster()
	{
		// Places the poster plane at position 90 and registers its texture with touch input at
		// index 0.
		PlanePositioning kPlanePositioning = new PlanePositioning();
		
		kPlanePositioning.setTextures(new Texture2D[] {m_kPoster});
		kPlanePositioning.Positions = new float[] {90.0f};
		kPlanePositioning.placePlanes();
		m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
	}
}
