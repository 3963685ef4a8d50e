/*
 * Name entry for a save: the text field takes keyboard focus on the first draw. Save writes the
 * game to GameData.SaveSlot with the typed name and a timestamp, and Cancel returns to slot
 * selection.
 */
using UnityEngine;

public class SaveNameMenu : SubMenu {
    private GameManager m_kGameManager;
    private string m_kName;
    private bool m_bFocused;

    public SaveNameMenu() : base(Frame.WideAndFlat)
	{
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
        m_kName = string.Empty;
    }

    public override void draw()
    {
		base.draw();
			
		GUI.SetNextControlName("Textfield");
        drawTextField(20, ref m_kName);
		// Focus is requested only once, so it is not forced back on every GUI pass.
		if(!m_bFocused)
		{
			GUI.FocusControl("Textfield");
			m_bFocused = true;
		}
		
		
		if(drawRightButton(Text.ButtonCancel(), 100))
		{
            m_kMenu.switchMenu(new SaveMenu(), true);
		}
		
		if(drawLeftButton(Text.ButtonSave(), 100))
		{
			save();
			m_kMenu.switchMenu(new MainMenu(), true);
		}
	}
	
	private void save()
	{
		// A 12-hour clock with a designator; 14:05 becomes "02:05 PM".
		string lDate = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm tt");
        m_kGameManager.save(GameData.SaveSlot.ToString(), m_kName, lDate);
	}
}
