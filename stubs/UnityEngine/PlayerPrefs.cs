// Stand-in for the Unity engine: PlayerPrefs, kept in a plain file under persistentDataPath. Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Settings by key, stored in `persistentDataPath/PlayerPrefs.txt`, one `key<TAB>type<TAB>value` per line
    /// (tab, newline and backslash escaped). Read on first use, written on every Set and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, object> ms_akValues;
        private static string ms_sLoadedFrom;

        /// <summary>
        /// Unity's PlayerPrefs also has DeleteKey and DeleteAll, but this stub has no way to remove
        /// a key once it has been set.
        /// </summary>
        public static bool HasKey(string sKey)
        {
            return values().ContainsKey(sKey);
        }

        public static int GetInt(string sKey)
        {
            return GetInt(sKey, 0);
        }

        public static int GetInt(string sKey, int nDefault)
        {
            object kValue;
            return values().TryGetValue(sKey, out kValue) && kValue is int ? (int)kValue : nDefault;
        }

        public static float GetFloat(string sKey)
        {
            return GetFloat(sKey, 0f);
        }

        public static float GetFloat(string sKey, float fDefault)
        {
            object kValue;
            return values().TryGetValue(sKey, out kValue) && kValue is float ? (float)kValue : fDefault;
        }

        public static string GetString(string sKey)
        {
            return GetString(sKey, "");
        }

        public static string GetString(string sKey, string sDefault)
        {
            object kValue;
            return values().TryGetValue(sKey, out kValue) && kValue is string ? (string)kValue : sDefault;
        }

        public static void SetInt(string sKey, int nValue)
        {
            set(sKey, nValue);
        }

        public static void SetFloat(string sKey, float fValue)
        {
            set(sKey, fValue);
        }

        public static void SetString(string sKey, string sValue)
        {
            set(sKey, sValue ?? "");
        }

        public static void Save()
        {
            StringBuilder kText = new StringBuilder();
            foreach (KeyValuePair<string, object> kPair in values())
            {
                string sType = kPair.Value is int ? "int" : (kPair.Value is float ? "float" : "string");
                string sValue = Convert.ToString(kPair.Value, CultureInfo.InvariantCulture);
                kText.Append(escape(kPair.Key)).Append('\t').Append(sType).Append('\t').Append(escape(sValue)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(filePath(), kText.ToString());
        }

        /// <summary>
        /// Drops what was read, so the next use reads the file again (Engine.reset).
        /// </summary>
        internal static void forget()
        {
            ms_akValues = null;
            ms_sLoadedFrom = null;
        }

        private static void set(string sKey, object kValue)
        {
            values()[sKey] = kValue;
            Save();
        }

        private static string filePath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }

        /// <summary>
        /// The values of the current persistentDataPath, read from its file the first time.
        /// </summary>
        private static Dictionary<string, object> values()
        {
            string sPath = filePath();
            if (ms_akValues != null && ms_sLoadedFrom == sPath)
            {
                return ms_akValues;
            }
            ms_akValues = new Dictionary<string, object>();
            ms_sLoadedFrom = sPath;
            if (!File.Exists(sPath))
            {
                return ms_akValues;
            }
            foreach (string sLine in File.ReadAllLines(sPath))
            {
                string[] asParts = sLine.Split('\t');
                if (asParts.Length != 3)
                {
                    continue;
                }
                string sKey = unescape(asParts[0]);
                string sValue = unescape(asParts[2]);
                switch (asParts[1])
                {
                    case "int":
                        ms_akValues[sKey] = int.Parse(sValue, CultureInfo.InvariantCulture);
                        break;
                    case "float":
                        ms_akValues[sKey] = float.Parse(sValue, CultureInfo.InvariantCulture);
                        break;
                    default:
                        ms_akValues[sKey] = sValue;
                        break;
                }
            }
            return ms_akValues;
        }

        private static string escape(string sText)
        {
            return sText.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string unescape(string sText)
        {
            StringBuilder kResult = new StringBuilder();
            for (int i = 0; i < sText.Length; ++i)
            {
                if (sText[i] != '\\' || i + 1 == sText.Length)
                {
                    kResult.Append(sText[i]);
                    continue;
                }
                char cNext = sText[++i];
                kResult.Append(cNext == 't' ? '\t' : (cNext == 'n' ? '\n' : (cNext == 'r' ? '\r' : cNext)));
            }
            return kResult.ToString();
        }
    }
}
