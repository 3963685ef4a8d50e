/*
 * Base behaviour for scene scripts. Subclasses override the empty virtual hooks for item use,
 * commands, scene change and timing. The base supplies a delayed scene-load coroutine and a shared
 * table of story events. initialize must be called with the GameManager before changeScene(int) or
 * startEvent run, since both read m_kGameManager. startEvent turns event names into inventory
 * displays, item grants, points and sounds.
 */
using UnityEngine;
using System.Collections;

public class City : MonoBehaviour
{
	/// <summary>
	/// Null until initialize assigns it, and nothing here checks it for null.
	/// </summary>
	protected GameManager m_kGameManager;
	

	// Use this for initialization
	protected virtual void Start ()
	{

	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{
	
	}

	/// <summary>
	/// Stores the manager reference that the coroutine and the event handler share; calling it
	/// again replaces that reference.
	/// </summary>
	public void initialize(GameManager kGameManager)
	{
		m_kGameManager = kGameManager;
	}
	
	public virtual void useItemWithItem(string sItem, string sClickedItem)
	{
	}
	
	public virtual void useItemWith(string sItem, string sObject)
	{
	}
	
	public virtual void use(string sCommand)
	{
	}

	public virtual void changeScene()
	{

	}

	public virtual void stopTimings()
	{
	}

	/// <summary>
	/// Runs only as a coroutine via StartCoroutine; calling it directly just builds the iterator.
	/// nId is the build index passed to Application.LoadLevel.
	/// </summary>
	protected IEnumerator changeScene(int nId)
	{
		// Polls once per frame end, so the scene change waits until any open message is closed.
		while (m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}

		// The change hook runs before the 1.5 s pause, so overrides get that long to act before
		// the level is replaced.
		change();
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(nId);
	}

	public virtual void change()
	{
	}
	
	/// <summary>
	/// Unknown event names fall through every branch and do nothing. Stamp and Flake both show item 9.
	/// </summary>
	public virtual void startEvent(string sEvent)
	{
		if (sEvent == "ReadBible")
		{
			// The inspector is looked up by object name on each call.
			ItemInspector kItemInspector = Tools.findGameObject<ItemInspector>("ItemInspector");
			kItemInspector.readBible();
		}
		else if (sEvent == "ShowItemBible")
		{
			m_kGameManager.Inventory.showItem(28);
		}
		else if (sEvent == "RemoveStamp")
		{
            // A fresh ItemHandler adds one Flake item and the game gains one point; both sound
            // effects then start together with identical arguments.
            new ItemHandler().addItem(Defines.Items.FlakeId, 1);
            GameData.addPoints(1);

			m_kGameManager.Sound.playSfx ("RemoveStamp", false, 0.3f);
			m_kGameManager.Sound.playSfx ("GetPoints", false, 0.3f);
		}
		else if (sEvent == "OpenEnvelope")
		{
			new ItemHandler().addItem(Defines.Items.LetterId, 1);
		}
		else if (sEvent == "ShowItemLetter")
		{
			m_kGameManager.Inventory.showItem(7);
		}
		else if (sEvent == "ShowItemStamp")
		{
			m_kGameManager.Inventory.showItem(9);
		}
		else if (sEvent == "ShowItemEnvelope")
		{
			m_kGameManager.Inventory.showItem(8);
		}
		else if (sEvent == "ShowItemMoney")
		{
			m_kGameManager.Inventory.showItem(1);
		}
		else if (sEvent == "ShowItemVegetables")
		{
			m_kGameManager.Inventory.showItem(24);
		}
		else if (sEvent == "ShowItemBean")
		{
			m_kGameManager.Inventory.showItem(21);
		}
		else if (sEvent == "ShowItemPea")
		{
			m_kGameManager.Inventory.showItem(22);
		}
		else if (sEvent == "ShowItemFlour")
		{
			m_kGameManager.Inventory.showItem(23);
		}
		else if (sEvent == "ShowItemCitrusFruit")
		{
			m_kGameManager.Inventory.showItem(20);
		}
		else if (sEvent == "ShowItemLantern")
		{
			m_kGameManager.Inventory.showItem(19);
		}
		else if (sEvent == "ShowItemManure")
		{
			m_kGameManager.Inventory.showItem(13);
		}
		else if (sEvent == "ShowItemNet")
		{
			m_kGameManager.Inventory.showItem(18);
		}
		else if (sEvent == "ShowItemChain")
		{
			m_kGameManager.Inventory.showItem(17);
		}
		else if (sEvent == "ShowItemBucket")
		{
			m_kGameManager.Inventory.showItem(16);
		}
		else if (sEvent == "ShowItemRope")
		{
			m_kGameManager.Inventory.showItem(15);
		}
		else if (sEvent == "ShowItemBeam")
		{
			m_kGameManager.Inventory.showItem(14);
		}
		else if (sEvent == "ShowItemNails")
		{
			m_kGameManager.Inventory.showItem(10);
		}
		else if (sEvent == "ShowItemStageTicket")
		{
			m_kGameManager.Inventory.showItem(2);
		}
		else if (sEvent == "ShowItemPanamaTicket")
		{
			m_kGameManager.Inventory.showItem(27);
		}
		else if (sEvent == "ShowItemCapeHornTicket")
		{
			m_kGameManager.Inventory.showItem(26);
		}
		else if (sEvent == "ShowItemCoin")
		{
			m_kGameManager.Inventory.showItem(6);
		}
		else if (sEvent == "ShowItemKey")
		{
			m_kGameManager.Inventory.showItem(0);
		}
		else if (sEvent == "ShowItemFlowers")
		{
			m_kGameManager.Inventory.showItem(3);
		}
		else if (sEvent == "ShowItemFlake")
		{
			m_kGameManager.Inventory.showItem(9);
		}
		else if (sEvent == "ShowItemStatement")
		{
			m_kGameManager.Inventory.showItem(5);
		}
		else if (sEvent == "ShowItemPicture")
		{
			m_kGameManager.Inventory.showItem(4);
		}
		else if (sEvent == "ShowItemPipe")
		{
			m_kGameManager.Inventory.showItem(25);
		}
		else if (sEvent == "ShowItemAerogram")
		{
			m_kGameManager.Inventory.showItem(39);
		}		
		else if (sEvent == "ShowItemNote")
		{
			m_kGameManager.Inventory.showItem(46);
		}	
	}
	
	/// <summary>
	/// Empty by default; subclasses can return a text description of their state.
	/// </summary>
	public virtual string debugState()
	{
		return string.Empty;
	}
}
