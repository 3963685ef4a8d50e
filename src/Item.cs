/*
 * Holds one inventory slot's data: id, parser name, icon, quantity, and grab and combine flags. An
 * empty slot is the parameterless constructor's result, with SlotType.Empty and id -1. Inventory
 * reads and flips the flags while drawing and dragging, and reduceQuantity removes the item
 * through ItemHandler when it runs out.
 */
using UnityEngine;

public class Item
{
    //####################################[ INITALIZATION ]##########################################
    private int m_nID;
    private int m_nQuantity;
    private string m_sParserName;
    private Texture2D m_kIcon;
    private bool m_bIsGrabbed, m_bCanBeCliked, m_bUseable, m_bIsCombined;
    private SlotType m_eSlotType;


    public Item()
    {
        m_eSlotType = SlotType.Empty;
        m_nID = -1;
    }

    public Item(int nID, string sParserName, int nQuantity, Texture2D kIcon)
    {
        m_nID = nID;
        m_nQuantity = nQuantity;
        m_kIcon = kIcon;
        m_sParserName = sParserName;
        // A quantity above 1 makes the slot countable, so Inventory draws the number; 1 or less
        // gives a plain item.
        m_eSlotType = (nQuantity > 1) ? SlotType.CountableItem : SlotType.Item;

        m_bIsGrabbed = false;
    }
    //####################################################################################################


    //####################################[ OUT ]####################################################
    public SlotType getSlotType()
    {
        return m_eSlotType;
    }

    public Texture getIcon()
    {
        return m_kIcon;
    }

    public int getQuantity()
    {
        return m_nQuantity;
    }

    public void quantity(int nQuantity)
    {
        m_nQuantity = nQuantity;
    }

    public void reduceQuantity(int nReduce)
    {
        // At zero or below, the item is dropped from the inventory through a new ItemHandler.
        m_nQuantity -= nReduce;
        if (m_nQuantity <= 0)
        {
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.dropItem(m_nID);
        }
        else if (m_nID >= Defines.Items.MatchesId && m_nID <= (int)Items.HornBullets)
        {
            // For ids from MatchesId to Items.HornBullets, each reduction moves to the next id and
            // records a city condition with the remaining count; for example, quantity 3 reduced
            // by 1 adds Matches2.
            m_nID++;
            ParserValues.addCityCondition("Matches" + m_nQuantity);
        }
    }

    public bool isGrabbed
    {
        get { return m_bIsGrabbed; }
        set { m_bIsGrabbed = value; }
    }

    public bool use()
    {
        return m_bUseable;
    }

    public int id()
    {
		return m_nID;
    }

    public string Name
    {
		get
		{
			// Name and Description are looked up in Text.Items by the current id, so they follow
			// the id change in reduceQuantity.
			return Text.Items.Names(m_nID);
		}
    }

    public string ParserName
    {
        get { return m_sParserName; }
    }

    public string Description
    {
		get { return Text.Items.Descriptions(m_nID); }
    }

    public bool IsCombined
    {
        get { return m_bIsCombined; }
        set { m_bIsCombined = value; }
    }
    //####################################################################################################
}
