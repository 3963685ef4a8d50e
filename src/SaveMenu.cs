/*
 * Save-slot picker that reads the save directory once when constructed and builds a caption for
 * each numbered slot. It shows six slots at a time, with arrow buttons to scroll. Save stores the
 * chosen slot number in GameData.SaveSlot and moves on to name entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SaveMenu : SubMenu 
{
	private int m_nSelectedSlot;
    /// <summary>
    /// First slot shown; it never drops below 1, so slot 0 is never offered.
    /// </summary>
    private int m_nStartIndex = 1;
    
	private List<string> m_asSaveGames = new List<string>();
	
    public SaveMenu() : base(Frame.Big)
	{	        
        initSaveSlots();
	}

    private void initSaveSlots()
    {
		string sPath = string.Empty;
			sPath = Application.persistentDataPath;
			sPath += "/Gold Rush! Anniversary/Saves/";
		
		// File names that are not plain integers are skipped.
		string[] files = Directory.GetFiles(string.Empty + sPath, "*");

		SaveGame kSaveGame = new SaveGame();
		int counter = 0;
		
		foreach(string str in files)
		{
			string lid = "/";
			int iLstId = str.LastIndexOf(lid);
			
			string secondHalf = str.Substring(iLstId + 1);
			if(secondHalf == string.Empty)
			{
				// hack for mac, maybe
				continue;
			}
			int tempInt;
			
			// For files named 1, 3 and a non-numeric name, counter becomes 3, so slots 0 to 3 are
			// loaded, and each slot that fails to load shows the empty caption.
			if(int.TryParse(secondHalf, out tempInt) && tempInt > counter)
			{
				counter = tempInt;	
			}		
		}
		
		for(int i = 0; i <= counter; i++)
		{
			string sSlot = i.ToString();
			SaveData kSaveData = null;
			if(!kSaveGame.load(sSlot, ref kSaveData))
			{
				m_asSaveGames.Add(Text.Empty());
				continue;
			}
						
			m_asSaveGames.Add(kSaveData.Name + " " + kSaveData.Date);
		}
    }

    public override void draw()
	{
		base.draw();
		
		string[] asCaptions = new string[6];
		
		for(int i = m_nStartIndex; i < (6 + m_nStartIndex); i++)
		{
			if(i < m_asSaveGames.Count)
			{
				asCaptions[i - m_nStartIndex] = m_asSaveGames[i];	
			}else
			{
				asCaptions[i - m_nStartIndex] = Text.Empty();
			}
		}
		
		m_nSelectedSlot = drawSlots(asCaptions, m_nSelectedSlot);		
		
		if(drawPreviousSlotButton())
		{
			m_nStartIndex = m_nStartIndex > 1 ? m_nStartIndex - 1 : 1;
		}
		
		if(drawNextSlotButton())
		{
			// No upper bound; rows past the last known slot show the empty caption.
			m_nStartIndex = m_nStartIndex + 1;
		}
		
		if(drawRightButton(Text.ButtonCancel(), 450))
		{
			m_kMenu.switchMenu(new MainMenu(), true);
		}
		
		if(drawLeftButton(Text.ButtonSave(), 450))
		{
			// For example, row 2 with start index 3 saves to slot 5.
			GameData.SaveSlot = m_nSelectedSlot + m_nStartIndex;
			m_kMenu.switchMenu(new SaveNameMenu(), true);
		}		
	}
}
