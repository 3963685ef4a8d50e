// Stand-in for the Unity engine: Transform, position, rotation and scale in a parent hierarchy. Not Unity's code; written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Local position, rotation and scale relative to the parent; world values are composed through the parent chain.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        private Vector3 m_kLocalPosition = new Vector3(0f, 0f, 0f);
        private Quaternion m_kLocalRotation = Quaternion.identity;
        private Vector3 m_kLocalScale = new Vector3(1f, 1f, 1f);
        private Transform m_kParent;
        internal readonly List<Transform> m_akChildren = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_kLocalPosition; }
            set { m_kLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_kLocalRotation; }
            set { m_kLocalRotation = TransformMath.normal(value); }
        }

        public Vector3 localScale
        {
            get { return m_kLocalScale; }
            set { m_kLocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_kLocalRotation.eulerAngles; }
            set { m_kLocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 position
        {
            get
            {
                if (m_kParent == null)
                {
                    return m_kLocalPosition;
                }
                Vector3 kScaled = TransformMath.scale(m_kParent.worldScale(), m_kLocalPosition);
                return m_kParent.position + m_kParent.rotation * kScaled;
            }
            set
            {
                if (m_kParent == null)
                {
                    m_kLocalPosition = value;
                    return;
                }
                Vector3 kOffset = TransformMath.inverse(m_kParent.rotation) * (value - m_kParent.position);
                m_kLocalPosition = TransformMath.divide(kOffset, m_kParent.worldScale());
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (m_kParent == null)
                {
                    return m_kLocalRotation;
                }
                return TransformMath.normal(m_kParent.rotation * m_kLocalRotation);
            }
            set
            {
                if (m_kParent == null)
                {
                    m_kLocalRotation = TransformMath.normal(value);
                    return;
                }
                m_kLocalRotation = TransformMath.normal(TransformMath.inverse(m_kParent.rotation) * TransformMath.normal(value));
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// The parent; setting it keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return m_kParent; }
            set
            {
                if (ReferenceEquals(value, m_kParent) || ReferenceEquals(value, this) || (value != null && value.isChildOf(this)))
                {
                    return;
                }
                Vector3 kPosition = position;
                Quaternion kRotation = rotation;
                Vector3 kScale = worldScale();
                setParentKeepLocal(value);
                position = kPosition;
                rotation = kRotation;
                m_kLocalScale = m_kParent == null ? kScale : TransformMath.divide(kScale, m_kParent.worldScale());
                if (m_kParent != null && m_kParent.gameObject.m_bPrefab && !gameObject.m_bPrefab)
                {
                    Engine.makePrefab(gameObject);
                }
            }
        }

        public int childCount
        {
            get { return m_akChildren.Count; }
        }

        /// <summary>
        /// Rotates by euler angles about the local axes.
        /// </summary>
        public void Rotate(Vector3 kEulerAngles)
        {
            m_kLocalRotation = TransformMath.normal(m_kLocalRotation * Quaternion.Euler(kEulerAngles.x, kEulerAngles.y, kEulerAngles.z));
        }

        /// <summary>
        /// The direct child of this name ("a/b" goes down a path), or null.
        /// </summary>
        public Transform FindChild(string sName)
        {
            Transform kCurrent = this;
            foreach (string sPart in sName.Split('/'))
            {
                Transform kFound = null;
                foreach (Transform kChild in kCurrent.m_akChildren)
                {
                    if (!kChild.m_bDestroyed && kChild.name == sPart)
                    {
                        kFound = kChild;
                        break;
                    }
                }
                if (kFound == null)
                {
                    return null;
                }
                kCurrent = kFound;
            }
            return kCurrent;
        }

        /// <summary>
        /// The children (a copy, so destroying children while enumerating is safe).
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_akChildren.ToArray().GetEnumerator();
        }

        internal Transform rootTransform()
        {
            Transform kRoot = this;
            while (kRoot.m_kParent != null)
            {
                kRoot = kRoot.m_kParent;
            }
            return kRoot;
        }

        internal bool isChildOf(Transform kAncestor)
        {
            for (Transform kParent = m_kParent; kParent != null; kParent = kParent.m_kParent)
            {
                if (ReferenceEquals(kParent, kAncestor))
                {
                    return true;
                }
            }
            return false;
        }

        internal Vector3 worldScale()
        {
            if (m_kParent == null)
            {
                return m_kLocalScale;
            }
            // Multiplies the local scales down the parent chain axis by axis and ignores every
            // rotation, so parent (2,1,1) and local (1,3,1) give (2,3,1) whatever the angles; in
            // Unity, lossyScale comes from the full world matrix, so under a rotated parent with
            // unequal scale its value can differ from this one, and the parent setter (which
            // restores scale through this value) can then leave a different local scale than Unity
            // would.
            return TransformMath.scale(m_kParent.worldScale(), m_kLocalScale);
        }

        /// <summary>
        /// Links to a new parent without changing the local values.
        /// </summary>
        internal void setParentKeepLocal(Transform kParent)
        {
            if ((object)m_kParent != null)
            {
                Engine.removeSame(m_kParent.m_akChildren, this);
            }
            m_kParent = kParent;
            if ((object)kParent != null)
            {
                kParent.m_akChildren.Add(this);
            }
        }
    }
}
