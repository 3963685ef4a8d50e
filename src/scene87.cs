/*
 * Routes clicks in a two-level scene with a left and a right staircase, tracking which level the
 * player is on in m_eFloor. walkTo reads the collision-mask color under the click and dispatches
 * on it. Depending on the color and the current floor, the player either walks directly or is
 * first sent to a stair entry rect by goLeftStairs or goRightStairs, which switch the matching
 * Stair on and set the floor to a stairs value. Update polls both Stair components each frame.
 * When one reports FinishedMoving it is switched off, and stairsFinished recomputes the floor from
 * the player's position and, if requested, resumes the walk to the stored click point. Mule events
 * go to whichever mule Awake found.
 */
using UnityEngine;

public class Scene87 : Scene 
{
   public AutomaticDoor m_kDoor;
   
   /// <summary>
   /// Starts at Bottom. The stair coroutines set LeftStairs or RightStairs, and checkFloor sets Top
   /// or Bottom. While it holds a stairs value, none of the four click handlers reacts.
   /// </summary>
   private Floor m_eFloor = Floor.Bottom;
   private Stair m_kLeftStair;
   private Stair m_kRightStair;
   /// <summary>
   /// Click position after any LightRed correction in walkTo, kept so stairsFinished can resume the
   /// walk once the stair ride ends.
   /// </summary>
   private Vector2 m_kMousePositionAtClick;
   /// <summary>
   /// Set by the stair coroutines. It is true when the handler asked for the walk to continue to
   /// m_kMousePositionAtClick after the ride.
   /// </summary>
   private bool m_bMoveAfterStair = false;
   private Jerrod m_kJerrod;
   private Mule m_kMule;
   
   enum Floor
   {
      Top,
      Bottom,
      LeftStairs,
      RightStairs,
   }
   
   protected override void Awake()
   {
      base.Awake();
      
       m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
      
      m_kJerrod = m_kGameManager.Jerrod;
      
      m_akUseObjects.Add(m_kDoor);
      
      // Both stairs are built at runtime as components on fresh GameObjects and get their per-side
      // rects from Defines.Scene87. The left one passes true as the last flag and the right one
      // false.
      m_kLeftStair = new GameObject().AddComponent(typeof(Stair)) as Stair;
      m_kRightStair = new GameObject().AddComponent(typeof(Stair)) as Stair;
      m_kLeftStair.initialize(14.4f, 7.3f, Defines.Scene87.LeftStairsWidth, 200, Defines.Scene87.GoDownLeftStairRect, Defines.Scene87.GoUpLeftStairRect, Defines.Scene87.ReachedLeftStairTopRect, Defines.Scene87.ReachedLeftStairBottomRect, true);
      m_kRightStair.initialize(14.5f, 10.3f, Defines.Scene87.RightStairsWidth, 695, Defines.Scene87.GoDownRightStairRect, Defines.Scene87.GoUpRightStairRect, Defines.Scene87.ReachedRightStairTopRect, Defines.Scene87.ReachedRightStairBottomRect, false);
      
      m_kMule = Tools.findGameObject<Mule>("Mule");
      // Falls back to the object named MuleJames when no Mule exists or it is TiedInBarn, so
      // m_kMule can still be null; startEvent checks for that.
      if(m_kMule == null || m_kMule.status() == Mule.Status.TiedInBarn) m_kMule = Tools.findGameObject<Mule>("MuleJames");
   }
   
   protected override void Update()
   {
      DebugDraw.hdRectangle(Defines.Scene87.ReachedRightStairBottomRect, Color.green, 0.5f); 
      DebugDraw.hdRectangle(Defines.Scene87.GoUpRightStairRect, PixelCheck.Orange, 0.5f); 
      
      // Because of the else-if, when both stairs finish in the same frame the right one is handled
      // on the next frame.
      if(m_kLeftStair.FinishedMoving)
      {
         // Clearing the flags before stairsFinished keeps the same finish from being handled again
         // next frame.
         m_kLeftStair.IsActive = false;
         m_kLeftStair.FinishedMoving = false;
         stairsFinished();
      }
      else if(m_kRightStair.FinishedMoving)
      {
         m_kRightStair.IsActive = false;
         m_kRightStair.FinishedMoving = false;
         stairsFinished();
      }
   }
   
