using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Small helpers used all over the game: finding objects by name, screen and collision-mask tests,
/// turning characters, registering placed NPCs and a few parser shortcuts.
/// Positions follow Calculator: "HD" is the 1920x1080 reference space, "screen" the pixels of the
/// aspect viewport, both with y growing upward; world positions are Unity units.
/// </summary>
public static class Tools
{
    /// <summary>
    /// How far past an edge (in HD pixels) a character is sent to be out of sight: sideways more
    /// than half his width, below more than his height (the start point is 400 below, see
    /// Defines.Jerrod.StartPoint), above only a little, as he is tiny at the far edge.
    /// </summary>
    private const float ms_fOutOfScreenX = 150.0f;
    private const float ms_fOutOfScreenBottom = 400.0f;
    private const float ms_fOutOfScreenTop = 20.0f;

    /// <summary>
    /// A spawn point is put only this far (HD pixels) past its edge, so the hero is in view almost
    /// at once when he walks in.
    /// </summary>
    private const float ms_fSpawnOutOfScreen = 10.0f;

    /// <summary>
    /// The walk-in target after a spawn stays this far (HD pixels) inside the edges, as in
    /// Scene.setSpawnTargetPosition.
    /// </summary>
    private const float ms_fInScreenX = 20.0f;
    private const float ms_fInScreenBottom = 40.0f;
    private const float ms_fInScreenTop = 20.0f;

    /// <summary>
    /// The conditions that belong to Brooklyn only and end when the hero leaves it for good. The
    /// tickets (PanamaTicket, CapeHornTicket) stay, because they tell which voyage he is on.
    /// </summary>
    private static readonly string[] ms_asBrooklynConditions =
    {
        "Brooklyn", "NewGame", "GoldRush", "LetterArrived", "ShipLeft", "ShipLeaving", "StartVoyage",
        "HouseForSale", "HouseSold", "ShowTicket", "JerrodOnStage", "JerrodStoodOnGrass",
        "FlowersAtGrave", "ReadWarehouse", "BankAccountEmpty", "HasAccountNumber", "SpeakedMrQuail",
        "ShowedPoster26", "JobQuit", "NewspaperClipping", "HardwareAccountEven", "GroceryAccountEven",
        "AskedJerrodAboutGold"
    };

    /// <summary>
    /// Speaker names of rows that are not said by an NPC.
    /// </summary>
    private static readonly string[] ms_asNonNpcSpeakers = { "Story-Teller", "Jerrod", "None" };

    /// <summary>
    /// Quality level and anti-aliasing for the two entries of the graphics option (Low, High).
    /// </summary>
    private static readonly int[] ms_anQualityLevels = { 0, 5 };
    private static readonly int[] ms_anAntiAliasing = { 0, 4 };

    #region GameObjects
    /// <summary>
    /// The T component on the GameObject with this name, or null when there is no such object or
    /// it has no T (unlike GameObject.Find(...).GetComponent, which throws on a missing object).
    /// </summary>
    public static T findGameObject<T>(string sName) where T : Component
    {
        GameObject kObject = GameObject.Find(sName);

        // A character's mesh child carries the character's name too; the component sits on the
        // named object above it.
        while (kObject != null)
        {
            T kComponent = kObject.GetComponent<T>();
            if (kComponent != null)
            {
                return kComponent;
            }

            Transform kParent = kObject.transform.parent;
            if (kParent == null || kParent.name != sName)
            {
                break;
            }
            kObject = kParent.gameObject;
        }

        return null;
    }

    /// <summary>
    /// A new GameObject of that name carrying a new T.
    /// </summary>
    public static T createGameObject<T>(string sName) where T : Component
    {
        GameObject kObject = new GameObject(sName);
        return kObject.AddComponent<T>();
    }

    /// <summary>
    /// The mesh node of a character: the child that carries the Animation component, else the
    /// child named like the character; null when there is neither.
    /// </summary>
    public static GameObject findGameObjectChild(GameObject kParent)
    {
        if (kParent == null)
        {
            return null;
        }

        Transform kAnimated = findDescendant(kParent.transform, delegate(Transform k) { return k.GetComponent<Animation>() != null; });
        if (kAnimated != null)
        {
            return kAnimated.gameObject;
        }

        return findGameObjectChild(kParent, kParent.name);
    }

