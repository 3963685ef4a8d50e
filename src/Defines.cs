using UnityEngine;


/// <summary>
/// A struct that defines all static properties like Animations, Animation speed, Defiance and so on.
/// </summary>		
public static class Defines {
	
	public const string Version = "1.1";
	
	#region Main Defines
	
	public const int UnityPlaneSize = 10;
	public const int NumberOfMouseStates = 5;
	public const int NumberOfTimings = 4;
	public const int NumberOfSaveGameSlots = 50;
	
	
	public const int CaptionFontSize = 17;
	public const string FontName = "arial";
	
	
	/// <summary>
	/// Give the door, the keyword which is used for detection to change scenes at collision detection.
	/// </summary>
	public const string Door = "Door";
	
	
	/// <summary>
	/// Save folders are kept apart for each part, so saves from one part are not listed in the
	/// other.
	/// </summary>
	public const string GoldRushSavePath 				= "/Gold Rush! Anniversary/Saves/";
	public const string GoldRushMobilePartTwoSavePath 	= "/Gold Rush! Anniversary Part Two/Saves/";
	/// <summary>
	/// A Resources-style path with no file extension, like the other texture paths here.
	/// </summary>
	public const string Black1x1PixelPath = "Textures/black_1x1";
	           
	/// <summary>
	/// 18 * 60 gives 1080.
	/// </summary>
	public const float GoldRushTime = 18f * 60f; //18 hours so time with personal score
	/// <summary>
	/// 5 * 60 gives 300.
	/// </summary>
	public const float ManGoBackTime = 5 * 60f; //5 hours so time with personal score
	/// <summary>
	/// 22 * 60 gives 1320, in the same units as GoldRushTime.
	/// </summary>
	public const int BoatLeaving = 22 * 60; //22 hours so time with personal score
		
	/// <summary>
	/// These are fractions used to shrink the foot and NPC collision rects.
	/// </summary>
	public const float FootRectAdjustment = 0.5f;
	public const float NpcCollisionAdjustment = 0.15f;
	
	/// <summary>
	/// Pixel sizes in the 1920x1080 reference space, scaled by AspectFactor.
	/// </summary>
	public const float InventoryHeight = 60;
	public const float FullPixelHeight = 1080;
	public const float FullPixelWidth = 1920;
	
	/// <summary>
	/// The collision grid is 480x270, a quarter of 1920x1080 on each axis.
	/// </summary>
	public const float CollisionWidth = 480;
	public const float CollisionHeight = 270;
	
	public const float CharacterRectHeightAdjustment = 2;
	public const float CharacterRectAdjustment = 5.5f;
	
	public const float CarriageSpeed = 5f;
		
	public const float EstatemanSpeakDistance = 10.0f;
	
	/// <summary>
	/// Stays (1, 1) until initialize runs. Anything read before then uses unscaled values.
	/// </summary>
	public static Vector2 AspectFactor = new Vector2(1, 1);
	
	/// <summary>
	/// These are read from Screen once, when the class is first touched. Unlike AspectScreenWidth,
	/// initialize does not update them.
	/// </summary>
	public static int ScreenWidth 		= Screen.width;
	public static int ScreenHeight 		= Screen.height;
	
	public static int TileWidth 		= 20;
	public static int TileHeight 		= 12;
	
	public static float AspectScreenWidth = Screen.width;
	public static float AspectScreenHeight = Screen.height;
	                            
	
	public static int OffsetX 			= 0;
	public static int OffsetY 			= 0;
	
	//plane position
	public static float UnscaledTopPosition 	= 6.5f;
	public static float TopPosition 			= 5f;
	public static float BottomPosition 			= -3.22f;
	public static float UnscaledBottomPosition 	= -3.45f;
	
	public static float MessageboxPaddingY 		= 20f;
	public static float MessageboxWidth 		= 400;
	public static float MessageboxLineHeight 	= 20;
	
	/// <summary>
	/// The largest scale Jerrod reaches. initialize spreads it over BackgroundPosition units.
	/// </summary>
	public static float JerrodMaxSize 			= 1.9f;
	public static float JerrodOneStepScale 		= 0.127f;
	
	public static float BackgroundPosition 		= 20;
	
	/// <summary>
	/// Zero until initialize sets it, so divisions by PlaneScale are only valid after initialize.
	/// </summary>
	public static Vector3 PlaneScale = Vector2.zero;
	
	/// <summary>
	/// These defaults apply only until initialize recomputes them from the enforced screen size.
	/// </summary>
	public static float PixelPerUnitX 			= 69.99f;
	public static float PixelPerUnitY 			= 46.66f;
	
	public static float PlaneSizeX				= 14.6f;
	public static float HDPixelPerUnityY		= 72f;
	
	public static float LowPixelHeight 			= 270;
	public static float LowPixelWidth 			= 480;
	
	public static void initialize(){

		// Scales the 20-pixel tile width of the 1920-wide reference to the enforced screen width.
		// The *100 and /100 cancel out. For example, 1920 gives 20, and 1280 gives 13.33,
		// truncated to 13.
		TileWidth = (int)((AspectRatioEnforcer.screenWidth * 100.0f / FullPixelWidth) * 20.0f / 100.0f);
		// Uses GameMenuButtonPaddingY (12) as the reference tile height for 1080 rows. For
		// example, 1080 gives 12, and 720 gives 8.
		TileHeight = (int)((AspectRatioEnforcer.screenHeight * 100.0f / FullPixelHeight) * Defines.GameMenuButtonPaddingY / 100.0f);
		
		// These must be set before AspectFactor and the pixel-per-unit values below, because those
		// divide by them. Otherwise they would still hold the Screen size read when the class was
		// first initialised.
		AspectScreenWidth = AspectRatioEnforcer.screenWidth;
		AspectScreenHeight = AspectRatioEnforcer.screenHeight;
		
		// Gives the per-axis ratio of the enforced screen to the 1920x1080 reference. For example,
		// 1280x720 gives (0.667, 0.667).
		AspectFactor = new Vector2(AspectScreenWidth / FullPixelWidth, AspectScreenHeight / FullPixelHeight);
		
		OffsetX = AspectRatioEnforcer.xOffset;
		OffsetY = AspectRatioEnforcer.yOffset;
		
		//these values were taken out of the plane in scene 1, they are important to keep in this order
		PlaneScale = new Vector3(1.788f, 1.0f, 1.0f);
				
		// Screen pixels per world unit across the plane, which is 10 units scaled by 1.788, or
		// 17.88 units wide. For example, 1920 / 17.88 gives about 107.4.
		PixelPerUnitX 			= AspectScreenWidth / (PlaneScale.x * Defines.UnityPlaneSize);
		// BackgroundPosition (20) is used as the world height of the view. For example, 1080 / 20
		// gives 54 pixels per unit.
		PixelPerUnitY 			= AspectScreenHeight / Defines.BackgroundPosition;
				
		// This does not depend on the actual screen: 1080 / 20 always gives 54.
		HDPixelPerUnityY 		= FullPixelHeight / Defines.BackgroundPosition;
		
		// Spreads Jerrod's maximum scale over the 20 units of height: 1.9 / 20 gives 0.095 per
		// unit.
		JerrodOneStepScale 		= Defines.JerrodMaxSize / Defines.BackgroundPosition;
	
		// 10 * 1.788 gives 17.88 world units.
		PlaneSizeX 				= Defines.UnityPlaneSize * PlaneScale.x;
		
		// The low-resolution size is always reset to the 480x270 collision grid, which is a
		// quarter of 1920x1080 on each axis.
		LowPixelWidth 			= CollisionWidth;
		LowPixelHeight 			= CollisionHeight;
	}
	
	#endregion Main Defines 
	
	#region Jerrod
	
	/// <summary>
	/// A struct that contains all static properties of the main character Jerrod.
	/// </summary>
	public struct Jerrod {
		
		public const float WalkStairsSpeed 	= 1.0f;
		public const float WalkLadderSpeed 	= 1.05f;
		public const int ChangeBreathTime 	= 10;
		
		public const float ShadowOffsetY 	= 1.2f;
		
		public const float MovementSpeed 	= 8.0f;
		
		public const string Name 			= "Jerrod";
		public const string WestJerrodPath 	= "Prefabs/JerrodOld";
		public const string JerrodPath 		= "Prefabs/Jerrod";
		
		/// <summary>
		/// Item and tool keys for Jerrod. The pick uses the key "Axe".
		/// </summary>
		public const string Pick 			= "Axe";
		public const string Shovel 		= "Shovel";
		
		/// <summary>
		/// The start point lies below the visible area (y = -400), and StartMovePoint is straight
		/// above it, so Jerrod walks in from below.
		/// </summary>
		public static Vector2 StartPoint 		= new Vector2(750, -400);
		public static Vector2 StartMovePoint 	= new Vector2(750, 100);
		
		public static string WestName		= "JerrodOld";
	}
	#endregion
	
	#region NPC's
	
	public struct Npc {
		
		/// <summary>
		/// The NPC spawn delay is picked between 2 and 9.
		/// </summary>
		public const int MinSpawnTime 				= 2;
		public const int MaxSpawnTime 				= 9;
		/// <summary>
		/// The NPC speed is picked between 4 and 6.5.
		/// </summary>
		public const float MinMovementSpeed 				= 4f;
		public const float MaxMovementSpeed 				= 6.5f;
		
		public const float MovementSpeed 			= 5.8f;
		public const float CarriageSpeed 			= 7.0f;
		
