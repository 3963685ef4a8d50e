/*
 * Sets up a scene with trade mules and a scripted greeting, driven mostly by parser events. Awake
 * decides whether to greet from Scene89's static visited flag, spawns the mules the player does
 * not hold, and makes sure the Mule object is registered with AnimalCollector. startEvent turns
 * greeting outcomes into conditions or a scene change. The Die event only sets m_bDie; Update
 * starts the death sequence on the first frame the game state is Running.
 */
using System.Collections;
using UnityEngine;

public class Scene88 : SceneWithMules
{
   /// <summary>
   /// Consumed and cleared in Update, so jerrodDies starts only once and only while the game is
   /// Running.
   /// </summary>
   private bool m_bDie = false;
   private bool m_bSayHallo = false;
   
   protected override void Awake()
   {
      // Greets only when Scene89 was not visited and the game was not just loaded. If Scene89 was
      // visited, its flag is cleared instead, so a later entry can greet again.
      if(!Scene89.visited())
      {
         if(!GameData.LoadedGame)
         {
            m_bSayHallo = true;
         }
      }
      else Scene89.leave();
      
      base.Awake();
      
      m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
      
      // A mule is spawned only when its name differs from GameData.MuleName.
      if(GameData.MuleName != "Mule1") 
         m_kGameManager.spawnMule("Mule1", Calculator.HdPixelToUnity(new Vector2(1000, 470)), new Vector3(0, 180f, 0));
      if(GameData.MuleName != "Mule2") 
         m_kGameManager.spawnMule("Mule2", Calculator.HdPixelToUnity(new Vector2(1400, 410)), new Vector3(0, 180f, 0));
      
      Mule mule = Tools.findGameObject<Mule>("Mule");
      // The Contains check keeps the mule from being added twice.
      if(mule != null && !AnimalCollector.Animals.Contains(mule.gameObject)) AnimalCollector.add(mule.gameObject);
   }

   public override void Update()
   {
      base.Update();
      
      if(m_bDie && m_kGameManager.Gamestate == GameState.Running)
      {
         m_bDie = false;
         StartCoroutine(m_kGameManager.jerrodDies());
      }
   }
   
   public override void startEvent(string sEvent)
   {
      base.startEvent(sEvent);
      
      if(sEvent == "HalloNoMule")
      {
         ParserValues.removeCondition("Hallo");
      }
      else if(sEvent == "HalloLostMule")
      {
         ParserValues.removeCondition("Hallo");
         ParserValues.removeCityCondition("LostMule");
      }
      else if(sEvent == "HalloMuleOk")
      {
         ParserValues.removeCondition("Hallo");
         ParserValues.addCityCondition("MuleBrought");
      }
      else if(sEvent == "HalloMuleNotOk")
      {
         ParserValues.removeCondition("Hallo");
         m_kGameManager.changeScene(76, GameData.spawnColor());
      }
      else if(sEvent == "EnterScene")
      {
         // Bye is added on every entry; Hallo is added only when Awake chose to greet.
         ParserValues.addCondition("Bye");
         if(m_bSayHallo) ParserValues.addCondition("Hallo");
      }
      else if(sEvent == "Bye")
      {
         Mule kMule = Tools.findGameObject<Mule>("MuleJames");
         // The MuleTrade id limits the 7 points to one award; it also requires MuleJames to exist.
         if(kMule != null && !GameData.AddedPointsIds.Contains("MuleTrade"))
         {
            GameData.AddedPointsIds.Add("MuleTrade");
            GameData.addPoints(7);
         }
         ParserValues.removeCondition("Bye");
         m_kGameManager.Jerrod.stopMovement();
         // Input is blocked and the spawn color set before the scene change starts.
         GameData.preventInteraction(true);
         GameData.spawnColor(PixelCheck.Orange);
         StartCoroutine(changeScene(76));
      }
      else if(sEvent == "Die")
      {
         ParserValues.removeCondition("Bye");
         m_bDie = true;
         GameData.cutScene(true);
         m_kGameManager.Jerrod.stopMovement();
      }
   }
   
   public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
   {
      if(PixelCheck.compare(kColor, PixelCheck.Blue)) return WalkDirection.Up;
      return eWalkDirection;
   }
   
   public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
   {
      m_kGameManager.Jerrod.MovementMouse.MoveToSceneEnd = false;
      m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(kMousePosition);
      yield return null;
   }
}
