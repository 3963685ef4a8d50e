// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts, with coroutines. Not Unity's code; written from the game's callers.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of the scripts. The Engine calls their life-cycle methods by name (Awake, Start, Update...).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;

        /// <summary>
        /// Starts a coroutine; it runs to its first yield at once.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator kRoutine)
        {
            return startRoutine(kRoutine, null);
        }

        public Coroutine StartCoroutine(string sMethodName)
        {
            return StartCoroutine(sMethodName, null);
        }

        /// <summary>
        /// Starts the coroutine method of that name (any access level, with no parameter or one).
        /// </summary>
        public Coroutine StartCoroutine(string sMethodName, object kValue)
        {
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type kType = GetType(); kType != null && kType != typeof(MonoBehaviour); kType = kType.BaseType)
            {
                foreach (MethodInfo kMethod in kType.GetMethods(eFlags | BindingFlags.DeclaredOnly))
                {
                    if (kMethod.Name != sMethodName || !typeof(IEnumerator).IsAssignableFrom(kMethod.ReturnType))
                    {
                        continue;
                    }
                    int nParameters = kMethod.GetParameters().Length;
                    if (nParameters > 1 || (nParameters == 0 && kValue != null))
                    {
                        continue;
                    }
                    object[] akArguments = nParameters == 0 ? null : new object[] { kValue };
                    IEnumerator kRoutine;
                    try
                    {
                        kRoutine = (IEnumerator)kMethod.Invoke(this, akArguments);
                    }
                    catch (TargetInvocationException kException)
                    {
                        Debug.LogError(kException.InnerException.ToString());
                        return null;
                    }
                    return startRoutine(kRoutine, sMethodName);
                }
            }
            Debug.LogError("Coroutine '" + sMethodName + "' couldn't be started: no such method on " + GetType().Name);
            return null;
        }

        /// <summary>
        /// Stops the coroutines of this behaviour that were started by this method name.
        /// </summary>
        public void StopCoroutine(string sMethodName)
        {
            foreach (Coroutine kCoroutine in Engine.ms_akCoroutines.ToArray())
            {
                if (ReferenceEquals(kCoroutine.m_kOwner, this) && kCoroutine.m_sName == sMethodName)
                {
                    kCoroutine.stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine kCoroutine in Engine.ms_akCoroutines.ToArray())
            {
                if (ReferenceEquals(kCoroutine.m_kOwner, this))
                {
                    kCoroutine.stop();
                }
            }
        }

        internal Coroutine startRoutine(IEnumerator kRoutine, string sName)
        {
            Coroutine kCoroutine = new Coroutine(this, kRoutine, sName);
            if (kRoutine == null)
            {
                kCoroutine.m_bDone = true;
                return kCoroutine;
            }
            Engine.ms_akCoroutines.Add(kCoroutine);
            kCoroutine.resume();
            return kCoroutine;
        }
    }
}