		/// <summary>
		/// These are the NPC names treated as female, which gives them the female animations such
		/// as WalkingFemale and TalkingFemale.
		/// </summary>
		public static string[] FemaleNames 			= new string[] { "Louis", "Lady", "Lady2" };
	}
	#endregion
	
	#region Scene 5
	
	/// <summary>
	/// A struct that contains all static properties of the Home Owner Louis also called Old Man (scene 6).
	/// </summary>
	public struct HomeOwner {
		public const string Name = "HomeOwner";
		
		public static Vector2 SpeakPosition = new Vector2(1227, 471);
	}
	#endregion
	
	#region Scene 7
	/// <summary>
	/// A struct that contains all static properties of the Captain Buddy.
	/// </summary>
	public struct CaptainBuddy {
		public const string Name = "CaptainBuddy";
		
		public static Vector2 GiveMoneyPoint = new Vector2(1357f, 415f);
		public static Rect GiveMoneyRect = new Rect(1236f, 380f, 173f, 135f);
	}
	#endregion
	
	#region Scene 8
	/// <summary>
	/// A struct that contains all static properties of the Estateman.
	/// </summary>
	public struct Estateman {
		public const string Name = "RealEstateman";
		
		/// <summary>
		/// These points are in the 1920x1080 reference space and are walked in array order.
		/// </summary>
		public static Vector2[] HouseWaypoints =  {

			new Vector2(1260f, 362f),
			new Vector2(1260f, 460f),
			new Vector2(1105f, 610f),
			new Vector2(1105f, 640f)
		};
	}
	#endregion
	
	#region Scene 9
	public struct Postman {
		public const string Name = "Postman";
		
		/// <summary>
		/// These are walked in order. Changing the order changes the route taken through the bar.
		/// </summary>
		public static Vector2[] BarWaypoints =  {
			
			// through the bar
			new Vector2(630f, 455f),
			new Vector2(600f, 290f),
			new Vector2(485f, 80f),
			new Vector2(390f, 80f)
		};
	}	
	#endregion
	
	#region Scene 12
	public struct Ticketseller {
		public const string Name = "Ticketseller";
		
		public static Vector2[] BarWaypoints =  {
			
			// through the bar
			new Vector2(575, 460),
			new Vector2(475, 440),
			new Vector2(475, 420),
			new Vector2(1100, 420)
		};
		
		public static Rect SpeakWithJerrodRect = new Rect(750, 400, 150, 50);
	}
	
	public struct Rand {
		public const string Name = "Rand";
	
		public static Vector2[] BarWaypoints =  {
		
		// through the bar
			new Vector2(475, 450),
			new Vector2(475, 420),
			new Vector2(1100, 420)
		};
		
		public static Rect SpeakWithJerrodRect = new Rect(750, 400, 150, 50);
	}
	#endregion
	
	#region Scene 14
	
	public struct Leonard {
		public const string Name = "LeonardBHuge";
		
		public static float LeaveHouseTime = 3f;
	}
	#endregion
	
	#region Scene 16
	/// <summary>
	/// A struct that contains all static properties of the Expert.
	/// </summary>
	public struct Expert {
		public const string Name = "Expert";
		
		public static Vector2 SpeakPosition = new Vector2(391, 565);
	}
	#endregion
	
	#region Scene 19
	/// <summary>
	/// A struct that contains all static properties of the Short Man.
	/// </summary>
	public struct Shortman {
		public const string Name = "ShortMan";
		
		
		public static float LeaveHouseTime = 3f;
	}
	#endregion
	
	#region Scene 25
	/// <summary>
	/// A struct that contains all static properties of the Man in the bank of scene 25.
	/// </summary>
	public struct ManFloor1 {
		public const string Name = "ManFloor1";
		
		public static Vector2 SpeakPosition = new Vector2(1537, 150);
	}
	#endregion
	
	#region Scene 26
	/// <summary>
	/// A struct that contains all static properties of the Louis in the bank of scene 26.
	/// </summary>
	public struct Louise {
		public const string Name = "Louis";
		
		public static Vector2 SpeakPosition = new Vector2(957, 235);
	}
	#endregion
	
	#region Scene 27
	/// <summary>
	/// A struct that contains all static properties of the Boss in the office of scene 27.
	/// </summary>
	public struct Boss {
		public const string Name = "TheBoss";
		
		public static Vector2 SpeakPosition = new Vector2(399, 159);
	}
	#endregion
	
	#region Scene 1
	public struct Scene1	{
		public static Vector2 OrangeSpawnPosition = new Vector2(0, 246);
	}
	#endregion
	
	#region Scene 2
	public struct Scene2 {
		public static Vector2 LightGreenSpawnPosition = new Vector2(250, -50);
	}
	#endregion
	
	#region Scene 3
	public struct Scene3 {
		public static float LeonardWaitingTime = 5.0f;
		
		public static Vector2 SpeakWithLeonardPoint = new Vector2(275, 340);
	}
	#endregion
	
	#region Scene 4
	public struct Scene4 {
		public static Rect DoorSpawnRect = new Rect(1036f, 570f, 100f, 170f);
		public static Rect BehindGateRect = new Rect(958f, 469f, 562f, 175f);
		
		public static Vector2 LightBlueSpawnPosition = new Vector2(1103, 608);
	}
	#endregion
	
	#region Scene 5
	public struct Scene5 {
		public const string Crack = "Crack";
		
		public static Vector2[] OfficerSpawnPositions = 
		{
			new Vector2(100, 630),

		};
		/// <summary>
		/// The first waypoint equals the only spawn position, so the officer starts on his path.
		/// </summary>
		public static Vector2[] OfficerWaypoints =
		{
			new Vector2(100, 630),
			new Vector2(1415, 630),
			new Vector2(1470, 345),
			new Vector2(50, 345)		
		};
		
		public static Vector2 YellowLeftSpawnPoint = new Vector2(900, 620);
		public static Vector2 YellowRightSpawnPoint = new Vector2(1419, 620);
	}
	#endregion
	
	#region Scene 6
	public struct Scene6 {
		public const string Bouquet = "bouquet";
		
		public static Vector2[] OfficerSpawnPositions = 
		{
			new Vector2(75, 90)
		};
		/// <summary>
		/// The path starts at x = 100, 25 pixels right of the spawn point at (75, 90).
		/// </summary>
		public static Vector2[] OfficerWaypoints =
		{
			new Vector2(100, 90),
			new Vector2(1011, 90),
			new Vector2(1570, 366)		
		};
		
		public static Vector2 OrangeSpawnPosition = new Vector2(1240, 85);
	}
	#endregion
	
	#region Scene 7
	
	public struct Scene7 {
		public static Vector2 RedSpawnPosition = new Vector2(480f, 488f);
		public static Vector2 OnBoardPosition = new Vector2(910, 625);
	}
	#endregion
	
	#region Scene 8
	public struct Scene8 {
		public static Vector2 BlueSpawnPosition = new Vector2(374f, 237f);
	}
	#endregion
	
	#region Scene 9
	public struct Scene9 {
		public static Vector2 LightBlueSpawnPosition = new Vector2(675f, 290f);
	}
	#endregion
	
	#region Scene 12
	
	public struct Scene12 {
		public static Rect JerrodAtWindowRect = new Rect(630f, 440f, 818f, 165f);
	}
	#endregion
	
	#region Scene 13
	public struct Scene13 {
		public static Vector2 LightBlueSpawnPosition = new Vector2(480f, 239f);
		public static Vector2 PinkSpawnPosition = new Vector2(1344, 460);
		
		/// <summary>
		/// Door names differ only by the digit, so a door's name decides which shop it leads to.
		/// </summary>
		public static string GroceryDoor = "Door1";
		public static string HardwareDoor = "Door2";
	}
	#endregion
	
	#region Scene 14
	
	public struct Scene14 {
		public static Rect GuardSpeakRect = new Rect(1054, 274, 262, 178);
		public static Vector2 GuardSpeakPoint = new Vector2(1237, 285);
	}
	#endregion
	
	#region Scene 15
	public struct Scene15 {
		public static Vector2 OrangeSpawnPosition = new Vector2(775, 504);
	}
	#endregion
	
	#region Scene 16
	/// <summary>
	/// A struct that contains all static properties of the station Mrs. Duboone is located.
	/// </summary>
	public struct Scene16 {
		/// <summary>
		/// An interval in seconds between horse kicks.
		/// </summary>
		public const float KickedByHorseInterval = 24.0f;
		
		public static Vector2 EnterCoachPoint = new Vector2(1300, 158);
		public static Vector2 LookHutchPosition = new Vector2(800, 650);
		
		public static Rect EnterCoachRectangle = new Rect(1250, 150, 106, 58);
		public static Rect ShortmanOutsideRect = new Rect(539, 263, 334, 130);
		public static Rect ShowTicketToCoachRect = new Rect(900, 50, 1100, 300);

		public static Vector2 ShowTicketToCoachPoint = new Vector2(1050, 200);
		
		public static Rect ShortmanInsideRect = new Rect(561, 328, 400, 145);
		public static Vector2 InsideHutchPosition = new Vector2(690, 355);
		public static Vector2 OutsideHutchPosition = new Vector2(625, 300);
	}
	#endregion
	
	#region Scene 17
	public struct Scene17 {
		public static Vector2 RedSpawnPosition = new Vector2(605, 471);
		public static Vector2 BlueSpawnPosition = new Vector2(0, 225);
	}	
	#endregion
	
	#region Scene 19
	public struct Scene19 {
		
