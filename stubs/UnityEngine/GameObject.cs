// Stand-in for the Unity engine: GameObject, a named holder of components. Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named object with a Transform and further components. Scene objects are known to the Engine;
    /// prefab objects (Engine.createPrefab) are not.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_akComponents = new List<Component>();
        internal bool m_bPrefab;
        internal bool m_bKeepOnLoad;
        private readonly Transform m_kTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string sName)
        {
            name = sName;
            m_kTransform = new Transform();
            attach(m_kTransform);
            Engine.register(this);
        }

        public Transform transform
        {
            get { return m_kTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        /// <summary>
        /// The first live scene object with this name, or null.
        /// </summary>
        public static GameObject Find(string sName)
        {
            foreach (GameObject kObject in Engine.ms_akObjects)
            {
                if (!kObject.m_bDestroyed && kObject.name == sName)
                {
                    return kObject;
                }
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType eType)
        {
            GameObject kObject = new GameObject(eType.ToString());
            Renderer kRenderer = kObject.AddComponent<Renderer>();
            kRenderer.material = new Material(Shader.Find("Diffuse"));
            kObject.AddComponent<Collider>();
            return kObject;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a new component; a MonoBehaviour gets Awake at once (deferred while a level is being built).
        /// </summary>
        public Component AddComponent(Type kType)
        {
            if (kType == typeof(Transform))
            {
                return m_kTransform;
            }
            Component kComponent = (Component)Activator.CreateInstance(kType, true);
            attach(kComponent);
            MonoBehaviour kBehaviour = kComponent as MonoBehaviour;
            if (kBehaviour != null && !m_bPrefab)
            {
                Engine.addBehaviour(kBehaviour);
                Engine.awaken(kBehaviour);
            }
            return kComponent;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// The first component assignable to the type, or null.
        /// </summary>
        public Component GetComponent(Type kType)
        {
            foreach (Component kComponent in m_akComponents)
            {
                if (!kComponent.m_bDestroyed && kType.IsInstanceOfType(kComponent))
                {
                    return kComponent;
                }
            }
            return null;
        }

        internal void attach(Component kComponent)
        {
            kComponent.m_kGameObject = this;
            m_akComponents.Add(kComponent);
        }
    }
}
