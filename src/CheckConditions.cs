/*
 * Filters a list of ids in place by running it through four condition checkers built at
 * construction, two of which receive the GameManager. Each checker removes ids from the same list,
 * so a later checker only sees the ids that earlier ones kept. The two removeIrregularIds
 * overloads run the checkers in different orders. Only the overload that takes an input string
 * passes it on, and only to the distance checker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CheckConditions
{
    #region Private Attributes

    private Conditions          m_kConditions;
    private ItemConditions      m_kItemConditions;
    private DistanceConditions  m_kDistanceConditions;
    private RectangleConditions m_kRectangleConditions;

    #endregion

    public CheckConditions(GameManager kGameManager)
    {
        m_kConditions = new Conditions();
        m_kDistanceConditions = new DistanceConditions(kGameManager);
        m_kItemConditions = new ItemConditions();
        m_kRectangleConditions = new RectangleConditions(kGameManager);
    }
    ~CheckConditions()
    {
    }

    /// <summary>
    /// Order here is item, rectangle, distance (with the input), then the plain block conditions.
    /// </summary>
    public void removeIrregularIds(List<String> asIds, Dictionary<String, String[]> akBlocks, string sInput)
    {
        m_kItemConditions.removeIrregularIds(asIds, akBlocks);
        m_kRectangleConditions.removeIrregularIds(asIds, akBlocks);
        m_kDistanceConditions.removeIrregularIds(asIds, akBlocks, sInput);
        m_kConditions.removeIrregularIds(asIds, akBlocks);
    }
    public void removeIrregularIds(List<String> asIds, Dictionary<String, String[]> akBlocks)
    {
        m_kDistanceConditions.removeIrregularIds(asIds, akBlocks);
        m_kConditions.removeIrregularIds(asIds, akBlocks);
        m_kItemConditions.removeIrregularIds(asIds, akBlocks);
        m_kRectangleConditions.removeIrregularIds(asIds, akBlocks);
    }

    public List<String> getNpcCondition(List<String> asIds, List<String> akNpcs)
    {
        List<String> temp = new List<string>();
        
        for(int i = 0; i < asIds.Count; i++)
        {
            for(int j = 0; j < akNpcs.Count; j++)
            {
            }
        }
        
        return temp;
    }
}