		/// <summary>
		/// This amount is taken off the drop-flowers animation time.
		/// </summary>
		public const float DropFlowersAnimationDeduction = 0.5f;
		/// <summary>
		/// This text must match the parser command text exactly.
		/// </summary>
		public const string DropFlowersCommand = "contribute flowers parents";
		public const string GravestoneDad = "gravestone1";
		public const string GravestoneMom = "gravestone30";
		
		/// <summary>
		/// x = 1920 is the right edge of the 1920-wide reference space.
		/// </summary>
		public static Vector2 SpawnRightPosition = new Vector2(1920, 200);
		
		public static Rect DropFlowersRect = new Rect(1365f, 586f, 30f, 30f);
		
		public static Vector2 DropFlowersPoint = new Vector2(1380f, 601f);
	}
	#endregion
	
	#region Scene 20
	public struct Scene20 {
		/// <summary>
		/// A negative x lies left of the screen edge.
		/// </summary>
		public const float MoveToNextScreenPositionX = -120;
		
		public static Rect ChangeSceneRect = new Rect(0, 0, 250, 250);
		
		public static Vector2 JerrodStartPosition = new Vector2(250, -50);
	}
	#endregion
	
	#region Scene 22
	public struct Scene22 {
		/// <summary>
		/// These are positions in this scene's speaker list, from 0 to 3.
		/// </summary>
		public const int MrQuailIndex = 0;
		public const int BankerIndex = 1;
		public const int Banker1Index = 2;
		public const int Banker2Index = 3;
		
		public static Rect CloseWindowRect = new Rect(1400f, 75f, 451f, 100f);
		public static Rect CounterRect = new Rect(1125, 170, 145, 130);
		
		public static Vector2 CounterPoint = new Vector2(1210, 235);
		
		/// <summary>
		/// These are choice numbers within the bank dialogues, not item IDs.
		/// </summary>
		public static int ChoiceAskForQuail = 2;
		public static int AskBankerCheckAccount = 3;
		public static int AskBankerForMoney = 4;
		
		public static int HoldUpBank = 1;
		
		public static int AskQuailForStatement = 1;
		public static int AskQuailForMoney = 2;
		
		/// <summary>
		/// This is an amount of money, in the same units as Items.StartMoney.
		/// </summary>
		public static int BankMoney = 200;
		
		public static Vector2 SpawnPosition = new Vector2(1681, 356);
	}
	#endregion
	
	#region Scene 24
	public struct Scene24 {
		/// <summary>
		/// A fixed bank account number, shown as a plain integer.
		/// </summary>
		public static int BankAccount = 2552;
		/// <summary>
		/// This must match the length of BankerWaypoints, which holds 4 points.
		/// </summary>
		public static int BankerWaypointLength = 4;
		
		/// <summary>
		/// All four points share y = 110 and step right by about 184 pixels.
		/// </summary>
		public static Vector2[] BankerWaypoints = 
		{
			new Vector2(1015f, 110f),
			new Vector2(1201f, 110f),
			new Vector2(1385f, 110f),
			new Vector2(1568f, 110f)
		};
		
		public static Vector2 SpawnPosition = new Vector2(1452f, 146f);
		
	}
	#endregion
	
	#region Scene 27
	public struct Scene27 {
		public const float UpStairsDifferenceZ = 5.0f;
		public const int MaxRandomOfficeText = 3;
		
		public static Vector2 UpStairsMovePosition = new Vector2(950, 755);
		public static Vector2 DownStairsMovePosition = new Vector2(950, 484);
		
		public static Vector2 MoveRightDownStairsPosition = new Vector2(1140f, 750f);
		public static Vector2 MoveLeftDownStairsPosition = new Vector2(750f, 750f);
		
		public static Vector2 MoveRightUpStairsPosition = new Vector2(1140f, 483f);
		public static Vector2 MoveLeftUpStairsPosition = new Vector2(750f, 483f);
	}
	#endregion
	
	#region Scene 28
	public struct Scene28 {
		/// <summary>
		/// StartBuy and BuyShovel are both 1. These are choice numbers in the shop dialogue.
		/// </summary>
		public const int StartBuy 			= 1;
		public const int BuyShovel 			= (int)1;
		public const int BuyPipe 			= 2;
		public const int Butter 			= 3;
		public const int BuyLantern 		= 4;
		public const int BuyMosquitoNet 	= 5;
		public const int BuyChain 			= 6;
		public const int BuyBucket 			= 7;
		public const int Calender 			= 8;
		public const int BuyRope 			= 9;
		public const int BuyBeam 			= 10;
		public const int BuyBullManure 		= 11;
		public const int BuyPick 			= 12;
		public const int BuyNails 			= 13;
		public const int Wheelbarrow 		= 14;
		
		
		public static Vector2 JerrodBuyPosition = new Vector2(960f, 445f);
		public static Vector2 SpawnPosition = new Vector2(960f, 175f);
	}
	#endregion
	
	#region Scene 31
	public struct Scene31 {
		public static Vector2 SpawnPosition = new Vector2(1250, 175);
		public static Vector2 BuyPosition 	= new Vector2(868f, 328f);
		
		public static Rect JerrodBuyRect = new Rect(800, 300, 150, 75);
	}
	#endregion
	
	#region Scene 32
	public struct Scene32 {
		/// <summary>
		/// The choice numbers for this shop, counting down from 5 to 1.
		/// </summary>
		public const int BuyCitrusFruit 	= 5;
		public const int BuyVegetables 		= 4;
		public const int BuyFlour 			= 3;
		public const int BuyPeas 			= 2;
		public const int BuyBeans 			= 1;
		
		public static Rect StairRect = new Rect(161f, 473f, 166f, 239f);
		public static Rect JerrodBuyRect = new Rect(700f, 400f, 450f, 80f);
		
		public static Vector2 JerrodBuyPosition = new Vector2(850f, 430f);
	}
	#endregion
	
	#region Scene 42
	public struct Scene42	{
		public static Vector2 FishingPoint 				= new Vector2(800, 782);
		public static Vector2 CaptainSpeakPosition 		= new Vector2(1290, 500);
		public static Vector2 CaptainStormSpeakPosition = new Vector2(1430f, 780f);
		public static Vector2 EricSpeakPosition 		= new Vector2(945, 780);
		public static Vector2 FirstMateSpeakPosition 	= new Vector2(1380f, 778f);
		
		// this is used to determine the jerrod postion speak range of the captain
		public static float TopStairsWidth 					= 342;
		public static float BottomStairsWidth 				= 123;
		
		/// <summary>
		/// Start and arrival rects for each stair direction. A walk starts in a Go rect and ends in
		/// the matching Reached rect.
		/// </summary>
		public static Rect TopFloorRightCornerRect 			= new Rect(1800, 757, 120, 37);
		public static Rect GoDownTopStairRect 				= new Rect(1720, 784, 110, 6);
		public static Rect GoDownBottomStairRect 			= new Rect(1735, 479, 22, 27);
		public static Rect ReachedTopStairTopRect 			= new Rect(1775, 784, 77, 18);
		public static Rect ReachedBottomStairTopRect 		= new Rect(1680, 478, 30, 29);	
		
		public static Rect GoUpTopStairRect 				= new Rect (1470, 507, 40, 20);
		public static Rect GoUpBottomStairRect 				= new Rect (1845, 391, 37, 54);
		public static Rect ReachedTopStairBottomRect 		= new Rect (1440, 480, 60, 40);
		public static Rect ReachedBottomStairBottomRect 	= new Rect (1884, 400, 21, 44);
	}
	#endregion
	
	#region Scene 43
	/// <summary>
	/// A struct that contains all static properties of Scene43
	/// </summary>
	public struct Scene43 {
		public static Vector2 CoalSpeakPoint 			= new Vector2(200, 100);
		public static Vector2 Coal2SpeakPoint 			= new Vector2(800, 100);
		public static Vector2 CookSpeakPoint 			= new Vector2(530f, 407f);
		public static Vector2 JerrodSpawnPosition 		= new Vector2(1020, 408);
		public static Vector2 JerrodTopDeckPosition 	= new Vector2(200, 750);
		public static Vector2 ManAtTableSpeakPoint 		= new Vector2(690f, 407f);
		public static Vector2 MachineManSpeakPoint 		= new Vector2(1435, 407);
		public static Vector2 YoungManSpeakPoint 		= new Vector2(530, 740);
		
		public static Vector2 GoLadderDownPoint			= new Vector2(176f, 431f);
		public static Vector2 GoLadderUpPoint			= new Vector2(176, 123);
		
		/// <summary>
		/// A climb starts in a Start rect and ends in the Stop rect at the other end of the ladder.
		/// </summary>
		public static Rect LadderStartTopRect 			= new Rect(135f, 422f, 80, 15);
		public static Rect LadderStartBottomRect 		= new Rect(135f, 110, 80f, 30f);
		public static Rect LadderStopTopRect 			= new Rect(96f, 425f, 146, 40f);
		public static Rect LadderStopBottomRect 		= new Rect(115f, 85f, 120f, 40f);
		
		public static Rect FlyAwayRect 					= new Rect(139, 728, 77, 40);
	}
	#endregion
	
	#region Scene 44
	/// <summary>
	/// A struct that contains all static properties of Scene 44.
	/// </summary>
	public struct Scene44 {
		public static Vector2 BibleManSpeakPoint 		= new Vector2(675f, 745f);
		/// <summary>
		/// YoungMan3 and YoungMan4 share one speak point.
		/// </summary>
		public static Vector2 YoungMan3SpeakPoint 		= new Vector2(925, 745);
		public static Vector2 YoungMan4SpeakPoint 		= new Vector2(925, 745);
		
