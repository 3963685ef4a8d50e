/*
 * Removes ids whose condition text in block column 13 evaluates to false. A condition is one flag
 * name, optionally negated with '!', or several joined by && or ||, and each flag is looked up in
 * ParserValues.Conditions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Conditions
{
    #region Public Methods

    public Conditions()
    {
    }
    ~Conditions()
    {
    }

    public virtual void removeIrregularIds(List<String> asIds, Dictionary<String, String[]> akBlocks)
    {
        List<String> temp = new List<string>();

        for (int i = 0; i < asIds.Count; i++)
        {
            // Each id must have a block in the dictionary with at least 14 columns, otherwise the
            // dictionary or array lookup throws; an empty column keeps the id.
            string aColumn = akBlocks[asIds[i]][13];
            if (!StringHelper.isStringEmpty(aColumn) && !checkCondition(aColumn))
            {
                temp.Add(asIds[i]);
            }
        }

        // Removal happens after the scan so the list does not shift while it is being indexed;
        // Remove drops the first matching entry.
        for (int i = 0; i < temp.Count; i++)
        {
            asIds.Remove(temp[i]);
        }
    }
    #endregion
    #region Protected Methods

    protected virtual bool checkCondition(String sCondition)
    {
        // && is tested first, so a string holding both operators is split only on &&.
        if (sCondition.Contains("&&"))
        {
            return checkAndCondition(sCondition);
        }
        else if (sCondition.Contains("||"))
        {
            return checkOrCondition(sCondition);
        }

        return evaluateCondition(sCondition);
    }
    protected bool checkAndCondition(String sCondition)
    {
        String[] temp = Regex.Split(sCondition, "&&");
        for (int i = 0; i < temp.Length; i++)
        {
            if (StringHelper.isStringEmpty(temp[i]))
            {
                continue;
            }

            if (!evaluateCondition(temp[i]))
            {
                return false;
            }
        }

        return true;
    }
    protected bool checkOrCondition(String sCondition)
    {      
        // Splitting on a single pipe turns "a||b" into "a", "", "b"; the empty middle piece is
        // skipped below.
        String[] temp = Regex.Split(sCondition, "\\|");
        for (int i = 0; i < temp.Length; i++)
        {
            if (StringHelper.isStringEmpty(temp[i]))
            {
                continue;
            }
            if (evaluateCondition(temp[i]))
            {
                return true;
            }
        }
        return false;
    }
    protected virtual bool evaluateCondition(String sCondition)
    {
        if (StringHelper.isStringEmpty(sCondition))
        {
            return false;
        }

        StringHelper.removeSpacesAtFirstAndLastChar(ref sCondition);

        bool bBoolean = sCondition[0] == '!' ? true : false;
        String sConditionString = bBoolean ? StringHelper.cutString(sCondition, 1, sCondition.Length) : sCondition;

        // An unknown flag counts as false, so "x" gives false and "!x" gives true.
        if (!ParserValues.Conditions.ContainsKey(sConditionString))
        {
            return bBoolean;
        }
        if (bBoolean)
        {
            return !ParserValues.Conditions[sConditionString];
        }
        return ParserValues.Conditions[sConditionString];
    }
    #endregion
}
