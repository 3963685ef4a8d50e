/*
 * Holds one snapshot of game state in private fields, each exposed through a plain get/set
 * property or a Vector3 setter and getter pair, for SaveGame to write and read with
 * BinaryFormatter. Positions are stored as three separate floats and rebuilt into a Vector3 on
 * read. Every collection field starts null except the added-points list, so readers must check
 * them first, and no property validates or copies what it is given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BinaryFormatter writes every instance field of a [Serializable] class, private ones included, so
/// adding, removing or renaming a field here changes the layout of save files written from then on.
/// </summary>
[Serializable]
public class SaveData
{
    // Data for serialization
    private float m_fCharacterPositionX = 0.0f;
    private float m_fCharacterPositionY = 0.0f;
    private float m_fCharacterPositionZ = 0.0f;

    private float m_fMulePositionX = 0.0f;
    private float m_fMulePositionY = 0.0f;
    private float m_fMulePositionZ = 0.0f;

    /// <summary>
    /// Stored on its own beside the character position triple; nothing in this class combines the
    /// two.
    /// </summary>
    private float m_fCharacterOffsetZ = 0.0f;

    /// <summary>
    /// Null on a fresh instance; the int keys and values carry whatever meaning the callers give
    /// them.
    /// </summary>
    private Dictionary<int, int> m_anInventoryItems = null;
    private Dictionary<int, float> m_afTimings = null;

    private int m_nScene = 0;

    // Points
    private int m_nPoints = 0;

    // Money
    private int m_nMoney = 0;

    // Gold
    private int m_nGold = 0;

    // American River
    private int m_nAmericanRiverEastCoordinate = 0;
    private int m_nAmericanRiverSouthCoordinate = 0;
    private int m_nAmericanRiverGoldFound = 0;

    // AddedPointsForMask
    private List<string> m_asAddedPointsIds = new List<string>();

    // Parser Data
    private Dictionary<string, bool> m_abParserValues = null;
    private List<string> m_asCityParserValues = null;
    private List<string> m_asSceneValues = null;

    // Items parsed from GUI
    private LinkedList<string> m_asItems = null;

    // Npc saving
    private Dictionary<int, float[]> m_akNpcs = null;
    /// <summary>
    /// Npc state is spread over parallel collections, per-id dictionaries of arrays plus two plain
    /// lists, and this class never checks that their keys or lengths agree.
    /// </summary>
    private Dictionary<int, Vector2[]> m_akNpcSpawnpoints = null;
    private Dictionary<int, Vector2[]> m_akNpcWaypoints = null;
    private List<float[]> m_afNpcTargetPositions = null;
    private List<int> m_anNpcSpwanPositions = null;

    // Talk to West Jerrod
    private bool m_bWestJerrod = false;

    // Mule
    private string m_sName = string.Empty;
    /// <summary>
    /// Strings start as string.Empty rather than null, so a fresh instance returns empty text from
    /// Name, Date, MuleName and TiedInBarnMule.
    /// </summary>
    private string m_sDate = string.Empty;
    private Lit m_eLit = Lit.None;
    private string m_sMule = string.Empty;
    /// <summary>
    /// The literal 0 is the enum's zero value, whichever member that is.
    /// </summary>
    private Mule.Status m_eMuleStatus = 0;
    private string m_sTiedInBarnMule = string.Empty;
    /// <summary>
    /// The two tie states each keep a scene number and a position triple, stored separately and set
    /// independently.
    /// </summary>
    private int m_nMuleTiedAtBarScene = 0;
    private int m_nMuleTiedInBarnScene = 0;
    private float m_fMuleTiedPositionX = 0.0f;
    private float m_fMuleTiedPositionY = 0.0f;
    private float m_fMuleTiedPositionZ = 0.0f;
    private float m_fMuleTiedInBarnPositionX = 0.0f;
    private float m_fMuleTiedInBarnPositionY = 0.0f;
    private float m_fMuleTiedInBarnPositionZ = 0.0f;

    public SaveData()
    {
    }

    ~SaveData()
    {
    }

    /// <summary>
    /// Each position method is overloaded: the form taking a Vector3 copies its x, y and z into
    /// three fields, and the form with no argument reads them back.
    /// </summary>
    public void position(Vector3 kPosition)
    {
        m_fCharacterPositionX = kPosition.x;
        m_fCharacterPositionY = kPosition.y;
        m_fCharacterPositionZ = kPosition.z;
    }

    public void mulePosition(Vector3 kPosition)
    {
        m_fMulePositionX = kPosition.x;
        m_fMulePositionY = kPosition.y;
        m_fMulePositionZ = kPosition.z;
    }

    public void muleTiedPosition(Vector3 kPosition)
    {
        m_fMuleTiedPositionX = kPosition.x;
        m_fMuleTiedPositionY = kPosition.y;
        m_fMuleTiedPositionZ = kPosition.z;
    }

    public void muleTiedInBarnPosition(Vector3 kPosition)
    {
        m_fMuleTiedInBarnPositionX = kPosition.x;
        m_fMuleTiedInBarnPositionY = kPosition.y;
        m_fMuleTiedInBarnPositionZ = kPosition.z;
    }

    /// <summary>
    /// Returns a new Vector3 on every call; a fresh instance yields (0, 0, 0) since every float
    /// field starts at 0.
    /// </summary>
    public Vector3 position()
    {
        return new Vector3(m_fCharacterPositionX, m_fCharacterPositionY, m_fCharacterPositionZ);
    }

    public Vector3 mulePosition()
    {
        return new Vector3(m_fMulePositionX, m_fMulePositionY, m_fMulePositionZ);
    }

    public Vector3 muleTiedPosition()
    {
        return new Vector3(m_fMuleTiedPositionX, m_fMuleTiedPositionY, m_fMuleTiedPositionZ);
    }

    public Vector3 muleTiedInBarnPosition()
    {
        return new Vector3(m_fMuleTiedInBarnPositionX, m_fMuleTiedInBarnPositionY, m_fMuleTiedInBarnPositionZ);
    }

    /// <summary>
    /// Both accessors hand over the dictionary reference itself, so edits made through the getter
    /// change this save directly, as do later edits to a dictionary that was set.
    /// </summary>
    public Dictionary<int, int> InventoryItems
    {
        get { return m_anInventoryItems; }
        set { m_anInventoryItems = value; }
    }

    public Dictionary<int, float> Timings
    {
        get { return m_afTimings; }
        set { m_afTimings = value; }
    }

    public int Scene
    {
        get { return m_nScene; }
        set { m_nScene = value; }
    }

    public Dictionary<string, bool> ParserConditions
    {
        get { return m_abParserValues; }
        set { m_abParserValues = value; }
    }

    public List<string> CityParserConditions
    {
        get { return m_asCityParserValues; }
        set { m_asCityParserValues = value; }
    }

    public LinkedList<string> ParserItems
    {
        get { return m_asItems; }
        set { m_asItems = value; }
    }

    /// <summary>
    /// Each npc id maps to a float array whose length and layout this class does not fix.
    /// </summary>
    public Dictionary<int, float[]> Npcs
    {
        get { return m_akNpcs; }
        set { m_akNpcs = value; }
    }

    public List<float[]> NpcTargetPositions
    {
        get { return m_afNpcTargetPositions; }
        set { m_afNpcTargetPositions = value; }
    }

    public List<int> NpcSpawnPositions
    {
        get { return m_anNpcSpwanPositions; }
        set { m_anNpcSpwanPositions = value; }
    }

    public float CharacterOffsetZ
    {
        get { return m_fCharacterOffsetZ; }
        set { m_fCharacterOffsetZ = value; }
    }

    public int Points
    {
        get { return m_nPoints; }
        set { m_nPoints = value; }
    }

    public int Money
    {
        get { return m_nMoney; }
        set { m_nMoney = value; }
    }

    public int Gold
    {
        get { return m_nGold; }
        set { m_nGold = value; }
    }

    public List<string> SceneValues
    {
        get { return m_asSceneValues; }
        set { m_asSceneValues = value; }
    }

    public string Name
    {
        get { return m_sName; }
        set { m_sName = value; }
    }

    public string Date
    {
        get { return m_sDate; }
        set { m_sDate = value; }
    }

    /// <summary>
    /// The property takes the same name as its enum type Lit, which C# allows.
    /// </summary>
    public Lit Lit
    {
        get { return m_eLit; }
        set { m_eLit = value; }
    }

    public string MuleName
    {
        get { return m_sMule; }
        set { m_sMule = value; }
    }

    public string TiedInBarnMule
    {
        get { return m_sTiedInBarnMule; }
        set { m_sTiedInBarnMule = value; }
    }

    public Mule.Status MuleStatus
    {
        get { return m_eMuleStatus; }
        set { m_eMuleStatus = value; }
    }

    public int AmericanRiverEastCoordinate
    {
        get { return m_nAmericanRiverEastCoordinate; }
        set { m_nAmericanRiverEastCoordinate = value; }
    }

    public int AmericanRiverSouthCoordinate
    {
        get { return m_nAmericanRiverSouthCoordinate; }
        set { m_nAmericanRiverSouthCoordinate = value; }
    }

    public int AmericanRiverGoldFound
    {
        get { return m_nAmericanRiverGoldFound; }
        set { m_nAmericanRiverGoldFound = value; }
    }

    public bool WestJerrod
    {
        get { return m_bWestJerrod; }
        set { m_bWestJerrod = value; }
    }

    /// <summary>
    /// The only collection that starts non-null, so ids can be added to a fresh instance at once;
    /// assigning null through this setter gives up that guarantee.
    /// </summary>
    public List<string> AddedPointsIds
    {
        get { return m_asAddedPointsIds; }
        set { m_asAddedPointsIds = value; }
    }

    public Dictionary<int, Vector2[]> NpcSpawnpoints
    {
        get { return m_akNpcSpawnpoints; }
        set { m_akNpcSpawnpoints = value; }
    }

    public Dictionary<int, Vector2[]> NpcWaypoints
    {
        get { return m_akNpcWaypoints; }
        set { m_akNpcWaypoints = value; }
    }

    public int MuleTiedAtBarScene
    {
        get { return m_nMuleTiedAtBarScene; }
        set { m_nMuleTiedAtBarScene = value; }
    }

    public int MuleTiedInBarnScene
    {
        get { return m_nMuleTiedInBarnScene; }
        set { m_nMuleTiedInBarnScene = value; }
    }
}
