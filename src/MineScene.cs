/*
 * Handles the mine scene, where using the pick on a wall walks the hero to a walkable spot and
 * issues "use pick". From the drop point, moveToWallAndPick steps down tile by tile until the
 * collision mask shows gray or white. pickForGold plays the pick animation and sounds, swaps in
 * hole textures in stages, and sets either "Nothing" or "FoundGold{n}". takeGold then clears
 * "FoundGold{n}", records "TookGold{n}" as a city condition and credits gold. Once "TookGold{n}"
 * is recorded, any later dig with the same n finds nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mine scene: using the pick on a wall walks the hero to a walkable spot and picks there for
/// gold.
/// </summary>
public class MineScene : Scene
{
	protected Jerrod m_kPlayer;

	private List<string> m_asWallName = new List<string>();

    public MineScene() : base()
    {
    }
	
	protected override void Awake()
	{
		base.Awake();
		
		m_kPlayer = m_kGameManager.Jerrod;
		
		// when resuming a torchlight scene, the torchlight does not activate
        if (Application.loadedLevel > 149 && Application.loadedLevel != 150 && Application.loadedLevel < 162)
        {
			// Only levels 151 to 161 reach this point, because 150 is excluded. The component is
			// added only when it is absent, so it is never duplicated. It is switched on only if
			// the Lit condition is set.
			Torchlight kTorchlight = m_kPlayer.GetComponent<Torchlight>();
			if (kTorchlight == null)
			{
	            kTorchlight = (Torchlight) m_kPlayer.gameObject.AddComponent(typeof(Torchlight));
				
				if (ParserValues.getCondition("Lit"))
					kTorchlight.IsActive = true;
			}
        }
	}
	
    protected override void Update()
    {
        base.Update();
    }

    public override void change()
    {
        base.change();
    }
	
	public override void use(string sCommand)
	{

	}
	
	public override void useItemWith(string sItem, string sObject)
	{
		// The pick is accepted on "wall" and on "wall1" through "wall5". The walk starts from the
		// screen point where the dragged item was released.
		if (sItem == Defines.Items.Names[Defines.Items.PickId] && (sObject == "wall" || sObject == "wall1" || sObject == "wall2" || sObject == "wall3" || sObject == "wall4" || sObject == "wall5"))
        {
			StartCoroutine(moveToWallAndPick(m_kGameManager.InputTouch.ReleasedItemPosition));
        }
		
	}
	
	protected IEnumerator moveToWallAndPick(Vector2 kMovePoint)
	{
		// Each pass tests one point and moves it down by one tile if the mask is neither gray nor
		// white. If y goes below 0, the search ends with no walk and no pick, even when that last
		// point matched.
		bool bFoundMovePoint = false;
		while (!bFoundMovePoint)
		{
    		DebugDraw.point(kMovePoint, PixelCheck.LightGreen, 4.0f);
	        Color kCollisionColor = Tools.collisionColor(kMovePoint, m_kGameManager.m_kCollisionMask);
	        if (PixelCheck.compare(kCollisionColor, PixelCheck.Gray) || PixelCheck.compare(kCollisionColor, PixelCheck.White))
			{
				bFoundMovePoint = true;
			}
			else
			{
				kMovePoint.y -= Defines.TileHeight;
			}
			
			if (kMovePoint.y < 0)
				yield break;
		}

		// The walk must finish before "use pick" is parsed, so the pick always happens where the
		// hero stands.
		yield return StartCoroutine(m_kPlayer.MovementMouse.startPixel(kMovePoint));
		
		m_kGameManager.ParserInput.parse("use pick");
	}
	
	protected IEnumerator moveToWallAndPick()
	{
		yield return StartCoroutine(moveToWallAndPick(m_kGameManager.InputTouch.ReleasedItemPosition));
	}
	
	/// <summary>
	/// Each pickSound call lasts 2.2 s, so an empty dig takes about 6.6 s (three calls) and a gold
	/// dig about 11 s (five calls, stages 1 to 3). Interaction is blocked at the start and
	/// re-enabled only on the empty path.
	/// </summary>
	protected IEnumerator pickForGold(int nGold)
	{
		GameData.preventInteraction(true);
		
		// An index that has already been taken is forced to zero, which turns the dig into the
		// empty case.
		if (ParserValues.getCondition("TookGold" + nGold))
			nGold = 0;
		
		yield return StartCoroutine(m_kPlayer.Movement.lookAtPosition(m_kPlayer.getPosition() + Vector3.forward));

		m_kPlayer.pick(true);
		m_kPlayer.Animation.start("PickForGold", true);

		yield return StartCoroutine(pickSound());

		// nothing found
		if (nGold <= 0)
		{
			addHole(0);
			yield return StartCoroutine(pickSound());
			yield return StartCoroutine(pickSound());
		}
		// gold found
		else
		{
			addHole(1);
			yield return StartCoroutine(pickSound());
			yield return StartCoroutine(pickSound());
			addHole(2);
			yield return StartCoroutine(pickSound());
			yield return StartCoroutine(pickSound());
			addHole(3);
		}
		
		m_kPlayer.Animation.startIdleAnimation();
		m_kPlayer.pick(false);

		if (nGold <= 0)
		{
			ParserValues.addCondition("Nothing", true);
			GameData.preventInteraction(false);
			yield break;
		}
		
		ParserValues.addCondition("FoundGold" + nGold.ToString(), true);
	}
	
	/// <summary>
	/// Waits 0.6 s, 1.0 s and 0.6 s, playing "Picking" at volume 0.35 after the first two waits,
	/// which gives two strikes per call.
	/// </summary>
	private IEnumerator pickSound()
	{
		yield return new WaitForSeconds(0.6f);
		m_kGameManager.Sound.playSfx("Picking", false, 0.35f);
		yield return new WaitForSeconds(1.0f);
		m_kGameManager.Sound.playSfx("Picking", false, 0.35f);
		yield return new WaitForSeconds(0.6f);
	}
	
	/// <summary>
	/// Stages 0 to 3 each load their own texture. Stages 2 and 3 first destroy the previous "gold1"
	/// or "gold2" plane, so only one gold stage is visible at a time.
	/// </summary>
	private void addHole(int nHole)
	{
		PlanePositioningBottom kHolePosition = new PlanePositioningBottom();
		Texture2D kHole = null;
		
		
		if (nHole == 0)
		{
			kHole = Resources.Load<Texture2D>("Textures/Mine/pick_gold0");
		}
		else if (nHole == 1)
		{
			kHole = Resources.Load<Texture2D>("Textures/Mine/pick_gold1");
		}
		else if (nHole == 2)
		{
			GameObject.Destroy(Tools.findPlane("gold1"));
			kHole = Resources.Load<Texture2D>("Textures/Mine/pick_gold2");
		}
		else if (nHole == 3)
		{
			GameObject.Destroy(Tools.findPlane("gold2"));
			kHole = Resources.Load<Texture2D>("Textures/Mine/pick_gold3");
		}
		
		// The name suffix carries the placement. With hero HD x 640 and a texture 100 wide, the
		// suffix gives x 590 (centred on the hero) and y equal to the hero's HD y plus 80.
		kHole.name += "_look_" + ((int)m_kPlayer.getHdPosition().x - kHole.width * 0.5f).ToString() + "_" + ((int)m_kPlayer.getHdPosition().y + 80).ToString();
		kHolePosition.setTextures(new Texture2D[1]{kHole});
		kHolePosition.placePlanes();
		
		if (nHole == 0)
			m_kGameManager.InputTouch.addTexture(kHole);
		// The name is reset after placePlanes has already used the "_look_" suffix. Only stage 0
		// is registered with InputTouch.
		kHole.name = "pick_gold" + nHole;
	}
	
	/// <summary>
	/// Starts the take animation and the hole removal in parallel. It then swaps "FoundGold{n}" for
	/// the city condition "TookGold{n}", which later makes pickForGold treat the same n as empty.
	/// </summary>
	protected void takeGold(int nGold)
	{
		StartCoroutine(m_kPlayer.Animation.startTakeAnimation("TakeStand"));
       	StartCoroutine(removeGoldHole());
		
		ParserValues.removeCondition("FoundGold" + nGold.ToString());
		
		ParserValues.addCityCondition("TookGold" + nGold.ToString());
		
		ItemHandler kItem = new ItemHandler();
		// The gold item is added only the first time. GameData gold is credited either way.
		if (!m_kGameManager.Inventory.hasItem(Defines.Items.GoldId))
		{
			kItem.addItem(Defines.Items.GoldId, Defines.Items.GoldPerPick);
			GameData.addGold(Defines.Items.GoldPerPick);
		}
		else
		{
			GameData.addGold(Defines.Items.GoldPerPick);
		}
	}
	
	/// <summary>
	/// Re-enables interaction, then yields a single frame.
	/// </summary>
	private IEnumerator resumeMovement()
	{
		GameData.preventInteraction(false);
		yield return null;
	}
	
    /// <summary>
    /// After 1 s, the empty stage-0 hole is placed and the "gold3" plane is destroyed.
    /// </summary>
    private IEnumerator removeGoldHole()
    {
		yield return new WaitForSeconds(1.0f);
		addHole(0);
		GameObject.Destroy(Tools.findPlane("gold3"));
    }
}