   /// <summary>
   /// The floor must be recomputed first: the handlers resumed through walkTo branch on m_eFloor,
   /// and while it still held a stairs value they would do nothing.
   /// </summary>
   private void stairsFinished()
   {
      checkFloor();
      if(m_bMoveAfterStair) StartCoroutine(walkTo(m_kMousePositionAtClick));
   }
   
   public override System.Collections.IEnumerator walkTo( Vector2 kMousePosition )
   { 
      // LightRed is replaced by the color searchSceneColor finds, which may also move
      // kMousePosition through ref, so the stored click is the corrected one.
      Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
      if(PixelCheck.compare(kColor, PixelCheck.LightRed)) kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
      m_kMousePositionAtClick = kMousePosition;
      
      // Colors other than these four produce no action.
      if(PixelCheck.compare(kColor, PixelCheck.LightGray)) clickedLightGrayColor();
      else if(PixelCheck.IsWhite(kColor)) clickedWhiteColor();
      else if(PixelCheck.compare(kColor, PixelCheck.Gray)) clickedGrayColor();
      else if(PixelCheck.compare(kColor, PixelCheck.DarkGray)) clickedDarkGrayColor();
      
      yield return null;
   }
   
   private void clickedSceneColor()
   {
      if(m_eFloor == Floor.Top)
      {
         float fDistanceToWhite0 = Vector2.Distance(Defines.Scene87.GoDownLeftStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));
         float fDistanceToWhite1 = Vector2.Distance(Defines.Scene87.GoDownRightStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));
         if(fDistanceToWhite0 < fDistanceToWhite1) StartCoroutine(goLeftStairs(false, true));
         else StartCoroutine(goRightStairs(false, true));
      }
      else if(m_eFloor == Floor.Bottom)
      {
         m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
      }
   }
   
   /// <summary>
   /// LightGray leads to the right stairs: from Top to the down entry, from Bottom to the up entry.
   /// Passing false makes the player stop on the stairs' far end instead of continuing to the
   /// click.
   /// </summary>
   private void clickedLightGrayColor()
   {
      if(m_eFloor == Floor.Top)
      {
         StartCoroutine(goRightStairs(false, false));
      }
      else if(m_eFloor == Floor.Bottom)
      {
         StartCoroutine(goRightStairs(true, false));
      }
      else if(m_eFloor == Floor.LeftStairs || m_eFloor == Floor.RightStairs)
      {
      }
   }
   
   /// <summary>
   /// From Bottom, the up entry nearest the player (not the click) wins, and the walk continues
   /// afterwards. For example, 100 px to the left center and 300 px to the right picks left; equal
   /// distances pick right because the test is strict.
   /// </summary>
   private void clickedGrayColor()
   {
      if(m_eFloor == Floor.Bottom)
      {
         float fDistanceToWhite0 = Vector2.Distance(Defines.Scene87.GoUpLeftStairRect.center, m_kJerrod.getHdPosition());
         float fDistanceToWhite1 = Vector2.Distance(Defines.Scene87.GoUpRightStairRect.center, m_kJerrod.getHdPosition());
         if(fDistanceToWhite0 < fDistanceToWhite1) StartCoroutine(goLeftStairs(true, true));
         else StartCoroutine(goRightStairs(true, true));
      }
      else if(m_eFloor == Floor.Top)
      {
         m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
      }
   }
   
   /// <summary>
   /// From Top, the down entry nearer the click, converted to HD coordinates, wins, and the walk
   /// continues. From Bottom the player walks straight to the click.
   /// </summary>
   private void clickedWhiteColor()
   {
      if(m_eFloor == Floor.Top)
      {
         float fDistanceToWhite0 = Vector2.Distance(Defines.Scene87.GoDownLeftStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));
         float fDistanceToWhite1 = Vector2.Distance(Defines.Scene87.GoDownRightStairRect.center, Calculator.ScreenToHd(m_kMousePositionAtClick));
         if(fDistanceToWhite0 < fDistanceToWhite1) StartCoroutine(goLeftStairs(false, true));
         else StartCoroutine(goRightStairs(false, true));
      }
      else if(m_eFloor == Floor.Bottom)
      {
         m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
      }
   }
   
   /// <summary>
   /// Mirror of clickedLightGrayColor for the left staircase.
   /// </summary>
   private void clickedDarkGrayColor()
   {
      if(m_eFloor == Floor.Top)
      {
         StartCoroutine(goLeftStairs(false, false));
      }
      else if(m_eFloor == Floor.Bottom)
      {
         StartCoroutine(goLeftStairs(true, false));
      }
      else if(m_eFloor == Floor.LeftStairs || m_eFloor == Floor.RightStairs)
      {
      }
   }
   
   /// <summary>
   /// Waits for the walk to the entry center. If the player did not end inside either left entry
   /// rect, it returns without changing any state; otherwise the stair runs until Update sees
   /// FinishedMoving.
   /// </summary>
   private System.Collections.IEnumerator goLeftStairs(bool bUp, bool bMoveAfterStair)
   {
      if(bUp) yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene87.GoUpLeftStairRect.center));
      else yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene87.GoDownLeftStairRect.center));
      if(!Defines.Scene87.GoUpLeftStairRect.Contains(m_kJerrod.getHdPosition()) &&
         !Defines.Scene87.GoDownLeftStairRect.Contains(m_kJerrod.getHdPosition())) yield break;
      m_kLeftStair.IsActive = true;
      m_bMoveAfterStair = bMoveAfterStair;
      m_eFloor = Floor.LeftStairs;
   }
   
   /// <summary>
   /// Same sequence as goLeftStairs for the right staircase.
   /// </summary>
   private System.Collections.IEnumerator goRightStairs(bool bUp, bool bMoveAfterStair)
   {
      if(bUp) yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene87.GoUpRightStairRect.center));
      else yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene87.GoDownRightStairRect.center));
      if(!Defines.Scene87.GoDownRightStairRect.Contains(m_kJerrod.getHdPosition()) &&
         !Defines.Scene87.GoUpRightStairRect.Contains(m_kJerrod.getHdPosition())) yield break;
      m_kRightStair.IsActive = true;
      m_bMoveAfterStair = bMoveAfterStair;
      m_eFloor = Floor.RightStairs;
   }
   
   /// <summary>
   /// Only the two top arrival rects count as Top. Any other position, including one outside every
   /// stair rect, counts as Bottom.
   /// </summary>
   private void checkFloor()
   {
      if(Defines.Scene87.ReachedLeftStairTopRect.Contains(m_kJerrod.getHdPosition()) ||
         Defines.Scene87.ReachedRightStairTopRect.Contains(m_kJerrod.getHdPosition())) m_eFloor = Floor.Top;
      else m_eFloor = Floor.Bottom;
   }
   
   /// <summary>
   /// Only LightBlue spawns are fixed; getSpawnPosition gives them a hard-coded point and returns
   /// Vector3.zero for every other color.
   /// </summary>
   public override bool isSpawnPositionFixed(Color kSpawnColor)
   {
      if(PixelCheck.compare(kSpawnColor, PixelCheck.LightBlue)) return true;
      return false;       
   }
   
   public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
   {
      if(PixelCheck.compare(kColor, PixelCheck.LightBlue))
      {
         Vector2 kHdPosition = new Vector2(1800f, 460f);
         return Calculator.HdPixelToUnity(kHdPosition);
      }
      return Vector3.zero;     
   }
   
   /// <summary>
   /// Ignored when no mule was found; unknown event names do nothing.
   /// </summary>
   public override void startEvent(string sEvent)
   {      
      if(m_kMule != null)
      {
         if(sEvent == "PauseMule") m_kMule.pause();
         else if(sEvent == "ResumeMule") m_kMule.resume();
         else if(sEvent == "TieMuleAtBar") m_kMule.tieAtBar();
         else if(sEvent == "TieMule") m_kMule.tie();
      }
   }
   
   public override void useItemWith(string sItem, string sObject)
   {
   }

   /// <summary>
   /// The hitching post toggles between untie and tie on the MuleTiedAtBar condition. The door name
   /// is compared case-insensitively, the hitching post exactly.
   /// </summary>
   public override void use(string sCommand)
   {
      if(sCommand == "hitching post")
      {
         if(ParserValues.getCondition("MuleTiedAtBar")) m_kGameManager.ParserInput.parse("untie donkey");
         else m_kGameManager.ParserInput.parse("tie donkey");
      }
      else if(sCommand.ToLower() == "door")
         StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kDoor.goToPosition()));
   }
   
   /// <summary>
   /// Blue forces Right and Yellow forces Up; any other color keeps the current direction.
   /// </summary>
   public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
   {
      if(PixelCheck.compare(kColor, PixelCheck.Blue)) return WalkDirection.Right;
      else if(PixelCheck.compare(kColor, PixelCheck.Yellow)) return WalkDirection.Up;
      return eWalkDirection;
   }

   public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
   {
      return false;
   }
}
