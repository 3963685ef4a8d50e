// Stand-in for the Unity engine: the frame loop and the host's controls. Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An engine component that advances with game time (Animation, AudioSource).
    /// </summary>
    internal interface ITicking
    {
        void tick(float fSeconds);
    }

    /// <summary>
    /// host: drives the game frame by frame with a fixed time step, builds levels through LevelBuilder and owns the
    /// scene's objects, behaviours and coroutines.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// host: builds level n's objects (Application.loadedLevel is already n). Awakes of objects created
        /// while it runs are deferred until it returns, then run in creation order.
        /// </summary>
        public static Action<int> LevelBuilder;

        /// <summary>
        /// host: game seconds per frame (Time.deltaTime and Time.fixedDeltaTime).
        /// </summary>
        public static float StepSeconds = 0.02f;

        internal static readonly List<GameObject> ms_akObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> ms_akBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> ms_akCoroutines = new List<Coroutine>();
        private static readonly List<MonoBehaviour> ms_akDeferredAwakes = new List<MonoBehaviour>();
        private static readonly List<Object> ms_akToDestroy = new List<Object>();
        private static int ms_nPendingLevel = -1;
        private static bool ms_bBuilding;
        private static bool ms_bMakingPrefab;
        internal static long ms_nFrame;
        internal static double ms_dTime;

        /// <summary>
        /// host: true once the game called Application.Quit().
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// host: the scene objects that are not destroyed, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> liveObjects()
        {
            return ms_akObjects.FindAll(kObject => !kObject.m_bDestroyed);
        }

        /// <summary>
        /// host: a GameObject outside the scene (no life cycle, not found by GameObject.Find, kept through level
        /// loads). Components and children added to it are prefab too; Instantiate clones it into the scene.
        /// </summary>
        public static GameObject createPrefab(string sName)
        {
            ms_bMakingPrefab = true;
            try
            {
                GameObject kPrefab = new GameObject(sName);
                kPrefab.m_bPrefab = true;
                return kPrefab;
            }
            finally
            {
                ms_bMakingPrefab = false;
            }
        }

        /// <summary>
        /// host: loads level n at once: pending destroys happen, objects not kept by DontDestroyOnLoad are destroyed,
        /// LevelBuilder(n) runs, then the deferred Awakes, then OnLevelWasLoaded(n) on every live behaviour.
        /// </summary>
        public static void loadLevel(int n)
        {
            ms_nPendingLevel = -1;
            destroyPending();
            foreach (GameObject kObject in ms_akObjects.ToArray())
            {
                Transform kParent = kObject.transform.parent;
                if (!kObject.m_bDestroyed && keptOnLoad(kObject) && kParent != null && !keptOnLoad(kParent.gameObject))
                {
                    kObject.transform.parent = null;
                }
            }
            foreach (GameObject kObject in ms_akObjects.ToArray())
            {
                if (!kObject.m_bDestroyed && kObject.transform.parent == null && !keptOnLoad(kObject))
                {
                    destroyNow(kObject);
                }
            }
            Application.ms_nLoadedLevel = n;
            ms_bBuilding = true;
            try
            {
                if (LevelBuilder != null)
                {
                    LevelBuilder(n);
                }
            }
            catch (Exception kException)
            {
                Debug.LogError(kException.ToString());
            }
            finally
            {
                ms_bBuilding = false;
            }
            while (ms_akDeferredAwakes.Count > 0)
            {
                MonoBehaviour[] akDeferred = ms_akDeferredAwakes.ToArray();
                ms_akDeferredAwakes.Clear();
                foreach (MonoBehaviour kBehaviour in akDeferred)
                {
                    awakeNow(kBehaviour);
                }
            }
            foreach (MonoBehaviour kBehaviour in ms_akBehaviours.ToArray())
            {
                if (!kBehaviour.m_bDestroyed)
                {
                    Callbacks.call(kBehaviour, "OnLevelWasLoaded", n);
                }
            }
        }

        /// <summary>
        /// host: one frame: Start, FixedUpdate, WaitForFixedUpdate coroutines, Update, coroutines waiting for the
        /// next frame or for seconds, animation and audio, LateUpdate, the OnGUI passes, WaitForEndOfFrame
        /// coroutines, end of input frame, pending Destroy, pending LoadLevel. Then game time advances.
        /// </summary>
        public static void step()
        {
            foreach (MonoBehaviour kBehaviour in ms_akBehaviours.ToArray())
            {
                if (!kBehaviour.m_bStarted && kBehaviour.m_bAwoken && kBehaviour.enabled && !kBehaviour.m_bDestroyed)
                {
                    kBehaviour.m_bStarted = true;
                    Callbacks.call(kBehaviour, "Start");
                }
            }
            callAll("FixedUpdate");
            resumeCoroutines(Coroutine.Wait.FixedUpdate);
            callAll("Update");
            resumeCoroutines(Coroutine.Wait.NextFrame);
            resumeCoroutines(Coroutine.Wait.Seconds);
            tickComponents();
            callAll("LateUpdate");
            foreach (Event kEvent in GuiHost.beginFrame())
            {
                Event.current = kEvent;
                callAll("OnGUI");
            }
            GuiHost.endFrame();
            resumeCoroutines(Coroutine.Wait.EndOfFrame);
            Input.endFrame();
            destroyPending();
            if (ms_nPendingLevel >= 0)
            {
                loadLevel(ms_nPendingLevel);
            }
            ms_nFrame++;
            ms_dTime += StepSeconds;
        }

        /// <summary>
        /// host: steps until this much game time has passed (or the game asked to quit).
        /// </summary>
        public static void run(float fSeconds)
        {
            double dEnd = ms_dTime + fSeconds;
            while (ms_dTime < dEnd - 1e-6 && !QuitRequested)
            {
                step();
            }
        }

        /// <summary>
        /// host: forgets everything (scene, prefabs, loaded resources, time, pending work) for a fresh start.
        /// </summary>
        public static void reset()
        {
            foreach (GameObject kObject in ms_akObjects.ToArray())
            {
                destroyNow(kObject);
            }
            ms_akObjects.Clear();
            ms_akBehaviours.Clear();
            ms_akCoroutines.Clear();
            ms_akDeferredAwakes.Clear();
            ms_akToDestroy.Clear();
            ms_nPendingLevel = -1;
            ms_bBuilding = false;
            ms_nFrame = 0;
            ms_dTime = 0.0;
            QuitRequested = false;
            Application.ms_nLoadedLevel = 0;
            Resources.reset();
            PlayerPrefs.forget();
        }

        internal static void requestLevel(int n)
        {
            ms_nPendingLevel = n;
        }

        internal static void register(GameObject kObject)
        {
            if (!ms_bMakingPrefab)
            {
                ms_akObjects.Add(kObject);
            }
        }

        internal static void addBehaviour(MonoBehaviour kBehaviour)
        {
            ms_akBehaviours.Add(kBehaviour);
        }

        /// <summary>
        /// Awake at once, or after the level build when one is running.
        /// </summary>
        internal static void awaken(MonoBehaviour kBehaviour)
        {
            if (ms_bBuilding)
            {
                ms_akDeferredAwakes.Add(kBehaviour);
            }
            else
            {
                awakeNow(kBehaviour);
            }
        }

        internal static void queueDestroy(Object kObject)
        {
            if (!ms_akToDestroy.Contains(kObject))
            {
                ms_akToDestroy.Add(kObject);
            }
        }

        internal static void destroyNow(Object kObject)
        {
            if (kObject.m_bDestroyed)
            {
                return;
            }
            GameObject kGameObject = kObject as GameObject;
            Component kComponent = kObject as Component;
            if (kGameObject != null)
            {
                destroyGameObject(kGameObject);
            }
            else if (kComponent is Transform)
            {
                Debug.LogError("Destroying the Transform of " + kComponent.name + " is not permitted; destroy its GameObject");
            }
            else if (kComponent != null)
            {
                destroyComponent(kComponent);
                if (kComponent.gameObject != null)
                {
                    removeSame(kComponent.gameObject.m_akComponents, kComponent);
                }
            }
            else
            {
                kObject.m_bDestroyed = true;
            }
        }

        /// <summary>
        /// Takes a GameObject and its children out of the scene (a child parented to a prefab).
        /// </summary>
        internal static void makePrefab(GameObject kObject)
        {
            kObject.m_bPrefab = true;
            removeSame(ms_akObjects, kObject);
            foreach (Component kComponent in kObject.m_akComponents)
            {
                MonoBehaviour kBehaviour = kComponent as MonoBehaviour;
                if (kBehaviour != null)
                {
                    removeSame(ms_akBehaviours, kBehaviour);
                    removeSame(ms_akDeferredAwakes, kBehaviour);
                }
            }
            foreach (Transform kChild in kObject.transform.m_akChildren)
            {
                makePrefab(kChild.gameObject);
            }
        }

        /// <summary>
        /// Removes this very item: a destroyed Object equals every other destroyed one, so List.Remove won't do.
        /// </summary>
        internal static void removeSame<T>(List<T> akList, T kItem) where T : class
        {
            int nIndex = akList.FindIndex(kEntry => ReferenceEquals(kEntry, kItem));
            if (nIndex >= 0)
            {
                akList.RemoveAt(nIndex);
            }
        }

        private static void awakeNow(MonoBehaviour kBehaviour)
        {
            if (kBehaviour.m_bAwoken || kBehaviour.m_bDestroyed)
            {
                return;
            }
            kBehaviour.m_bAwoken = true;
            Callbacks.call(kBehaviour, "Awake");
        }

        private static bool keptOnLoad(GameObject kObject)
        {
            for (Transform kTransform = kObject.transform; kTransform != null; kTransform = kTransform.parent)
            {
                if (kTransform.gameObject.m_bKeepOnLoad)
                {
                    return true;
                }
            }
            return false;
        }

        private static void destroyGameObject(GameObject kObject)
        {
            if (kObject.m_bDestroyed)
            {
                return;
            }
            foreach (Transform kChild in kObject.transform.m_akChildren.ToArray())
            {
                destroyGameObject(kChild.gameObject);
            }
            foreach (Component kComponent in kObject.m_akComponents)
            {
                destroyComponent(kComponent);
            }
            kObject.m_bDestroyed = true;
            kObject.transform.setParentKeepLocal(null);
            removeSame(ms_akObjects, kObject);
        }

        private static void destroyComponent(Component kComponent)
        {
            kComponent.m_bDestroyed = true;
            MonoBehaviour kBehaviour = kComponent as MonoBehaviour;
            if (kBehaviour == null)
            {
                return;
            }
            removeSame(ms_akBehaviours, kBehaviour);
            removeSame(ms_akDeferredAwakes, kBehaviour);
            foreach (Coroutine kCoroutine in ms_akCoroutines.ToArray())
            {
                if ((object)kCoroutine.m_kOwner == kBehaviour)
                {
                    kCoroutine.stop();
                }
            }
        }

        private static void destroyPending()
        {
            while (ms_akToDestroy.Count > 0)
            {
                Object[] akObjects = ms_akToDestroy.ToArray();
                ms_akToDestroy.Clear();
                foreach (Object kObject in akObjects)
                {
                    destroyNow(kObject);
                }
            }
        }

        /// <summary>
        /// Calls the method on every enabled, started behaviour in creation order.
        /// </summary>
        private static void callAll(string sName)
        {
            foreach (MonoBehaviour kBehaviour in ms_akBehaviours.ToArray())
            {
                if (kBehaviour.m_bStarted && kBehaviour.enabled && !kBehaviour.m_bDestroyed)
                {
                    Callbacks.call(kBehaviour, sName);
                }
            }
        }

        private static void resumeCoroutines(Coroutine.Wait eKind)
        {
            foreach (Coroutine kCoroutine in ms_akCoroutines.ToArray())
            {
                if (kCoroutine.isDue(eKind))
                {
                    kCoroutine.resume();
                }
            }
        }

        private static void tickComponents()
        {
            foreach (GameObject kObject in ms_akObjects.ToArray())
            {
                foreach (Component kComponent in kObject.m_akComponents.ToArray())
                {
                    ITicking kTicking = kComponent as ITicking;
                    Behaviour kBehaviour = kComponent as Behaviour;
                    if (kTicking != null && !kComponent.m_bDestroyed && (kBehaviour == null || kBehaviour.enabled))
                    {
                        kTicking.tick(StepSeconds);
                    }
                }
            }
        }
    }
}
