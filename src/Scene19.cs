/*
 * Runs a graveyard scene where flowers can be laid at a grave while birds sing at random
 * intervals. Using the flowers item on a gravestone becomes a parser command. The parser in turn
 * raises the DropFlowers or GoToParentsGrave events handled here. DropFlowers removes the item,
 * records FlowersAtGrave and plays a pick-up animation before the flower plane appears. Awake
 * re-places the flowers whenever that condition is already set. The bird timer and its interval
 * are shared by Awake and Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;

public class Scene19 : Scene
{
    public Texture2D m_kFlowers;
    private Timer m_kBirdSingingTimer = new Timer();
    private int m_nBirdSingingTime;

    public Scene19()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        if (ParserValues.getCondition("FlowersAtGrave"))
        {
            placeFlowers();
        }
        // The int overload of Random.Range excludes the upper bound, so the first song comes after
        // 1 to 6 seconds.
        m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
        m_kBirdSingingTimer.start();
    }

    protected override void Update()
    {
        DebugDraw.orangeHdRectangle(1365, 586, 30, 30);

        base.Update();

        if (m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime)
        {
            float fVolume = UnityEngine.Random.Range(0.3f, 0.55f);
            m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);
            // Later intervals are 1 to 6 plus 7, so songs come 8 to 13 seconds apart, each at a
            // volume between 0.3 and 0.55.
            m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();

        }
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow) == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A yellow pixel forces a walk to the left; any other color keeps the current direction.
    /// </summary>
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Yellow) == true)
        {
            return WalkDirection.Left;
        }
        return eWalkDirection;
    }

    /// <summary>
    /// Every spawn uses the same fixed right-hand point, whatever the color or percent.
    /// </summary>
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene19.SpawnRightPosition);
    }

    public override void useItemWith(string sItem, string sObject)
    {
        if (sItem == Defines.Items.Names[Defines.Items.FlowersId])
        {
            // Das Grab soll den Namen der Eltern tragen.
            if (sObject == "gravestone1" || sObject == "gravestone30")
            {
                m_kGameManager.ParserInput.parse("contribute flowers parents");
                return;
            }
        }

        // Reached for gravestone1 and gravestone30 only when the item is not the flowers, since
        // flowers on those stones return early; any object name containing "gravestone" matches.
        if (sItem == Defines.Items.Names[Defines.Items.FlowersId] && sObject.Contains("gravestone"))
        {
            m_kGameManager.ParserInput.parse("contribute bouquet");
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "DropFlowers")
        {
            m_kGameManager.Inventory.dropItem(Defines.Items.FlowersId);
            ParserValues.addCityCondition("FlowersAtGrave");
            // Die Blumen werden in Unitycoordinaten umgerechnet und in die Szene eingefügt.
            StartCoroutine(dropFlowers());
        } else if (sEvent == "GoToParentsGrave") {
            StartCoroutine(jerrodGoToParentsGrave());
        }
      else if (sEvent == "ReadGravestone")
        {
            // The piano theme is stopped with a 0.1 fade and started again, not looping, at volume
            // 0.3.
            m_kGameManager.Sound.stop("9. Graveyard (parents) - piano", 0.1f);
            m_kGameManager.Sound.playMusic("9. Graveyard (parents) - piano", 0.3f, false);
        }
    }

    IEnumerator dropFlowers()
    {
        m_kGameManager.Jerrod.Animation.start("TakeGround", false);
        // The one-second wait lets the TakeGround animation play before the flowers appear.
        yield return new WaitForSeconds(1.0f);
        placeFlowers();
        m_kGameManager.Sound.stop("9. Graveyard (parents) - piano", 0.1f);
        m_kGameManager.Sound.playMusic("9. Graveyard (parents) - piano", 0.3f, false);
    }

    /// <summary>
    /// Builds a bottom-aligned plane from the single flower texture, then registers the same
    /// texture with InputTouch at index 0.
    /// </summary>
    private void placeFlowers()
    {
        PlanePositioningBottom kPositioning = new PlanePositioningBottom();
        kPositioning.setTextures(new Texture2D[] { m_kFlowers });

        kPositioning.placePlanes();
        m_kGameManager.InputTouch.addTexture(m_kFlowers, 0);
    }

    IEnumerator jerrodGoToParentsGrave()
    {
        // Waits until Jerrod reaches the drop point, then issues the same command as using flowers
        // on the parents' stones.
        yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(Defines.Scene19.DropFlowersPoint));

        m_kGameManager.ParserInput.parse("contribute flowers parents");
    }

}
