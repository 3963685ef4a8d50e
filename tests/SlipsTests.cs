/*
 * Checks two cases against a fresh game. The City events ShowItemRope and ShowItemBeam must put up
 * each item's description. TextParser.text must keep the answer row's own id when a textless row
 * with the same command sorts before it.
 */
using UnityEngine;
using Xunit;

public class SlipsTests
{
    [Fact]
    public void TheShowItemEventsOfRopeAndBeamOpenTheInspectorOnThoseItems()
    {
        GameHost kHost = TestHost.newGame();
        // The items are added before the events run, so the inspector has them to show.
        ItemHandler kItems = new ItemHandler();
        kItems.addItem(Defines.Items.LetterId);
        kItems.addItem(Defines.Items.BeamId);
        kItems.addItem(Defines.Items.RopeId);
        City kCity = null;
        // Takes the first live object that carries a City component. kCity stays null if none
        // does.
        foreach (GameObject kObject in Engine.liveObjects())
        {
            kCity = kCity ?? kObject.GetComponent<City>();
        }

        kCity.startEvent("ShowItemRope");
        // A 0.1 s wait lets the event run, and the screen it returns must show the rope's
        // description label.
        Assert.Contains("label: " + Text.Items.Descriptions(Defines.Items.RopeId), kHost.command("wait 0.1"));
        kCity.startEvent("ShowItemBeam");
        Assert.Contains("label: " + Text.Items.Descriptions(Defines.Items.BeamId), kHost.command("wait 0.1"));
    }

    [Fact]
    public void AnswerRowsKeepTheirIdsWhenAnIdWithoutTextSortsBeforeThem()
    {
        TestHost.newGame();
        TextParser kParser = new TextParser(Tools.findGameObject<GameManager>("GameManager"));
        // All three rows share the command "ring bell". Only 1_50 has text, and 1_40 sorts before
        // it with none.
        kParser.parseScene("ID;Scene;Object;Speaker;Note;Commands;English;German;Unused8;Sfx;Items;Distance;Rectangle;Conditions;Event;GoTo;LookAt;Points;OriginalId;Unused19;Unused20\r\n"
            + "1_40;1;bell;Story-Teller;;ring bell;;;;;;;;;Ring;;;;;;\r\n"
            + "1_50;1;bell;Story-Teller;;ring bell;The bell rings.;Die Glocke klingt.;;Bell;;;;;Rang;;;;;;\r\n"
            + "1_60;1;bell;Story-Teller;;ring bell;;;;;;;;;Ring;;;;;;\r\n");

        string[,] asRows = kParser.text("ring bell");

        // The columns read here are 0 for the id, 1 for the text in the current language, 3 for
        // the Sfx field and 5 for the Event field.
        Assert.Equal("1_50", asRows[0, 0]);
        Assert.Equal(GameData.English ? "The bell rings." : "Die Glocke klingt.", asRows[0, 1]);
        Assert.Equal("Bell", asRows[0, 3]);
        Assert.Equal("Rang", asRows[0, 5]);
        // Every other returned row must have no text and must not carry 1_50's id.
        for (int i = 1; i < asRows.GetLength(0); i++)
        {
            Assert.True(asRows[i, 0] != "1_50" && asRows[i, 1] == string.Empty, "row " + i + ": " + asRows[i, 0] + " " + asRows[i, 1]);
        }
    }
}
