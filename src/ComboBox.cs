using UnityEngine;

/// <summary>
/// A drop-down list for the menus: a button showing the current entry; a click on it opens the
/// list of entries below it, a click on an entry selects it and closes the list, and a second
/// click on the button closes the list unchanged. Only one list is open at a time.
/// Draw it with List in every OnGUI pass.
/// </summary>
public class ComboBox
{
    /// <summary>
    /// The list that is open, if any.
    /// </summary>
    private static ComboBox ms_kOpenComboBox = null;

    private int m_nSelectedIndex;
    private bool m_bIsClickedComboButton = false;

    public ComboBox(int nSelectedIndex)
    {
        m_nSelectedIndex = nSelectedIndex;
    }

    /// <summary>
    /// Draws the button (with sButtonText, in kButtonStyle) and, while open, the entries in one
    /// column below it (kBoxStyle's background behind them, each entry in kListStyle, as high as the
    /// button). Returns the selected index.
    /// </summary>
    public int List(Rect kRect, string sButtonText, GUIContent[] akListContent, GUIStyle kButtonStyle, GUIStyle kBoxStyle, GUIStyle kListStyle)
    {
        // Another list was opened since the last pass.
        if (m_bIsClickedComboButton && ms_kOpenComboBox != this)
        {
            m_bIsClickedComboButton = false;
        }

        if (GUI.Button(kRect, sButtonText, kButtonStyle))
        {
            m_bIsClickedComboButton = !m_bIsClickedComboButton;
            ms_kOpenComboBox = m_bIsClickedComboButton ? this : null;
        }

        if (m_bIsClickedComboButton && akListContent != null && akListContent.Length > 0)
        {
            Rect kListRect = new Rect(kRect.x, kRect.y + kRect.height, kRect.width, kRect.height * akListContent.Length);

            if (kBoxStyle != null && kBoxStyle.normal != null && kBoxStyle.normal.background != null)
            {
                GUI.DrawTexture(kListRect, kBoxStyle.normal.background);
            }

            string[] asEntries = new string[akListContent.Length];
            for (int i = 0; i < akListContent.Length; i++)
            {
                asEntries[i] = akListContent[i] == null ? string.Empty : akListContent[i].text;
            }

            // No entry is marked, so a click on any entry, the current one included, is seen.
            int nClicked = GUI.SelectionGrid(kListRect, -1, asEntries, 1, kListStyle);
            if (nClicked >= 0)
            {
                m_nSelectedIndex = nClicked;
                m_bIsClickedComboButton = false;
                ms_kOpenComboBox = null;
            }
        }

        return m_nSelectedIndex;
    }

    /// <summary>
    /// True while the list is open, from the click on the button until an entry is chosen or the
    /// button is clicked again.
    /// </summary>
    public bool IsClickedComboButton
    {
        get { return m_bIsClickedComboButton; }
    }
}
