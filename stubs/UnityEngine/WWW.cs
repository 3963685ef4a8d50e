// Stand-in for the Unity engine: WWW (local files only) and AsyncOperation. Not Unity's code; written from the game's callers.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A local file path or file:// URL is read at once; there is no network here.
    /// </summary>
    public class WWW : IDisposable
    {
        private readonly byte[] m_akBytes;
        private readonly string m_sError;

        public WWW(string sUrl)
        {
            string sPath = sUrl;
            if (sUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                sPath = Uri.UnescapeDataString(sUrl.Substring("file://".Length));
            }
            else if (sUrl.Contains("://"))
            {
                m_sError = "no network here";
                return;
            }
            try
            {
                m_akBytes = File.ReadAllBytes(sPath);
            }
            catch (Exception kException)
            {
                m_sError = kException.Message;
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        /// <summary>
        /// null when the file was read.
        /// </summary>
        public string error
        {
            get { return m_sError; }
        }

        public byte[] bytes
        {
            get { return m_akBytes ?? new byte[0]; }
        }

        public string text
        {
            get { return m_akBytes == null ? "" : Encoding.UTF8.GetString(m_akBytes); }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A finished operation (levels load at once here).
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }
}
