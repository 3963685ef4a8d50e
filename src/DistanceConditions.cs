/*
 * Filters candidate block ids by how far the player is from the NPC or animal that each block
 * names in its condition column. Both removeIrregularIds overloads read current distances from the
 * NPC spawner and from AnimalCollector around Jerrod's position. They keep only characters whose
 * ParserValues condition is set, then for each id find the first matching NPC, or else animal, and
 * compare its distance with the block's distance column. Failing ids are collected and removed
 * after the loop, and passing NPC ids are registered with Conversation. The overload that takes
 * input also sets the NpcInRange and NpcAround parser conditions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
public class DistanceConditions : Conditions
{
    private GameManager m_kGameManager;

    public DistanceConditions(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
    }

    ~DistanceConditions()
    {
    }

    //--------------------------
    override public void removeIrregularIds(List<string> asIds, Dictionary<string, string[]> akBlocks)
    {
        if (asIds.Count <= 0)
        {
            return;
        }
        // Removal is deferred so the index loop over asIds is not disturbed while it runs.
        List<string> asIdsToRemove = new List<string>();

        Dictionary<string, float> akCharacterDistances = m_kGameManager.NPCSpawner.distancesToPlayer();
        Dictionary<string, float> akAnimalDistances = AnimalCollector.distancesTo(m_kGameManager.Jerrod.getHdPosition());
        List<string> asCurrentNPCs = getCurrentCharacters(akCharacterDistances.Keys);
        List<string> asCurrentAnimals = getCurrentCharacters(akAnimalDistances.Keys);
    
        for (int i = 0; i < asIds.Count; i++)
        {
            string sId = asIds[i];
            // Column 11 holds an optional operator character followed by a number, for example
            // "<200" or ">50".
            string sDistance = akBlocks[asIds[i]][11];
            string NpcCondition = getNpcCondition(sId, akBlocks, asCurrentNPCs);
            string AnimalCondition = getAnimalCondition(sId, akBlocks, asCurrentAnimals);
            // Ids whose conditions name no present NPC or animal are kept untouched.
            if (NpcCondition == string.Empty && AnimalCondition == string.Empty)
            {
                continue;
            }
            char cOperator;
            string sCondition;
            if (!StringHelper.isStringEmpty(sDistance))
            {
                cOperator = sDistance[0];
                sCondition = StringHelper.cutString(sDistance, 1, sDistance.Length);
            }
            else
            {
                // With no distance given, the default ">0" accepts any positive distance.
                cOperator = '>';
                sCondition = "0";
            }

            // An NPC match takes priority, and the animal distance is checked only when no NPC
            // matched.
            if (NpcCondition != string.Empty)
            {
                if (!isConditionValid(float.Parse(sCondition), cOperator, akCharacterDistances[NpcCondition]))
                {
                    asIdsToRemove.Add(sId);
                }
                else
                {
                    // Only passing NPC ids are registered with Conversation; animal ids never are.
                    Conversation.addNpc(NpcCondition, sId);
                }
            }
            else if (!isConditionValid(float.Parse(sCondition), cOperator, akAnimalDistances[AnimalCondition]))
            {
                asIdsToRemove.Add(sId);
            }
    }
    for (int i = 0; i < asIdsToRemove.Count; i++)
    {
        asIds.Remove(asIdsToRemove[i]);
    }
}
    //------------------------------
    public void removeIrregularIds(List<string> asIds, Dictionary<string, string[]> akBlocks, string sInput)
    {
        if (asIds.Count <= 0)
        {
            return;
        }
        // Only the first word is used here, to skip Conversation registration for "examine"
        // commands.
        string[] asCommands = Regex.Split(sInput, " ");
        List<string> asIdsToRemove = new List<string>();

        float fDistance;
        bool bNpcAround = false;
        bool bNpcInRange = false;
        bool bCheckForRectangle = true;

        Dictionary<string, float> akCharacterDistances = m_kGameManager.NPCSpawner.distancesToPlayer();
        Dictionary<string, float> akAnimalDistances = AnimalCollector.distancesTo(m_kGameManager.Jerrod.getHdPosition());
        List<string> asCurrentNPCs = getCurrentCharacters(akCharacterDistances.Keys);
        List<string> asCurrentAnimals = getCurrentCharacters(akAnimalDistances.Keys);

        for (int i = 0; i < asIds.Count; i++)
        {
            string sId = asIds[i];
            string sDistance = akBlocks[asIds[i]][11];
            string NpcCondition = getNpcCondition(sId, akBlocks, asCurrentNPCs);
            string AnimalCondition = getAnimalCondition(sId, akBlocks, asCurrentAnimals);
            if (NpcCondition == string.Empty && AnimalCondition == string.Empty)
            {
                continue;
            }
            // Set as soon as any id names a present NPC or animal, whatever the distance outcome.
            bNpcAround = true;
            // A blank operator falls into the <= branch of isConditionValid.
            char cOperator = ' ';

            fDistance = getDistance(sDistance, sInput);

            // getDistance returns -1 only for "examine boy" without keyboard movement: the id is
            // kept and counted as in range, with no distance check.
            if (fDistance == -1)
            {
                bNpcInRange = true;
                continue;
            }

            if (!StringHelper.isStringEmpty(sDistance))
            {
                cOperator = sDistance[0];
            }
            // A distance value of 150 (the default, or an explicit one) together with a non-empty
            // rectangle column turns off removal for this id, so it stays even when too far.
            if (fDistance == 150f && containsRectangleCondition(sId, akBlocks))
            {
                bCheckForRectangle = false;
            }
            if (NpcCondition != string.Empty)
            {
                if (!isConditionValid(fDistance, cOperator, akCharacterDistances[NpcCondition]) && bCheckForRectangle)
                {
                    asIdsToRemove.Add(sId);

                }
                else
                {
                    if (asCommands[0] != "examine")
                    {
                        Conversation.addNpc(NpcCondition, sId);
                    }
                    // NpcInRange is also set when the id was kept only through the rectangle
                    // exception.
                    bNpcInRange = true;

                }
            }
            else if (!isConditionValid(fDistance, cOperator, akAnimalDistances[AnimalCondition]) && bCheckForRectangle)
            {
                asIdsToRemove.Add(sId);

            }

            // Reset so that the rectangle exception covers one id only.
            bCheckForRectangle = true;
        
        
        } //for asIds
        
        for (int i = 0; i < asIdsToRemove.Count; i++) 
        {
            asIds.Remove(asIdsToRemove[i]);
        }
        // Published after the loop, so both flags reflect every id of this call.
        ParserValues.addCondition("NpcInRange", bNpcInRange);
        ParserValues.addCondition("NpcAround", bNpcAround);
    }

    private bool containsRectangleCondition(string sId, Dictionary<string, string[]> akBlocks)
    {
        // Column 12 is the rectangle condition; only whether it is non-empty matters here.
        return !StringHelper.isStringEmpty(akBlocks[sId][12]);
    }

    /// <summary>
    /// Only '&gt;' means strictly farther than the threshold; every other character, including ' ',
    /// means within it (&lt;=). For example, "&lt;150" passes against 120 and fails against 151.
    /// </summary>
    private bool isConditionValid(float fCondition, char cOperator, float fDistance)
    {
        if (cOperator == '>')
        {
            if (fDistance > fCondition)
            {
                return true;
            }
        }
        else
        {
            if (fDistance <= fCondition)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A non-empty condition returns the number after its first character, so "&gt;80" gives 80.
    /// Without one, the exact input "examine boy" gives 300 under keyboard movement or -1
    /// otherwise, and any other input gives 150.
    /// </summary>
    private float getDistance(string sCondition, string sInput)
    {
        string[] asCommands = Regex.Split(sInput, " ");
        float fDistance;

        if (!StringHelper.isStringEmpty(sCondition))
        {
            string sSign = StringHelper.cutString(sCondition, 1, sCondition.Length);
            fDistance = float.Parse(sSign);
            return fDistance;
        }

        if (sInput == "examine boy")
        {
            fDistance = GameData.keyboardMovement() ? 300f : -1;
        }
        else
        {
            fDistance = 150f;
        }
        return fDistance;
    }
    
    /// <summary>
    /// Keeps only the keys whose ParserValues condition is true.
    /// </summary>
    private List<string> getCurrentCharacters(Dictionary<string, float>.KeyCollection asKeys)
    {
        List<string> asCurrentCharacters = new List<string>();
        foreach (string sKey in asKeys)
        {
            if (ParserValues.getCondition(sKey))
            {
                asCurrentCharacters.Add(sKey);
            }
        }
        return asCurrentCharacters;
    }

    /// <summary>
    /// Splits column 13 on &amp;&amp; and ||, trims spaces from each term and returns the first
    /// term equal to a current NPC name. In "guard &amp;&amp; night", "guard" is returned if it is
    /// current, but a term such as "!guard" never matches. Returns empty when nothing matches.
    /// </summary>
    private string getNpcCondition(string sId, Dictionary<string, string[]> akBlocks, List<string> asNpcs)
    {
        string[] asConditions = Regex.Split(akBlocks[sId][13], "&&|\\|\\|");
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

    /// <summary>
    /// Uses the same term matching as getNpcCondition, but against the current animal names.
    /// </summary>
    private string getAnimalCondition(string sId, Dictionary<string, string[]> akBlocks, List<string> asAnimals)
    {
        string[] asConditions = Regex.Split(akBlocks[sId][13], "&&|\\|\\|");
        for (int i = 0; i < asConditions.Length; i++) 
        {
            
            
            string sAnimalCondition = asConditions[i];
            StringHelper.removeSpacesAtFirstAndLastChar(ref sAnimalCondition);

            foreach (string sName in asAnimals)
            {
                
                if (sName == sAnimalCondition)
                {
                    return sName;
                }
            }
        }
        return string.Empty;
    }
}
