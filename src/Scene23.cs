/*
 * Shows a poster plane and, on the ShowScene26 event, runs change(), records the ReadWarehouse
 * city condition and loads level 26.
 */
using UnityEngine;

public class Scene23 : Scene
{
    public Texture2D m_kPoster;

    protected override void Awake()
    {
        base.Awake();
        placePoster();
        m_kGameManager.MessageHandler.clear();
        GameData.preventInteraction(false);
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "ShowScene26")
        {
            change();
            ParserValues.addCityCondition("ReadWarehouse");
            Application.LoadLevel(26);
        }
    }

    private void placePoster()
    {
        // The poster goes to position 165 and is registered with InputTouch under index 0.
        PlanePositioning kPositioning = new PlanePositioning();
        kPositioning.setTextures(new Texture2D[] { m_kPoster });
        kPositioning.Positions = new float[] { 165.0f };
        kPositioning.placePlanes();
        m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
    }
}
