/// <summary>
/// Builds a table of event ids and their text from two block dictionaries, scene blocks and city
/// blocks, both created empty in the constructor. text() takes the filtered ids from getIds, sorts
/// them, and runs evaluateId on each id against both dictionaries, building five text parts by
/// reference that idsWithText turns into the result.
/// </summary>
public class EventParser : Parser {
    public EventParser(GameManager kGameManager) {
        m_kGameManager = kGameManager;
        m_kCheckConditions = new CheckConditions(kGameManager);
        m_akSceneBlocks = new System.Collections.Generic.Dictionary<string, string[]>();
        m_akCityBlocks = new System.Collections.Generic.Dictionary<string, string[]>();
    }

    ~EventParser() {
    }

    public override string[,] text() {
        System.Collections.Generic.List<string> kIds = getIds();
        string kPart1 = string.Empty;
        string kPart2 = string.Empty;
        string kPart3 = string.Empty;
        string kPart4 = string.Empty;
        string kPart5 = string.Empty;
        // With no ids, a 0 by 0 array is returned before any sorting or evaluation.
        if (kIds.Count <= 0) {
            return new string[0, 0];
        }
        sortIDs(kIds);
        for (int i = 0; i < kIds.Count; i++) {
            string kId = kIds[i];
            // For each id the scene dictionary is evaluated before the city one, and both calls
            // share the same five parts.
            evaluateId(kId, ref kPart1, ref kPart2, ref kPart3, ref kPart4, ref kPart5, m_akSceneBlocks);
            evaluateId(kId, ref kPart1, ref kPart2, ref kPart3, ref kPart4, ref kPart5, m_akCityBlocks);
        }
        return idsWithText(kPart1, kPart2, kPart3, kPart4, kPart5, kIds);
    }

    protected override System.Collections.Generic.List<string> getIds() {
        System.Collections.Generic.List<string> kIds = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> kCityIds = new System.Collections.Generic.List<string>();
        addIds(kIds, m_akSceneBlocks);
        // Each list is filtered against its own dictionary before they are joined, so city ids
        // come after all scene ids.
        m_kCheckConditions.removeIrregularIds(kIds, m_akSceneBlocks);
        addIds(kCityIds, m_akCityBlocks);
        m_kCheckConditions.removeIrregularIds(kCityIds, m_akCityBlocks);
        kIds.AddRange(kCityIds);
        return kIds;
    }

    public bool empty() {
        return false;
    }

}
