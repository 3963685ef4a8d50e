/*
 * Runs a water crossing: Jerrod's sinking follows his HD x position, with sinking down on the left
 * range and rising on the right. Awake awards 5 points once, attaches a cube-cutter object under
 * Jerrod and builds two Sinking helpers. Update feeds both helpers with x every frame. Update also
 * swaps Jerrod's shadow for a ripple ring while he is between x 150 and 1800. The JerrodSink event
 * runs drown; change cleans up the attached objects when the scene is left.
 */
using System.Collections;
using UnityEngine;

public class Scene95 : Scene
{
    public GameObject m_kCubeCutterPrefab;
    public GameObject m_kSwimingRing;

    private Transform m_kCubeCutter;
    private Sinking m_kSinkingDown;
    private Sinking m_kSinkingUp;
    private Jerrod m_kJerrod;
    /// <summary>
    /// HD x ranges for the Sinking helpers: 147 to 450 for sinking down and 1522 to 1825 for
    /// rising.
    /// </summary>
    private float m_fStartSinkLeftPosition = 147f;
    private float m_fEndSinkLeftPosition = 450f;
    private float m_fEndSinkRightPosition = 1825f;
    private float m_fStartSinkRightPosition = 1522f;
    /// <summary>
    /// Set once drowning starts; it stops Update from moving or removing the ring.
    /// </summary>
    private bool m_bJerrodDrawn = false;
    private GameObject m_kShadow;
    private Transform m_kWaterRingTransform;
    private AnimateUV m_kWaterRingAnimation;
    /// <summary>
    /// True while the shadow is shown; it flips to false when the ring is created and back when
    /// Jerrod leaves the water range.
    /// </summary>
    private bool m_bShadowVisible = true;

    protected override void Awake()
    {
        base.Awake();

        // FinishedPlantTask guards the 5-point award so that it happens once.
        if(!ParserValues.getCondition("FinishedPlantTask")) {
            m_kGameManager.Sound.playSfx("GetPoints", false, 0.3f);
            GameData.addPoints(5);
            ParserValues.addCityCondition("FinishedPlantTask");
        }

        m_kJerrod = m_kGameManager.Jerrod;
        // Instantiated at the origin and then parented to Jerrod 2.6 below his root, so it moves
        // with him until drown detaches it.
        m_kCubeCutter = ((GameObject)Instantiate(m_kCubeCutterPrefab, Vector3.zero, Quaternion.identity)).transform;
        m_kCubeCutter.parent = m_kJerrod.Transform;
        m_kCubeCutter.localPosition = new Vector3(0, -2.6f, 0);
        m_kCubeCutter.localScale = new Vector3(1.2f, 2.5f, 1.3f);
        ParserValues.addCityCondition("AfterScene95");

        // Both helpers share the rate 0.0035 and differ in x range, fifth argument and direction.
        m_kSinkingDown = new Sinking(m_kJerrod, m_fStartSinkLeftPosition, m_fEndSinkLeftPosition, 0.0035f, 0f, Sink.Down);
        m_kSinkingUp = new Sinking(m_kJerrod, m_fStartSinkRightPosition, m_fEndSinkRightPosition, 0.0035f, -1.055f, Sink.Up);
        m_kShadow = Tools.findGameObjectChild(m_kJerrod.Animation.MeshNode.gameObject, "Shadow");
        m_kGameManager.Sound.playSfx("JungleNoise", true, 0.1f);
    }

    protected override void Update()
    {
        Vector2 position = m_kJerrod.getHdPosition();
        m_kSinkingDown.update(position.x);
        m_kSinkingUp.update(position.x);

        // The range is exclusive. At x 149 nothing happens; at x 151 the shadow is hidden, the
        // ring prefab is created at Jerrod's position and the ripple animation is looked up.
        if (m_bShadowVisible)
        {
            if (position.x > 150f && position.x < 1800f)
            {
                m_kShadow.renderer.enabled = false;
                m_bShadowVisible = false;
                m_kWaterRingTransform = m_kGameManager.createPrefab(m_kSwimingRing, m_kJerrod.getPosition(), new Vector3(350, 0, 0)).transform;
                m_kWaterRingAnimation = Tools.findGameObject<AnimateUV>("RipleMesh");
            }
        }
        else if (!m_bJerrodDrawn)
        {
            if (m_kWaterRingTransform != null)
            {
                // The ring follows Jerrod every frame until he leaves the 150 to 1800 range, where
                // the shadow returns and the ring is destroyed.
                m_kWaterRingTransform.position = m_kJerrod.getPosition();
            }
            if (position.x < 150f || position.x > 1800f)
            {
                m_kShadow.renderer.enabled = true;
                m_bShadowVisible = true;
                Destroy(m_kWaterRingTransform.gameObject);
            }
        }
    }

    public override void startEvent(string sName)
    {
        if (sName == "JerrodSink")
        {
            ParserValues.addCondition("JerrodDead");
            m_bJerrodDrawn = true;
            StartCoroutine(drown());
        }
    }

    private IEnumerator drown()
    {
        m_kGameManager.Sound.playMusic("14. Sinking Ship or Sinking in Quicksand", 0.4f, false);
        GameData.preventInteraction(true);
        // Unparenting leaves the cutter at its current world position while Jerrod paddles for 2 s
        // and then moves along z at 8 units per second.
        m_kCubeCutter.parent = null;
        m_kJerrod.Animation.start("Paddling", true);
        yield return new WaitForSeconds(2);

        while (m_kJerrod.Transform.position.y > -10)
        {
            float fSpeed = 8 * Time.smoothDeltaTime;
            m_kJerrod.Transform.position = new Vector3(m_kJerrod.transform.position.x, m_kJerrod.transform.position.y, m_kJerrod.transform.position.z - fSpeed);
            yield return null;
        }
        if(m_kCubeCutter != null && m_kCubeCutter.gameObject != null) {
            Destroy(m_kCubeCutter.gameObject);
        }
        // The cutter is destroyed only if it still exists, and then the game manager's death
        // sequence starts.
        StartCoroutine(m_kGameManager.jerrodDies());
    }

    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        m_kJerrod.MovementMouse.MoveToSceneEnd = false;
        m_kJerrod.MovementMouse.startMoveToSceneEnd(kMousePosition);
        yield return null;
    }

    public override void change()
    {
        // A loaded game that left the shadow hidden gets it back before the base change runs.
        if (GameData.LoadedGame && !m_bShadowVisible)
        {
            m_kShadow.renderer.enabled = true;
        }
        base.change();
        if (m_kCubeCutter != null && m_kCubeCutter.gameObject != null)
        {
            Destroy(m_kCubeCutter.gameObject);
        }
        if (m_kWaterRingTransform != null && m_kWaterRingTransform.gameObject != null)
        {
            Destroy(m_kWaterRingTransform.gameObject);
        }
        // Resets the mesh node to local (0, -1.2, 0) after the cleanup.
        m_kJerrod.Animation.MeshNode.transform.localPosition = new Vector3(0, -1.2f, 0);
    }
}
