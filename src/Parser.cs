/*
 * Base for parsers that load semicolon- and line-separated tables into scene and city block
 * dictionaries keyed by their first column, and that turn the ids matching a command into
 * conversation rows. Subclasses collect ids with getIds and addIds, order them with sortIDs, then
 * call evaluateId on each. evaluateId appends text, speaker, sfx, original id and event lines to
 * shared strings and records which ids produced text. idsWithText splits those strings back into
 * one row per id, clears the recorded ids and starts Conversation, so it must follow the
 * evaluateId calls of the same command.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class Parser
{
    //Protected Attributes

    protected Dictionary<string, string[]> m_akSceneBlocks;
    protected Dictionary<string, string[]> m_akCityBlocks;
    protected GameManager m_kGameManager;
    protected CheckConditions m_kCheckConditions;
    /// <summary>
    /// Ids that produced text lines, in order; filled by evaluateId and emptied by idsWithText.
    /// </summary>
    private List<string> m_asTextIds = new List<string>();


    
    //---------------------------------------
    //----------Diangnose--------------------
    //---------------------------------------

    public virtual string[,] text(string sInput)
    {        
        // Default for parsers without text output: an empty 0x0 array.
        return new string[0, 0];
    }

    public virtual string[,] text()
    {
        return new string[0, 0];
    }

    protected void parse(string kInput, int nBlock)
    {
        // Fields and rows are split together, so every row must hold exactly 21 fields; the first
        // 21 entries are the header row and are skipped.
        string[] asEntries = Regex.Split(kInput, ";|\r\n");
        int nColoumn = 0;
        string[] asEntriesNew = new string[21];
        // With 63 entries, entries 21-41 form the first row, flushed at i=42, and entries 42-62
        // form the second, flushed after the loop. A trailing line break adds one empty entry that
        // starts a row with an empty id, which addRow then drops.
        for (int i = 21; i < asEntries.Length; i++)
        {
            // A row is flushed when the next one starts; the final row is added after the loop.
            if ((i % 21) == 0 && i != 21)
            {
                nColoumn = 0;
                addRow(asEntriesNew, nBlock);

                asEntriesNew = new string[21];

            }
            asEntriesNew[nColoumn] = asEntries[i];

            nColoumn++;

        }
        if (nColoumn > 0)
        {
            addRow(asEntriesNew, nBlock);
        }
    }

    public void parseScene(string kInput)
    {
        parse(kInput, 0);
    }
    public void parseCity(string kInput)
    {
        // Index 2 selects the city dictionary; addRow ignores any index other than 0 or 2.
        parse(kInput, 2);
    }

    protected void addRow(string[] asEntries, int nBlockIndex)
    {
        // Rows with an empty id are dropped, and for a duplicate id the first row kept wins.
        if (StringHelper.isStringEmpty(asEntries[0]))
        {
            return;    
        }
        if (nBlockIndex == 0)
        {
            if (!m_akSceneBlocks.ContainsKey(asEntries[0]))
            {
                m_akSceneBlocks.Add(asEntries[0], asEntries);
            }
        }
        else if (nBlockIndex == 2)
        {
            if (!m_akCityBlocks.ContainsKey(asEntries[0]))
            {
                m_akCityBlocks.Add(asEntries[0], asEntries);
            }
        }
    }

    //-------------------------------------------
    //----------Interpretation phase-------------
    //-------------------------------------------

	//Protected Methods
	protected virtual List<string> getIds(string sInput)
	{
        List<string> asIds = new List<string>();
        return asIds;
	}

    protected virtual List<string> getIds()
    {
        return getIds(string.Empty);
    }

	//CommandSearching
	protected void addIds(List<string> asIds, string sInput, Dictionary<string, string[]> akBlocks)
	{
		foreach(string sId in akBlocks.Keys) 
		{
			// Column 5 lists the comma-separated commands that trigger the block.
			if (commandConform(sInput, akBlocks[sId][5]))
			{
				asIds.Add(sId);
			}
		}
	}

    protected void addIds(List<string> asIds, Dictionary<string, string[]> akBlock)
    {
        foreach (string sId in akBlock.Keys)
        {
            asIds.Add(sId);
        }
    }

    //Sorting
    protected void sortIDs(List<string> asIds)	
    {
        string swap = string.Empty;

        // Bubble sort with asIds.Count full passes, ascending by getIdValue; only strictly larger
        // values swap, so ties keep their order.
        for(int c = 0; c < asIds.Count; c++)
        for (int i = 0; i < asIds.Count-1; i++)
        {
            string[] asFirstId = Regex.Split(asIds[i], "_");
            float fFirstIdValue = getIdValue(asFirstId);

            asFirstId = Regex.Split(asIds[i + 1], "_");
            float fSecondIdValue = getIdValue(asFirstId);

            if (fFirstIdValue > fSecondIdValue)
            {
                swap = asIds[i + 1];
                asIds[i + 1] = asIds[i];
                asIds[i] = swap;
            }
        }

    }
    private float getIdValue(string[] asId)
    {
        // Ids need at least two '_'-separated parts, with numbers in parts 1 and 2. "s_3_5" gives
        // 3.05 and "s_3" gives 3, so "s_3" sorts first.
        float fIdValue = float.Parse(asId[1]);
        if (asId.Length >= 3)
        {
            fIdValue += float.Parse(asId[2]) * 0.01f;
        }
        return fIdValue;
    }

    //IdEvaluation (text, etc.)

    protected void evaluateId(string sId, ref string sText, ref string sSpeaker, ref string sSfx, ref string sOriginalId, ref string sEvent,  Dictionary<string, string[]> akBlocks)
    {
        // A goto sends Jerrod walking instead: sText is cleared, and no text, event, look-at or
        // score is handled for this id.
        if (checkGoTo(sId, akBlocks))
        {
            sText = string.Empty;
            return;
        }
        string sTextFromId = textFromId(sId, ref sSpeaker, akBlocks);

        if (sTextFromId != string.Empty)
        {
            // Every appended piece ends in \r\n, so the five strings keep one line per text id and
            // line i of each belongs to the same id.
            sText = sText + sTextFromId;
            m_asTextIds.Add(sId);
            sSfx = sSfx + sfxFromId(sId, akBlocks);
            sOriginalId = sOriginalId + originalId(sId, akBlocks);
            sEvent = sEvent + eventFromId(sId, akBlocks);
        }
        else 
        {
            // Ids without text fire their event at once instead of passing it to the output.
            startEvent(sId, akBlocks);
        }
        lookAt(sId, akBlocks);
		addScore(sId, akBlocks);
    }
    private void lookAt(string sId, Dictionary<string, string[]> akBlocks)
    {
        if (!akBlocks.ContainsKey(sId))
        {
            return;
        }
        // Column 16 holds "x,y" HD-pixel coordinates, which are converted to Unity space for
        // lookAt.
        if (!StringHelper.isStringEmpty(akBlocks[sId][16]))
        {
            string[] asCoordinates = Regex.Split(akBlocks[sId][16], ",");
            int nCoordinateX = System.Convert.ToInt32(asCoordinates[0]);
            int nCoordinateY = System.Convert.ToInt32(asCoordinates[1]);
            Vector2 kCoordinates = new Vector2(nCoordinateX, nCoordinateY);
            m_kGameManager.Jerrod.lookAt(Calculator.HdPixelToUnity(kCoordinates));
        }
    }
    private bool checkGoTo(string sId, Dictionary<string, string[]> akBlocks)
    {
        // A goto applies only under mouse movement and with a non-empty column 15.
        if (GameData.keyboardMovement() || !akBlocks.ContainsKey(sId) || StringHelper.isStringEmpty(akBlocks[sId][15]))
        {
            return false;
        }


        Vector2 kDestination = Vector2.zero;

        // Several destinations separated by || are sorted by distance to Jerrod, and the nearest
        // free tile is used; if none is free, the destination stays Vector2.zero.
        if (akBlocks[sId][15].Contains("||"))
        {
            List<Vector2> kGoTos = new List<Vector2>();
            string[] asDestinations = Regex.Split(akBlocks[sId][15], "\\|\\|");
            for (int i = 0; i < asDestinations.Length; i++)
            {
                kGoTos.Add(goToPosition(asDestinations[i]));
            }
            Tools.sortPointsByDistance(m_kGameManager.Jerrod.getPosition(), kGoTos);
            for (int i = 0; i < kGoTos.Count; i++)
            {
                Vector2 kDest = kGoTos[i];
                if (m_kGameManager.AStarMouseMovement.isTileFree(kDest))
                {
                    kDestination = kGoTos[i];
                    break;
                }
            }
        }
        else
        {
            kDestination = goToPosition(akBlocks[sId][15]);
        }

        Vector2 kGoTo = kDestination;
        DebugDraw.point(kGoTo, Color.yellow, 15);
        m_kGameManager.Jerrod.MovementMouse.startGoTo(kGoTo);
        
        return true;
    }
    private Vector2 goToPosition(string sPosition)
    {
        StringHelper.removeSpacesAtFirstAndLastChar(ref sPosition);

        string[] asCoordinates = Regex.Split(sPosition, ",");
        int nCoordinateX = System.Convert.ToInt32(asCoordinates[0]);
        int nCoordinateY = System.Convert.ToInt32(asCoordinates[1]);
        Vector2 kCoordinates = new Vector2(nCoordinateX, nCoordinateY);
        // Goto targets are converted to screen pixels, unlike look-at targets.
        return Calculator.HdPixelToScreenPixel(kCoordinates);
    }
    protected string textFromId (string sId, ref string sSpeaker, Dictionary<string, string[]> akBlocks)
    {        
        string sText = string.Empty;
        if (akBlocks.ContainsKey(sId)) 
        {            
            string sWords;
            // Column 6 holds the English text and column 7 the other language.
            if (GameData.English)
            {
                sWords = akBlocks[sId][6];
            }
            else
            {
                sWords = akBlocks[sId][7];
            }

            if (!StringHelper.isStringEmpty(sWords))
            {
                sText = sWords + "\r\n";

                string sNameOfNpc = string.Empty;
                string sNpcOrCharacter = akBlocks[sId][3];
                


                // Story-Teller and Jerrod are named directly in column 3. For anyone else, the
                // speaker is the first name in condition column 13 that the spawner knows,
                // translated by LayerNpcDictionary.
                if (sNpcOrCharacter != "Story-Teller" && sNpcOrCharacter != "Jerrod")
                {
                    string sNpcCondition = getNpcCondition(akBlocks[sId][13], m_kGameManager.NPCSpawner.getNpcNames());
                    sNameOfNpc = LayerNpcDictionary.translateNpc(sNpcCondition);

                }
                else
                {
                    sNameOfNpc = sNpcOrCharacter;
                }

                // The speaker gets its own \r\n line so it stays aligned with its text line.
                sSpeaker = sSpeaker + sNameOfNpc + "\r\n";
                
            }
        }
        
        return sText;
    }
    /// <summary>
    /// Uses the same term matching as in DistanceConditions, but against all spawner NPC names, not
    /// only active ones.
    /// </summary>
    private string getNpcCondition(string sConditions, List<string> asNpcs)
    {
        string[] asConditions = Regex.Split(sConditions, "&&|\\|\\|");
        for (int i = 0; i < asConditions.Length; i++)
        {
            string sNpcCondition = asConditions[i];
            StringHelper.removeSpacesAtFirstAndLastChar(ref sNpcCondition);

            foreach (string sNpcName in asNpcs)
            {
                if (sNpcName == sNpcCondition)
                {
                    return sNpcName;
                }
            }
        }
        return string.Empty;
    }
    private string sfxFromId(string sId, Dictionary<string, string[]> akBlocks)
    {
        if (akBlocks.ContainsKey(sId))
        {
            string sSfx = akBlocks[sId][9];
            if (!StringHelper.isStringEmpty(sSfx))
            {
                return sSfx + "\r\n";
            }
        }
        // An empty line is still returned so this string keeps one line per text id; eventFromId
        // and originalId do the same.
        return "\r\n";
    }
    private string eventFromId(string sId, Dictionary<string, string[]> akBlocks)
    {        
        if (akBlocks.ContainsKey(sId))
        {
            string sEvent = akBlocks[sId][14];
            if (!StringHelper.isStringEmpty(sEvent))
            {
                return sEvent + "\r\n";
            }
        }
        return "\r\n";
    }
    private string originalId(string sId, Dictionary<string, string[]> akBlocks)
    {
        if (akBlocks.ContainsKey(sId))
        {
            string sOriginalId = akBlocks[sId][18];
            if (!StringHelper.isStringEmpty(sOriginalId))
            {
                return sOriginalId + "\r\n";
            }            
        }
        return "\r\n";
    }
    public string[,] idsWithText(string sText, string sSpeaker, string sSfx, string sOriginalId, string sEvent, List<string> asIds)
    {
        // Row i is the id whose text gave line i; the ids without text follow.
        List<string> asRowIds = new List<string>(m_asTextIds);
        // Rows follow the order of m_asTextIds, then come the ids from asIds that produced no
        // text.
        asRowIds.AddRange(asIds.FindAll(sId => !m_asTextIds.Contains(sId)));
        // Cleared before the conversation check, so the recorded ids are dropped even when an
        // empty array is returned.
        m_asTextIds.Clear();
        if (!StringHelper.isConversation(sText))
        {
            return new string[0, 0];
        }
        
        // Each string ends in \r\n, so splitting yields one extra empty element: two text ids give
        // an asText of length 3.
        string[] asText = Regex.Split(sText, "\r\n");
        string[] asSpeaker = Regex.Split(sSpeaker, "\r\n");
        string[] asSfx= Regex.Split(sSfx, "\r\n");
        string[] asOriginalId = Regex.Split(sOriginalId, "\r\n");
        string[] asEvent = Regex.Split(sEvent, "\r\n");
        string[,] kOut = new string[asRowIds.Count, 6];

		for (int i = 0; i < asRowIds.Count; i++)
		{

            kOut[i, 0] = asRowIds[i];

            // With two text ids and one silent id, rows 0-1 come from the lines, and row 2 still
            // reads the trailing empty elements. Only from row 3 on does this branch fill empty
            // cells, keeping an event line if one exists.
            if (asText.Length <= i)
            {

                if (asEvent.Length <= i)
                {
                    kOut[i, 1] = string.Empty;
                    kOut[i, 2] = string.Empty;
                    kOut[i, 3] = string.Empty;
                    kOut[i, 4] = string.Empty;
                    kOut[i, 5] = string.Empty;
                }
                else
                {
                    kOut[i, 1] = string.Empty;
                    kOut[i, 2] = string.Empty;
                    kOut[i, 3] = string.Empty;
                    kOut[i, 4] = string.Empty;
                    kOut[i, 5] = asEvent[i];
                }
                continue;
            }   
			kOut[i, 1] = asText[i];
            kOut[i, 2] = asSpeaker[i];
            kOut[i, 3] = asSfx[i];
            kOut[i, 4] = asOriginalId[i];
            kOut[i, 5] = asEvent[i];
		}

        // Conversation starts with asIds, not with the reordered row list.
        Conversation.start(asIds);

		return kOut;
	}
    protected void startEvent(string sId, Dictionary<string, string[]> akBlocks)
    {
        if (!eventFound(sId, akBlocks))
        {
            return;
        }
        // Reference comparison: only the city dictionary instance itself goes to Events.addCity,
        // and every other dictionary is treated as a scene.
        if (akBlocks == m_akCityBlocks)
        {
            Events.addCity(akBlocks[sId][14]);
        }
        else
        {
            Events.addScene(akBlocks[sId][14]);
        }
    }
    protected bool eventFound(string sId, Dictionary<string, string[]> akBlocks)
    {
        if (akBlocks.ContainsKey(sId) && !StringHelper.isStringEmpty(akBlocks[sId][14]))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    protected void addScore(string sId, Dictionary<string, string[]> akBlocks)
    {
        if (!akBlocks.ContainsKey(sId))
        {
            return;
        }

		string sPoints = akBlocks[sId][17];
		// Points in column 17 are granted once per id; GameData.pointsFromId reports whether this
		// id has already paid out.
		if (!StringHelper.isStringEmpty(sPoints) && !GameData.pointsFromId(sId))
		{
			GameData.addPoints(System.Convert.ToInt32(sPoints), sId);
			GameData.PointsSound = true;
		}

    }

    //CommandSearching

    protected bool commandConform(string sInput, string sCommands)
    {
        // The comparison is exact and case-sensitive after trimming the input and each
        // comma-separated command. For example, "look, examine" matches "examine" but not
        // "Examine".
        StringHelper.removeSpacesAtFirstAndLastChar(ref sInput);
        string[] asCommands = Regex.Split(sCommands, ",");
        for (int i = 0; i < asCommands.Length; i++) 
        {
            StringHelper.removeSpacesAtFirstAndLastChar(ref asCommands[i]);
        }
        
        for (int i = 0; i < asCommands.Length; i++)
        {
            if (sInput == asCommands[i])
            {
                return true;
            }
        }
        return false;
    }
}
