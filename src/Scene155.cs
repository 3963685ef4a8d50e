/*
 * Runs a shaft scene that is only a ladder. The Ladder is active from Awake on, every spawn is
 * fixed, and Jerrod leaves via Pink above HD y 1090 or via Yellow below HD y -150. There is no
 * floor tracking or walkTo override, and startEvent ignores every event.
 */
using UnityEngine;

public class Scene155 : MineScene 
{
    private Jerrod m_kJerrod = null;
    private Ladder m_kLadder = null;

    #region Unity messages
    protected override void Awake()
    {
        base.Awake();

        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);

        m_kJerrod = m_kGameManager.Jerrod;
        // Created on every Awake; the scene has no stop rects, so empty Rects fill both stop
        // slots.
        m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
        m_kLadder.IsActive = true;
        m_kLadder.initialize(Defines.Scene155.LadderStartTopRect, Defines.Scene155.LadderStartBottomRect, 
                                                new Rect(), new Rect(),
                                                false);
    }

    protected override void Update()
    {
        // The top exit is tested first, and the two ranges cannot both hold.
        if(m_kJerrod.getHdPosition().y > 1090f)
        {
            m_kGameManager.changeScene(PixelCheck.Pink);
        }
        else if(m_kJerrod.getHdPosition().y < -150f)
        {
            m_kGameManager.changeScene(PixelCheck.Yellow);
        }
    }
    #endregion

    #region walk functions
    public override void startEvent(string sEvent)
    { 
    }
    #endregion

    #region special scene switch
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }
    #endregion
    
    #region GameScene
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Pink spawns use the Pink point; any other color, not only Yellow, gets the Yellow point.
        if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            return Calculator.HdPixelToUnity(Defines.Scene155.PinkSpawnpoint);
        }
        
        return Calculator.HdPixelToUnity(Defines.Scene155.YellowSpawnpoint);
    }
    
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {        
        return true;
    }
    #endregion
}
