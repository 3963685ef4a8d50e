// Stand-in for the Unity engine: Resources, assets by path (registered prefabs, files, blank placeholders). Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads by path without extension: a prefab the host registered; else a file under RootPath (`path.txt` as
    /// TextAsset, `path.png` as Texture2D); else, when a type is asked for, a blank placeholder of that type named
    /// after the path, so missing art and audio never stop the game. Loaded assets are cached per path and type.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Placeholder textures are 64x64 white: small and cheap, yet not so tiny that code which lays out icons
        /// by texture size (InputMouse, ItemInspector) gets degenerate rectangles.
        /// </summary>
        private const int PlaceholderTextureSize = 64;
        private const float PlaceholderClipSeconds = 2f;
        private static readonly Dictionary<string, GameObject> ms_akPrefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(string, Type), Object> ms_akCache = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// host: the folder that holds Assets/Resources.
        /// </summary>
        public static string RootPath { get; set; } = "";

        /// <summary>
        /// host: makes Load(path) return this prefab (made with Engine.createPrefab).
        /// </summary>
        public static void register(string sPath, GameObject kPrefab)
        {
            ms_akPrefabs[sPath] = kPrefab;
        }

        /// <summary>
        /// A registered prefab or a text or PNG file; null (with a warning) when nothing has this path.
        /// </summary>
        public static Object Load(string sPath)
        {
            return Load(sPath, typeof(Object));
        }

        public static T Load<T>(string sPath) where T : Object
        {
            return Load(sPath, typeof(T)) as T;
        }

        public static Object Load(string sPath, Type kType)
        {
            Object kAsset;
            if (ms_akCache.TryGetValue((sPath, kType), out kAsset) && ((object)kAsset == null || kAsset != null))
            {
                return kAsset;
            }
            kAsset = find(sPath, kType) ?? placeholder(sPath, kType);
            if ((object)kAsset == null)
            {
                Debug.LogWarning("Resources.Load: nothing at \"" + sPath + "\"");
            }
            ms_akCache[(sPath, kType)] = kAsset;
            return kAsset;
        }

        internal static void reset()
        {
            ms_akPrefabs.Clear();
            ms_akCache.Clear();
        }

        private static Object find(string sPath, Type kType)
        {
            GameObject kPrefab;
            if (ms_akPrefabs.TryGetValue(sPath, out kPrefab) && kType.IsAssignableFrom(typeof(GameObject)))
            {
                return kPrefab;
            }
            string sFile = Path.Combine(RootPath, sPath.Replace('/', Path.DirectorySeparatorChar));
            if (kType.IsAssignableFrom(typeof(TextAsset)) && File.Exists(sFile + ".txt"))
            {
                TextAsset kText = new TextAsset(File.ReadAllText(sFile + ".txt"));
                kText.name = Path.GetFileName(sPath);
                return kText;
            }
            if (kType.IsAssignableFrom(typeof(Texture2D)) && File.Exists(sFile + ".png"))
            {
                Texture2D kTexture = new Texture2D(2, 2);
                if (kTexture.LoadImage(File.ReadAllBytes(sFile + ".png")))
                {
                    kTexture.name = Path.GetFileName(sPath);
                    return kTexture;
                }
                Debug.LogError("Resources.Load: " + sFile + ".png is not a readable PNG");
            }
            return null;
        }

        private static Object placeholder(string sPath, Type kType)
        {
            Object kAsset = null;
            if (kType == typeof(Texture2D) || kType == typeof(Texture))
            {
                kAsset = new Texture2D(PlaceholderTextureSize, PlaceholderTextureSize);
            }
            else if (kType == typeof(AudioClip))
            {
                kAsset = new AudioClip(sPath, PlaceholderClipSeconds);
            }
            else if (kType == typeof(Font))
            {
                kAsset = new Font();
            }
            else if (kType == typeof(TextAsset))
            {
                kAsset = new TextAsset("");
            }
            if ((object)kAsset != null)
            {
                kAsset.name = Path.GetFileName(sPath);
            }
            return kAsset;
        }
    }
}
