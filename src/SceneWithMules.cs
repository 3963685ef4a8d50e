/*
 * Serves as the base for scenes with mules. It tracks at most one mule tied by Jerrod and routes
 * parser events for tying, releasing and looking at brands. Awake picks the tied mule named by
 * GameData.MuleName, falling back to any tied mule listed in the branding table. Use and look
 * commands walk Jerrod to a mule more than 150 HD pixels away before parsing the command.
 * LookBrand pauses the game; OnGUI then draws the brand centred until Update sees any key and
 * resumes.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SceneWithMules : Scene
{
    public Texture[] m_akBrandings;

    /// <summary>
    /// Maps mule object names to indexes in m_akBrandings. Mule1 to Mule3 and Mule4 to Mule6 share
    /// brands 1 to 3, while Mule and MuleJames use 0. A name that is not listed throws on lookup.
    /// </summary>
    public static Dictionary<string, int> ms_kMuleBrandings = new Dictionary<string, int>()
    {
        { "Mule1", 1 },
        { "Mule2", 2 },
        { "Mule3", 3 },
        { "Mule4", 1 },
        { "Mule5", 2 },
        { "Mule6", 3 },
        { "Mule", 0 },
        { "MuleJames", 0 }
    };

    /// <summary>
    /// Makes the first look at any mule examine mules in general; later looks examine the brand.
    /// </summary>
    private bool m_bLookedAtMules = false;
    /// <summary>
    /// While true, OnGUI draws the brand and Update waits for any key to resume the game.
    /// </summary>
    private bool m_bLookBrand = false;
    private int m_nBranding = 0;
    private Mule m_kMule;

    protected override void Awake()
    {
        base.Awake();
        if(GameData.MuleName != string.Empty) {
            Mule kMule = Tools.findGameObject<Mule>(GameData.MuleName);
            if (kMule != null && kMule.status() == Mule.Status.Tied)
            {
                m_kMule = kMule;
            }
        }
        
        if(m_kMule == null) {
            // When several mules are tied, the first one found while enumerating the table's keys
            // is tracked.
            foreach(string key in ms_kMuleBrandings.Keys) {
                Mule kMule = Tools.findGameObject<Mule>(key);
                if (kMule != null && kMule.status() == Mule.Status.Tied)
                {
                    m_kMule = kMule;
                    break;
                }
            }
        }
    }
    
    public virtual void Update ()
    {
        base.Update();
        if (m_bLookBrand && Input.anyKeyDown)
        {
            m_bLookBrand = false;
            m_kGameManager.resume();
        }
    }
    
    public void OnGUI ()
    {
        if (m_bLookBrand)
        {
            Texture kBranding = m_akBrandings[m_nBranding];
            float fHeight = 1080f;
            // Both axes use screen height / 1080. For example, at a height of 720 a 300x200 brand
            // becomes 200x133.3, centred horizontally at (width - 200) / 2.
            Vector2 aspect = new Vector2(Defines.AspectScreenHeight / fHeight, Defines.AspectScreenHeight / fHeight);
            Vector2 position = new Vector2(kBranding.width * aspect.x, kBranding.height * aspect.y);
            Rect rectPosition = new Rect((Defines.AspectScreenWidth - position.x) * 0.5f, (Defines.AspectScreenHeight - position.y) * 0.5f, position.x, position.y);
            GUI.DrawTexture(rectPosition, kBranding);
        }
    }

    public override void startEvent(string sEvent)
    {
        // A Tie event ties the nearest mule only when none is tracked yet; tying the mule named
        // Mule clears TiedInBarnMuleName first.
        if (sEvent.Contains("Tie"))
        {
            string sTie = StringHelper.subString(sEvent, "Tie");
            if (m_kMule == null)
            {
                GameObject kMule = nearestMule();
                if (kMule != null)
                {
                    m_kMule = kMule.GetComponent<Mule>();
                }
                if (m_kMule != null)
                {
                    if (m_kMule.name == "Mule")
                    {
                        GameData.TiedInBarnMuleName = string.Empty;
                    }
                    m_kMule.tie();
                }
            }
        }
        else if (sEvent == "ReleaseDonkey")
        {
            // The mule named Mule goes back to the barn and others are untied. Either way,
            // tracking stops so a new Tie can take effect.
            if (m_kMule != null)
            {
                if (m_kMule.name == "Mule")
                {
                    m_kMule.tieInBarn();
                }
                else
                {
                    m_kMule.untie();
                }
                m_kMule = null;
            }
        }
        else if (sEvent == "LookBrand")
        {
            m_bLookBrand = true;
            // Uses the mule nearest by world distance, then pauses the game with PauseState.None
            // until any key resumes it in Update.
            GameObject kMule = nearestMule();
            m_nBranding = ms_kMuleBrandings[kMule.name];
            Debug.Log("Branding " + m_nBranding);
            m_kGameManager.pause();
            m_kGameManager.PauseState = PauseState.None;
        }
    }

    public override void use (string sCommand)
    {
        if (sCommand.Contains("Mule"))
        {
            Mule kMule = Tools.findGameObject<Mule>(sCommand);
            // A tied mule gets exit donkey and an untied one acquire donkey. Within 150 HD pixels
            // the command runs at once; otherwise moveToMule walks there first.
            float distance = Vector2.Distance(m_kGameManager.Jerrod.getHdPosition(), kMule.getHdPosition());
            string sParser = "acquire donkey";
            if (kMule.status() == Mule.Status.Tied)
            {
                sParser = "exit donkey";
            }
            if (distance <= 150)
            {
                m_kGameManager.ParserInput.parse(sParser);
            }
            else
            {
                StartCoroutine(moveToMule(kMule, sParser));
            }
        }
    }

    public override void look(string sObject)
    {
        if (sObject.Contains("Mule"))
        {
            if (!m_bLookedAtMules)
            {
                m_kGameManager.ParserInput.parse("examine mule");
                m_bLookedAtMules = true;
            }
            else
            {
                Mule kMule = Tools.findGameObject<Mule>(sObject);
                float distance = Vector2.Distance(m_kGameManager.Jerrod.getHdPosition(), kMule.getHdPosition());
                if (distance <= 150)
                {
                    m_kGameManager.ParserInput.parse("examine brand");
                }
                else
                {
                    StartCoroutine(moveToMule(kMule, "examine brand"));
                }
            }
        }
        else
        {
            base.look(sObject);
        }
    }

    private IEnumerator moveToMule(Mule kMule, string sCommand)
    {
        // Waits for the walk to the mule's HD position to finish before parsing the command.
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(kMule.getHdPosition()));
        m_kGameManager.ParserInput.parse(sCommand);
    }

    private GameObject nearestMule()
    {
        // Linear search over animals whose name contains Mule for the smallest world distance to
        // Jerrod; returns null if there are none.
        GameObject kMouleResult = null;
        float minDist = 0.0f;
        foreach (GameObject kAnimal in AnimalCollector.Animals)
        {
            if (!kAnimal.name.Contains("Mule"))
            {
                continue;
            }
            Vector3 diff = kAnimal.transform.position - m_kGameManager.Jerrod.transform.position;
            float currDist = diff.magnitude;
            if(kMouleResult == null || currDist < minDist) {
                kMouleResult = kAnimal;
                minDist = currDist;
            }
        }
        return kMouleResult;
    }
}
