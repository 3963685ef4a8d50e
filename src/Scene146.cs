/*
 * Runs the toilet scene that Jerrod climbs through. "ClimbInToilet" walks him to the seat and
 * plays the climbing animation for 3.1 s, then freezes it and raises "AskForClimb". The
 * "AskForClimb" event unlocks interaction and shows a yes/no dialog. "ClimbToiletFurther" resumes
 * the animation, hides Jerrod and changes scene via the yellow color, while "ClimbFromToilet"
 * plays the same animation backward. Leaving the scene records "AfterScene146".
 */
using System.Collections;
using UnityEngine;

public class Scene146 : Scene
{
    private Jerrod m_kJerrod;

    public Scene146()
    { }

    protected override void Awake()
    {
        base.Awake();

        m_kJerrod = m_kGameManager.Jerrod;
    }

    protected override void Update()
    { base.Update(); }

    /// <summary>
    /// Checks if all requirements are met to spawn all other npc's.
    /// </summary>
    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    /// <summary>
    /// Respawn all the npc's that this Scene queued.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
        // Respawning is skipped unless m_bSpawnNpcs is set. Each key of m_akQueueNpcs is paired by
        // position with the n-th target position and spawn index, and the NPC timer is stopped
        // after each spawn.
        if (!m_bSpawnNpcs)
        { return; }
        int nIndex = 0;
        foreach (int nType in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(nType, m_akQueueNpcs[nType], m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
            m_kNpcTimer.stop();
            ++nIndex;
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "ClimbInToilet")
        {
            // Interaction is locked here. It is only unlocked again when the yes/no dialog is
            // shown, or when climbing back down ends.
            ParserValues.addCondition("StartClimbToilet", true);
            GameData.preventInteraction(true);
            StartCoroutine(climbInToilet());
        }
        else if (sEvent == "ClimbToiletFurther")
        {
            // The pending answer is cleared. "ClimbToilet" is set here and again at the start of
            // climbToiletFurther.
            ParserValues.removeCondition("AnswerClimb");
            ParserValues.addCondition("ClimbToilet", true);
            StartCoroutine(climbToiletFurther());
        }
        else if (sEvent == "ClimbFromToilet")
        { StartCoroutine(climbFromToilet()); }
        else if (sEvent == "AskForClimb")
        {
            // "AskForClimb" is consumed, and "AnswerClimb" marks the yes/no dialog as waiting for
            // a reply.
            ParserValues.removeCondition("AskForClimb");
            ParserValues.addCondition("AnswerClimb", true);
            StartCoroutine(showYesNo());
        }
        else if (sEvent == "ClimbedToilet")
        { ParserValues.removeCondition("ClimbedToilet"); }
        else if (sEvent == "UsingToilet")
        { ParserValues.removeCondition("UsingToilet"); }
        else if (sEvent == "UnlitLantern" ||
            sEvent == "UnlitMatches")
        { }
        else if (sEvent == "SitToilet")
        { ParserValues.addCondition("SitOnToilet", true); }
        else if (sEvent == "StandUpFromToilet")
        { ParserValues.removeCondition("SitOnToilet"); }
    }

    IEnumerator showYesNo()
    {
        GameData.preventInteraction(false);
        m_kGameManager.ChoiceDialog.showYesNo();
        yield return null;
    }

    IEnumerator climbFromToilet()
    {
        // Speed -1 makes the replay run backward for the same 3.1 s the climb took. The speed is
        // set back to 1 and the forced pause cleared before the animation is stopped.
        m_kJerrod.Animation.speedFor(-1f, "ClimbInToilet");
        ParserValues.removeCondition("AnswerClimb");
        m_kJerrod.Animation.MeshNode.animation.Play("ClimbInToilet");
        yield return new WaitForSeconds(3.1f);
        GameData.preventInteraction(false);
        m_kJerrod.Animation.speedFor(1f, "ClimbInToilet");
        m_kJerrod.Animation.ForcePause = false;
        m_kJerrod.Animation.stop();
        yield return null;
    }

    IEnumerator climbInToilet()
    {
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(985f, 165f)));
        // Any coroutines still running on the movement component are stopped before Jerrod turns.
        m_kJerrod.Movement.StopAllCoroutines();
        yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
        Debug.Log("StartAnimation");
        m_kJerrod.Animation.start("ClimbInToilet", true);
        yield return new WaitForSeconds(3.1f);
        Debug.Log("PauseAnimation");
        // ForcePause holds the pose reached after 3.1 s until climbToiletFurther or
        // climbFromToilet changes it.
        m_kJerrod.Animation.ForcePause = true;
        ParserValues.addCondition("AskForClimb", true);
        ParserValues.removeCondition("StartClimbToilet");
    }

    IEnumerator climbToiletFurther()
    {
        ParserValues.addCondition("ClimbToilet", true);
        m_kGameManager.Sound.playSfx("Climb Toilet", false, 0.35f);
        m_kJerrod.Animation.ForcePause = false;
        // After 2.15 s "ClimbedToilet" is set and Jerrod is hidden. The scene changes 1.5 s later.
        yield return new WaitForSeconds(2.15f);
        ParserValues.addCondition("ClimbedToilet", true);
        m_kJerrod.hide();
        yield return new WaitForSeconds(1.5f);
        m_kGameManager.changeScene(PixelCheck.Yellow);
    }

    public override void use(string sCommand)
    {
        // "sit" and "toilet" both become the command "climb hole".
        if (sCommand == "sit" || sCommand == "toilet")
        { m_kGameManager.ParserInput.parse("climb hole"); }
    }

    public override void change()
    {
        base.change();
        // The city condition is set after the base change; Jerrod is then put back into his idle
        // animation.
        ParserValues.addCityCondition("AfterScene146");
        m_kJerrod.Animation.startIdleAnimation();
    }


    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    { return false; }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    { return Calculator.HdPixelToUnity(new Vector2(908f, 152f)); }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    { return true; }
}
