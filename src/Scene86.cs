/*
 * Runs a store scene that configures itself on load from the spawn color and then trades items
 * through parser conditions raised by events. A LightBlue spawn strips layers and the sign, can
 * mark a tied mule as lost and locks pathfinding over two regions; any other spawn kills the clerk
 * and locks a different region. Offer events make exactly one offer condition active and set a
 * price, and Get events clear that offer and add the item for gold, disc or coin. change resets
 * the price when the scene is left.
 */
using UnityEngine;
public class Scene86 : Scene
{
    public UseObject m_kDoor;

	protected override void Awake()
    {
        base.Awake();
        
        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
        
        // The spawn color decides the layout; each branch locks its own HD rectangles, converted
        // to screen space, in the A* movement grid.
        if (PixelCheck.compare(GameData.spawnColor(), PixelCheck.LightBlue))
        {
			destroyLayer("window1");
			destroyLayer("house2");
			
			m_kGameManager.InputTouch.removeTexture("sign");
			
	        Mule kMule = Tools.findGameObject<Mule>("Mule");
        	
			if (kMule == null || kMule.status() == Mule.Status.TiedInBarn)
			{
				kMule = Tools.findGameObject<Mule>("MuleJames");
			}
			
			if (kMule != null)
			{		
				// Only a mule in the Tied state is marked lost, and the LostMuleMessage condition
				// is raised for it.
				if (kMule.status() == Mule.Status.Tied)
				{
					Debug.Log("LOST MULE");
					
					ParserValues.addCondition("LostMuleMessage");
					kMule.lost();
				}
			}
			
			// John's store
			Rect kRect = new Rect(0, 0, 423, 476);
			m_kGameManager.AStarMouseMovement.lockTiles(Calculator.HdRectToScreenRect(kRect), true);
			
			// Yancy's store
			kRect = new Rect(408, 0, 1512, 546);
			m_kGameManager.AStarMouseMovement.lockTiles(Calculator.HdRectToScreenRect(kRect), true);				
		
		}
		else
		{
			TheClerk kClerk = Tools.findGameObject<TheClerk>("Clerk");
			kClerk.die();
			
			Rect kRect = new Rect(0, 478, 383, 371);
			m_kGameManager.AStarMouseMovement.lockTiles(Calculator.HdRectToScreenRect(kRect), true);				
		}       
    }

    /// <summary>
    /// Does not call base.Update, so no base per-frame logic runs in this scene.
    /// </summary>
    protected override void Update()
    {

    }
	
	public override void translateChoice(ref string sChoice)
	{
		// Entries 1 and 2 of the with-lantern choice list become parser commands; any other choice
		// is left unchanged.
		if (sChoice == Text.Scene86.ClerkMobileChoicesWithLantern()[1])
		{
			sChoice = "acquire shovel";
		}
		else if (sChoice == Text.Scene86.ClerkMobileChoicesWithLantern()[2])
		{
			sChoice = "acquire lantern";
		}	
	}
	
