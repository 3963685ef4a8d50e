/*
 * Loads one level per area from a single new game by handing "sgload" and the level number to the
 * parser. For each level it checks the level number and the scene script's class, named "Scene"
 * plus the number. It also checks the type of the first City component found among the live
 * objects. The area conditions are cleared before each load and, after half a second of play,
 * filtered down to the five area names, so only the ones this load added are compared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Xunit;

public class LevelsTests
{
    [Fact]
    public void EachAreaLevelLoadedFromTheStartRunsItsAreaLogicAndSetsItsAreaCondition()
    {
        GameHost kHost = TestHost.newGame();
        // level, its area logic, the area condition it sets (null: not checked)
        object[,] akAreas = {
            { 10, typeof(Brooklyn), "Brooklyn" }, { 42, typeof(Ship), "Ship" }, { 51, typeof(Jungle), null },
            { 114, typeof(Camp), "Camp" }, { 146, typeof(Mine), "Mine" }, { 75, typeof(WestAmerica), "WestAmerica" },
            { 5, typeof(City), "" } };
        string[] asAreaNames = { "Brooklyn", "Ship", "Camp", "Mine", "WestAmerica" };

        for (int i = 0; i < akAreas.GetLength(0); i++)
        {
            int nLevel = (int)akAreas[i, 0];
            ParserValues.CityConditions = new List<string>();
            Tools.findGameObject<GameManager>("GameManager").ParserInput.parse("sgload " + nLevel);
            kHost.run(0.5f);

            GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
            Assert.Equal(nLevel, Application.loadedLevel);
            Assert.Equal("Scene" + nLevel, kGameManager.Scene.GetType().Name);
            City kCity = null;
            foreach (GameObject kObject in Engine.liveObjects())
            {
                kCity = kCity ?? kObject.GetComponent<City>();
            }
            Assert.Equal((Type)akAreas[i, 1], kCity.GetType());
            if (akAreas[i, 2] != null)
            {
                // Level 5 expects the empty string, so it must add none of the five names.
                // Jungle's null skips this check.
                List<string> asAreaConditions = ParserValues.CityConditions.FindAll(sCondition => Array.IndexOf(asAreaNames, sCondition) >= 0);
                Assert.Equal((string)akAreas[i, 2], string.Join(",", asAreaConditions));
            }
        }
    }
}