		public static Vector2 GoLadderDownPoint 		= new Vector2(282f, 755f);
		public static Vector2 GoLadderUpPoint 			= new Vector2(280, 435);
		
		public static Vector2 SleepingNpcsPoint 		= new Vector2(450, 425);

		/// <summary>
		/// These follow the same Start/Stop pairing as Scene43, at this scene's ladder.
		/// </summary>
		public static Rect LadderStartTopRect 			= new Rect(262f, 750f, 40, 12);
		public static Rect LadderStartBottomRect 		= new Rect(262f, 430f, 40f, 28f);
		public static Rect LadderStopTopRect 			= new Rect(239f, 751f, 89, 22f);
		public static Rect LadderStopBottomRect 		= new Rect(239f, 414f, 104f, 35f);
		
		public static Vector2 JerrodStormPosition = new Vector2(780, 428);
	}
	#endregion
	
	#region Scene 52
	/// <summary>
	/// A struct that contains all static properties of Scene52. 
	/// </summary>
	public struct Scene52 {
		public static float NativesSpeed = 6.5f;
	}
	#endregion
	
	#region Scene 60
	/// <summary>
	/// A struct that contains all static properties of Scene60.
	/// </summary>
	public struct Scene60 {
		public static Vector2 JerrodOnTrainPoint = new Vector2(1450, 450);
		public static Vector2 JerrodOnSteamerPoint = new Vector2(1350, 475);
		public static Vector2 JerrodOnBoatPoint = new Vector2(1200, 325);

	}
	#endregion
	
	#region Scene 79
	public struct Scene79 {
		public static Rect BlacksmithSpeakRect 	= new Rect(1176, 387, 216, 96);
	}
	#endregion
	
	#region Scene 81
	public struct Scene81 {
		public static int MuleGoldPrice = 109;
	}
	#endregion
	
	#region Scene 83
	public struct Scene83 {
		public static float StairsWidth 				= 365;
		
		/// <summary>
		/// These pair like Scene42: each Go rect leads to a Reached rect at the other end of the
		/// same stair.
		/// </summary>
		public static Rect GoDownLeftStairRect 			= new Rect(912, 630, 20, 40);
		public static Rect GoDownRightStairRect			= new Rect(1233, 634, 30, 40);
		public static Rect ReachedLeftStairTopRect		= new Rect(922f, 625, 31, 57);
		public static Rect ReachedRightStairTopRect 	= new Rect(1213f, 627f, 35f, 51);
		
		public static Rect GoUpLeftStairRect 			= new Rect(559, 335, 44, 75);
		public static Rect GoUpRightStairRect 			= new Rect(1580, 349, 36, 49);
		public static Rect ReachedLeftStairBottomRect 	= new Rect(536, 324, 53, 95);
		public static Rect ReachedRightStairBottomRect 	= new Rect(1588f, 334, 59f, 68);
	}
	#endregion
	
	#region Scene 87
	public struct Scene87 {
		public static float LeftStairsWidth 			= 322;
		public static float RightStairsWidth 			= 197;
		
		/// <summary>
		/// These use the same Go/Reached pairing for a left stair and a right stair of different
		/// widths.
		/// </summary>
		public static Rect GoDownLeftStairRect 			= new Rect(458, 768, 64, 13);
		public static Rect GoDownRightStairRect 		= new Rect(668, 755, 71, 22);
		public static Rect ReachedLeftStairTopRect		= new Rect(470, 772, 84, 16);
		public static Rect ReachedRightStairTopRect		= new Rect(640, 766, 87, 40);
		public static Rect ReachedRightStairBottomRect	= new Rect(936, 520, 94, 40);
		
		public static Rect GoUpLeftStairRect			= new Rect(161, 395, 60, 40);
		public static Rect GoUpRightStairRect			= new Rect(867, 541, 69, 35);
		public static Rect ReachedLeftStairBottomRect	= new Rect(90, 370, 76, 51);
	}
	#endregion
	
	#region Scene 93
	/// <summary>
	/// A struct that contains all static properties of Scene93.
	/// </summary>
	public struct Scene93 {
		public static Rect StartAntsRect = new Rect(1500f, 0f, 350f, 350f);
		public static Vector2 JumpOnVinePoint = new Vector2(1460f, 235f);
		public static Vector2 JumpOffVinePoint = new Vector2(1470f, 151f);
	}
	#endregion
	
	#region Scene 114
	public struct Scene114	{
		public static Vector2 JerrodSpawnPoint = new Vector2(400, 330);
	}
	#endregion
	
	#region Scene 137
	/// <summary>
	/// A struct that contains all static properties of Scene137.
	/// </summary>
	public struct Scene137 {
		public static Vector2 SpeakPoint = new Vector2(640, 265);
		public static Rect SpeakRect = new Rect(530, 230, 345, 80);
	}
	#endregion
	
	#region Scene 148
	/// <summary>
	/// A struct that contains all static properties of Scene148.
	/// </summary>
	public struct Scene148 {
		public static Vector2 PinkSpawnpoint 			= new Vector2(920, 740);
		
		public static Rect ChangePinkSceneRect 			= new Rect(820, 780, 200, 200);
		
		public static Rect LadderStartTopRect 			= new Rect(820, 640, 200, 200);
		public static Rect LadderStartBottomRect 		= new Rect(885f, 373f, 85f, 34f);
		public static Rect LadderStopBottomRect 		= new Rect(885f, 355f, 85f, 34f);
	}
	#endregion
	
	#region Scene 149
	/// <summary>
	/// A struct that contains all static properties of Scene149.
	/// </summary>
	public struct Scene149 {
		/// <summary>
		/// These rects and spawn points use y below 0 or at and above 1080, past the reference
		/// height. This lets Jerrod start or finish a ladder climb off-screen.
		/// </summary>
		public static Rect LadderStartTopRect 			= new Rect(930, 370, 75, 25);
		public static Rect LadderStopTopRect 			= new Rect (920, 375, 95, 65);
		public static Rect LadderStartBottomRect 		= new Rect (700f, -300f, 400f, 350f);
		
		public static Vector2 YellowSpawnpoint 			= new Vector2(967, -100);
	}
	#endregion
	
	#region Scene 150
	/// <summary>
	/// A struct that contains all static properties of Scene150.
	/// </summary>
	public struct Scene150 {
		/// <summary>
		/// One spawn point lies above the screen and one below it, one for each end of the ladder.
		/// </summary>
		public static Vector2 PinkSpawnpoint 			= new Vector2(970, -150);
		public static Vector2 BlueSpawnpoint 			= new Vector2(970, 880);

		public static Rect LadderStartBottomRect 		= new Rect(790f, -200f, 400f, 400f);
		public static Rect LadderStartTopRect 			= new Rect(790f, 800f, 400f, 400f);
		
		public static Rect ChangeBlueSceneRect 			= new Rect(890f, 860f, 100f, 107f);
	}
	#endregion
	
	#region Scene 151
	/// <summary>
	/// A struct that contains all static properties of Scene151.
	/// </summary>
	public struct Scene151 {
		public static Rect LadderStartTopRect 			= new Rect(700f, 1000f, 400f, 400f);
		public static Rect LadderStopBottomRect			= new Rect(873f, 365f, 95f, 45f);
		public static Rect LadderStartBottomRect 		= new Rect(883f, 375f, 75f, 65f);
		
		public static Vector2 YellowSpawnpoint 			= new Vector2(915, 1080); 
	}
	#endregion
	
	#region Scene 152
	public struct Scene152 {
		public static Rect LadderStartTopRect 			= new Rect(820, 320, 75, 45);
		public static Rect LadderStopTopRect 			= new Rect(810, 345, 95, 50);
		public static Rect LadderStartBottomRect 		= new Rect(600f, -300f, 400f, 350f);
		
		public static Vector2 YellowSpawnpoint 			= new Vector2(857, -100);
		
	}
	#endregion
	
	#region Scene 153
	public struct Scene153 {
		public static Rect LadderStartTopRect 			= new Rect(700f, 1000f, 400f, 400f);
		public static Rect LadderStopBottomRect 		= new Rect (895f, 280f, 20f, 25f);
		public static Rect LadderStartBottomRect 		= new Rect(895f, 295, 20, 40);
		
		public static Vector2 YellowSpawnpoint 			= new Vector2(905, 1080); 
	}
	#endregion
	
	#region Scene 154
	/// <summary>
	/// A struct that contains all static properties of Scene154.
	/// </summary>
	public struct Scene154 {
		/// <summary>
		/// This scene has two ladders, top and bottom, each with its own start and stop rects.
		/// </summary>
		public static Rect LadderTopStartTopRect 		= new Rect(873f, 390, 20, 40);
		public static Rect LadderTopStopTopRect 		= new Rect(873f, 410, 20, 40);
		public static Rect LadderTopStartBottomRect 	= new Rect(873f, 90.0f, 20.0f, 40.0f);
		public static Rect LadderTopStopBottomRect 		= new Rect(873f, 70f, 20f, 40f);
		public static Rect LadderBottomStartTopRect 	= new Rect(971f, 70f, 20f, 40f);
		public static Rect LadderBottomStopTopRect 		= new Rect (971f, 80f, 20f, 40f);
		public static Rect LadderBottomStartBottomRect 	= new Rect(930f, -150f, 120f, 200f);
		
		public static Vector2 PinkSpawnpoint 			= new Vector2(990, -100);
		
	}
	#endregion
	
	#region Scene 155
	/// <summary>
	/// A struct that contains all static properties of Scene155.
	/// </summary>
	public struct Scene155 {
		public static Vector2 PinkSpawnpoint = new Vector2(990, 1080);
		public static Vector2 YellowSpawnpoint = new Vector2(990, -100);
		
