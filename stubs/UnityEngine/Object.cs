// Stand-in for the Unity engine: Object, the base of everything the engine owns. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string m_sName = "";
        internal bool m_bDestroyed;

        public virtual string name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public static bool operator ==(Object kA, Object kB)
        {
            bool bANull = (object)kA == null || kA.m_bDestroyed;
            bool bBNull = (object)kB == null || kB.m_bDestroyed;
            if (bANull || bBNull)
            {
                return bANull == bBNull;
            }
            return ReferenceEquals(kA, kB);
        }

        public static bool operator !=(Object kA, Object kB)
        {
            return !(kA == kB);
        }

        public static implicit operator bool(Object kObject)
        {
            return kObject != null;
        }

        public override bool Equals(object kOther)
        {
            Object kObject = kOther as Object;
            if (kOther != null && (object)kObject == null)
            {
                return false;
            }
            return this == kObject;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Destroys the object at the end of the current frame. A component alone is removed from its GameObject.
        /// </summary>
        public static void Destroy(Object kObject)
        {
            if (kObject != null)
            {
                Engine.queueDestroy(kObject);
            }
        }

        /// <summary>
        /// Destroys the object (with its children) at once.
        /// </summary>
        public static void DestroyImmediate(Object kObject)
        {
            if (kObject != null)
            {
                Engine.destroyNow(kObject);
            }
        }

        /// <summary>
        /// Keeps the GameObject (for a component: its root GameObject) through level loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object kObject)
        {
            GameObject kGameObject = kObject as GameObject;
            Component kComponent = kObject as Component;
            if (kComponent != null && kComponent.gameObject != null)
            {
                kGameObject = kComponent.transform.rootTransform().gameObject;
            }
            if (kGameObject != null)
            {
                kGameObject.m_bKeepOnLoad = true;
            }
        }

        public static Object Instantiate(Object kOriginal)
        {
            return Cloner.instantiate(kOriginal, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object kOriginal, Vector3 kPosition, Quaternion kRotation)
        {
            return Cloner.instantiate(kOriginal, true, kPosition, kRotation);
        }
    }
}
