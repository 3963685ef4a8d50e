/*
 * Keeps a static list of animal game objects shared by the whole program and answers queries over
 * it. Entries can outlive their objects, so each query skips destroyed ones. clear keeps only the
 * animals that ask to survive a scene load.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalCollector {
    public AnimalCollector () {
    }

    private static List<GameObject>  m_akAnimals      = new List<GameObject> ();

    static public void add (GameObject kAnimal) {
        // Duplicate adds and unknown removals are logged and ignored, so the list holds each
        // object at most once.
        if (m_akAnimals.Contains (kAnimal)) {
            Debug.LogError ("Tried To Add Animal Twice!");
            return;
        } 

        m_akAnimals.Add (kAnimal);
    }

    static public void remove (GameObject kAnimal) {
        if (!m_akAnimals.Contains (kAnimal)) {
            Debug.LogError ("Tried To Remove Non Existing Animal");
            return;
        }

        m_akAnimals.Remove (kAnimal);
    }

    static public Dictionary<string, float> distancesTo (Vector2 kHdPoint) {
        Dictionary<string, float> kDistances = new Dictionary<string, float> ();
        
        foreach (GameObject kGameObject in m_akAnimals) {
            if (kGameObject == null) {
                continue;
            }

            Animal kAnimal = kGameObject.GetComponent<Animal> ();

            float fDistance = Vector2.Distance (kHdPoint, kAnimal.getHdPosition ());

            // Animals with the same name keep the distance of the first one in list order.
            if (kDistances.ContainsKey (kAnimal.name)) {
                continue;
            }

            kDistances.Add (kAnimal.name, fDistance);
        }
        
        return kDistances;
    }

    static public Dictionary<Vector3, Rect> positionsAndFootRects () {
        Dictionary<Vector3, Rect> kDictPosAndRect = new Dictionary<Vector3, Rect> ();

        foreach (GameObject kGameObject in m_akAnimals) {
            if (kGameObject == null) {
                continue;
            }

            Animal kAnimal = kGameObject.GetComponent<Animal> ();

			if (null == kAnimal) {
				continue;
			}

            Vector3 kPixelPosition = kAnimal.getPosition ();
            Rect    kFootRect      = kAnimal.footRect ();
            
            // Animals whose foot area is the default empty Rect are left out, and a later animal
            // at an already listed position is dropped.
            if (kFootRect != new Rect () && !kDictPosAndRect.ContainsKey (kPixelPosition)) {
                kDictPosAndRect.Add (kPixelPosition, kFootRect);
            }
        }
        
        return kDictPosAndRect;
    }

    /// <summary>
    /// Returns the live list itself, so changes made by callers affect the registry.
    /// </summary>
    static public List<GameObject> Animals {
        get {
            return m_akAnimals;
        }
    }

    static public void clear () {
        // Survivors are copied out first, because the list cannot be changed while it is being
        // enumerated.
        List<GameObject> kTempAnimals = new List<GameObject> ();

        foreach (GameObject kGameObject in m_akAnimals) {
            if (kGameObject == null) {
                continue;
            }

            Animal kAnimal = kGameObject.GetComponent<Animal> ();

            if (kAnimal.dontDestroyOnLoad ()) {
                kTempAnimals.Add (kGameObject);
            }
        }

        m_akAnimals.Clear ();

        foreach (GameObject kGameObject in kTempAnimals) {
            m_akAnimals.Add (kGameObject);
        }
    }
}
