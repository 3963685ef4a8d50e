using UnityEngine;

/// <summary>
/// Watches the collision-mask colour under the hero and, when he is walked with the keyboard, takes
/// him to the next level as he walks into an exit: at once on an exit area inside the picture
/// (database flag changeOnCollision, doors and zoom-outs), and on leaving the screen for an exit at
/// an edge. Mouse and touch walking leave a level through MovementMouse instead, which asks
/// jerrodPositionColor for the brown strip in front of an exit.
/// Right after he appears the exit area he came in by is ignored, until he has stepped clear of
/// every exit colour (Collision.isSpawningCollision).
/// </summary>
public class SceneChanger : MonoBehaviour
{
    private GameManager m_kGameManager = null;
    private Texture2D m_kCollisionMask = null;
    private Collision m_kCollision = null;
    private Database m_kDatabase = null;

    /// <summary>
    /// The exit colour the hero last stood on (a clear black until then); the exit taken when he
    /// leaves the screen.
    /// </summary>
    private Color m_kLastTouchedSpawnColor = new Color();

    /// <summary>
    /// The colour of the exit area he appeared in.
    /// </summary>
    private Color m_kEntryColor = new Color();

    private bool m_bInEntryArea = true;
    private bool m_bWasInScreen = false;
    private bool m_bOnBrown = false;

    public void initialize(GameManager kGameManager, Texture2D kCollisionMask)
    {
        m_kGameManager = kGameManager;
        m_kCollisionMask = kCollisionMask;
        m_kCollision = new Collision(kCollisionMask);
        m_kDatabase = new Database();
        m_kLastTouchedSpawnColor = new Color();
        m_kEntryColor = PixelCheck.GetSceneColor(GameData.spawnColor());

        restartEntry();
    }

    private void Update()
    {
        if (!isWatching())
        {
            return;
        }

        Vector3 kPosition = jerrodPosition(m_kGameManager.Jerrod);
        Color kPixel = maskColor(m_kCollisionMask, kPosition);
        Color kSceneColor = PixelCheck.GetSceneColor(kPixel);
        bool bExit = PixelCheck.IsSceneColor(kSceneColor);
        bool bBrown = PixelCheck.compare(kPixel, PixelCheck.Brown);
        bool bInScreen = Tools.IsInScreen(Calculator.UnityToHd(kPosition));

        if (m_bInEntryArea)
        {
            if (!bInScreen)
            {
                // He came in and turned back out the way he came (unless the level set the exit).
                if (m_bWasInScreen)
                {
                    leaveScene(exitColor(bExit ? kSceneColor : m_kEntryColor));
                }
                return;
            }

            m_bWasInScreen = true;
            if (!bExit && !bBrown && !m_kCollision.isSpawningCollision(kPosition, m_kEntryColor))
            {
                m_bInEntryArea = false;
            }
            return;
        }

        if (!bInScreen)
        {
            // The last exit he stood on (he crosses an edge's exit strip on the way out), else
            // the exit at the nearest edge, where the mask is read off screen.
            leaveScene(exitColor(kSceneColor));
            return;
        }

        if (bExit)
        {
            m_bOnBrown = false;
            m_kLastTouchedSpawnColor = kSceneColor;

            if (m_kDatabase.isChangeSceneColor(kSceneColor))
            {
                leaveScene(kSceneColor);
            }
            return;
        }

        if (bBrown)
        {
            // The strip in front of an exit: find the exit it belongs to, once per visit.
            if (!m_bOnBrown)
            {
                m_bOnBrown = true;

                Vector2 kScreenPosition = Calculator.UnityToPixel(kPosition);
                Color kFound = PixelCheck.GetSceneColor(m_kCollision.searchSceneColor(ref kScreenPosition));
                if (PixelCheck.IsSceneColor(kFound))
                {
                    m_kLastTouchedSpawnColor = kFound;

                    if (m_kDatabase.isChangeSceneColor(kFound))
                    {
                        leaveScene(kFound);
                    }
                }
            }
            return;
        }

        m_bOnBrown = false;
    }

    /// <summary>
    /// The collision-mask colour under the hero's feet (white when there is no mask or hero).
    /// </summary>
    public Color jerrodPositionColor()
    {
        return maskColor(m_kCollisionMask, jerrodPosition(m_kGameManager.Jerrod));
    }

    /// <summary>
    /// The exit taken when the hero leaves the screen: the last exit colour he stood on, or the one
    /// a level sets (Scene20 is always left by the yellow exit).
    /// </summary>
    public Color LastTouchedSpawnColor
    {
        get { return m_kLastTouchedSpawnColor; }
        set { m_kLastTouchedSpawnColor = value; }
    }

    private bool isWatching()
    {
        if (m_kGameManager == null || !GameData.keyboardMovement())
        {
            return false;
        }

        if (m_kGameManager.Gamestate != GameState.Running || GameData.cutScene() || GameData.JerrodDied)
        {
            return false;
        }

        Jerrod kJerrod = m_kGameManager.Jerrod;

        return kJerrod != null && !kJerrod.IsSpawning;
    }

    /// <summary>
    /// Hands the exit colour to the game manager, unless it is no exit. Afterwards the entry rules
    /// apply again, so a refused change is not asked for in every frame.
    /// </summary>
    private void leaveScene(Color kSceneColor)
    {
        if (!PixelCheck.IsSceneColor(kSceneColor))
        {
            return;
        }

        restartEntry();
        m_kGameManager.changeScene(kSceneColor);
    }

    /// <summary>
    /// LastTouchedSpawnColor when it is an exit colour, else kFallback.
    /// </summary>
    private Color exitColor(Color kFallback)
    {
        return PixelCheck.IsSceneColor(m_kLastTouchedSpawnColor) ? m_kLastTouchedSpawnColor : kFallback;
    }

    private void restartEntry()
    {
        m_bInEntryArea = true;
        m_bWasInScreen = false;
        m_bOnBrown = false;
    }

    /// <summary>
    /// The hero's foot position without his depth offset, like Character.getPosition, but without
    /// using up Jerrod's stored double-click position.
    /// </summary>
    private static Vector3 jerrodPosition(Jerrod kJerrod)
    {
        Vector3 kPosition = kJerrod.Transform.position;

        if (kJerrod.DynamicObjects != null)
        {
            kPosition.z -= kJerrod.DynamicObjects.OffsetZ;
        }

        return kPosition;
    }

    private static Color maskColor(Texture2D kCollisionMask, Vector3 kPosition)
    {
        Vector2 kCollisionPosition = Calculator.UnityToCollision(kPosition);

        return kCollisionMask.GetPixel((int)kCollisionPosition.x, (int)kCollisionPosition.y);
    }
}
