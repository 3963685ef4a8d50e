/*
 * Optional on-screen list of parser conditions and their values, drawn only while m_bVisible is
 * true.
 */
using UnityEngine;

public class DebugParserValues : MonoBehaviour {

    private bool m_bVisible;
    float m_fPositionX = 15.0f;
    private Texture2D m_kBackground;

    public DebugParserValues() { }
    
    public void Start()
    {
        // Keeps this object alive across scene loads so the overlay persists.
        GameObject.DontDestroyOnLoad(gameObject);
    }
    
    public void Update() {
    }
    
    /// <summary>
    /// Draws each parser condition with its value, 20 px apart. The black background texture is
    /// built once and reused on every GUI call.
    /// </summary>
    private void OnGUI()
    {
        if (!m_bVisible)
        {
            return;
        }

        float fPositionY = 35.0f;

        // The 5000 entries match the 200 x 25 background texture, one color per pixel as SetPixels
        // expects.
        Color[] akColors = new Color[5000];
        for (int i = 0; i < akColors.Length; i++)
        {
            akColors[i] = Color.black;
        }

        if (m_kBackground == null)
        {
            m_kBackground = new Texture2D(200, 25);
            m_kBackground.SetPixels(akColors);
            m_kBackground.Apply();
        }
        Texture2D kBackground = m_kBackground;

        GUIStyle kStyle = new GUIStyle();
        kStyle.normal.background = kBackground;
        kStyle.normal.textColor = Color.white;

        // Rows follow the dictionary's key order, starting at y 35; each label is 25 px high, so
        // neighboring labels overlap by 5 px.
        foreach (string sKey in ParserValues.Conditions.Keys)
        {
            Rect kPosition = new Rect(m_fPositionX, fPositionY, 200, 25);
            GUI.Label(kPosition, sKey + " " + ParserValues.getCondition(sKey), kStyle);
            fPositionY += 20;
        }
    }
}
