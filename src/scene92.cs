/*
 * Plays a six-second cut scene with the player hidden, then ends it, sets AfterScene92 and loads
 * level 40.
 */
using UnityEngine;

public class Scene92 : Scene 
{
   private Timer m_kChangeSceneTimer = new Timer();
   
   protected override void Awake()
   {
      base.Awake();
      m_kChangeSceneTimer.start();
      GameData.cutScene(true);
      m_kGameManager.Jerrod.hide();
   }
   
   protected override void Update()
   {
      if(m_kChangeSceneTimer.IsRunning && 
         m_kChangeSceneTimer.timeElapsedInSeconds() >= 6)
      {
         // Stopping the timer keeps the load from firing again in later frames.
         m_kChangeSceneTimer.stop();
         GameData.cutScene(false);
         ParserValues.addCityCondition("AfterScene92");
         Application.LoadLevel(40);
      }
   }
}