	public override void startEvent(string sEvent)
    {
		if (sEvent == "OfferShovel")
		{
			offer("Shovel");
			// The price set here is what buyItemForGold later charges; change resets it to 0.
			GameData.itemPrice(51);
		}
		else if (sEvent == "OfferLantern")
		{
			offer("Lantern");
			GameData.itemPrice(58);
		}
		else if (sEvent == "OfferPan")
		{
			offer("Pan");
			GameData.itemPrice(55);
		}
		else if (sEvent == "GetShovel")
		{
			// The offer condition is removed before the purchase, so it is cleared even when
			// buyItemForGold returns false and no item is added.
			ParserValues.removeCondition("OfferShovel");
			
			if (GameData.buyItemForGold())
			{
				new ItemHandler().addItem(Defines.Items.ShovelId);
			}
		}
		else if (sEvent == "GetLantern")
		{
			ParserValues.removeCondition("OfferLantern");
			
			if (GameData.buyItemForGold())
			{
				new ItemHandler().addItem(Defines.Items.LanternId);
			}
		}
		else if (sEvent == "GetPan")
		{
			ParserValues.removeCondition("OfferPan");
			
			if (GameData.buyItemForGold())
			{
				new ItemHandler().addItem(Defines.Items.PanId);
			}
		}		
		else if (sEvent == "GetShovelForDisk")
		{
			// The disc and coin trades skip the gold check; the coin trades also set the city
			// condition UsedCoin.
			ParserValues.removeCondition("OfferShovel");

			new ItemHandler().dropItem(Defines.Items.DiscId);
			
			new ItemHandler().addItem(Defines.Items.ShovelId);
		}
		else if (sEvent == "GetLanternForDisk")
		{
			ParserValues.removeCondition("OfferLantern");
			
			new ItemHandler().dropItem(Defines.Items.DiscId);

			new ItemHandler().addItem(Defines.Items.LanternId);
		}
		else if (sEvent == "GetPanForDisk")
		{
			ParserValues.removeCondition("OfferPan");
			
			new ItemHandler().dropItem(Defines.Items.DiscId);

			new ItemHandler().addItem(Defines.Items.PanId);
		}
		else if (sEvent == "GetShovelForCoin")
		{
			ParserValues.removeCondition("OfferShovel");
			
			new ItemHandler().dropItem(Defines.Items.CoinId);
			ParserValues.addCityCondition("UsedCoin");
						
			new ItemHandler().addItem(Defines.Items.ShovelId);
		}
		else if (sEvent == "GetLanternForCoin")
		{
			ParserValues.removeCondition("OfferLantern");
			
			new ItemHandler().dropItem(Defines.Items.CoinId);
			ParserValues.addCityCondition("UsedCoin");
			
			new ItemHandler().addItem(Defines.Items.LanternId);
		}
		else if (sEvent == "GetPanForCoin")
		{
			ParserValues.removeCondition("OfferPan");
			
			new ItemHandler().dropItem(Defines.Items.CoinId);
			ParserValues.addCityCondition("UsedCoin");
			
			new ItemHandler().addItem(Defines.Items.PanId);
		}		
		else if (sEvent == "ShowChoices")
		{
			// Under keyboard movement no choice dialog is shown.
			if (GameData.keyboardMovement())
			{
				return;
			}

			ItemHandler kItemHandler = new ItemHandler();		

			// Owning a shovel or a pan selects the with-lantern list, whose entries
			// translateChoice maps.
			if (kItemHandler.hasItem(Defines.Items.ShovelId) ||
				kItemHandler.hasItem(Defines.Items.PanId))
			{
				m_kGameManager.ChoiceDialog.show(Text.Scene86.ClerkMobileChoicesWithLantern());
			}
			else
			{
				m_kGameManager.ChoiceDialog.show(Text.Scene86.ClerkMobileChoicesWithoutLantern());
			}
		}		
		else if (sEvent == "LostMuleMessage")
		{
			ParserValues.removeCondition("LostMuleMessage");
		}
		
		// Runs after every event, not only after the mule events, because the chain above does not
		// return.
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		
		if (kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if (kMule != null)
		{
	        if (sEvent == "PauseMule")
			{
				kMule.pause();
			}
			else if (sEvent == "ResumeMule")
			{
				kMule.resume();
			}
		}	
		
	}
	
	public override void change()
	{
		base.change();
		// Called after base.change so a leftover price cannot carry over into a later purchase.
		GameData.itemPrice(0);
	}
	
	private void offer(string sItem)
	{
		// Clearing all three offer conditions first leaves only the newly added one active.
		ParserValues.removeCondition("OfferShovel");
		ParserValues.removeCondition("OfferPan");
		ParserValues.removeCondition("OfferLantern");
		
		ParserValues.addCondition("Offer" + sItem);
		
		// Re-enables interaction once an offer is made.
		GameData.preventInteraction(false);
	}

    public override void useItemWith(string sItem, string sObject)
    {
        // Turns an item used on anything into the matching parser command; items other than disc,
        // gold and coin are ignored, and sObject is not checked.
        if (sItem == Tools.ItemName(Defines.Items.DiscId))
        {
            m_kGameManager.ParserInput.parse("use disk");
        }
        else if (sItem == Tools.ItemName(Defines.Items.GoldId))
        {
            m_kGameManager.ParserInput.parse("use gold");
        }
        else if (sItem == Tools.ItemName(Defines.Items.CoinId))
        {
            m_kGameManager.ParserInput.parse("use coin");
        }
    }

	public override void use(string sCommand)
	{   
    }

    // return true if the given color is a fixed spawn color
    public override bool isSpawnPositionFixed(Color kSpawnColor)
	{	
		// Only Orange is a fixed spawn color here.
		if (PixelCheck.compare(kSpawnColor, PixelCheck.Orange))
		{	
			return true;	
		}
		return false;
    }

	// get fixed spawn position
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		// get data file
		Database kData = new Database();
		
		// heights
		float fHeight = kData.colorHeight(kColor);
		
		Debug.Log("Blue before 275.0f now: " + fHeight);

		// right side
		float fResultY = fHeight * (100-kPercent.y) / 100;
		Vector2 kSpawnPosition = new Vector2(1910, fResultY);						
		
		return Calculator.HdPixelToUnity(kSpawnPosition);
	}

	// move direction when mouse-moving in the scene
	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		// Every color keeps the incoming direction.
		return eWalkDirection;
	}

	// change direction to the certain direction
	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)	
	{	
		return false;	
	}
}