		public static Rect LadderStartTopRect = new Rect(800f, 980f, 400f, 400f);
		public static Rect LadderStartBottomRect = new Rect(800f, -200f, 400f, 400f);
	}
	#endregion
	
	#region Scene 156
	/// <summary>
	/// A struct that contains all static properties of Scene156.
	/// </summary>
	public struct Scene156 {
		public static Vector2 YellowSpawnpoint = new Vector2(905, 1080);
		
		public static Rect LadderStartTopRect 			= new Rect(700f, 980f, 400f, 400f);
		public static Rect LadderStartBottomRect		= new Rect(907f, 270f, 26f, 40f);
		public static Rect LadderStopBottomRect 		= new Rect(890f, 250f, 60f, 40f);
	}
	#endregion
	
	#region Scene 158
	/// <summary>
	/// A struct that contains all static properties of Scene158.
	/// </summary>
	public struct Scene158 {
		public static Vector2 YellowSpawnpoint 			= new Vector2(560, -100);
		
		public static Rect LadderStartTopRect 			= new Rect(550, 305, 27, 15);
		public static Rect LadderStopTopRect 			= new Rect(520, 310, 80, 40);
		public static Rect LadderStartBottomRect		= new Rect(400f, -200f, 300f, 300f);
	}
	#endregion
	
	#region Scene 160
	/// <summary>
	/// A struct that contains all static properties of Scene 160.
	/// </summary>
	public struct Scene160 {
		public static Vector2 YellowSpawnpoint 	= new Vector2(550, 1080);
		public static Vector2 BlueSpawnpoint 	= new Vector2(810, -100);
		
		/// <summary>
		/// This rect starts at y = 1000 and reaches past the 1080 bottom edge, so it catches Jerrod
		/// coming from off-screen.
		/// </summary>
		public static Rect LadderTopStartTopRect 			= new Rect(360, 1000, 350, 300);
		public static Rect LadderTopStartBottomRect 		= new Rect(535f, 414f, 20f, 30f);
		public static Rect LadderTopStopBottomRect 			= new Rect(505f, 384f, 80f, 40f);
		public static Rect LadderBottomStartTopRect			= new Rect(815, 340, 20, 40);
		public static Rect LadderBottomStopTopRect 			= new Rect(785f, 360f, 80f, 30f);
		public static Rect LadderBottomStartBottomRect		= new Rect(650f, -200f, 350f, 300f);
	}
	#endregion
	
	#region Scene 161
	/// <summary>
	/// A struct that contains all static properties of Scene161.
	/// </summary>
	public struct Scene161 {
		public static Vector2 BlueSpawnpoint = new Vector2(895, 1080);
		public static Rect LadderStartTopRect 			= new Rect(710f, 1000f, 300f, 300f);
		public static Rect LadderStartBottomRect 		= new Rect(885f, 365f, 20f, 40f);
		public static Rect LadderStopBottomRect			= new Rect(855f, 340f, 80f, 40f);
	}
	#endregion
	
	#region Scene 185
	public struct Scene185	{
		public static Vector2 CrewmanSpeakPoint 	= new Vector2(776f, 471f);
		
		public static Rect CrewmanSpeakRect 		= new Rect(706f, 44f, 140f, 54f);
	}
	#endregion
	
	#region Scene 242
	/// <summary>
	/// A struct that contains all static properties of Scene 242.
	/// </summary>
	public struct Scene242 {
		public static Vector2 DarkBlueSpawnpoint 	= new Vector2(250, 452);
		public static Vector2 PinkSpawnpoint 		= new Vector2(410, 430);
	}
	#endregion

	#region Scene 243
	/// <summary>
	/// A struct that contains all static properties of Scene 243.
	/// </summary>
	public struct Scene243 {
		public static Vector2 DarkBlueSpawnpoint 	= new Vector2(250, 452);
	}
	#endregion
	
	#region Miscellaneous
	#region Map
	/// <summary>
	/// A struct that contains all static properties of the Map.
	/// </summary>
	public struct Map {
		/// <summary>
		/// Give the string a path to jerrodOnTrain texture.
		/// </summary>
		public const string JerrodOnTrainPath 		= "Textures/Info/jerrod_on_train";
		/// <summary>
		/// Give the string a path to jerrodOnLakeSteamer texture.
		/// </summary>
		public const string JerrodOnSteamerPath 	= "Textures/Info/jerrod_on_lake_steamer";
		/// <summary>
		/// Give the string a path to jerrodOnLakeBoat texture.
		/// </summary>
		public const string JerrodOnBoatPath 		= "Textures/Info/jerrod_on_lake_boat";
		/// <summary>
		/// Give the string a path to jerrod_on_carriage texture.
		/// </summary>
		public const string JerrodOnCarriagePath 	= "Textures/Info/jerrod_on_carriage";
		
		/// <summary>
		/// Defines a starting point, where jerrod is standing on the carriage.
		/// </summary>
		public static Vector2 JerrodOnCarriagePoint = new Vector2(150f, 750f);
	}
	#endregion
	#region Items
	/// <summary>
	/// A struct that contains static properties of all items.
	/// </summary>
	public struct Items {
		public const int StartMoney 			= 15;
		
		public const int KeyID		 			= 0;
		public const int MoneyID 				= 1;
		public const int StageTicketId 			= 2;
		public const int FlowersId 				= 3;
		public const int PictureId 				= 4;
		public const int StatementId 			= 5;
		public const int CoinId 				= 6;
		public const int LetterId 				= 7;
		public const int EnvelopeId 			= 8;
		public const int FlakeId 				= 9;
		public const int NailId 				= 10;
		public const int PickId 				= 11;
		public const int ShovelId 				= 12;
		public const int ManureId 				= 13;
		public const int BeamId 				= 14;
		public const int RopeId 				= 15;
		public const int BucketId 				= 16;
		public const int ChainId 				= 17;
		public const int NetId 					= 18;
		public const int LanternId 				= 19;
		public const int CitrusFruitId 			= 20;
		public const int BeansId 				= 21;
		public const int PeaId 					= 22;
		public const int FlourId 				= 23;
		public const int VegetablesId 			= 24;
		public const int PipeId 				= 25;
		public const int CapeHornTicketId 		= 26;
		public const int PanamaTicketId 		= 27;
		public const int BibleId 				= 28;
		public const int ClipId 				= 29;
		public const int StickId 				= 30;
		public const int HamId 					= 31;
		public const int ScrapId 				= 32;
		public const int StringId 				= 33;
		public const int MatchesId 				= 34;
		/// <summary>
		/// IDs 35 to 38 are skipped here, but they still take array slots in Names, VoicesPaths and
		/// Paths.
		/// </summary>
		public const int AerogrammId 			= 39;
		public const int IronId 				= 40;
		public const int FishId 				= 41;
		public const int DiscId 				= 42;
		public const int PanId 					= 43;
		public const int SteelKeyId 			= 44;
		public const int MagnetId 				= 45;
		public const int NoteId 				= 46;
		public const int StringHotelId 			= 47;
		public const int GoldId 				= 48;
		public const int MessageId 				= 49;
		
		/// <summary>
		/// The amount of gold given per use of the pick, as its name states.
		/// </summary>
		public const int GoldPerPick		 	= 41;
		public const string MagnetStringPath 	= "Textures/Items/magnet_string";
		
		/// <summary>
		/// The index equals the item ID. Indices 35 to 38 have no ID constant in this class, which
		/// is why AerogrammId is 39. The array holds 50 entries, for indices 0 to 49, ending at
		/// MessageId.
		/// </summary>
		public static string[] Names =  {
				"house key", //KeyID
				"cash", //MoneyID
				"StageTicket", //StagetTicketId
				"Flowers", // FlowersId
				"Picture", // PictureId
				"Statement", // StatementId
				"Coin", // CoinId
				"Letter", // LetterId
				"Envelope", // EnvelopeId
                "Flake", // FlakeId
                "Nails", // NailId
                "Pick", // PickId
				"Shovel", // ShovelId
				"Manure", // ManureId
				"Beam", // BeamId
				"Rope", // RopeId
				"Bucket", // BucketId
				"Chain", // ChainId
				"Net", // NetId
				"Lantern", // LanternId
				"CitrusFruit", // CitrusFruitId
				"Bean", // BeansId
				"Pea", // PeaId
				"Flour", // FlourId
				"Vegetables", // VegetablesId
				"Pipe", // PipeId
				"Ticket", // CapeHornTicktId
				"Ticket", // PanmaTicketId
				"Bible", // BibleId
				"Clip", // ClipId
				"Stick", // StickId
				"Ham", // HamId
				"Scraps", // ScrapId
				"String", // StringId
				"Matches", // MatchesId
				"Matches", // LeatheredHandId
				"Matches", // FlintstoneId
				"Matches", // MatchesFingerId
				"Matches", // FireworksId
				"Aerogram", // AerogrammId
				"Iron",
				"Fish",
				"Disk",
				"Pan",
				"SteelKey",
				"Magnet",
				"Note", // NoteId
				"StringHotel", // StringHotelId
				"GoldNuggets", // GoldId
				"Message" // MessageId
			};
		
