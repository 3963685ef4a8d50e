/*
 * Works on the Inventory found by name when constructed. It turns item ids into Item objects with
 * textures and parser names from Defines.Items, and forwards drops and clears. Each instance looks
 * the Inventory up again, so it can be created wherever needed, as Item and ItemInspector do.
 * useItem maps using an item from the inspector onto parser commands or a city event.
 */
using UnityEngine;
using System.Collections.Generic;



public class ItemHandler
{
    //####################################[ INITALIZATION ]##########################################
    private Inventory m_kInventory;


    public ItemHandler()
    {
        m_kInventory = Tools.findGameObject<Inventory>("Inventory");
    }
    //####################################################################################################


    //####################################[ LOGICS ]#################################################
    public void addItems(Dictionary<int, int> anItems)
    {
        // Replaces the whole inventory: it clears first, then adds each id with its quantity.
        m_kInventory.clear();
        foreach (int nKey in anItems.Keys)
        {
            addItem(nKey, anItems[nKey]);
        }
    }

    public void addItem(int nId)
    {
        addItem(nId, 1);
    }

    public void addItem(int nId, int nQuantity)
    {
        // An id already present is not added twice, and its quantity is left unchanged.
        if (hasItem(nId))
        {
            return;
        }

        // Defines.Items.Paths and Names are indexed by id, giving the icon resource and the parser
        // name.
        Texture2D kTexture = (Texture2D)Resources.Load(Defines.Items.Paths[nId], typeof(Texture2D));
        Item kItem = new Item(nId, Defines.Items.Names[nId], nQuantity, kTexture);
        m_kInventory.addItem(kItem);
        ParserValues.addItem(kItem.ParserName);
    }

    public void dropItem(int nId)
    {
        m_kInventory.dropItem(nId);
    }

    public bool hasItem(int nId)
    {
        // Stops with false at the first empty slot, relying on filled slots being packed.
        for (int i = 0; i < m_kInventory.Items.Length; i++)
        {
            Item kItem = m_kInventory.Items[i];
            if (kItem.getSlotType() == SlotType.Empty)
            {
                return false;
            }
            if (kItem.id() == nId)
            {
                return true;
            }
        }

        return true;
    }

    public bool useItem(int nId)
    {
        GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
        // The envelope is opened while the letter's parser name is missing from
        // ParserValues.Items, then its stamp is removed while the flake's is missing. The Bible
        // starts the ReadBible event and returns false, and the return value tells ItemInspector
        // whether to close after the resulting message.
        if (nId == Defines.Items.EnvelopeId && !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.LetterId]))
        {
            kGameManager.ParserInput.parse("open envelope");
        }
        else if (nId == Defines.Items.EnvelopeId && !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.FlakeId]))
        {
            kGameManager.ParserInput.parse("remove stamp");
        }
        else if (nId == Defines.Items.BibleId)
        {
			kGameManager.City.startEvent("ReadBible");
			return false;
        }

        return true;
    }

    public void removeAllExcept(params int[] anItemIds)
    {
        // Ids are collected first and dropped afterwards, because each drop re-packs the slot
        // array and would shift items under this loop.
        List<int> anItemsToRemove = new List<int>();
        for (int i = 0; i < m_kInventory.Items.Length; i++)
        {
            Item kItem = m_kInventory.Items[i];
            if (kItem.getSlotType() == SlotType.Empty)
            {
                break;
            }
            
            bool bSearchItemId = true;
            for (int j = 0; j < anItemIds.Length; j++)
            {
                if (kItem.id() == anItemIds[j])
                {
                    bSearchItemId = false;
                    break;
                }
            }
            if (bSearchItemId)
            {
                anItemsToRemove.Add(kItem.id());
            }
            
        }

        for (int i = 0; i < anItemsToRemove.Count; i++)
        {
            m_kInventory.dropItem(anItemsToRemove[i]);
        }
    }


    public void clearItems()
    {
        m_kInventory.clear();
    }
    //####################################################################################################
}
