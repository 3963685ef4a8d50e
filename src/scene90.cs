/*
 * Reading the grave loads level 91. On return, the AfterScene91 condition set by Scene91 places
 * the player at a fixed point instead of the spawn from base.Awake.
 */
using UnityEngine;

public class Scene90 : Scene 
{
   private Jerrod m_kJerrod;
   
   protected override void Awake()
   {
      base.Awake();
      
      m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
      
      m_kJerrod = m_kGameManager.Jerrod;
      
      if(ParserValues.getCondition("AfterScene91"))
      {
         // Cleared before the position is set, so only this return from Scene91 uses the fixed
         // point.
         ParserValues.removeCityCondition("AfterScene91");
         m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1035, 690)));
      }
   }
   
   protected override void Update()
   {
      base.Update();
   }
   
   public override void startEvent(string sEvent)
   {
      if(sEvent == "ReadGrave")
      {
         change();
         Application.LoadLevel(91);
      }
   }
   
   public override void useItemWith(string sItem, string sObject)
   {
   }

   public override void use(string sCommand)
   {
   }
   
   public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
   {
      // Red forces Right and Purple forces Left; any other color keeps the current direction.
      if(kColor == PixelCheck.Red) return WalkDirection.Right;
      if(kColor == PixelCheck.Purple) return WalkDirection.Left;
      return eWalkDirection;
   }

   public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
   {
      return false;
   }
}
