/*
 * Shows one tutorial image in the chosen language, centred in the aspect area and shifted down,
 * and starts single-player on any key press.
 */
using UnityEngine;

public class TutorialMenu : SubMenu
{
    public TutorialMenu() : base(Frame.Big)
    {
        // Fixed at index 2, so both tutorial arrays need at least three textures.
        m_nTutorialScreen = 2;
    }
    
    public override void update()
    {
        base.update();
        if (Input.anyKeyDown == true)
        {
            int nSinglePlayerState = 1;
            m_kMenu.startGame(nSinglePlayerState);
        }
    }
    
    public override void draw()
    {
        Texture2D kTexture = null;
        if (GameData.English == false)
        {
            kTexture = m_akTutorialGerman[m_nTutorialScreen];
        }
        else
        {
            kTexture = m_akTutorialEnglish[m_nTutorialScreen];
        }
        Vector2 kTexSize = new Vector2(kTexture.width * m_kAspectFactor.x, kTexture.height * m_kAspectFactor.y);
        // Centred, then pushed down by 180 pixels scaled by the vertical aspect factor.
        Rect kTexRect = new Rect(AspectRatioEnforcer.xOffset + (Defines.AspectScreenWidth - kTexSize.x) * 0.5f, AspectRatioEnforcer.yOffset + (Defines.AspectScreenHeight - kTexSize.y) * 0.5f + 180 * m_kAspectFactor.y, kTexSize.x, kTexSize.y);

        GUI.DrawTexture(kTexRect, kTexture);
    }
    
    private int m_nTutorialScreen;
}