		/// <summary>
		/// This is indexed by item ID, like Names, and holds as many entries (50).
		/// </summary>
		public static string[] VoicesPaths = {
				"INVENTAR2", //KeyId
				"INVENTAR6", //MoneyId
				"INVENTAR24", //StageTicketId
				"INVENTAR21", // FlowersId
				"INVENTAR11", // PictureId
				"INVENTAR15", // StatementId
				"INVENTAR20", // CoinId
				"INVENTAR25_1", // LetterId
                "INVENTAR7", // EnvelopeId
                "INVENTAR16", // FlakeId
                "INVENTAR3", // NailId
                "INVENTAR46", // PickId
				"INVENTAR5", // ShovelId
				"INVENTAR4", // ManureId
				"INVENTAR35", // BeamId
				"INVENTAR36", // RopeId
				"INVENTAR37", // BucketId
				"INVENTAR38", // ChainId
				"INVENTAR39", // NetId
				"INVENTAR40", // LanternId
				"INVENTAR41", // CitrusFruitId
				"INVENTAR44", // BeansId
				"INVENTAR43", // PeaId
				"INVENTAR42", // FlourId
				"INVENTAR45", // VegetablesId
				"INVENTAR1", // PipeId
				"INVENTAR22", // CapeHornTicketId
				"INVENTAR23", // PanamaTicketId
				"INVENTAR26", // BibleId
				"INVENTAR30", // ClipId
				"INVENTAR27", // StickId
				"INVENTAR31", // HamId
				"INVENTAR29", // ScrapId
				"INVENTAR28", // StringId
				"INVENTAR10", // MatchesId
				"INVENTAR10_1", // LeatheredHandId
				"INVENTAR10_2", // FlintstoneId
				"INVENTAR10_3", // MatchesFingerId
				"INVENTAR10_4",  // FireworksId
				"INVENTAR12", // AerogrammId
				"INVENTAR49",
				"INVENTAR33",
				"INVENTAR34",
				"INVENTAR47",
				"INVENTAR51",
				"INVENTAR53",
				"INVENTAR55",
				"INVENTAR8", //NoteId
				"INVENTAR9", // StringHotelId
				"12_91" // GoldId
			};
		
		/// <summary>
		/// This is indexed by item ID, like Names, and holds as many entries (50). Several IDs share
		/// one texture.
		/// </summary>
		public static string[] Paths = 
		{
			"Textures/Items/202", //KeyID
			"Textures/Items/206", //MoneyID
			"Textures/Items/224", //StageTicketId
			"Textures/Items/221", // FlowersId
			"Textures/Items/211", // PictureId
			"Textures/Items/215", // StatementId
			"Textures/Items/220", // CoinId
			"Textures/Items/225", // LetterId
            "Textures/Items/207", // EnvelopeId
            "Textures/Items/216", // FlakeId
            "Textures/Items/203", // NailId
            "Textures/Items/246", // PickId
			"Textures/Items/205", // ShovelId
			"Textures/Items/204", // ManureId
			"Textures/Items/235", // BeamId
			"Textures/Items/236", // RopeId
			"Textures/Items/237", // BucketId
			"Textures/Items/238", // ChainId
			"Textures/Items/239", // NetId
			"Textures/Items/240", // LanternId
			"Textures/Items/241", // CitrusFruitId
			"Textures/Items/244", // BeansId
			"Textures/Items/243", // PeaId
			"Textures/Items/242", // FlourId
			"Textures/Items/245", // VegetablesId
			"Textures/Items/201", // PipeId
			"Textures/Items/222", // CapeHornTicketId
			"Textures/Items/223", // PanamaTicketId
			"Textures/Items/226", // BibleId
			"Textures/Items/230", // ClipId
			"Textures/Items/227", // StickId
			"Textures/Items/231", // HamId
			"Textures/Items/229", // ScrapId
			"Textures/Items/228", // StringId
			"Textures/Items/210", // MatchesId
			"Textures/Items/210", // LeatheredHandId
			"Textures/Items/210", // FlintstoneId
			"Textures/Items/210", // MatchesFingerId	
			"Textures/Items/210", // FireworksId
			"Textures/Items/254", // AerogrammId
			"Textures/Items/249",
			"Textures/Items/233",
			"Textures/Items/234",
			"Textures/Items/247",
			"Textures/Items/251",
			"Textures/Items/253",
			"Textures/Items/255",
			"Textures/Items/208", // NoteId
			"Textures/Items/217", // StringHotelId
			"Textures/Items/256" // GoldId
		};
	}
	#endregion
	
	#region Database
	
	/// <summary>
	/// These hold the table names and column positions used to read the colour and scene tables.
	/// </summary>
	public struct Database {
		
		public struct Color {
			/// <summary>
			/// Id is left at 0, so it names the first column. R, G and B follow at 1 to 3.
			/// </summary>
			public static int 	Id;
			public static int 	R 					= 1;
			public static int 	G 					= 2;
			public static int 	B 					= 3;
			public static string Name 				= "Color";
			
			/// <summary>
			/// These are colour ids, matching the colour names used by the scene spawn fields such
			/// as OrangeSpawnPosition and LightBlueSpawnPosition.
			/// </summary>
			public static int 	Red 				= 1;
			public static int 	Orange				= 2;
			public static int 	Yellow 				= 3;
			public static int 	LightGreen 			= 4;
			public static int 	DarkGreen 			= 5;
			public static int 	LightBlue 			= 6;
			public static int 	Blue 				= 7;
			public static int 	DarkBlue 			= 8;
			public static int 	Purple 				= 9;
			public static int 	Pink 				= 10;
			public static int 	Brown 				= 11;
		}
		
		public struct Scene {
			public static int	Id;
			public static string Name 				= "Scene";
		}

		public struct ColorScene {
			/// <summary>
			/// SceneId defaults to 0 and therefore names the first column.
			/// </summary>
			public static int	SceneId;
			public static int 	ColorId 				= 1;
			public static int	PositionX 				= 2;
			public static int	PositionY 				= 3;
			public static int	Width 					= 4;
			public static int	Height 					= 5;
			public static int 	OnCollisionChange 		= 6;
			public static int	LeftRight				= 7;
			
			public static string OnCollisionChangeName 	= "changeOnCollision";
			public static string Name 					= "Scene_Color";
		}
	}
	#endregion
	
	#region InputMouse
	/// <summary>
	/// A struct that which is necessary for mouse input.
	/// </summary>
	public struct InputMouse {
		
		/// <summary>
		/// The time the button must be held before the hold action triggers.
		/// </summary>
		public const float HoldDownTime = 175f;
		
		
		/// <summary>
		/// These are even indices into Icons. Adding 1 selects the highlighted texture.
		/// </summary>
		public const int IconLook = 0;
		public const int IconUse = 2;
		public const int IconTalk = 4;
		public const int IconCancel = 6;
		
		public const int IconBackground = 0;
		public const int IconBackgroundHighlighted = 1;
		
		public const int IconMiddleBackground = 2;
		
		
		/// <summary>
		/// Mouse and touch input use different icon offsets: 40 here and 60 in InputTouch.
		/// </summary>
		public const float DropDownIconOffset = 40.0f;
		
		public const float ShowInventoryHeight 	= 50;
		
		/// <summary>
		/// The normal icon sits at an even index and its highlighted form sits at the next index.
		/// This matches IconLook 0, IconUse 2, IconTalk 4 and IconCancel 6.
		/// </summary>
		public static string[] Icons = {"Textures/Mouse/look", 
			"Textures/Mouse/look_highlighted", 
			"Textures/Mouse/use", 
			"Textures/Mouse/use_highlighted", 
			"Textures/Mouse/talk",
			"Textures/Mouse/talk_highlighted", 
			"Textures/Mouse/cancel", 
			"Textures/Mouse/cancel_highlighted" 
		};
		
		
		/// <summary>
		/// Each side holds a normal/highlighted pair, followed by a single middle icon at index 6.
		/// </summary>
		public static string[]	Backgrounds = {"Textures/Mouse/background_icon_left", 
			"Textures/Mouse/background_icon_left_highlighted", 
			"Textures/Mouse/background_icon_right",
			"Textures/Mouse/background_icon_right_highlighted", 
			"Textures/Mouse/background_icon_bottom", 
			"Textures/Mouse/background_icon_bottom_highlighted", 
			"Textures/Mouse/background_middle_icon" 
		};
	}
	#endregion
	
	#region Mouse
	/// <summary>
	/// A struct that contains all static properties of the mouse.
	/// </summary>
	public struct Mouse {
		/// <summary>
		/// NormalCursor defaults to 0, ahead of ShineCursor 1 and ChangeSceneCursor 2.
		/// </summary>
		public static uint NormalCursor;
		public static uint ShineCursor 			= 1;
		public static uint ChangeSceneCursor 	= 2;
		
		public static int IconHeight 			= 50;
		public static int IconWidth 			= 50;
	}
	#endregion
	
	#region AgiInfoBar
	/// <summary>
	/// A struct that contains all static properties of the information bar of the game.
	/// </summary>
	public struct AgiInfoBar {
		public const float Height 				= 40.0f;
	}
	#endregion
	
	#region AgiInventory
	/// <summary>
	/// A struct that contains all static properties of the inventory of the game.
	/// </summary>
	public struct AgiInventory {	
		public const float ItemPaddingX 		= 50.0f;
		public const float ItemPaddingY 		= 50.0f;
		public const float StartItemPositionY 	= 100.0f;
	}
	#endregion
	
