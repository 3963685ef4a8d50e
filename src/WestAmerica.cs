/*
 * City script for scenes with mules. Start picks "Mule" as the controlled mule. It falls back to
 * "MuleJames" when "Mule" is missing or tied in the barn. Each Update runs the man-go-back timer.
 * It then sets or clears a condition named after each mule branding found within 150 HD units of
 * Jerrod, plus a MuleInRange flag. Commands and events about the mule are ignored in levels 88 and
 * 89, and branding with the iron is ignored in level 79.
 */
using UnityEngine;
using System.Collections;

public class WestAmerica : City
{
    private Mule m_kMule;
    private Jerrod m_kJerrod;

    protected override void Start()
    {
        base.Start();
        m_kMule = Tools.findGameObject<Mule>("Mule");

        // If "MuleJames" is also missing, m_kMule stays null, and use and FollowMule do nothing.
        if (m_kMule == null || m_kMule.status() == Mule.Status.TiedInBarn)
        {
            m_kMule = Tools.findGameObject<Mule>("MuleJames");
        }

        m_kJerrod = m_kGameManager.Jerrod;
    }

    protected override void Update()
    {
        updateManGoBackTimer();

        bool bMuleInRange = false;
        foreach (string sBranding in SceneWithMules.ms_kMuleBrandings.Keys)
        {
            // Mules not found in the scene are skipped, so their branding condition keeps whatever
            // value it had.
            Mule kMule = Tools.findGameObject<Mule>(sBranding);
            if (kMule != null)
            {
                if (Vector2.Distance(m_kJerrod.getHdPosition(), kMule.getHdPosition()) <= 150.0f)
                {
                    ParserValues.addCondition(sBranding);
                    bMuleInRange = true;
                }
                else
                {
                    ParserValues.removeCondition(sBranding);
                }
            }
        }

        // Recomputed every frame. Example: mules at 120 and 300 units get their brandings added
        // and removed respectively, and MuleInRange is added.
        if (bMuleInRange)
        {
            ParserValues.addCondition("MuleInRange");
        }
        else
        {
            ParserValues.removeCondition("MuleInRange");
        }
    }

    private void updateManGoBackTimer()
    {
        if (Timings.ManGoBackTimer.IsRunning)
        {
            // Stopping the timer makes this fire once: ManGoBack is added and ManOutOfRoom is
            // removed.
            if (Timings.ManGoBackTimer.timeElapsedInSeconds() >= 300.0f)
            {
                Timings.ManGoBackTimer.stop();
                ParserValues.addCondition("ManGoBack");
                ParserValues.removeCityCondition("ManOutOfRoom");
            }
        }
    }

    public override void startEvent(string sEvent)
    {
        // The base handler sees every event first, including the ones handled below.
        base.startEvent(sEvent);

        if (sEvent == "StartManGoBackTimer")
        {
            Timings.ManGoBackTimer.start();
            ParserValues.addCityCondition("ManLeftRoom11");
            return;
        }

        // The timer event is handled before this check, so it works even when no mule was found.
        if (m_kMule == null)
        {
            return;
        }

        if (Application.loadedLevel == 88 || Application.loadedLevel == 89)
        {
            return;
        }

        if (sEvent == "FollowMule")
        {
            m_kMule.free();
            Scene121.updateNextScreenCoordinates();
        }
    }

    public override void use(string sCommand)
    {
        if (m_kMule == null)
        {
            return;
        }

        if (Application.loadedLevel == 88 || Application.loadedLevel == 89)
        {
            return;
        }

        // Substring match, so any command containing "Mule" (with that casing) counts.
        if (sCommand.Contains("Mule"))
        {
            float fDistanceToMule = Vector2.Distance(m_kGameManager.Jerrod.getHdPosition(), m_kMule.getHdPosition());
            // A tied mule is followed, and a mule tied at the bar is untied. Either way, Jerrod
            // first walks to the mule when he is more than 150 units away. Other statuses do
            // nothing.
            if (m_kMule.status() == Mule.Status.Tied)
            {
                if (fDistanceToMule <= 150.0f)
                {
                    m_kGameManager.ParserInput.parse("follow mule");
                }
                else
                {
                    StartCoroutine(moveToMule());
                }
            }
            else if (m_kMule.status() == Mule.Status.TiedAtBar)
            {
                if (fDistanceToMule <= 150.0f)
                {
                    m_kGameManager.ParserInput.parse("untie mule");
                }
                else
                {
                    StartCoroutine(moveToMuleAndTie());
                }
            }
        }
    }

    private IEnumerator moveToMuleAndTie()
    {
        // The command is parsed only after the walk coroutine completes. The target is the mule's
        // position when the walk starts.
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kMule.getHdPosition()));

        m_kGameManager.ParserInput.parse("untie donkey");
    }

    public override void useItemWith(string sItem, string sObject)
    {
        if (Application.loadedLevel == 79)
        {
            return;
        }

        if (sItem == Defines.Items.Names[Defines.Items.IronId])
        {
            // Exact match only. Iron used on any other object is ignored.
            if (sObject == "Mule")
            {
                m_kGameManager.ParserInput.parse("brand donkey");
            }
        }
    }

    private IEnumerator moveToMule()
    {
        // Like moveToMuleAndTie, this issues the parser command once the walk to the mule's
        // starting position ends.
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kMule.getHdPosition()));

        m_kGameManager.ParserInput.parse("follow mule");
    }


    public override string debugState()
    {
        string str = "";

        str += "ManGoBackTime: " + Timings.ManGoBackTimer.timeElapsedInSeconds();

        return str;
    }
}
