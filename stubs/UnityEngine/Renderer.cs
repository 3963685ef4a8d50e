// Stand-in for the Unity engine: Renderer, Material, Shader and Collider (state only, nothing is drawn). Not Unity's code; written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named shader; Find gives the same Shader for the same name.
    /// </summary>
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> ms_akShaders = new Dictionary<string, Shader>();

        private Shader(string sName)
        {
            name = sName;
        }

        public static Shader Find(string sName)
        {
            Shader kShader;
            if (!ms_akShaders.TryGetValue(sName, out kShader))
            {
                kShader = new Shader(sName);
                ms_akShaders[sName] = kShader;
            }
            return kShader;
        }
    }

    /// <summary>
    /// Colour, shader and named textures with their offsets. mainTexture is the texture "_MainTex".
    /// </summary>
    public class Material : Object
    {
        private const string MainTextureName = "_MainTex";
        private readonly Dictionary<string, Texture> m_akTextures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> m_akOffsets = new Dictionary<string, Vector2>();

        public Material(Shader kShader)
        {
            shader = kShader;
            color = new Color(1f, 1f, 1f, 1f);
            name = kShader == null ? "" : kShader.name;
        }

        /// <summary>
        /// A copy with its own colour and texture slots (what renderer.material gives each renderer).
        /// </summary>
        public Material(Material kSource) : this(kSource.shader)
        {
            name = kSource.name;
            color = kSource.color;
            foreach (KeyValuePair<string, Texture> kPair in kSource.m_akTextures)
            {
                m_akTextures[kPair.Key] = kPair.Value;
            }
            foreach (KeyValuePair<string, Vector2> kPair in kSource.m_akOffsets)
            {
                m_akOffsets[kPair.Key] = kPair.Value;
            }
        }

        public Shader shader { get; set; }

        public Color color { get; set; }

        public Texture mainTexture
        {
            get { return GetTexture(MainTextureName); }
            set { SetTexture(MainTextureName, value); }
        }

        public void SetTexture(string sName, Texture kTexture)
        {
            m_akTextures[sName] = kTexture;
        }

        internal Texture GetTexture(string sName)
        {
            Texture kTexture;
            return m_akTextures.TryGetValue(sName, out kTexture) ? kTexture : null;
        }

        public void SetTextureOffset(string sName, Vector2 kOffset)
        {
            m_akOffsets[sName] = kOffset;
        }

        internal Vector2 GetTextureOffset(string sName)
        {
            Vector2 kOffset;
            return m_akOffsets.TryGetValue(sName, out kOffset) ? kOffset : new Vector2(0f, 0f);
        }
    }

    /// <summary>
    /// Shows its GameObject with its materials; `enabled` false hides it.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] m_akMaterials = new Material[0];

        public Renderer()
        {
            enabled = true;
        }

        public bool enabled { get; set; }

        /// <summary>
        /// The first material (made on first use if there is none).
        /// </summary>
        public Material material
        {
            get
            {
                if (m_akMaterials.Length == 0)
                {
                    m_akMaterials = new Material[] { new Material(Shader.Find("Diffuse")) };
                }
                return m_akMaterials[0];
            }
            set
            {
                if (m_akMaterials.Length == 0)
                {
                    m_akMaterials = new Material[1];
                }
                m_akMaterials[0] = value;
            }
        }

        /// <summary>
        /// This renderer's own materials (the host may set them).
        /// </summary>
        public Material[] materials
        {
            get { return m_akMaterials; }
            set { m_akMaterials = value ?? new Material[0]; }
        }

        internal override void copyFrom(Component kSource)
        {
            Renderer kOther = (Renderer)kSource;
            enabled = kOther.enabled;
            m_akMaterials = new Material[kOther.m_akMaterials.Length];
            for (int i = 0; i < m_akMaterials.Length; ++i)
            {
                m_akMaterials[i] = kOther.m_akMaterials[i] == null ? null : new Material(kOther.m_akMaterials[i]);
            }
        }
    }

    /// <summary>
    /// A collision shape; the game only asks whether one is there.
    /// </summary>
    public class Collider : Component
    {
    }
}
