// Stand-in for the Unity engine: TextAsset and Font. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// The text of a file under Resources (or one the host gives to an inspector field).
    /// </summary>
    public class TextAsset : Object
    {
        private readonly string m_sText;

        public TextAsset() : this("")
        {
        }

        /// <summary>
        /// host: a text asset with this text.
        /// </summary>
        public TextAsset(string sText)
        {
            m_sText = sText ?? "";
        }

        public string text
        {
            get { return m_sText; }
        }
    }

    /// <summary>
    /// A font; nothing is rendered here, so it only carries its name.
    /// </summary>
    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string sName)
        {
            name = sName;
        }
    }
}
