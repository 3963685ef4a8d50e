/*
 * Confirmation screen on the big frame, where Yes quits the application and No returns to the main
 * screen.
 */
using UnityEngine;

public class QuitGameMenu : SubMenu 
{
    public QuitGameMenu() : base(Frame.Big) 
	{
	}

	public override void draw()
	{
		base.draw();
		
		drawLabel(Text.ConfirmationDialogQuit(), 150);
		
		if(drawLeftButton(Text.Yes(), 250))
		{
			Application.Quit();
		}
		
		if(drawRightButton(Text.No(), 250))
		{
			m_kMenu.switchMenu(new MainMenu(), true);
		}
	}
}
