/*
 * Handles the mine street. Each frame it samples the collision mask under Jerrod and sets or
 * removes CanPick on gray pixels. It also handles item combinations and the lantern events. The
 * mask is taken in OnLevelWasLoaded, so Update depends on that call.
 */
using UnityEngine;

/// <summary>
/// GoldMine Shack Street-Class
/// </summary>
public class Mine : City
{
    private static Lit Lit = global::Lit.None;

    public Mine()
    {
	}

    private Jerrod m_kJerrod;
    private Texture2D m_kCollision;
    private Vector2 m_kJerrodHdPoint = Vector2.zero;

    protected override void Start ()
    {
        base.Start();
        m_kJerrod = m_kGameManager.Jerrod;
		}
	
	public void Update()
    {       
        // Off-screen positions are skipped before the mask is sampled.
        m_kJerrodHdPoint = m_kJerrod.getHdPosition();

        // Irrelevant position?
        if(!Tools.IsInScreen(m_kJerrodHdPoint))
        {
            return;
        }
        // HD coordinates are converted to mask pixels before sampling.
        Vector2 kCollisionPosition = Calculator.HdToCollision(m_kJerrodHdPoint);

        Color kColor = m_kCollision.GetPixel((int)kCollisionPosition.x, (int)kCollisionPosition.y);       

        // Check special areas for picking up
		if(PixelCheck.compare(kColor, PixelCheck.Gray))
        {
            ParserValues.addCondition("CanPick", true);
        }
        else
        {
            ParserValues.removeCondition("CanPick");
        }
	}

    public override void useItemWithItem(string sItem, string sClickedItem)
    {
        Debug.Log("UseItem: " + sItem + " WithItem: " + sClickedItem);
        // Matches work only when used on the lantern, not the reverse, while the string and magnet
        // are accepted in either order.
        if (sItem == Defines.Items.Names[Defines.Items.MatchesId] && 
            sClickedItem == Defines.Items.Names[Defines.Items.LanternId])
        {
            m_kGameManager.ParserInput.parse("light lantern");
        }
        else if ((sItem == Defines.Items.Names[Defines.Items.StringHotelId] &&
                 sClickedItem == Defines.Items.Names[Defines.Items.MagnetId]) ||
                 (sClickedItem == Defines.Items.Names[Defines.Items.StringHotelId] &&
                 sItem == Defines.Items.Names[Defines.Items.MagnetId]))
                 {
                     // Outside level index 148 the combination does nothing.
                     if(Application.loadedLevel != 148)
                        return;

                     m_kGameManager.Inventory.looseItem();
                     Texture2D kCombinedTexture = (Texture2D)Resources.Load("Textures/Items/magnet_string", typeof(Texture2D));
                     // Combines items 45 and 47 into one item shown with the magnet_string
                     // texture.
                     m_kGameManager.Inventory.combine(45, 
                                                     47, 
                                                     kCombinedTexture);

                    // Sends the tie command only while MagnetString is not yet set.
                    if(!ParserValues.getCondition("MagnetString") )
                    {
                        m_kGameManager.ParserInput.parse("tie magnet string");
                    }
         }
        
    }

    public override void startEvent(string sEvent)
    {
        base.startEvent(sEvent);
        if (sEvent == "BlowOutLantern")
        {
            GameData.Lit = global::Lit.None;
            ParserValues.removeCityCondition("Lit");
        }
        else if (sEvent == "LightLantern")
        {
            // Uses one unit from the first item id from 34 to 38 that exists; e.g. if 34 is
            // missing but 35 is held, 35 loses one.
            for (int counter = 0; counter < 5; counter++)
            {
                Item kItemCandle = m_kGameManager.Inventory.item(34 + counter);
                if (kItemCandle != null)
                {
                    kItemCandle.reduceQuantity(1);
                    break;
                }
            }
            // The lantern counts as lit even when no candle was found.
            ParserValues.addCityCondition("Lit");
            GameData.Lit = global::Lit.Lantern;
        }
    }

    
    
    public void OnLevelWasLoaded()
    {
        // Fetches the manager again after each level load, then takes its collision mask for
        // Update.
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
        m_kCollision = m_kGameManager.m_kCollisionMask;
    }
}
