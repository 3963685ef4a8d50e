/*
 * Keeps a street scene busy with pedestrians, a boss NPC and carriages on three separate timers.
 * spawnNpc checks each timer. When one passes its random delay, it stops that timer, draws a new
 * delay and spawns. The timer then stays stopped until startTimer restarts it by the name it
 * receives. Each NPC gets two spawn/waypoint pairs drawn at random from a three-row table, while
 * getSpawnpoints and getWaypoints give carriages their own spawn points and no waypoints. Awake
 * also places a poster or removes the ship depending on parser conditions.
 */
using System.Collections;
using UnityEngine;

public class Scene9 : Scene 
{
   public AutomaticDoor m_kPostDoor;
   public Texture2D m_kPoster;
   /// <summary>
   /// Used for spawner indices 0 and 1, the carriages; see getSpawnpoints.
   /// </summary>
   private Vector2[] m_akCarriageSpawnpoints = new Vector2[] { new Vector2(800, 680), new Vector2(1920, 680) };
   /// <summary>
   /// Three rows, each a spawn point in column 0 and its waypoint in column 1.
   /// </summary>
   private Vector2[,] m_aakSpawnAndWaypoints;
   private Vector2[,] m_aakBossSpawnAndWaypoints;
   private Timer     m_kBossNpcTimer = new Timer();
   private float     m_fBossSpawnTime;
   private float     m_fCarriageSpawnTime;
   
   protected override void Awake()
   {
      base.Awake();
      
      if(ParserValues.getCondition("GoldRush")) placePoster();
      if(ParserValues.getCondition("ShipLeft"))
      {
         Object.DestroyImmediate(GameObject.Find("MiniShip"));
         destroyLayer("ship");
      }
      
      m_akUseObjects.Add(m_kPostDoor);
      
      // Random.Range with int arguments excludes the upper bound, so carriage delays are whole
      // seconds from 3 to 11 and boss delays from 2 to 6.
      m_fCarriageSpawnTime = Random.Range(3, 12);
      
      m_fBossSpawnTime = Random.Range(2, 7);
      m_kBossNpcTimer.start();
      
      // Regular NPCs use indices 3 to 5; spawnNpc adds 1 because the upper bound is exclusive.
      // Index 2 is the boss, and 0 and 1 are the carriages.
      m_nNpcStartIndex = 3;
      m_nNpcEndIndex = 5;
      
      m_aakBossSpawnAndWaypoints = new Vector2[,]{
                                                  { new Vector2(650, 15), new Vector2(1150, 240)},
                                                  {new Vector2(1910, 500), new Vector2(1250, 500)},
                                                  {new Vector2(1910, 240), new Vector2(1250, 240)}};
      
      m_aakSpawnAndWaypoints = new Vector2[,]{
                                              { new Vector2(1000, 15), new Vector2(1250, 210)},
                                              {new Vector2(1910, 485), new Vector2(1570, 485)},
                                              {new Vector2(1910, 210), new Vector2(1570, 210)}};
            
      m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
   }
   
   protected override void Update()
   {
      base.Update();
   }
   
