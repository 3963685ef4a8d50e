using UnityEngine;

public class Scene62 : Map {

    public Texture2D m_kMapTexture;

    public Scene62() {
    }

    protected override void Awake() {
        base.Awake();

        // The parent is scaled to 90% height before create receives it.
        Transform transform = gameObject.transform.parent;
        transform.localScale = new Vector3(1, 0.9f, 1);

        StartCoroutine(create(m_kMapTexture, transform));
    }

    protected override void Update() {
        if(!m_akLines[1].isRunning()) {
            return;
        }
        updateSecondLine();
    }

    private void updateSecondLine() {
        Debug.Log("OffsetX: " + m_akLines[1].offset().x);

        if(m_akLines[1].offset().x <= -0.030f && m_unShownMessages == 0) {
            showMessage(1);
        } else if(m_akLines[1].offset().x <= -0.05f &&
                  ParserValues.getCondition("ShortGrass") &&
                  !ParserValues.getCondition("HasMules")) {
            // This check ignores the counter. Once the offset reaches -0.05 with ShortGrass and
            // without HasMules, the line stops and the death condition is raised. startEvent then
            // runs jerrodDies.
            ParserValues.addCondition("DieShortGrassAndOxen");
            m_akLines[1].pause();
        } else if(m_akLines[1].offset().x <= -0.066f && m_unShownMessages == 1) {
            showMessage(2);
        } else if(m_akLines[1].offset().x <= -0.110f && m_unShownMessages == 2) {
            showMessage(3);
        } else if(m_akLines[1].offset().x <= -0.170f && m_unShownMessages == 3) {
            showMessage(4);
        } else if(m_akLines[1].offset().x <= -0.255f && m_unShownMessages == 4) {
            showMessage(5);
        } else if(m_akLines[1].offset().x <= -0.310f && m_unShownMessages == 5) {
            showMessage(6);
        } else if(m_akLines[1].offset().x <= -0.420f && m_unShownMessages == 6) {
            showMessage(7);
        } else if(m_akLines[1].offset().x <= -0.460f && m_unShownMessages == 7) {
            showMessage(8);
        } else if(m_akLines[1].offset().x <= -0.475f && m_unShownMessages == 8) {
            ParserValues.addCityCondition("ResumeScene60");
            // Raising the counter to 9 makes this final step fire only once.
            m_unShownMessages++;
        }
    }

    private void showMessage(uint unId) {
        m_unShownMessages = unId;

        ParserValues.addCondition("Message" + unId, true);
        m_akLines[1].pause();
    }

    protected override void startLine() {
        m_akLines[0].renderer.enabled = true;
        m_akLines[0].offset(-0.50f, 0.0f);

        m_akLines[1].renderer.enabled = true;
        m_akLines[1].resume();

        m_kInfoImage.show(
            Resources.Load("Textures/Info/jerrod_on_carriage", typeof(Texture2D)) as Texture2D,
            Defines.Map.JerrodOnCarriagePoint
        );
    }

    public override void startEvent(string sEvent) {
        if(sEvent == "DieShortGrassAndOxen") {
            ParserValues.removeCondition("DieShortGrassAndOxen");
            StartCoroutine(m_kGameManager.jerrodDies());
        } else if(sEvent == "ResumeLine1") {
            removeMessageValues(1, 11);
            StartCoroutine(resumeLine(1));
        }
    }
}
