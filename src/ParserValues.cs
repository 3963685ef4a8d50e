using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The condition store of the parser: every text row and level script reads it. Conditions holds
/// the flags of the current level, CityConditions the names that last across levels (area and
/// story state) and Items the parser names of the items held.
/// An area (city) condition is also kept in Conditions as true, because the text rows read only
/// Conditions (Conditions.evaluateCondition); getCondition sees it either way.
/// </summary>
public static class ParserValues
{
    /// <summary>
    /// Condition names Scene43 uses; they are the same strings the other levels write literally.
    /// </summary>
    public const string Storm = "Storm";
    public const string FifthsMap = "FifthsMap";
    public const string AfterStorm = "AfterStorm";
    public const string BurningCoal = "BurningCoal";
    public const string AfterBurningCoal = "AfterBurningCoal";
    public const string LowOnFoodMessage = "LowOnFoodMessage";
    public const string JerrodFlyAway = "JerrodFlyAway";
    public const string JerrodDead = "JerrodDead";

    private static Dictionary<string, bool> ms_abConditions = new Dictionary<string, bool>();
    private static List<string> ms_asCityConditions = new List<string>();
    private static LinkedList<string> ms_asItems = new LinkedList<string>();

    /// <summary>
    /// Makes sure the three stores exist. What they already hold is kept, so a second call (the
    /// Initializer of a later level) loses nothing; a new game clears them with clearCity and
    /// clearConditions.
    /// </summary>
    public static void initialize()
    {
        if (ms_abConditions == null)
        {
            ms_abConditions = new Dictionary<string, bool>();
        }

        if (ms_asCityConditions == null)
        {
            ms_asCityConditions = new List<string>();
        }

        if (ms_asItems == null)
        {
            ms_asItems = new LinkedList<string>();
        }

        mirrorCityConditions();
    }

    #region Conditions
    public static void addCondition(string sName)
    {
        addCondition(sName, true);
    }

    /// <summary>
    /// Sets the flag to the value, overwriting an earlier one.
    /// </summary>
    public static void addCondition(string sName, bool bValue)
    {
        ms_abConditions[sName] = bValue;
    }

    /// <summary>
    /// True when the flag is set to true or the name is an area condition; unknown names are false.
    /// </summary>
    public static bool getCondition(string sName)
    {
        bool bValue;
        if (ms_abConditions.TryGetValue(sName, out bValue) && bValue)
        {
            return true;
        }

        return ms_asCityConditions.Contains(sName);
    }

    /// <summary>
    /// Removes a level flag. An area condition of that name stays set; removeCityCondition ends it.
    /// </summary>
    public static void removeCondition(string sName)
    {
        ms_abConditions.Remove(sName);

        if (ms_asCityConditions.Contains(sName))
        {
            ms_abConditions[sName] = true;
        }
    }

    /// <summary>
    /// Drops the flags of the level being left and keeps the area conditions.
    /// </summary>
    public static void removeConditions()
    {
        ms_abConditions.Clear();
        mirrorCityConditions();
    }

    /// <summary>
    /// Drops every flag, the copies of the area conditions included (callers clear the area
    /// conditions with clearCity at the same time).
    /// </summary>
    public static void clearConditions()
    {
        ms_abConditions.Clear();
    }
    #endregion

    #region City Conditions
    /// <summary>
    /// Adds a condition that lasts across levels; a name already held is not added twice.
    /// </summary>
    public static void addCityCondition(string sName)
    {
        if (!ms_asCityConditions.Contains(sName))
        {
            ms_asCityConditions.Add(sName);
        }

        ms_abConditions[sName] = true;
    }

    public static void removeCityCondition(string sName)
    {
        ms_asCityConditions.RemoveAll(s => s == sName);
        ms_abConditions.Remove(sName);
    }

    public static void clearCity()
    {
        for (int i = 0; i < ms_asCityConditions.Count; i++)
        {
            ms_abConditions.Remove(ms_asCityConditions[i]);
        }

        ms_asCityConditions.Clear();
    }
    #endregion

    #region Items
    /// <summary>
    /// Adds the parser name of an item; a name already held is ignored, so one drop removes it.
    /// </summary>
    public static void addItem(string sName)
    {
        if (!ms_asItems.Contains(sName))
        {
            ms_asItems.AddLast(sName);
        }
    }

    public static void removeItem(string sName)
    {
        ms_asItems.Remove(sName);
    }

    /// <summary>
    /// True when the item with this id (an index into Defines.Items.Names) is held.
    /// </summary>
    public static bool containItem(int nId)
    {
        if (nId < 0 || nId >= Defines.Items.Names.Length)
        {
            return false;
        }

        return ms_asItems.Contains(Tools.ItemName(nId));
    }
    #endregion

    #region Properties
    /// <summary>
    /// The live table itself, not a copy: scripts remove keys from it before saving. Setting it (a
    /// loaded game) copies the area conditions into the new table.
    /// </summary>
    public static Dictionary<string, bool> Conditions
    {
        get { return ms_abConditions; }
        set
        {
            ms_abConditions = value ?? new Dictionary<string, bool>();
            mirrorCityConditions();
        }
    }

    /// <summary>
    /// Setting it (a loaded game) drops the copies of the old area conditions from Conditions and
    /// adds those of the new ones.
    /// </summary>
    public static List<string> CityConditions
    {
        get { return ms_asCityConditions; }
        set
        {
            List<string> asNew = value ?? new List<string>();

            for (int i = 0; i < ms_asCityConditions.Count; i++)
            {
                if (!asNew.Contains(ms_asCityConditions[i]))
                {
                    ms_abConditions.Remove(ms_asCityConditions[i]);
                }
            }

            ms_asCityConditions = asNew;
            mirrorCityConditions();
        }
    }

    public static LinkedList<string> Items
    {
        get { return ms_asItems; }
    }
    #endregion

    private static void mirrorCityConditions()
    {
        for (int i = 0; i < ms_asCityConditions.Count; i++)
        {
            ms_abConditions[ms_asCityConditions[i]] = true;
        }
    }
}