   protected override void spawnNpc()
   {
      if(m_kNpcTimer.IsRunning && m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime)
      {
         m_kNpcTimer.stop();
         m_fNpcSpawnTime = Random.Range(2, 9);
         int nNpc = Random.Range(m_nNpcStartIndex, m_nNpcEndIndex + 1);
         // Both rows are drawn independently and may coincide. For example, rows 1 and 0 give
         // spawnpoints (1910,485) and (1000,15) with waypoints (1570,485) and (1250,210).
         int nPosition = Random.Range(0, 3);
         Vector2[] aakSpawnpoints = new Vector2[2];
         Vector2[] aakWaypoints = new Vector2[2];
         aakSpawnpoints[0] = m_aakSpawnAndWaypoints[nPosition, 0];
         aakWaypoints[0] = m_aakSpawnAndWaypoints[nPosition, 1];
         nPosition = Random.Range(0, 3);
         aakSpawnpoints[1] = m_aakSpawnAndWaypoints[nPosition, 0];
         aakWaypoints[1] = m_aakSpawnAndWaypoints[nPosition, 1];
         m_kNPCSpawner.spawn<NPC>(nNpc, 0, false, aakSpawnpoints, aakWaypoints);
      }
      
      if(m_kBossNpcTimer.IsRunning && m_kBossNpcTimer.timeElapsedInSeconds() > m_fBossSpawnTime)
      {
         m_kBossNpcTimer.stop();
         m_fBossSpawnTime = Random.Range(2, 7);
         // The boss always uses index 2 and the boss table.
         int nNpc = 2;
         int nPosition = Random.Range(0, 3);
         Vector2[] aakSpawnpoints = new Vector2[2];
         Vector2[] aakWaypoints = new Vector2[2];
         aakSpawnpoints[0] = m_aakBossSpawnAndWaypoints[nPosition, 0];
         aakWaypoints[0] = m_aakBossSpawnAndWaypoints[nPosition, 1];
         nPosition = Random.Range(0, 3);
         aakSpawnpoints[1] = m_aakBossSpawnAndWaypoints[nPosition, 0];
         aakWaypoints[1] = m_aakBossSpawnAndWaypoints[nPosition, 1];
         m_kNPCSpawner.spawn<NPC>(nNpc, 0, false, aakSpawnpoints, aakWaypoints);
      }
      
      if(m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
      {
         m_kCarriageTimer.stop();
         m_fCarriageSpawnTime = Random.Range(3, 12);
         // Values 1 to 10: 1 to 5 spawn Carriage at index 0 and 6 to 10 spawn Carriage2 at index
         // 1, an even split.
         int nCarriage = Random.Range(1, 11);
         if(nCarriage <= 5) m_kNPCSpawner.spawn<Carriage>(0);
         else m_kNPCSpawner.spawn<Carriage2>(1);
      }
   }
   
   protected override void spawnSavedNpcs(){}
   
   public override void use(string sCommand)
   {  
      // Only walks to the post door while it is closed; "Door" must match exactly.
      if(sCommand == "Door" && !m_kPostDoor.IsOpen)
      { 
         StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kPostDoor.goToPosition()));
      }
   }
   
   public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
   {
      if(PixelCheck.compare(kColor, PixelCheck.LightBlue))
      {  
         // The door is opened instantly so the player can spawn at its approach point.
         m_kPostDoor.openInstantly();
         return Calculator.HdPixelToUnity(m_kPostDoor.goToPosition());
      }
      
      // Maps the percent along the pink strip to an x position at height 10. For example, a width
      // of 400 with kPercent.x of 25 gives x = 100.
      if(PixelCheck.compare(kColor, PixelCheck.Pink))
      {  
         Database kDb = new Database();
         float fPinkWidth = kDb.colorWidth(kColor);
         float fSetX = (fPinkWidth * kPercent.x)/100;
         Vector2 kPoint = new Vector2(fSetX, 10);
         return Calculator.HdPixelToUnity(kPoint);
      }
      return base.getSpawnPosition(kColor, kPercent);    
   }
   
   public override bool isSpawnPositionFixed(Color kSpawnColor)
   {
      if(PixelCheck.compare(kSpawnColor, PixelCheck.LightBlue)) return true;
      if(PixelCheck.compare(kSpawnColor, PixelCheck.Pink)) return true;
      return false;       
   }
   
   /// <summary>
   /// Any name other than the boss and the two drivers restarts the regular NPC timer.
   /// </summary>
   public override void startTimer(string sName)
   {
      if(sName == "TheBoss") m_kBossNpcTimer.start();
      else if(sName == "DrivingMan" || sName == "DrivingMan2") m_kCarriageTimer.start();
      else m_kNpcTimer.start();
   }
   
   public override void startEvent(string sEvent)
   {
      if(sEvent == "UsePump") StartCoroutine(usePump());
   }
   
   /// <summary>
   /// Input stays blocked for the whole sequence. The player walks to the pump and turns forward,
   /// the sound plays 1.1 s into the animation, and input is released 0.9 s later.
   /// </summary>
   private IEnumerator usePump()
   {
      GameData.preventInteraction(true);
      Jerrod kJerrod = m_kGameManager.Jerrod;
      yield return StartCoroutine(kJerrod.Movement.moveToHd(new Vector2(400, 240)));
      yield return StartCoroutine(kJerrod.Movement.startLookAt(kJerrod.getPosition() + Vector3.forward));
      kJerrod.Animation.start("TakeStand", false);
      yield return new WaitForSeconds(1.1f);
      m_kGameManager.Sound.playSfx("WaterPump2", false, 0.3f);
      yield return new WaitForSeconds(0.9f);
      GameData.preventInteraction(false);
   }
   
   public override Vector2[] getSpawnpoints(int nIndex)
   {
      if(nIndex == 0 || nIndex == 1) return m_akCarriageSpawnpoints;
      else return m_akNpcSpawnpoints;
   }
   
   public override Vector2[] getWaypoints(int nIndex)
   {
      // Carriages get an empty array rather than null.
      if(nIndex == 0 || nIndex == 1) return new Vector2[0];
      else return m_akNpcWaypoints;
   }
   
   private void placePoster()
   {
      PlanePositioningBottom kPositioning = new PlanePositioningBottom();
      kPositioning.setTextures(new Texture2D[] { m_kPoster });
      kPositioning.placePlanes();
      m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
   }
}