	#region Animations
	/// <summary>
	/// A struct that contains all static properties of the Animations.
	/// </summary>
	public struct Animations {
		/// <summary>
		/// Give the string a unique animation name.
		/// </summary>
		public const string StandUpFromGround 				= "StandUpFromGround";
		/// <summary>
		/// Give the string a unique animation name and is used to revert the process, when Jerrod stands up.
		/// </summary>
		public const string StandUpFromGroundBackwards 		= "StandUpBackwards";
		/// <summary>
		/// Give the string a unique animation name and is used to display, that Jerrod is idling.
		/// </summary>
		public const string Idle 							= "BreathA";
		/// <summary>
		/// Give the string a unique animation name, which represents the walking of Jerrod.
		/// </summary>
		public const string Walking 						= "Walking";
		/// <summary>
		/// Give the string a unique animation name, which represents the walking of Jerrod.
		/// </summary>
		public const string WalkingFemale 					= "WalkingFemale";
		/// <summary>
		/// Give the string a unique animation name, which represents the talking of Jerrod.
		/// </summary>
		public const string Talking 						= "Talking";
		/// <summary>
		/// Give the string a unique animation name, which represents the walking of a female.
		/// </summary>
		public const string TalkingFemale 					= "TalkingFemale";
		/// <summary>
		/// Give the string a unique animation name, which represents the speaking while sitting.
		/// </summary>
		public const string SittingSpeak 					= "SittingSpeakingFront";
		/// <summary>
		/// Give the string a unique animation name, which represents the speaking while sitting.
		/// </summary>
		public const string SittingSpeakLeft 				= "SittingSpeakingLeft";
		/// <summary>
		/// Give the string a unique animation name, which represents the listening while sitting.
		/// </summary>
		public const string SittingListenleft 				= "SittingListenLeft";
		/// <summary>
		/// Give the string a unique animation name, which represents the taking of an item on the ground.
		/// </summary>
		public const string TakeFromGround 					= "TakeGround";
		/// <summary>
		/// Give the string a unique animation name, which represents the taking of an item.
		/// </summary>
		public const string Take 							= "TakeStand";
		/// <summary>
		/// Give the string a unique animation name, which represents the giving of an item.
		/// </summary>
		public const string TakeCounter 					= "GiveSthToChar";
		/// <summary>
		/// Give the string a unique animation name, which represents the taking of a picture.
		/// </summary>
		public const string TakePicture 					= "BookTakePicture";
		/// <summary>
		/// Give the string a unique animation name, which represents the turning of book pages.
		/// </summary>
		public const string TurnPage 						= "BookTurnPage";
		/// <summary>
		/// Give the string a unique animation name, which represents the pick movement while sitting.
		/// </summary>
		public const string SittingWorking 					= "Sitting_Turning";
		/// <summary>
		/// Give the string a unique animation name, which represents the sit down action.
		/// </summary>
		public const string SittingIdle 					= "SittingIdle";
		/// <summary>
		/// Give the string a unique animation name, which represents the sit down action.
		/// </summary>
		public const string SitDown 						= "SitDown";
		/// <summary>
		/// Give the string a unique animation name, which represents the open book action.
		/// </summary>
		public const string OpenBook 						= "BookOpen";
		/// <summary>
		/// Give the string a unique animation name, which represents the close book action.
		/// </summary>
		public const string CloseBook 						= "BookClose";
		/// <summary>
		/// Give the string a unique animation name, which represents the trimming of the hedge action (bigsam 2).
		/// </summary>
		public const string TrimHedge 						= "TrimHedge";
		/// <summary>
		/// Give the string a unique animation name, which represents opening of doors.
		/// </summary>
		public const string OpenDoor 						= "OpenDoor";
		/// <summary>
		/// Give the string a unique animation name, which represents standing.
		/// </summary>
		public const string Standing 						= "Standing";
		/// <summary>
		/// Give the string a unique animation name, which represents winking.
		/// </summary>
		public const string Wink 							= "Wink";
		/// <summary>
		/// Give the string a unique animation name, which represents the walking down and up stairs.
		/// </summary>
		public const string WalkStairs 						= "WalkingStairsDown";
		/// <summary>
		/// Give the string a unique animation name, which represents being killed by a horse.
		/// </summary>
		public const string DieByHorse 						= "DieByHorse";
		/// <summary>
		/// Give the string a unique animation name, which represents being killed by a coach car from the back.
		/// </summary>
		public const string DieByCoachBack		 			= "DieByCoachBack";
		/// <summary>
		/// Give the string a unique animation name, which represents being killed by a coach car from the front.
		/// </summary>
		public const string DieByCoachFront		 			= "DieByCoachFront";
		/// <summary>
		/// Give the string a unique animation name, which represents being killed by ants.
		/// </summary>
		public const string DieByAnts 						= "DieFromAnts";
		/// <summary>
		/// Give the string a unique animation name, which represents climbing up a ladder.
		/// </summary>
		public const string ClimbLadderUp					= "ClimpUpLadder";
		/// <summary>
		/// Give the string a unique animation name, which represents climbing down a ladder.
		/// </summary>
		public const string ClimbLadderDown 				= "ClimbDownLadder";
		/// <summary>
		/// Give the string a unique animation name, which represents climbing off a ladder
		/// </summary>
		public const string ClimbFromLadder		 			= "ClimbFromLadder";
		public const string ClimbInFireplace 				= "ClimbFireplace";
		public const string ClimbWindow 					= "ClimbThroughWindow";
		public const string Crouch 							= "WalkCrouch";
		public const string RingBell 						= "RingBell";
		public const string OpenDrawer 						= "OpenDeskDrawer2";
		public const string EnterCarriage 					= "ClimbInStage";
		public const string Drown 							= "Paddling";
		public const string Pick 							= "PickForGold";
		public const string KnockOnDoor 					= "Knocking";
		public const string TurnCanonWheel 					= "UseCanon";
		
		
		/// <summary>
		/// These are delays, in seconds, into the animations before the matching sound or action.
		/// </summary>
		public const float OpenBookFixedTime 				= 0.5f;
		public const float TakeGroundSoundTime 				= 0.5f;
		public const float TakeStandSoundTime 				= 0.25f;
		public const float TakeSoundTime 					= 0.25f;
	}
	#endregion
	
	#region BibleMan
	public struct BibleMan {
		public const string Name = "BibleMan";
	}
	#endregion
	
	#region Brooklyn
	/// <summary>
	/// A struct that defines the Brooklyn Ship.
	/// </summary>
	public struct Brooklyn {
		/// <summary>
		/// Give the value the time, when the Brooklyn is leaving.
		/// </summary>
		public const int ShipLeavingTime = 21;
	}
	#endregion
	
	#region Captain
	/// <summary>
	/// A struct that contains the name of the captain of the brooklyn.
	/// </summary>
	public struct Captain {
		public const string Name = "Captain";
	}
	#endregion
	
	#region CaptionBar
	/// <summary>
	/// A struct that contains all static properties of the captain bar.
	/// </summary>
	public struct CaptionBar {
		public const float Height = 35f;
	}
	#endregion
	
	#region Character
	/// <summary>
	/// A struct that contains static properties concerning characters.
	/// </summary>
	public struct Character {
		public const string ShadowPath = "Textures/shadow";
		
		/// <summary>
		/// The world y range for characters runs from -4.89 to 5.11, which is 10 units.
		/// </summary>
		public const float TopPositionY = 5.11f;
		public const float BottomPositionY = -4.89f;
		public const float PositionYAdjustement = 0.12f;
	}
	#endregion
	
	#region ChoiceDialog
	/// <summary>
	/// A struct that contains all static properties of the choice dialog handler.
	/// </summary>
	public struct ChoiceDialog {
		
		public const float LabelPaddingY = 15f;
		public const float LabelPaddingX = 15f;
		
		public const string Bye = "Bye";
		/// <summary>
		/// The German form of Bye, for the German text column.
		/// </summary>
		public const string GermanBye = "Ich muss weiter.";
	}
	#endregion
	
	#region Coal1
	public struct Coal1	{
		public const string Name = "Coal1";
	}
	
	#endregion
	#region Coal2
	public struct Coal2	{
		public const string Name = "Coal2";
	}
	
	#endregion
	
	#region Cook
	public struct Cook
	{
		public const string Name = "Cook";
	}
	#endregion
	
	#region CrewMan
	public struct CrewMan
	{
		public const string Name = "CrewMan";
	}
	
	#endregion
	#region DrivingMan
	public struct DrivingMan {
		public const string Name = "DrivingMan";
	}
		
	#endregion
	#region Eric
	public struct Eric {
		public const string Name = "Eric";
	}
	#endregion
	
	
	#region FirstMate
	public struct FirstMate {
		public const string Name = "FirstMate";
	}
	#endregion
	
	
	#region GroceryMan
	public struct GroceryMan {
		public const string Name = "GroceryMan";
	}
	
	#endregion
	#region InputTouch
	public struct InputTouch {
		public const float DropDownIconOffset = 60.0f;
	}
	
	#endregion
	
	#region ItemInspector
	/// <summary>
	/// A struct that contains all static properties of the ItemInspector.
	/// </summary>
	public struct ItemInspector {
		public const float BackgroundWidth 		= 700f;
		public const float BackgroundHeight 	= 750f;
		public const float ImagePaddingY 		= 25f;
		public const float DescriptionPaddingY 	= 40f;
		public const float BiblePadding			= 200f;
		
		public const string ItemPath = "Textures/Items";
	}
	#endregion
	
	#region Jungle
	public struct Jungle {
		public const float BoatSpeed = 6f;
	}
	#endregion
	
	
	#region Machine Man
	public struct MachineMan {
		public const string Name = "EngineMan";
	}
	#endregion
	
	#region ManAtTable
	public struct ManAtTable {
		public const string Name = "ManAtTable";
	}
	
	#endregion
	
	#region Mine
	public struct Mine {
		public const string 	TorchMaskPath 		= "Textures/torch_mask";
		
