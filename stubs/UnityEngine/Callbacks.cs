// Stand-in for the Unity engine: finds and calls the scripts' life-cycle methods by name. Not Unity's code; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Life-cycle methods (Awake, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnLevelWasLoaded with or without
    /// the level parameter) are found by name at any access level, the most derived declaration first, and cached per type. An exception inside one
    /// is logged and the caller goes on. A Start that returns IEnumerator runs as a coroutine.
    /// </summary>
    internal static class Callbacks
    {
        private static readonly Dictionary<(Type, string), MethodInfo> ms_akCache = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Type[] ms_akNoParameters = new Type[0];
        private static readonly Type[] ms_akIntParameter = new Type[] { typeof(int) };

        internal static MethodInfo find(Type kType, string sName)
        {
            MethodInfo kMethod;
            if (ms_akCache.TryGetValue((kType, sName), out kMethod))
            {
                return kMethod;
            }
            Type[] akParameters = sName == "OnLevelWasLoaded" ? ms_akIntParameter : ms_akNoParameters;
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type kCurrent = kType; kCurrent != null && kCurrent != typeof(MonoBehaviour); kCurrent = kCurrent.BaseType)
            {
                kMethod = kCurrent.GetMethod(sName, eFlags, null, akParameters, null) ?? kCurrent.GetMethod(sName, eFlags, null, ms_akNoParameters, null);
                if (kMethod != null)
                {
                    break;
                }
            }
            ms_akCache[(kType, sName)] = kMethod;
            return kMethod;
        }

        internal static bool has(MonoBehaviour kBehaviour, string sName)
        {
            return find(kBehaviour.GetType(), sName) != null;
        }

        internal static void call(MonoBehaviour kBehaviour, string sName, params object[] akArguments)
        {
            MethodInfo kMethod = find(kBehaviour.GetType(), sName);
            if (kMethod == null)
            {
                return;
            }
            try
            {
                object kResult = kMethod.Invoke(kBehaviour, kMethod.GetParameters().Length == 0 ? null : akArguments);
                if (kResult is IEnumerator)
                {
                    kBehaviour.startRoutine((IEnumerator)kResult, sName);
                }
            }
            catch (TargetInvocationException kException)
            {
                Debug.LogError(kException.InnerException.ToString());
            }
        }
    }
}