    /// <summary>
    /// The child of that name anywhere below kParent (e.g. a bone deep in a character), or null.
    /// </summary>
    public static GameObject findGameObjectChild(GameObject kParent, string sChildName)
    {
        if (kParent == null)
        {
            return null;
        }

        Transform kChild = findDescendant(kParent.transform, delegate(Transform k) { return k.name == sChildName; });

        return kChild == null ? null : kChild.gameObject;
    }

    /// <summary>
    /// Same, with the parent given by name.
    /// </summary>
    public static GameObject findGameObjectChild(string sParentName, string sChildName)
    {
        Transform kChild = findChild(sParentName, sChildName);

        return kChild == null ? null : kChild.gameObject;
    }

    /// <summary>
    /// The transform of the child of that name below the object of that name, or null. The two
    /// names may be equal (a character and his mesh).
    /// </summary>
    public static Transform findChild(string sParentName, string sChildName)
    {
        GameObject kParent = GameObject.Find(sParentName);
        if (kParent == null)
        {
            return null;
        }

        // Find may have returned the child itself when it has the parent's name.
        Transform kTransform = kParent.transform;
        while (kTransform.parent != null && kTransform.parent.name == sParentName)
        {
            kTransform = kTransform.parent;
        }

        return findDescendant(kTransform, delegate(Transform k) { return k.name == sChildName; });
    }

