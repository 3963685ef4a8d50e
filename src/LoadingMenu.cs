/*
 * Lists save slots in a big menu and loads the selected one. The constructor finds the highest
 * integer file name in the save folder and tries to load every number from 0 up to it, so the list
 * index equals the save number. draw shows a six-slot window into that list and pages it with the
 * previous and next buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class LoadingMenu : SubMenu
{
    private int m_nStartIndex;
    private int m_nSelectedSlot;
    private GameManager m_kGameManager;
    private System.Collections.Generic.List<string> m_asSaveGames = new System.Collections.Generic.List<string>();
    public LoadingMenu()
        : base(SubMenu.Frame.Big)
    {
        this.initSaveSlots();
        this.m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
    }

    private void initSaveSlots()
    {
        string sPath = Application.persistentDataPath + "/Gold Rush! Anniversary/Saves/";
        // File names that are not plain integers are skipped.
        string[] asFiles = System.IO.Directory.GetFiles(sPath, "*");
        SaveGame saveGame = new SaveGame();
        int nHighestNumber = 0;
        UnityEngine.Debug.Log("Number of Save Files: " + asFiles.Length);
        for (int i = 0; i < asFiles.Length; i++)
        {
            string sFileName = asFiles[i].Substring(asFiles[i].LastIndexOf("/") + 1);
            UnityEngine.Debug.Log("Number_FileName: " + sFileName);
            int nNumber;
            if (int.TryParse(sFileName, out nNumber) && nNumber > nHighestNumber)
            {
                nHighestNumber = nNumber;
            }
        }
        // Example: files "0" and "3" give a highest number of 3 and four entries, with 1 and 2
        // empty. A folder with no numbered files still yields entry 0.
        for (int j = 0; j <= nHighestNumber; j++)
        {
            string sFileName = j.ToString();
            SaveData saveData = null;
            UnityEngine.Debug.Log("Add Load Games");
            if (!saveGame.load(sFileName, ref saveData))
            {
                UnityEngine.Debug.Log("Add empty Load Game");
                this.m_asSaveGames.Add(Text.Empty());
            }
            else
            {
                UnityEngine.Debug.Log("Add Load Game!!! Success");
                this.m_asSaveGames.Add(saveData.Name + " " + saveData.Date);
            }
        }
    }
    public override void draw()
    {
        base.draw();
        string[] asSlots = new string[6];
        // Example: a start index of 2 with five entries shows entries 2 to 4, then three empty
        // slots.
        for (int i = this.m_nStartIndex; i < 6 + this.m_nStartIndex; i++)
        {
            if (i < this.m_asSaveGames.Count)
            {
                asSlots[i - this.m_nStartIndex] = this.m_asSaveGames[i];
            }
            else
            {
                asSlots[i - this.m_nStartIndex] = Text.Empty();
            }
        }
        // The selection is relative to the window; the absolute slot is the selection plus the
        // start index.
        this.m_nSelectedSlot = this.drawSlots(asSlots, this.m_nSelectedSlot);
        if (this.drawPreviousSlotButton())
        {
            this.m_nStartIndex = ((this.m_nStartIndex > 0) ? (this.m_nStartIndex - 1) : 0);
        }
        if (this.drawNextSlotButton())
        {
            // Next has no upper bound, so paging past the list shows empty slots.
            this.m_nStartIndex++;
        }
        if (this.drawRightButton(Text.ButtonCancel(), 450f))
        {
            this.m_kMenu.switchMenu(new MainMenu(), true);
        }
        // An empty slot inside the list still tries to load and logs an error if that fails.
        if (this.drawLeftButton(Text.ButtonLoad(), 450f) && this.m_nSelectedSlot + this.m_nStartIndex < this.m_asSaveGames.Count)
        {
            if (this.m_kGameManager.load((this.m_nSelectedSlot + this.m_nStartIndex).ToString()))
            {
                this.m_kMenu.onEscape();
                this.m_kMenu.close();
            }
            else
            {
                UnityEngine.Debug.LogError(Text.CouldntLoad());
            }
        }
    }
}
