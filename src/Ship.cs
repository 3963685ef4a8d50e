/*
 * City script for the ship scene. Update only acts while the Storm condition is set. Once the
 * storm timer passes 440 seconds, it swaps the city conditions, stops the timer and starts the
 * change to scene 38. Using the ham on Jerrod himself is sent to the parser as "eat meat". The
 * resulting EatMeat event plays the eating and dying animations and then hands over to the
 * GameManager's death sequence.
 */
using UnityEngine;
using System.Collections;

public class Ship : City
{
    private float m_fMinutesTillNextScene = 0.0f;
    private Timer m_kNextSceneTimer = new Timer();

    public void Start()
    {
    }

    public void Update()
    {
        if (!ParserValues.getCondition("Storm"))
        {
            return;
        }

        if (Timings.StormTimer.IsRunning)
        {
            if (Timings.StormTimer.timeElapsedInSeconds() >= 440.0f)
            {
                ParserValues.addCityCondition("FifthsMap");
                ParserValues.addCityCondition("AfterStorm");
                ParserValues.removeCityCondition("Storm");
                // Removing Storm and stopping the timer both keep this branch from running on
                // later frames, so the scene change starts only once.
                Timings.StormTimer.stop();
                StartCoroutine(changeScene(38));
            }
        }
    }

    public override void useItemWith(string sItem, string sObject)
    {
        if (sItem == Defines.Items.Names[Defines.Items.HamId])
        {
            // The ham counts only when the mouse is inside Jerrod's character rectangle, which is
            // built from his position and scale. sObject is not checked.
            if (Calculator.CharacterRect(m_kGameManager.Jerrod.getPosition(), m_kGameManager.Jerrod.scale()).Contains(m_kGameManager.InputMouse.MousePosition))
            {
                m_kGameManager.ParserInput.parse("eat meat");
            }
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "EatMeat")
        {            
            StartCoroutine(eatMeat());
            // Returning here keeps EatMeat away from the base handler.
            return;
        }

        base.startEvent(sEvent);
    }

    private IEnumerator eatMeat()
    {
        // Interaction is not re-enabled here. Control passes to jerrodDies after 2.5 + 4.0 = 6.5
        // seconds.
        GameData.preventInteraction(true);
        m_kGameManager.Jerrod.Animation.start("EatMeat", true);

        yield return new WaitForSeconds(2.5f);
        Debug.Log("StartDieFromMeat");
        m_kGameManager.Jerrod.Animation.start("DieFromMeat", true);
        yield return new WaitForSeconds(4.0f);

        StartCoroutine(m_kGameManager.jerrodDies());
    }


    public override string debugState()
    {
        string str = "";

        str += "Storm: " + Timings.StormTimer.timeElapsedInSeconds();

        return str;
    }

}
