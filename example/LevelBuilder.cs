using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// The host's part of a Unity level file: builds each level's objects with their inspector values,
/// and registers the prefabs that the scripts load or instantiate. Art and audio are blank placeholders.
/// </summary>
public class LevelBuilder
{
    private string m_sAssetPath;
    private static Assembly ms_kGameAssembly = typeof(GameManager).Assembly;

    /// <summary>
    /// The objects that survive level loads (DontDestroyOnLoad in their scripts) and the Database
    /// that every level holds, in the order a level creates those it does not find.
    /// </summary>
    private static readonly string[] ms_asPersistentNames = new string[] {
        "Database", "Sound", "Inventory", "Mouse", "MessageBox", "MessageHandler", "AgiInventory", "AgiInfoBar",
        "ItemInspector", "Menu", "CaptionBar", "ChoiceDialog", "InfoBox", "InfoImage" };

    public LevelBuilder(string sAssetPath)
    {
        m_sAssetPath = sAssetPath;
        registerPrefabs();
    }

    /// <summary>
    /// Level 0 holds the Initializer and the Intro; every other level the persistent objects it does
    /// not find, the spawner, the GameManager and the level's own Scene script, in that order, so that
    /// Initializer wakes before GameManager and GameManager before the Scene.
    /// </summary>
    public void build(int nLevel)
    {
        if (nLevel == 0)
        {
            Initializer kInitializer = create<Initializer>("Initializer");
            kInitializer.m_kObjectNamesTranslation = textAsset("Translations/ObjectNames.txt");
            kInitializer.m_kSpeakerNamesTranslation = textAsset("Translations/SpeakerNames.txt");
            kInitializer.m_kMulePrefab = ((GameObject)Resources.Load("Prefabs/Mule")).transform;
            create<Intro>("Intro");
            return;
        }

        foreach (string sName in ms_asPersistentNames)
        {
            if (GameObject.Find(sName) == null)
            {
                createPersistent(sName);
            }
        }

        create<NPCSpawner>("NPCSpawner");
        GameManager kGameManager = create<GameManager>("GameManager");
        Type kSceneType = ms_kGameAssembly.GetType("Scene" + nLevel);
        if (kSceneType == null || !typeof(Scene).IsAssignableFrom(kSceneType))
        {
            kSceneType = typeof(Scene);
        }
        Scene kScene = (Scene)create(kSceneType, "Scene" + nLevel);
        kScene.m_fCharacterMinSize = 0.6f;
        kScene.m_fCharacterMaxSize = 1.3f;
        kGameManager.m_kScene = kScene;

        string sLevelPath = Path.Combine(m_sAssetPath, "Levels", nLevel.ToString());
        kGameManager.m_kCollisionMask = loadMask(Path.Combine(sLevelPath, "mask.png"));
        kGameManager.m_kSceneFile = fileAsset(Path.Combine(sLevelPath, "text.txt"));
        kGameManager.m_kSceneEventFile = fileAsset(Path.Combine(sLevelPath, "events.txt"));
        string sInspector = Path.Combine(sLevelPath, "inspector.txt");
        if (File.Exists(sInspector))
        {
            applyInspector(sInspector, kGameManager, kScene);
        }
    }

