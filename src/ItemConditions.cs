/// <summary>
/// Drops ids whose item condition in column 10 is set and fails checkCondition, and evaluates a
/// single item term against ParserValues.Items, where a leading '!' negates the result. Money and
/// Gold are refreshed first: just before the lookup they are added to or removed from the items
/// according to whether GameData says the player can currently buy with money or with gold.
/// </summary>
public class ItemConditions : Conditions
{
        ~ItemConditions()
        {
        }

        override public void removeIrregularIds(System.Collections.Generic.List<string> asIds, System.Collections.Generic.Dictionary<string, string[]> akBlocks)
        {
            System.Collections.Generic.List<string> asIdsToRemove = new System.Collections.Generic.List<string>();
            for (int i = 0; i < asIds.Count; i++)
            {
                string sCheckItem = akBlocks[asIds[i]][10];
                // Ids with an empty item column always stay.
                if (!StringHelper.isStringEmpty(sCheckItem) && !checkCondition(sCheckItem))
                {
                    asIdsToRemove.Add(asIds[i]);
                    continue;
                }

            }

            for (int i = 0; i < asIdsToRemove.Count; i++)
            {
                asIds.Remove(asIdsToRemove[i]);
            }
        }

        override protected bool evaluateCondition(string sItem)
        {
            StringHelper.removeSpacesAtFirstAndLastChar(ref sItem);
            // The term must be non-empty after trimming, since sItem[0] is read unchecked.
            bool bNegation = sItem[0] == '!' ? true : false;
            string sItemName = bNegation ? StringHelper.cutString(sItem, 1, sItem.Length) : sItem;

            if (sItemName == "Money")
            {
                if (GameData.canBuy())
                {
                    ParserValues.addItem("Money");
                }
                else
                {
                    ParserValues.removeItem("Money");
                }
            }
            else if (sItemName == "Gold")
            {
                if (GameData.canBuyForGold())
                {
                    ParserValues.addItem("Gold");
                }
                else
                {
                    ParserValues.removeItem("Gold");
                }
            }

            if (bNegation)
            {
                return !ParserValues.Items.Contains(sItemName);
            }
            else
            {
                return ParserValues.Items.Contains(sItemName);
            }
        }
}
