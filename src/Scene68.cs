using UnityEngine;

public class Scene68 : Map {

    public Texture2D m_kMapTexture;

    public Scene68() {
    }

    protected override void Awake() {
        base.Awake();

        Transform transform = gameObject.transform.parent;
        transform.localScale = new Vector3(1, 0.7f, 1);

        // On return from scene 118, createInstant is used instead of create.
        if(ParserValues.getCondition("AfterScene118")) {
            StartCoroutine(createInstant(m_kMapTexture, transform));
        } else {
            StartCoroutine(create(m_kMapTexture, transform));
        }
    }

    protected override void Update() {
        Debug.Log("OffsetX: " + m_akLines[0].offset().x);

        if(!m_akLines[0].isRunning()) {
            return;
        }

        if(m_akLines[0].offset().x >= 0.04f && m_unShownMessages == 0) {
            showMessage(1);
        } else if(m_akLines[0].offset().x >= 0.091f && m_unShownMessages == 1) {
            // Messages 2 and 3 are only 0.002 apart, but each still needs its own frame and its
            // own resume.
            showMessage(2);
        } else if(m_akLines[0].offset().x >= 0.093f && m_unShownMessages == 2) {
            showMessage(3);
        } else if(m_akLines[0].offset().x >= 0.200f && m_unShownMessages == 3) {
            showMessage(4);
        } else if(m_akLines[0].offset().x >= 0.287f && m_unShownMessages == 4) {
            showMessage(5);
        } else if(m_akLines[0].offset().x >= 0.350f && m_unShownMessages == 5) {
            showMessage(6);
        } else if(m_akLines[0].offset().x >= 0.37f && m_unShownMessages == 6) {
            showMessage(7);
        } else if(m_akLines[0].offset().x >= 0.450f && m_unShownMessages == 7) {
            showMessage(8);
        } else if(m_akLines[0].offset().x >= 0.500f && m_unShownMessages == 8) {
            ParserValues.addCityCondition("ResumeScene60");
            m_unShownMessages++;
        }
    }

    private void showMessage(uint unId) {
        m_unShownMessages = unId;

        ParserValues.addCondition("Message" + unId, true);
        m_akLines[0].pause();
    }

    protected override void startLine() {
        // Offset 0.091 with counter 3 skips messages 1 to 3, so message 4 at 0.200 comes next.
        // Scene60.Awake leaves AfterScene118 set, so it is cleared here after use.
        if(ParserValues.getCondition("AfterScene118")) {
            ParserValues.removeCityCondition("AfterScene118");
            m_akLines[0].offset(0.091f, 0.0f);
            m_unShownMessages = 3;
        }

        m_akLines[0].renderer.enabled = true;
        m_akLines[0].resume();

        m_kInfoImage.show(
            Resources.Load("Textures/Info/jerrod_on_carriage", typeof(Texture2D)) as Texture2D,
            Defines.Map.JerrodOnCarriagePoint
        );
    }

    public override void startEvent(string sEvent) {
        if(sEvent == "ResumeLine1") {
            removeMessageValues(1, 11);

            if(m_unShownMessages == 3) {
                StartCoroutine(changeScene(118));
            } else {
                StartCoroutine(resumeLine(0));
            }
        }
    }
}