		public const string 	Hole0Path 			= "Textures/Mine/pick_gold0";
		public const string 	Hole1Path 			= "Textures/Mine/pick_gold1";
		public const string 	Hole2Path 			= "Textures/Mine/pick_gold2";
		public const string 	Hole3Path 			= "Textures/Mine/pick_gold3";
	}
	#endregion
	
	#region Officer
	/// <summary>
	/// A struct that contains all static porperties of the officer of scene 4.
	/// </summary>
	public struct Officer {
		
		/// <summary>
		/// Give the amount of seconds to wait until an officer spawns again.
		/// </summary>
		public const int LeaveTime 				= 60;
		/// <summary>
		/// The officer respawn delay is picked between 15 and 25 seconds. AllowedTimeOnGrass is the
		/// limit while Jerrod is on the grass.
		/// </summary>
		public const int GrassSpawnTime 		= 5;
		public const int MinSpawnTime 			= 15;
		public const int MaxSpawnTime 			= 25;
		
		public const int AllowedTimeOnGrass		= 2;
	}
	#endregion
	
	#region Options
	/// <summary>
	/// A struct that contains all names of drop downs of options menu.
	/// </summary>
	public struct Options {
		public const string LanguageDropDownName = "Language";
		public const string ControlDropDownName = "Language";
		public const string QualityDropDownName = "Language";
		public const string ResolutionDropDownName = "Language";
	}
	#endregion
	
	#region Parser
	public struct Parser	{
		/// <summary>
		/// These are indices of the blocks in the parsed data, in this order.
		/// </summary>
		public const int SceneBlockIndex 		= 0;
		public const int EventBlockIndex 		= 1;
		public const int CityBlockIndex 		= 2;
		
		/// <summary>
		/// Each parsed row has 21 columns. All the indices below fall within 0 to 20.
		/// </summary>
		public const int Columns 				= 21;
		
		public const int IdIndex 				= 0;
		public const int SpeakerId 				= 3;
		public const int CommandsIndex 			= 5;
		public const int EnglishTextIndex 		= 6;
		public const int GermanTextIndex 		= 7;
		public const int SoundeffectIndex 		= 9;
		public const int ItemIndex 				= 10;
		public const int DistanceIndex 			= 11;
		public const int InsideRectangleIndex 	= 12;
		public const int ConditionIndex 		= 13;
		public const int EventIndex 			= 14;
		public const int GoToIndex 				= 15;
		public const int LookAtIndex 			= 16;
		public const int ScoreIndex 			= 17;
		public const int OriginalIdIndex		= 18;
	}
	
	#endregion
	
	#region ParserInput
	public struct ParserInput {
		public const string GiveMoney 					= "contribute money";
		public const string UseKey 						= "use house key";
		public const string BackgroundPath 				= "Textures/Parser/background";
		
		public const string Speak 						= "speak boy";
	}
	#endregion
	
	#region Scene 117
	public struct Scene117	{
		/// <summary>
		/// Grass growth stages: the medium stage comes at 10 and the long stage at 17.
		/// </summary>
		public const float MiddleLongGrassTime 		= 10.0f;
		public const float LongGrassTime 			= 17.0f;
	}
	#endregion
	
	#region Scene 120
	public struct Scene120	{
		/// <summary>
		/// Starving comes before the wagon leaves, at 120 against 180.
		/// </summary>
		public const float StarveToDeathTime 		= 120.0f;
		public const float WagonLeftTime 			= 180.0f;
	}
	#endregion
	
	#region Scene 25
	public struct Scene25 {
		public const string Book 					= "Book";
		public const string Desk 					= "Desk Roll";
		public const string Statement 				= "Statement";
	}
	#endregion
	
	#region Scenes
	/// <summary>
	/// A struct that contains static properties of all the scenes.
	/// </summary>
	public struct Scenes {
		#region Bird
		/// <summary>
		/// Give the value the minimum amount of seconds until the bird starts singing.
		/// </summary>
		public const int MinBirdStartSingingTime = 1;
		/// <summary>
		/// Give the value the maximum amount of seconds until the bird starts singing.
		/// </summary>
		public const int MaxBirdStartSingingTime = 7;
		#endregion
	}
	#endregion
	
	#region Sound
	/// <summary>
	/// A struct that contains various properties concerning sound.
	/// </summary>
	public struct Sound {
		/// <summary>
		/// A struct that contains the name of all available soundeffects
		/// </summary>
		public struct Sfx {
			public const string TakeStatement 				= "TakeStatement";
			public const string TakeFlower 					= "TakeFlower";
			public const string OpenDrawer 					= "OpenDrawer";
			public const string LoosePoints 				= "Loose Points";
			
			/// <summary>
			/// This matches Scenes.MaxBirdStartSingingTime, which is also 7.
			/// </summary>
			public const int BirdSingingTime 				= 7;
			
			public const float GetPointsLength 				= 3.5f;
		}
	}
	#endregion
	
	#region YoungMan1
	public struct YoungMan1
	{
		public const string Name = "YoungMan1";
	}
	#endregion
	
	#region YoungMan2
	public struct YoungMan2
	{
		public const string Name = "YoungMan2";
	}
	#endregion

	#region YoungMan3
	public struct YoungMan3 {
		public const string Name = "YoungMan3";
	}
	#endregion
	
	#region YoungMan4
	public struct YoungMan4	{
		public const string Name = "YoungMan4";
	}
	#endregion
	#endregion
	
	#region Menu
	/// <summary>
	/// These are window ids from 1 to 7, one for each window or menu.
	/// </summary>
	public const int MouseID 							= 1;
	public const int InventoryID 						= 2;
	public const int GameMenuID 						= 3;
	public const int OptionsID 							= 4;
	public const int LoadID 							= 5;
	public const int SaveID 							= 6;
	public const int SaveSlotID 						= 7;
	
	/// <summary>
	/// The game menu takes 75% of the screen height.
	/// </summary>
	public const float GameMenuHeightPrecentage 		= 0.75f;
	public const float BackgroundPadding				= 5f;
	
	#region MainMenu
	public const float LogoTopPadding 					= 40;
	#endregion
	
	#region GameMenu
	public const float MenuHeaderPositionY 				= 15f;
	public const float MenuSubHeaderPositionY 			= 125f;
	
	public const float GameMenuButtonPositionY 			= 180f;
	public const float GameMenuButtonPaddingY 			= 12f;
	
	public const float ButtonOptionsPositionY 			= 260f;
	public const float ButtonQuitPositionY 				= 340f;
	
	public const float ButtonSmallPadding 				= 10f;
	
	public const float MenuWidth 						= 285;
	public const float MenuBackgroundReduction 			= 24;
	
	public const float GameMenuHeight 					= 450;
	#endregion
	
	#region ConfirmationDialog
	public const float ConfirmationDialogHeight 			= 300f;
	public const float ConfirmationDialogButtonPositionY 	= 200f;
	public const float ConfirmationDialogLabelPositionY 	= 160f;
	public const float ConfirmationDialogButtonWidth 		= 100f;
	#endregion
	
	#region Options
	public const float OptionsHeight 					= 550;
	
	public const float OptionsLabelPositionX 			= 50;
	public const float OptionsSpacing 					= 50;
	public const float OptionsLabelWidth 				= 60;
	
	public const float OptionCheckboxPositionX 			= 200;
	
	public const float OptionsButtonOkPositionX 		= 150;
	public const float OptionsButtonCancelPositionX 	= 50;
	#endregion
	
	public const float ButtonSmallWidth 				= 113f;
	public const float ButtonHeight 					= 38f;
	
	#region SaveMenu
	public const float SaveMenuImageWidth 				= 100;
	public const float SaveMenuImageHeight 				= 75;
	
	public const float SaveSlotWidth 					= 150;
	public const float SaveMenuHeight 					= 500;
	public const float SaveSlotHeight 					= 35;
	public const float SaveSlotPadding 					= 5;
	
	/// <summary>
	/// These sit one pixel apart, at 140 and 139.
	/// </summary>
	public const float SaveMenuImagePositionY 			= 140;
	public const float MenuFirstElementPositionY 		= 139;
	
	/// <summary>
	/// The next and previous buttons share the same y value.
	/// </summary>
	public const float SaveMenuNextButtonPositionY 		= 230;
	public const float SaveMenuPreviousButtonPositionY 	= 230;
	#endregion
	#endregion
	
	#region Window
	/// <summary>
	/// Draw depths. MainMenuDepth and InventoryInspectorDepth share 52.
	/// </summary>
	public const int MainMenuDepth 						= 52;
	public const int InventoryDepth 					= 60;
	public const int TorchlightDepth 					= 70;
	public const int InventoryInspectorDepth 			= 52;
	public const int ItemDepth 							= 55;
	public const int GameMenuDepth 						= 50;
	public const int OptionsDepth 						= 45;
	public const int SaveMenuDepth 						= 40;
	public const int LoadMenuDepth 						= 35;
	public const int ConfirmationDialogDepth 			= 30;
	#endregion
	
	#region Timing Defines
	
	/// <summary>
	/// 14 * 60 gives 840, in the same units as GoldRushTime.
	/// </summary>
	public const int LetterArriveTime 					= 14 * 60; // 14 hours so time without personal score
	/// <summary>
	/// The boat spawn time is a number of minutes.
	/// </summary>
	public const int BoatSpawnTimeMinutes 				= 5; // factor 5
	public const int NPCSpawnTimeSeconds 				= 2; // 2 seconds
	public const int DriverTimerSeconds 				= 2; // 2 seconds
	#endregion

	#region Mini ship defines
	public const float MiniShipSpeed 					= 0.8f;
	#endregion
}