    private void createPersistent(string sName)
    {
        Component kComponent = create(sName == "Database" ? typeof(dbAccess) : ms_kGameAssembly.GetType(sName), sName);
        switch (sName)
        {
            case "Inventory":
                Inventory kInventory = (Inventory)kComponent;
                kInventory.m_kPreviousButtonStyle.normal.background = blank("inventory_previous", 60, 100);
                kInventory.m_kNextButtonStyle.normal.background = blank("inventory_next", 60, 100);
                kInventory.m_kOptionsButtonStyle.normal.background = blank("inventory_options", 100, 100);
                break;
            case "Mouse":
                ((Mouse)kComponent).m_akIcons = new Texture2D[] { blank("cursor_normal", 32, 32), blank("cursor_shine", 32, 32), blank("cursor_change_scene", 32, 32) };
                break;
            case "Menu":
                Menu kMenu = (Menu)kComponent;
                kMenu.m_akBackgrounds = new Texture2D[] { blank("menu_background", 1920, 1080) };
                kMenu.m_akTutorialEnglish = blanks("tutorial_english", 3, 1200, 600);
                kMenu.m_akTutorialGerman = blanks("tutorial_german", 3, 1200, 600);
                kMenu.m_kFrameSmall = blank("frame_small", 700, 700);
                kMenu.m_kFrameBig = blank("frame_big", 1400, 900);
                kMenu.m_kFrameWideAndFlat = blank("frame_wide_and_flat", 1400, 400);
                kMenu.m_kButtonStyle.normal.background = blank("menu_button", 500, 70);
                kMenu.m_kButtonStyle.fontSize = 30;
                kMenu.m_kLabelStyle.fontSize = 30;
                kMenu.m_kSlotStyle.normal.background = blank("menu_slot", 800, 60);
                kMenu.m_kPreviousSlotButtonStyle.normal.background = blank("menu_previous_slot", 60, 60);
                kMenu.m_kNextSlotButtonStyle.normal.background = blank("menu_next_slot", 60, 60);
                kMenu.m_kCheckboxStyle.normal.background = blank("menu_checkbox", 50, 50);
                kMenu.m_kComboBoxButtonStyle.normal.background = blank("menu_combo_button", 400, 60);
                kMenu.m_kComboBoxListButtonsStyle.normal.background = blank("menu_combo_list", 400, 60);
                kMenu.m_kComboBoxBackgroundStyle.normal.background = blank("menu_combo_background", 400, 200);
                kMenu.m_kTextFieldStyle.normal.background = blank("menu_text_field", 800, 60);
                break;
        }
    }

    /// <summary>
    /// A component on a new object of that name, its serialized fields filled the way a level file
    /// leaves them: styles and arrays never null, unassigned art a blank placeholder.
    /// </summary>
    private T create<T>(string sName) where T : Component
    {
        return (T)create(typeof(T), sName);
    }

    private Component create(Type kType, string sName)
    {
        Component kComponent = new GameObject(sName).AddComponent(kType);
        fillSerializedFields(kComponent);
        return kComponent;
    }

    private static void fillSerializedFields(Component kComponent)
    {
        foreach (FieldInfo kField in kComponent.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (kField.GetValue(kComponent) != null)
            {
                continue;
            }
            if (kField.FieldType == typeof(GUIStyle))
            {
                kField.SetValue(kComponent, new GUIStyle());
            }
            else if (kField.FieldType == typeof(Texture2D))
            {
                kField.SetValue(kComponent, blank(kField.Name, 64, 64));
            }
            else if (kField.FieldType == typeof(string))
            {
                kField.SetValue(kComponent, string.Empty);
            }
            else if (kField.FieldType.IsArray)
            {
                kField.SetValue(kComponent, Array.CreateInstance(kField.FieldType.GetElementType(), 0));
            }
        }
    }

