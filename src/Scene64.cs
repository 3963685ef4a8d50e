using UnityEngine;

public class Scene64 : Map {

    public Texture2D m_kMapTexture;
    private uint m_unShowInfo = 0;
    private InfoBox m_kInfoBox;

    public Scene64() {
    }

    protected override void Awake() {
        base.Awake();

        m_kInfoBox = Tools.findGameObject<InfoBox>("InfoBox");

        Transform transform = gameObject.transform.parent;
        // The parent is scaled to 70% height before the map is created under it.
        transform.localScale = new Vector3(1, 0.7f, 1);

        StartCoroutine(create(m_kMapTexture, transform));
    }

    protected override void Update() {
        Debug.Log("OffsetX: " + m_akLines[0].offset().x);

        if(!m_akLines[0].isRunning()) {
            return;
        }

        updateMessages();
        updateInfos();
    }

    private void updateMessages() {
        if(m_akLines[0].offset().x <= -0.033f && m_unShownMessages == 0) {
            showMessage(1);
        } else if(m_akLines[0].offset().x <= -0.05f &&
                  ParserValues.getCondition("ShortGrass") &&
                  ParserValues.getCondition("HasMules")) {
            // This check ignores the counter. With both ShortGrass and HasMules, the line stops at
            // -0.05, after message 1 has fired at -0.033.
            ParserValues.addCondition("DieShortGrassAndMules");
            m_akLines[0].pause();
        } else if(m_akLines[0].offset().x <= -0.110f && m_unShownMessages == 1) {
            showMessage(2);
        } else if(m_akLines[0].offset().x <= -0.1408f && m_unShownMessages == 2) {
            showMessage(3);
        } else if(m_akLines[0].offset().x <= -0.1658f &&
                  ParserValues.getCondition("HasMules")) {
            // With HasMules alone, this fires at -0.1658. Message 3 comes earlier in the chain, so
            // a line moving from -0.14 to -0.17 shows message 3 first and dies once it resumes
            // past -0.1658. With mules, message 4 is therefore never reached.
            ParserValues.addCondition("DieMiddleLongGrassAndMules");
            m_akLines[0].pause();
        } else if(m_akLines[0].offset().x <= -0.41f && m_unShownMessages == 3) {
            showMessage(4);
        } else if(m_akLines[0].offset().x <= -0.450f && m_unShownMessages == 4) {
            showMessage(5);
        } else if(m_akLines[0].offset().x <= -0.494f && m_unShownMessages == 5) {
            ParserValues.addCityCondition("ResumeScene60");
            // Raising the counter to 6 makes this final step fire only once.
            m_unShownMessages++;
        }
    }

    private void showMessage(uint unId) {
        m_unShownMessages = unId;

        ParserValues.addCondition("Message" + unId, true);
        m_akLines[0].pause();
    }

    private void updateInfos() {
        // Infos 1 to 3 appear past -0.255, -0.30 and -0.37, each needing the previous id. Unlike
        // messages, they leave the line moving.
        if(m_akLines[0].offset().x <= -0.255f && m_unShowInfo == 0) {
            showInfo(1);
        } else if(m_akLines[0].offset().x <= -0.30f && m_unShowInfo == 1) {
            showInfo(2);
        } else if(m_akLines[0].offset().x <= -0.37f && m_unShowInfo == 2) {
            showInfo(3);
        }
    }

    protected override void startLine() {
        m_akLines[0].renderer.enabled = true;
        m_akLines[0].resume();

        m_kInfoImage.show(
            Resources.Load("Textures/Info/jerrod_on_carriage", typeof(Texture2D)) as Texture2D,
            Defines.Map.JerrodOnCarriagePoint
        );
    }

    private void showInfo(uint unId) {
        m_unShowInfo = unId;
        m_kInfoBox.show(Text.Scene64.StageInfo(unId), 1.0f);
    }

    public override void startEvent(string sEvent) {
        if(sEvent == "DieShortGrassAndMules") {
            ParserValues.removeCondition("DieShortGrassAndMules");
            StartCoroutine(m_kGameManager.jerrodDies());
        } else if(sEvent == "DieMiddleLongGrassAndMules") {
            ParserValues.removeCondition("DieMiddleLongGrassAndMules");
            StartCoroutine(m_kGameManager.jerrodDies());
        } else if(sEvent == "ResumeLine1") {
            removeMessageValues(1, 11);
            StartCoroutine(resumeLine(0));
        }
    }
}
