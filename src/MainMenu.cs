/*
 * Draws the main menu's buttons 75 units apart, each opening its submenu. Resume and Save are
 * greyed out in level 245 or after the player has died.
 */
using UnityEngine;

public class MainMenu : SubMenu
{
    public MainMenu() : base(SubMenu.Frame.Small)
    {
    }
    public static string m_kStartScene = string.Empty;
    public override void draw()
    {
        base.draw();
        // GUI.enabled stays false only until the reset below, so New Game stays usable in both
        // cases.
        if (Application.loadedLevel == 245 || GameData.JerrodDied)
        {
            GUI.enabled = false;
        }
        if (drawButton(Text.ButtonResume(), 35f))
        {
            // Resume only closes the menu and opens no submenu.
            m_kMenu.close();
        }
        GUI.enabled = true;
        if (drawButton(Text.ButtonStartNewGame(), 110f))
        {
            m_kMenu.switchMenu(new TutorialMenu(), true);
        }
        if (Application.loadedLevel == 245 || GameData.JerrodDied)
        {
            GUI.enabled = false;
        }
        if (drawButton(Text.ButtonSaveGame(), 185f))
        {
            m_kMenu.switchMenu(new SaveMenu(), true);
        }
        GUI.enabled = true;
        if (drawButton(Text.ButtonLoadGame(), 260f))
        {
            m_kMenu.switchMenu(new LoadingMenu(), true);
        }
        if (drawButton(Text.ButtonOptions(), 335f))
        {
            m_kMenu.switchMenu(new OptionsMenu(), true);
        }
        if (drawButton(Text.ButtonCredits(), 410f))
        {
            m_kMenu.switchMenu(new CreditsMenu(), true);
        }
        if (drawButton(Text.ButtonQuit(), 485f))
        {
            m_kMenu.switchMenu(new QuitGameMenu(), true);
        }
    }
}
