/*
 * Grows the camp grass with the grass timer: short under 10 minutes, middle-long from 10, and long
 * from 17. placeGrass picks the texture from the elapsed time, and Update replaces it while the
 * timer runs. A newly placed plane fades in from transparent. Saved NPCs respawn from queued ids
 * with matching target positions and spawn indexes.
 */
using UnityEngine;

public class Scene117 : Scene
{
	private enum Grass
	{
		Short,
		MiddleLong,
		Long,
	}

	public Texture2D m_kShortGrassTexture;
	public Texture2D m_kMiddleLongGrassTexture;
	public Texture2D m_kLongGrassTexture;

	private Grass m_eGrass;
	private GameObject m_kGrassPlane;
	private	bool m_bGrassFadedIn = true;

	#region MonoBehaviour

	protected override void Awake()
	{
		base.Awake();

		// The first placement registers the texture with touch input and shows it without fading.
		placeGrass(true, false);
		m_kGameManager.Sound.playMusic("Camp Ambience", 0.45f, true);
	}

    protected override void Update()
    {
		base.Update();
		if (Timings.GrassTimer.IsRunning) {
			updateGrass();
		}

		if (!m_bGrassFadedIn) {
			fadeInGrass();
		}
    }

	private void updateGrass()
	{
		// Each stage checks only the next threshold, and nothing changes once Long is reached. A
		// scene entered at 12 minutes starts with middle-long grass and switches at 17.
		if (m_eGrass == Grass.Short) {
			if (Timings.GrassTimer.timeElapsedInMinutes() >= 10) {
				Debug.Log("Place Middle-Long Grass");
				placeGrass(false, true);
			}
		}
		else if (m_eGrass == Grass.MiddleLong) {
			if (Timings.GrassTimer.timeElapsedInMinutes() >= 17) {
				Debug.Log("Place Long Grass");
				placeGrass(false, true);
			}
		}
	}

	private void placeGrass(bool bAddToMouse, bool bWithFade)
	{
		PlanePositioning kPlaces = new PlanePositioning();
		Texture2D kGrassTexture;
		// Thresholds are checked from the longest down, so 20 minutes picks Long even though it
		// also passes 10.
		if (Timings.GrassTimer.timeElapsedInMinutes() >= 17) {
			kGrassTexture = m_kLongGrassTexture;
			m_eGrass = Grass.Long;
			kPlaces.Positions = new float[] { 1050 };
		}
		else if (Timings.GrassTimer.timeElapsedInMinutes() >= 10) {
			kGrassTexture = m_kMiddleLongGrassTexture;
			m_eGrass = Grass.MiddleLong;
			kPlaces.Positions = new float[] { 1060 };
		}
		else {
			kGrassTexture = m_kShortGrassTexture;
			m_eGrass = Grass.Short;
			kPlaces.Positions = new float[] { 1070 };
		}
		kPlaces.setTextures(new Texture2D[] { kGrassTexture });
		if (bAddToMouse) {
			m_kGameManager.InputTouch.addTexture(kGrassTexture, 0);
		}
		kPlaces.placePlanes();
		m_kGrassPlane = kPlaces.Planes[0];

		// Fading sets alpha to 0 and clears m_bGrassFadedIn, so Update calls fadeInGrass every
		// frame until the fade ends.
		if (bWithFade) {
			Color kColor = m_kGrassPlane.renderer.material.color;
			kColor.a = 0;
			m_kGrassPlane.renderer.material.color = kColor;
			m_bGrassFadedIn = false;
		}
	}

	private void fadeInGrass()
	{
		if (m_kGrassPlane.renderer.material.color.a < 1) {
			Color kColor = m_kGrassPlane.renderer.material.color;
			// Alpha rises by about 1 per second, so the fade takes roughly a second. It stops once
			// alpha reaches 1 or more.
			kColor.a += 1f * Time.smoothDeltaTime;
			m_kGrassPlane.renderer.material.color = kColor;
	    }
		else {
			m_bGrassFadedIn = true;
		}
	}

	protected override void spawnNpc()
	{
		base.spawnNpc();
	}

	protected override void spawnSavedNpcs()
	{
		if (!m_bSpawnNpcs) {
			return;
		}

		int nIndex = 0;
		// The n-th queued id is paired with the n-th target and spawn index, so those collections
		// must follow the key order. The timer is stopped once per spawned NPC.
		foreach (int nId in m_akQueueNpcs.Keys) {
			m_kNPCSpawner.spawnWithPosition<NPC>(nId, m_akQueueNpcs[nId], m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
			m_kNpcTimer.stop();
			++nIndex;
		}
	}

    public override void startEvent(string sEvent)
    {

    }

    public override void useItemWith(string sItem, string sObject)
    {

    }

    public override void use(string sCommand)
    {
        
    }

	public override string speak (string sNpc)
	{
		return base.speak (sNpc);
	}

	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		return eWalkDirection;
	}

	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		return false;
	}
	#endregion
}