    /// <summary>
    /// The layer plane under "Layers" named after its texture's object: the plane of that exact
    /// name, else the first with it as one of its '_' parts ("ship" finds "scene7_ship_look_100_200"),
    /// else the first whose name contains it. Null when none matches.
    /// </summary>
    public static GameObject findPlane(string sName)
    {
        GameObject kLayers = GameObject.Find("Layers");
        if (kLayers == null || string.IsNullOrEmpty(sName))
        {
            return null;
        }

        List<Transform> akPlanes = new List<Transform>();
        foreach (Transform k in kLayers.transform)
        {
            akPlanes.Add(k);
        }

        foreach (Transform k in akPlanes)
        {
            if (k.name == sName)
            {
                return k.gameObject;
            }
        }

        foreach (Transform k in akPlanes)
        {
            if (Array.IndexOf(k.name.Split('_'), sName) >= 0)
            {
                return k.gameObject;
            }
        }

        foreach (Transform k in akPlanes)
        {
            if (k.name.Contains(sName))
            {
                return k.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// The DynamicObjects (depth scaling and height) of the hero, or null when there is no hero.
    /// </summary>
    public static DynamicObjects jerrodDynamic()
    {
        Jerrod kJerrod = findJerrod();

        return kJerrod == null ? null : kJerrod.DynamicObjects;
    }

    /// <summary>
    /// The name without the " (Clone)" Unity adds to instantiated objects.
    /// </summary>
    public static string getNameFromClone(string sName)
    {
        if (sName == null)
        {
            return sName;
        }

        return sName.Replace("(Clone)", string.Empty).Trim();
    }
    #endregion

    #region Screen and Collision
    /// <summary>
    /// The collision-mask pixel under a screen position.
    /// </summary>
    public static Color collisionColor(Vector2 kScreenPosition, Texture2D kCollisionMask)
    {
        Vector2 kCollisionPosition = Calculator.ScreenToCollision(kScreenPosition);

        return kCollisionMask.GetPixel((int)kCollisionPosition.x, (int)kCollisionPosition.y);
    }

    /// <summary>
    /// True when a collision-mask position lies outside the 480x270 mask.
    /// </summary>
    public static bool outOfCollision(Vector2 kCollisionPosition)
    {
        return kCollisionPosition.x < 0 || kCollisionPosition.x > Defines.CollisionWidth - 1 ||
               kCollisionPosition.y < 0 || kCollisionPosition.y > Defines.CollisionHeight - 1;
    }

    /// <summary>
    /// True when an HD position lies on the screen (edges included).
    /// </summary>
    public static bool IsInScreen(Vector2 kHdPosition)
    {
        return kHdPosition.x >= 0 && kHdPosition.x <= Defines.FullPixelWidth &&
               kHdPosition.y >= 0 && kHdPosition.y <= Defines.FullPixelHeight;
    }

    /// <summary>
    /// The world position of the nearest point a little inside the screen, where a character that
    /// appeared off screen walks to. A point already well inside is kept.
    /// </summary>
    public static Vector3 inScreenPosition(Vector2 kHdPosition)
    {
        float fX = Mathf.Clamp(kHdPosition.x, ms_fInScreenX, Defines.FullPixelWidth - ms_fInScreenX);
        float fY = Mathf.Clamp(kHdPosition.y, ms_fInScreenBottom, Defines.FullPixelHeight - ms_fInScreenTop);

        return Calculator.HdPixelToUnity(new Vector2(fX, fY));
    }

    /// <summary>
    /// The world position past the screen edge nearest to the given one, for a character leaving
    /// or about to enter.
    /// </summary>
    public static Vector3 outOfScreenPosition(Vector3 kPosition)
    {
        Vector2 kHdPosition = Calculator.UnityToHd(kPosition);

        return outOfScreen(kHdPosition, nearestEdgeIsLeftRight(kHdPosition), ms_fOutOfScreenX, ms_fOutOfScreenBottom, ms_fOutOfScreenTop);
    }

    /// <summary>
    /// The same, past the nearer of the left and right edges when bLeftRight is set, else past the
    /// nearer of the bottom and top edges (the exit's side, Database.isLeftRightColor).
    /// </summary>
    public static Vector3 outOfScreenPosition(Vector3 kPosition, bool bLeftRight)
    {
        return outOfScreen(Calculator.UnityToHd(kPosition), bLeftRight, ms_fOutOfScreenX, ms_fOutOfScreenBottom, ms_fOutOfScreenTop);
    }

    /// <summary>
    /// A spawn point in an exit area at a screen edge, moved just past that edge (left or right
    /// when bLeftRight is set, else bottom or top), so the character walks into view.
    /// </summary>
    public static Vector3 outOfScreenSpawnPosition(Vector3 kPosition, bool bLeftRight)
    {
        return outOfScreen(Calculator.UnityToHd(kPosition), bLeftRight, ms_fSpawnOutOfScreen, ms_fSpawnOutOfScreen, ms_fSpawnOutOfScreen);
    }

    /// <summary>
    /// Sorts screen points by their distance to a world position, nearest first. Equal distances
    /// keep their order.
    /// </summary>
    public static void sortPointsByDistance(Vector3 kPosition, Vector2[] akScreenPoints)
    {
        if (akScreenPoints == null)
        {
            return;
        }

        Vector2 kOrigin = Calculator.UnityToPixel(kPosition);
        akScreenPoints.OrderBy(kPoint => Vector2.Distance(kOrigin, kPoint)).ToArray().CopyTo(akScreenPoints, 0);
    }

    public static void sortPointsByDistance(Vector3 kPosition, List<Vector2> akScreenPoints)
    {
        if (akScreenPoints == null)
        {
            return;
        }

        Vector2[] akSorted = akScreenPoints.ToArray();
        sortPointsByDistance(kPosition, akSorted);
        akScreenPoints.Clear();
        akScreenPoints.AddRange(akSorted);
    }
    #endregion

    #region Facing
    /// <summary>
    /// Turns a character at once towards a world position (height ignored), with the tilt the
    /// movement code gives every facing.
    /// </summary>
    public static void lookAtPosition(Transform kTransform, Vector3 kTargetPosition)
    {
        double dX = kTargetPosition.x - kTransform.position.x;
        double dZ = kTargetPosition.z - kTransform.position.z;

        if (Math.Abs(dX) < 1e-5 && Math.Abs(dZ) < 1e-5)
        {
            return;
        }

        float fAngleY = (float)(Math.Atan2(dX, dZ) * 180.0 / Math.PI);
        face(kTransform, fAngleY);
    }

    public static void lookAtTarget(Transform kTransform, Transform kTarget)
    {
        lookAtPosition(kTransform, kTarget.position);
    }

    /// <summary>
    /// Faces into the picture, away from the viewer.
    /// </summary>
    public static void lookUp(Transform kTransform)
    {
        face(kTransform, 0.0f);
    }

    /// <summary>
    /// Faces the viewer.
    /// </summary>
    public static void lookDown(Transform kTransform)
    {
        face(kTransform, 180.0f);
    }

    public static void lookLeft(Transform kTransform)
    {
        face(kTransform, 270.0f);
    }

    public static void lookRight(Transform kTransform)
    {
        face(kTransform, 90.0f);
    }

    /// <summary>
    /// Moves a transform along world x.
    /// </summary>
    public static void addPositionX(Transform kTransform, float fDistance)
    {
        Vector3 kPosition = kTransform.position;
        kTransform.position = new Vector3(kPosition.x + fDistance, kPosition.y, kPosition.z);
    }
    #endregion

    #region NPCs
    /// <summary>
    /// Registers an NPC placed in the level with the NPCSpawner under that index (replacing an
    /// earlier entry), so the parser and the input find it like a spawned one.
    /// </summary>
    public static void addNpc(int nIndex, GameObject kNpc)
    {
        NPCSpawner kSpawner = findGameObject<NPCSpawner>("NPCSpawner");
        if (kSpawner == null)
        {
            return;
        }

        kSpawner.NPCs[nIndex] = kNpc;
    }

    /// <summary>
    /// Unregisters the NPC, if that index still holds it.
    /// </summary>
    public static void removeNpc(int nIndex, GameObject kNpc)
    {
        NPCSpawner kSpawner = findGameObject<NPCSpawner>("NPCSpawner");
        if (kSpawner == null)
        {
            return;
        }

        GameObject kRegistered;
        if (kSpawner.NPCs.TryGetValue(nIndex, out kRegistered) && (kRegistered == kNpc || kRegistered == null))
        {
            kSpawner.NPCs.Remove(nIndex);
        }
    }

    /// <summary>
    /// Removes the condition of every NPC name except the given ones, so that "speak boy" or
    /// "examine boy" can only mean those; addNpcConditions puts them back.
    /// </summary>
    public static void removeNpcConditionsExcept(List<string> asNpcs, params string[] asKeep)
    {
        if (asNpcs == null)
        {
            return;
        }

        for (int i = 0; i < asNpcs.Count; i++)
        {
            if (asKeep != null && Array.IndexOf(asKeep, asNpcs[i]) >= 0)
            {
                continue;
            }

            ParserValues.removeCondition(asNpcs[i]);
        }
    }

    public static void addNpcConditions(List<string> asNpcs)
    {
        if (asNpcs == null)
        {
            return;
        }

        for (int i = 0; i < asNpcs.Count; i++)
        {
            ParserValues.addCondition(asNpcs[i], true);
        }
    }

    /// <summary>
    /// True for the speaker of a row said by an NPC (shown as "Name:" above the text); false for
    /// the narrator, the hero and rows without speaker.
    /// </summary>
    public static bool isNpcSpeaker(string sSpeaker)
    {
        if (string.IsNullOrEmpty(sSpeaker))
        {
            return false;
        }

        return Array.IndexOf(ms_asNonNpcSpeakers, sSpeaker) < 0;
    }

    /// <summary>
    /// Waits until the message handler shows no message.
    /// </summary>
    public static IEnumerator waitForMessageHandler(GameManager kGameManager)
    {
        while (kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region Parser
    /// <summary>
    /// The parser name of an item id (Defines.Items.Names), as held in ParserValues.Items.
    /// </summary>
    public static string ItemName(int nId)
    {
        return Defines.Items.Names[nId];
    }

    /// <summary>
    /// Ends the Brooklyn conditions when the hero has left Brooklyn on his voyage.
    /// </summary>
    public static void removeBrooklynConditions()
    {
        for (int i = 0; i < ms_asBrooklynConditions.Length; i++)
        {
            ParserValues.removeCityCondition(ms_asBrooklynConditions[i]);
        }
    }
    #endregion

    #region Settings and Keys
    /// <summary>
    /// Applies the graphics option (0 Low, 1 High) and stores it.
    /// </summary>
    public static void applyQuality(int nQuality)
    {
        int nIndex = Mathf.Clamp(nQuality, 0, ms_anQualityLevels.Length - 1);

        QualitySettings.SetQualityLevel(ms_anQualityLevels[nIndex], true);
        QualitySettings.antiAliasing = ms_anAntiAliasing[nIndex];

        GameData.quality(nIndex);
    }

    /// <summary>
    /// The key that went down in this frame, or KeyCode.None.
    /// </summary>
    public static KeyCode FetchKey()
    {
        foreach (KeyCode eKey in Enum.GetValues(typeof(KeyCode)))
        {
            if (eKey != KeyCode.None && Input.GetKeyDown(eKey))
            {
                return eKey;
            }
        }

        return KeyCode.None;
    }
    #endregion

    #region Private
    private static Jerrod findJerrod()
    {
        Jerrod kJerrod = findGameObject<Jerrod>(Defines.Jerrod.Name);
        if (kJerrod == null)
        {
            kJerrod = findGameObject<Jerrod>(Defines.Jerrod.WestName);
        }

        return kJerrod;
    }

    /// <summary>
    /// Depth-first search below kRoot (kRoot itself excluded) for the first transform that matches.
    /// </summary>
    private static Transform findDescendant(Transform kRoot, Predicate<Transform> kMatch)
    {
        foreach (Transform kChild in kRoot)
        {
            if (kChild == null)
            {
                continue;
            }

            if (kMatch(kChild))
            {
                return kChild;
            }

            Transform kFound = findDescendant(kChild, kMatch);
            if (kFound != null)
            {
                return kFound;
            }
        }

        return null;
    }

    /// <summary>
    /// True when the left or right edge is nearer to the HD point than the bottom or top edge.
    /// </summary>
    private static bool nearestEdgeIsLeftRight(Vector2 kHdPosition)
    {
        float fLeftRight = Math.Min(kHdPosition.x, Defines.FullPixelWidth - kHdPosition.x);
        float fBottomTop = Math.Min(kHdPosition.y, Defines.FullPixelHeight - kHdPosition.y);

        return fLeftRight <= fBottomTop;
    }

    /// <summary>
    /// The HD point moved past the nearer edge of the chosen pair, as a world position.
    /// </summary>
    private static Vector3 outOfScreen(Vector2 kHdPosition, bool bLeftRight, float fMarginX, float fMarginBottom, float fMarginTop)
    {
        if (bLeftRight)
        {
            if (kHdPosition.x < Defines.FullPixelWidth * 0.5f)
            {
                kHdPosition.x = Math.Min(kHdPosition.x, -fMarginX);
            }
            else
            {
                kHdPosition.x = Math.Max(kHdPosition.x, Defines.FullPixelWidth + fMarginX);
            }
        }
        else
        {
            if (kHdPosition.y < Defines.FullPixelHeight * 0.5f)
            {
                kHdPosition.y = Math.Min(kHdPosition.y, -fMarginBottom);
            }
            else
            {
                kHdPosition.y = Math.Max(kHdPosition.y, Defines.FullPixelHeight + fMarginTop);
            }
        }

        return Calculator.HdPixelToUnity(kHdPosition);
    }

    /// <summary>
    /// Sets the facing angle with the tilt that Movement.lookAtPosition gives it: a lean of up to
    /// 10 degrees around x and z that follows the angle.
    /// </summary>
    private static void face(Transform kTransform, float fAngleY)
    {
        fAngleY = fAngleY % 360.0f;
        if (fAngleY < 0.0f)
        {
            fAngleY += 360.0f;
        }

        kTransform.eulerAngles = new Vector3(Movement.rotationX(fAngleY), fAngleY, Movement.rotationZ(fAngleY));
    }
    #endregion
}
