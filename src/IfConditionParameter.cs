/// <summary>
/// Holds the game state that If conditions are checked against: the Ego position, named boolean
/// flags, named integer values and an inventory list. Each add method replaces any earlier entry
/// for the same key or item, so repeated adds never duplicate. Lookups do not throw on a missing
/// key: isset returns false and value returns 999.
/// </summary>
public class IfConditionParameter {
    private uint m_unEgoPositionX;
    private uint m_unEgoPositionY;
    private System.Collections.Generic.Dictionary<string, bool> m_kIssets = new System.Collections.Generic.Dictionary<string, bool>();
    private System.Collections.Generic.Dictionary<string, int> m_kValues = new System.Collections.Generic.Dictionary<string, int>();
    private System.Collections.Generic.LinkedList<string> m_kInventory = new System.Collections.Generic.LinkedList<string>();

    ~IfConditionParameter() {
    }

    public void egoPosition(uint unEgoPositionX, uint unEgoPositionY) {
        m_unEgoPositionX = unEgoPositionX;
        m_unEgoPositionY = unEgoPositionY;
    }

    public uint egoPositionX() {
        return m_unEgoPositionX;
    }

    public uint egoPositionY() {
        return m_unEgoPositionY;
    }

    public void addIsset(string kKey, bool bIsset) {
        removeIsset(kKey);
        m_kIssets.Add(kKey, bIsset);
    }

    private void removeIsset(string kKey) {
        if (m_kIssets.ContainsKey(kKey)) {
            m_kIssets.Remove(kKey);
        }
    }

    public bool isset(string kKey) {
        if (!m_kIssets.ContainsKey(kKey)) {
            return false;
        }
        return m_kIssets[kKey];
    }

    public void addValue(string kKey, int nValue) {
        removeValue(kKey);
        m_kValues.Add(kKey, nValue);
    }

    private void removeValue(string kKey) {
        if (m_kValues.ContainsKey(kKey)) {
            m_kValues.Remove(kKey);
        }
    }

    public int value(string kKey) {
        if (!m_kValues.ContainsKey(kKey)) {
            // With this default a missing key passes comparisons such as '> 5' or '!= 0' and fails
            // '< 5' or '= 0'.
            return 999;
        }
        return m_kValues[kKey];
    }

    public void addInventory(string kItem) {
        // Removing first moves a re-added item to the end of the list instead of storing it twice.
        removeInventory(kItem);
        m_kInventory.AddLast(kItem);
    }

    private void removeInventory(string kItem) {
        if (has(kItem)) {
            m_kInventory.Remove(kItem);
        }
    }

    public bool has(string kItem) {
        return m_kInventory.Contains(kItem);
    }

}
