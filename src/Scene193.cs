/*
 * Plays the closing cave scene as a chain of parser events. Loading the level adds EnterCave.
 * LookAround walks James and Jerrod into the room and adds EnterCave2. Party turns them to each
 * other, removes EnterCave2 and, after cheering and bowing, adds EnterCave3. TheEnd shows the
 * point total once and ends the game. Each coroutine first waits for the message box to close, and
 * player interaction is blocked from Awake on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Scene193 : Scene
{
    public James m_kJames;

    private Jerrod m_kJerrod;

    /// <summary>
    /// Set by the first TheEnd event, so later TheEnd events return early and neither show the
    /// score nor end the game again.
    /// </summary>
    private bool m_bShowPoints = false;

    public Scene193()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        m_kJerrod = m_kGameManager.Jerrod;

        // Each character is turned toward a point one unit forward and one unit sideways, Jerrod
        // to the right and James to the left.
        Tools.lookAtPosition(m_kJerrod.Transform, m_kJerrod.Transform.position + Vector3.forward + Vector3.right);
        Tools.lookAtPosition(m_kJames.Transform, m_kJames.Transform.position + Vector3.forward + Vector3.left);
        m_kGameManager.Sound.playSfx("Cave", true,0.85f);
        GameData.preventInteraction(true);

        m_kJerrod.Animation.startIdleAnimation();
        m_kJerrod.Animation.MeshNode.animation.Play("BreathA");
    }

    void OnLevelWasLoaded()
    {
        ParserValues.addCondition("EnterCave");
    }

    /// <summary>
    /// Left empty, so the base scene update does not run in this scene.
    /// </summary>
    protected override void Update()
    {

    }

    IEnumerator lookAround()
    {
        while (m_kGameManager.MessageHandler.IsVisible == true)
        {
            yield return new WaitForEndOfFrame();
        }

        m_kGameManager.Sound.playMusic("23. Final Room - Gold", 0.85f, false);

        // James's walks are started without waiting, so he moves alongside Jerrod; only Jerrod's
        // walks are awaited, with short delays staggering the starts.
        StartCoroutine(m_kJames.Movement.moveToHd(new Vector2(210.0f, 310.0f)));
        yield return new WaitForSeconds(0.25f);
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(758.0f, 240.0f)));
        yield return new WaitForSeconds(1.2f);

        StartCoroutine(m_kJames.Movement.moveToHd(new Vector2(390.0f, 315.0f)));
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(480.0f, 300.0f)));

        ParserValues.addCondition("EnterCave2");
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "LookAround")
        {
            StartCoroutine(lookAround());
            ParserValues.removeCondition("EnterCave");
        }
        else if (sEvent == "Party")
        {

            StartCoroutine(m_kJames.Movement.lookAtPosition(m_kJerrod.getPosition()));
            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJames.getPosition()));
            ParserValues.removeCondition("EnterCave2");
            StartCoroutine(party());
        }
        else if (sEvent == "TheEnd")
        {
            if (m_bShowPoints == true)
            {
                return;
            }
            m_bShowPoints = true;
            string[,] sTexts = new string[0,0];
            // Each text row holds an id, the message, the speaker and three empty fields; the
            // congratulation line is chosen only when Points250 is set.
            if (ParserValues.getCondition("Points250") == true)
            {
                sTexts = GameData.English ? new string[,] { { "0", "You have " + GameData.points() + " out of 250 points!\nCongratulation!", "Story-Teller", string.Empty, string.Empty, string.Empty } } :
                new string[,] { { "0", "Du hast " + GameData.points() + " von 250 Punkten!\nGratulation!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
            }
            else
            {
                sTexts = GameData.English ? new string[,] { { "0", "You have " + GameData.points() + " out of 250 points!", "Story-Teller", string.Empty, string.Empty, string.Empty } } :
                new string[,] { { "7_200", "Du hast " + GameData.points() + " von 250 Punkten!", "Story-Teller", string.Empty, string.Empty, string.Empty } };
            }

            m_kGameManager.MessageHandler.addText(sTexts);
            // Clears EnterCave3, the condition party() sets, before the end-game coroutine starts.
            ParserValues.removeCondition("EnterCave3");
            StartCoroutine(m_kGameManager.endGame());
        }

    }

    public IEnumerator party()
    {

        while (m_kGameManager.MessageHandler.IsVisible == true)
        {
            yield return new WaitForEndOfFrame();
        }

        // Both turn to face one unit back along z; James turns at once while Jerrod turns through
        // a coroutine.
        m_kJames.Movement.lookAt(m_kJames.Transform.position + Vector3.back);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.Transform.position + Vector3.back));
        yield return new WaitForSeconds(0.2f);
        m_kJames.Animation.start("StandingCheering", true);
        yield return new WaitForSeconds(0.2f);
        m_kJerrod.Animation.start("StandingCheering", true);
        // The cheer lasts 4.5 seconds and the bow 1.2 seconds, then both return to idle before
        // EnterCave3 is added.
        yield return new WaitForSeconds(4.5f);
        m_kJames.Animation.start("Bow", true);
        m_kJerrod.Animation.start("Bow", true);
        yield return new WaitForSeconds(1.2f);
        m_kJames.Animation.startIdleAnimation();
        m_kJerrod.Animation.startIdleAnimation();

       ParserValues.addCondition("EnterCave3");
    }

    /// <summary>
    /// Every spawn is fixed at HD pixel (500, 180).
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(new Vector2(500.0f, 180.0f));
    }


}