    /// <summary>
    /// Lines "Component.field=value" set int, float, bool and string inspector values of the
    /// GameManager or the Scene, and a GameObject reference by name ("Scene.m_kHomeOwnerObject=HomeOwner");
    /// "GameManager.m_kCityFile=Brooklyn" names an area file;
    /// "GameDesigner.m_akPositionedTextures=1_ship_look_1250_560 560x400, ..." gives the level's
    /// GameDesigner that layer array, blank art of those names and sizes (name: scene, object,
    /// look/use/none, HD x and y of the lower left corner).
    /// </summary>
    private void applyInspector(string sPath, GameManager kGameManager, Scene kScene)
    {
        GameDesigner kDesigner = null;
        foreach (string sLine in File.ReadAllLines(sPath))
        {
            string[] asParts = sLine.Split('=', 2);
            if (asParts.Length != 2 || sLine.StartsWith("#"))
            {
                continue;
            }
            string[] asTarget = asParts[0].Trim().Split('.');
            string sValue = asParts[1].Trim();
            object kTarget = asTarget[0] == "GameManager" ? (object)kGameManager : kScene;
            if (asTarget[0] == "GameDesigner")
            {
                kDesigner = kDesigner ?? create<GameDesigner>("GameDesigner");
                typeof(GameDesigner).GetField(asTarget[1]).SetValue(kDesigner, layerTextures(sValue));
                continue;
            }
            if (asTarget[1] == "m_kCityFile")
            {
                kGameManager.m_kCityFile = fileAsset(Path.Combine(m_sAssetPath, "Areas", sValue + ".txt"));
                continue;
            }
            FieldInfo kField = kTarget.GetType().GetField(asTarget[1], BindingFlags.Public | BindingFlags.Instance);
            // A reference to a placed object: an empty object of that name stands for it (its art,
            // meshes and scripts are only in the engine's level file).
            kField.SetValue(kTarget, kField.FieldType == typeof(GameObject) ? new GameObject(sValue)
                : Convert.ChangeType(sValue, kField.FieldType, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    private static Texture2D[] layerTextures(string sValue)
    {
        List<Texture2D> akTextures = new List<Texture2D>();
        foreach (string sEntry in sValue.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] asEntry = sEntry.Trim().Split(' ');
            string[] asSize = asEntry[1].Split('x');
            akTextures.Add(blank(asEntry[0], int.Parse(asSize[0]), int.Parse(asSize[1])));
        }
        return akTextures.ToArray();
    }

    /// <summary>
    /// The hero prefabs (root with Jerrod and DynamicObjects, a mesh child named like the root that
    /// carries the Animation, and the tool props) and the mule prefab (root with the Mule, child "Mule"
    /// with the Animation).
    /// </summary>
    private void registerPrefabs()
    {
        Resources.register("Prefabs/Jerrod", heroPrefab("Jerrod"));
        Resources.register("Prefabs/JerrodOld", heroPrefab(Defines.Jerrod.WestName));

        GameObject kMule = Engine.createPrefab("MulePrefab");
        GameObject kMuleMesh = Engine.createPrefab("Mule");
        kMuleMesh.transform.parent = kMule.transform;
        kMuleMesh.AddComponent<Renderer>();
        kMuleMesh.AddComponent<Animation>();
        kMule.AddComponent<DynamicObjects>();
        kMule.AddComponent<Mule>();
        Resources.register("Prefabs/Mule", kMule);
    }

    private static GameObject heroPrefab(string sName)
    {
        GameObject kHero = Engine.createPrefab(sName);
        GameObject kMesh = Engine.createPrefab(sName);
        kMesh.transform.parent = kHero.transform;
        kMesh.AddComponent<Renderer>();
        kMesh.AddComponent<Animation>();
        kHero.AddComponent<DynamicObjects>();
        Jerrod kJerrod = kHero.AddComponent<Jerrod>();
        kJerrod.m_kPick = prop("Axe", kMesh);
        kJerrod.m_kShovel = prop("Shovel", kMesh);
        kJerrod.m_kPan = prop("Pan", kMesh);
        return kHero;
    }

    private static GameObject prop(string sName, GameObject kParent)
    {
        GameObject kProp = Engine.createPrefab(sName);
        kProp.transform.parent = kParent.transform;
        kProp.AddComponent<Renderer>();
        return kProp;
    }

    private static Texture2D blank(string sName, int nWidth, int nHeight)
    {
        Texture2D kTexture = new Texture2D(nWidth, nHeight);
        kTexture.name = sName;
        return kTexture;
    }

    private static Texture2D[] blanks(string sName, int nCount, int nWidth, int nHeight)
    {
        Texture2D[] akTextures = new Texture2D[nCount];
        for (int i = 0; i < nCount; i++)
        {
            akTextures[i] = blank(sName + i, nWidth, nHeight);
        }
        return akTextures;
    }

    /// <summary>
    /// The level's collision mask, or a blank white (all floor) one of 480x270.
    /// </summary>
    private static Texture2D loadMask(string sPath)
    {
        Texture2D kMask = blank("mask", (int)Defines.CollisionWidth, (int)Defines.CollisionHeight);
        if (File.Exists(sPath))
        {
            kMask.LoadImage(File.ReadAllBytes(sPath));
            kMask.name = Path.GetFileName(Path.GetDirectoryName(sPath));
        }
        return kMask;
    }

    private TextAsset textAsset(string sRelativePath)
    {
        return fileAsset(Path.Combine(m_sAssetPath, sRelativePath));
    }

    private static TextAsset fileAsset(string sPath)
    {
        TextAsset kAsset = new TextAsset(File.Exists(sPath) ? File.ReadAllText(sPath) : string.Empty);
        kAsset.name = Path.GetFileNameWithoutExtension(sPath);
        return kAsset;
    }
}
