/*
 * Shows a cave screen with the caption cleared and interaction blocked until any key is pressed,
 * which changes to scene 148; change() lifts the block again.
 */
using UnityEngine;

public class Scene194 : Scene
{
    public Scene194()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, 0.25f);
        m_kGameManager.CaptionBar.text(string.Empty);
        ParserValues.addCondition("Show");
        GameData.preventInteraction(true);
    }


    protected override void Update()
    {
        if (Input.anyKeyDown)
        {
            StartCoroutine(changeScene(148));
        }
    }


    public override void startEvent(string sEvent)
    {
        base.startEvent(sEvent);
    }

    public override void change()
    {
        base.change();
        GameData.preventInteraction(false);
    }
}
