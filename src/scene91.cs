/*
 * Shows a gravestone close-up that awards points on the first visit and lets the letter item be
 * placed on the stone. Awake keeps only the gravestone plane for the current language, and look
 * treats both plane names as one object. placeLetterOnGrave creates the letter plane fully
 * transparent and clears m_bLetterFadedIn. Update then raises the plane's alpha each frame until
 * it reaches 1. Clicking near the left or right edge sets AfterScene91 and loads level 90.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Scene91 : Scene 
{  
   public Texture2D m_kLetterEn;
   public Texture2D m_kLetterGer;
   private GameObject m_kLetterPlane; 
   /// <summary>
   /// Starts true so Update does nothing until placeLetterOnGrave has created m_kLetterPlane, which
   /// fadeInLetter needs.
   /// </summary>
   private bool m_bLetterFadedIn = true;
   
   protected override void Awake()
   {
      base.Awake();
      
      m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
      
      if(GameData.English) Object.DestroyImmediate(Tools.findPlane("gravestone2"));
      else Object.DestroyImmediate(Tools.findPlane("gravestone"));
      
      // The LookGrave91 id makes the 2 points and the sound happen only once.
      if(!GameData.AddedPointsIds.Contains("LookGrave91"))
      {
         GameData.AddedPointsIds.Add("LookGrave91");
         GameData.addPoints(2);
         m_kGameManager.Sound.playSfx("Getpointsww", false, 0.3f);
      }
   }
   
   protected override void Update()
   {
      if(!m_bLetterFadedIn) fadeInLetter();
   }
   
   public override void startEvent(string sEvent)
   {
      if(sEvent == "ChangeScene")
      {
         ParserValues.addCityCondition("AfterScene91");
         change();
         Application.LoadLevel(90);
      }
      else if(sEvent == "PlaceLetterOnGrave") placeLetterOnGrave();
   }
   
   public override void look(string sObject)
   {
      if(sObject == "gravestone2") sObject = "gravestone";
      base.look(sObject);
   }
   
   public override void useItemWith(string sItem, string sObject)
   {
      if(sItem == Defines.Items.Names[Defines.Items.LetterId])
      {
         if(sObject == "gravestone" || sObject == "gravestone2")
         {
            // The parser is asked to place the letter only while it is not already on the stone.
            if(!ParserValues.getCondition("LetterOnStone")) m_kGameManager.ParserInput.parse("place letter on stone");
         }
      }
   }
   
   private void placeLetterOnGrave()
   {
      ParserValues.addCondition("LetterOnStone");
      Texture2D kLetter = GameData.English ? m_kLetterEn : m_kLetterGer;
      PlanePositioning kPositioning = new PlanePositioning();
      kPositioning.Positions = new float[1];
      kPositioning.setTextures(new Texture2D[] { kLetter });
      m_kGameManager.InputTouch.addTexture(kLetter, 0);
      kPositioning.placePlanes();
      m_kLetterPlane = kPositioning.Planes[0];
      
      Color kColor = m_kLetterPlane.renderer.material.color;
      kColor.a = 0f;
      m_kLetterPlane.renderer.material.color = kColor;
      m_bLetterFadedIn = false;
   }
   
   private void fadeInLetter()
   {
      if(m_kLetterPlane.renderer.material.color.a < 1f)
      {
         Color kColor = m_kLetterPlane.renderer.material.color;
         // Alpha grows by about 1 per second, roughly 0.017 per frame at 60 fps. The last step can
         // pass 1 before the else branch sets the flag.
         kColor.a = kColor.a + 1f * Time.smoothDeltaTime;
         m_kLetterPlane.renderer.material.color = kColor;
      }
      else m_bLetterFadedIn = true;
   }
   
   public override void use(string sCommand)
   {
   }
   
   public override IEnumerator walkTo( Vector2 kMousePosition )
   { 
      Vector2 kHdMousePoint = Calculator.ScreenToHd(kMousePosition);
      // Only clicks left of HD x 350 or right of x 1600 react: x = 200 leaves the scene, x = 800
      // does nothing.
      if(kHdMousePoint.x < 350 || kHdMousePoint.x > 1600) { startEvent("ChangeScene"); }
      
      yield return null;
   }
   
   public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
   {
      return eWalkDirection;
   }

   public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
   {
      return false;
   }
}
