using UnityEngine;

public class Scene66 : Map {

    public Texture2D m_kMapTexture;

    public Scene66() {
    }

    protected override void Awake() {
        base.Awake();

        Transform transform = gameObject.transform.parent;
        transform.localScale = new Vector3(1, 0.7f, 1);

        StartCoroutine(create(m_kMapTexture, transform));
    }

    protected override void Update() {
        Debug.Log("OffsetX: " + m_akLines[0].offset().x);

		// Update has no isRunning check in this scene; only the counter gating keeps each message
		// to a single firing.
		if(m_akLines[0].offset().x >= 0.09f && m_unShownMessages == 0) {
            showMessage(1);
        } else if(m_akLines[0].offset().x >= 0.2f && m_unShownMessages == 1) {
            showMessage(2);

            // Message 2 also passes a list of item ids to removeAllExcept on a new ItemHandler.
            // The list that includes 8 is used unless both the Flake and Letter items are held.
            ItemHandler itemHandler = new ItemHandler();

            if(itemHandler.hasItem(Defines.Items.FlakeId) && itemHandler.hasItem(Defines.Items.LetterId)) {
                itemHandler.removeAllExcept(new int[5] { 6, 4, 7, 9, 28 } );
            } else {
                itemHandler.removeAllExcept(new int[6] { 6, 4, 7, 9, 8, 28 } );
            }
        } else if(m_akLines[0].offset().x >= 0.2625f && m_unShownMessages == 2) {
            showMessage(3);
        } else if(m_akLines[0].offset().x >= 0.315f && m_unShownMessages == 3) {
            showMessage(4);
        } else if(m_akLines[0].offset().x >= 0.370f && m_unShownMessages == 4) {
            showMessage(5);
        } else if(m_akLines[0].offset().x >= 0.477f && m_unShownMessages == 5) {
            showMessage(6);
        } else if(m_akLines[0].offset().x >= 0.50f && m_unShownMessages == 6) {
            ParserValues.addCityCondition("ResumeScene60");
            // Raising the counter to 7 makes this final step fire only once.
            m_unShownMessages++;
        }
    }

    private void showMessage(uint unId) {
        m_unShownMessages = unId;

        ParserValues.addCondition("Message" + unId, true);
        m_akLines[0].pause();
    }

    protected override void startLine() {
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
            StartCoroutine(resumeLine(0));
        }
    }
}
