// Stand-in for the Unity engine: Instantiate's copying of a GameObject hierarchy. Not Unity's code; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clones a GameObject (or a component's GameObject) with its children and components into the scene.
    /// Fields are copied the way Unity serializes them: public instance fields that are not [NonSerialized], of a
    /// type Unity serializes (see serializable); other fields keep the values the fresh instance's initializers gave them, so clones never
    /// share a private list. References to objects inside the cloned hierarchy point to their clones; arrays and
    /// lists are copied. The clone's root is named "name(Clone)" and its behaviours get Awake.
    /// </summary>
    internal static class Cloner
    {
        internal static Object instantiate(Object kOriginal, bool bPlace, Vector3 kPosition, Quaternion kRotation)
        {
            if (kOriginal == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject kSourceObject = kOriginal as GameObject;
            Component kSourceComponent = kOriginal as Component;
            if (kSourceComponent != null)
            {
                kSourceObject = kSourceComponent.gameObject;
            }
            if (kSourceObject == null)
            {
                return cloneAsset(kOriginal);
            }
            Dictionary<Object, Object> akMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> akSources = new List<Component>();
            GameObject kClone = cloneObjects(kSourceObject, null, akMap, akSources);
            kClone.name = kSourceObject.name + "(Clone)";
            foreach (Component kSource in akSources)
            {
                Component kTarget = (Component)akMap[kSource];
                copyFields(kSource, kTarget, akMap);
                Behaviour kBehaviour = kTarget as Behaviour;
                if (kBehaviour != null)
                {
                    kBehaviour.m_bEnabled = ((Behaviour)kSource).m_bEnabled;
                }
                kTarget.copyFrom(kSource);
            }
            if (bPlace)
            {
                kClone.transform.position = kPosition;
                kClone.transform.rotation = kRotation;
            }
            else
            {
                kClone.transform.position = kSourceObject.transform.position;
                kClone.transform.rotation = kSourceObject.transform.rotation;
            }
            foreach (Component kSource in akSources)
            {
                MonoBehaviour kBehaviour = akMap[kSource] as MonoBehaviour;
                if (kBehaviour != null)
                {
                    Engine.addBehaviour(kBehaviour);
                }
            }
            foreach (Component kSource in akSources)
            {
                MonoBehaviour kBehaviour = akMap[kSource] as MonoBehaviour;
                if (kBehaviour != null)
                {
                    Engine.awaken(kBehaviour);
                }
            }
            return kSourceComponent != null ? akMap[kSourceComponent] : kClone;
        }

        /// <summary>
        /// Creates the GameObjects and empty components of the hierarchy, recording source -> clone.
        /// </summary>
        private static GameObject cloneObjects(GameObject kSource, Transform kParent, Dictionary<Object, Object> akMap, List<Component> akSources)
        {
            GameObject kClone = new GameObject(kSource.name);
            akMap[kSource] = kClone;
            akMap[kSource.transform] = kClone.transform;
            kClone.transform.setParentKeepLocal(kParent);
            kClone.transform.localPosition = kSource.transform.localPosition;
            kClone.transform.localRotation = kSource.transform.localRotation;
            kClone.transform.localScale = kSource.transform.localScale;
            foreach (Component kComponent in kSource.m_akComponents)
            {
                if (kComponent is Transform || kComponent.m_bDestroyed)
                {
                    continue;
                }
                Component kNew = (Component)Activator.CreateInstance(kComponent.GetType(), true);
                kClone.attach(kNew);
                akMap[kComponent] = kNew;
                akSources.Add(kComponent);
            }
            foreach (Transform kChild in kSource.transform.m_akChildren)
            {
                if (!kChild.m_bDestroyed)
                {
                    cloneObjects(kChild.gameObject, kClone.transform, akMap, akSources);
                }
            }
            return kClone;
        }

        private static void copyFields(Component kSource, Component kTarget, Dictionary<Object, Object> akMap)
        {
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type kType = kSource.GetType(); kType != null && kType.Assembly != typeof(Object).Assembly; kType = kType.BaseType)
            {
                foreach (FieldInfo kField in kType.GetFields(eFlags))
                {
                    if (!kField.IsPublic || kField.IsDefined(typeof(NonSerializedAttribute), false) || kField.IsInitOnly || kField.IsLiteral || !serializable(kField.FieldType))
                    {
                        continue;
                    }
                    kField.SetValue(kTarget, copyValue(kField.GetValue(kSource), akMap));
                }
            }
        }

        /// <summary>
        /// Types Unity copies: primitives, enums, strings, engine objects, engine value types, one-level arrays and
        /// lists of those, and the game's own [Serializable] types.
        /// </summary>
        private static bool serializable(Type kType)
        {
            if (kType.IsPrimitive || kType.IsEnum || kType == typeof(string) || typeof(Object).IsAssignableFrom(kType))
            {
                return true;
            }
            if (kType.IsArray)
            {
                return kType.GetArrayRank() == 1 && serializable(kType.GetElementType());
            }
            if (kType.IsGenericType)
            {
                return kType.GetGenericTypeDefinition() == typeof(List<>) && serializable(kType.GetGenericArguments()[0]);
            }
            if (kType.Assembly == typeof(Object).Assembly)
            {
                return kType.IsValueType;
            }
            return kType.IsDefined(typeof(SerializableAttribute), false) && kType.Assembly != typeof(object).Assembly;
        }

        /// <summary>
        /// An object reference mapped to its clone; arrays and lists copied with their elements mapped.
        /// </summary>
        private static object copyValue(object kValue, Dictionary<Object, Object> akMap)
        {
            Object kObject = kValue as Object;
            if ((object)kObject != null)
            {
                Object kClone;
                return akMap.TryGetValue(kObject, out kClone) ? kClone : kValue;
            }
            Array akArray = kValue as Array;
            if (akArray != null && akArray.Rank == 1)
            {
                Array akCopy = (Array)akArray.Clone();
                for (int i = 0; i < akCopy.Length; ++i)
                {
                    akCopy.SetValue(copyValue(akCopy.GetValue(i), akMap), i);
                }
                return akCopy;
            }
            if (kValue != null && kValue.GetType().IsGenericType && kValue.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList akCopy = (IList)Activator.CreateInstance(kValue.GetType());
                foreach (object kElement in (IList)kValue)
                {
                    akCopy.Add(copyValue(kElement, akMap));
                }
                return akCopy;
            }
            return kValue;
        }

        /// <summary>
        /// A non-scene object (texture, material...) is copied member by member.
        /// </summary>
        private static Object cloneAsset(Object kOriginal)
        {
            MethodInfo kClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            Object kCopy = (Object)kClone.Invoke(kOriginal, null);
            kCopy.name = kOriginal.name + "(Clone)";
            return kCopy;
        }
    }
}
