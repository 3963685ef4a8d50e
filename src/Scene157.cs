/*
 * Runs a mine scene without ladders. Its only own logic is startEvent, which maps PickGold and
 * TakeGold events for indices 5 to 7, plus PickGold0 and FoundNothing, to the MineScene helpers;
 * Update, speak and moveDirection pass straight through.
 */
using UnityEngine;

public class Scene157 : MineScene 
{
    #region Unity messages
    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);
    }

    protected override void Update()
    {
        base.Update();
    }
    #endregion
    
    #region walk functions
    public override void startEvent(string sEvent)
    {
        // Each PickGold event starts the pick coroutine, and each TakeGold event takes the same
        // index at once.
        if (sEvent == "PickGold5")
        {
            StartCoroutine(pickForGold(5));
        }
        else if (sEvent == "TakeGold5")
        {
            takeGold(5);
        }
        else if (sEvent == "PickGold6")
        {
            StartCoroutine(pickForGold(6));
        }
        else if (sEvent == "TakeGold6")
        {
            takeGold(6);
        }
        else if (sEvent == "PickGold7")
        {
            StartCoroutine(pickForGold(7));
        }
        else if (sEvent == "TakeGold7")
        {
            takeGold(7);
        }
        else if (sEvent == "PickGold0")
        {
            StartCoroutine(pickForGold(0));
        }
        else if (sEvent == "FoundNothing")
        {
            // FoundNothing only clears the Nothing condition, and no coroutine runs.
            ParserValues.removeCondition("Nothing");
        }
    }
    #endregion

    #region speak functions
    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }
    #endregion

    #region scene movement
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {        
        // Returns the walk direction unchanged for every color.
        return eWalkDirection;
    }
    #endregion

    #region GameScene
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        // No position here is fixed, whatever the color.
        return false;
    }
    #endregion
}
