/*
 * Spawns the mule herd and records in a static flag that the scene was visited. Scene88 reads that
 * flag through visited() to skip its greeting and clears it through leave(). Each mule is spawned
 * only when its name differs from GameData.MuleName.
 */
using UnityEngine;

public class Scene89 : SceneWithMules 
{
   /// <summary>
   /// Static, so it keeps its value across scene loads. It is set in Awake and cleared only by
   /// leave().
   /// </summary>
   private static bool ms_bVisited = false;
   
   protected override void Awake()
   {
      base.Awake();
      
      m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
      
      ms_bVisited = true;
      if(GameData.MuleName != "Mule3") m_kGameManager.spawnMule("Mule3", Calculator.HdPixelToUnity(new Vector2(1200, 600)), new Vector3(0, 180f, 0));
      if(GameData.MuleName != "Mule4") m_kGameManager.spawnMule("Mule4", Calculator.HdPixelToUnity(new Vector2(1500, 570)), new Vector3(0, 180f, 0));
      if(GameData.MuleName != "Mule5") m_kGameManager.spawnMule("Mule5", Calculator.HdPixelToUnity(new Vector2(1400, 170)), new Vector3(0, 270f, 0));
      if(GameData.MuleName != "Mule6") m_kGameManager.spawnMule("Mule6", Calculator.HdPixelToUnity(new Vector2(450, 570)), new Vector3(0, 180f, 0));
      if(GameData.MuleName != "MuleJames") m_kGameManager.spawnMule("MuleJames", Calculator.HdPixelToUnity(new Vector2(1400, 370)), new Vector3(0, 270f, 0));
      
      // Registers the object named Mule with AnimalCollector once, as Scene88 does.
      Mule mule = Tools.findGameObject<Mule>("Mule");
      if(mule != null && !AnimalCollector.Animals.Contains(mule.gameObject)) AnimalCollector.add(mule.gameObject);
   }
   
   public static void leave()
   {
      ms_bVisited = false;
   }
   
   public override void startEvent(string sEvent)
   {  
      base.startEvent(sEvent);     
   }
   
   public static bool visited()
   {
      return ms_bVisited;
   }
   
   public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
   {
      // Blue forces Up; any other color keeps the current direction.
      if(PixelCheck.compare(kColor, PixelCheck.Blue)) return WalkDirection.Up;
      return eWalkDirection;
   }
}
