// Stand-in for the Unity engine: Component and Behaviour. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. Its name is the GameObject's name.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_kGameObject;

        public GameObject gameObject
        {
            get { return m_kGameObject; }
        }

        public Transform transform
        {
            get { return m_kGameObject == null ? null : m_kGameObject.transform; }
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

        public override string name
        {
            get { return m_kGameObject == null ? base.name : m_kGameObject.name; }
            set
            {
                if (m_kGameObject == null)
                {
                    base.name = value;
                }
                else
                {
                    m_kGameObject.name = value;
                }
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type kType)
        {
            return m_kGameObject == null ? null : m_kGameObject.GetComponent(kType);
        }

        /// <summary>
        /// Called on the clone after Instantiate copied the fields; engine components copy their own state here.
        /// </summary>
        internal virtual void copyFrom(Component kSource)
        {
        }
    }

    /// <summary>
    /// A component that can be switched off; a disabled behaviour gets no Update or OnGUI.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }
    }
}
