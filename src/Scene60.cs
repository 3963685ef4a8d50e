using UnityEngine;
using System.Collections;

public class Scene60 : Map {

    /// <summary>
    /// Scene component of the leg loaded by addScene. It receives forwarded events and is assigned
    /// only after that load has finished.
    /// </summary>
    private Scene m_kChildScene;
    /// <summary>
    /// Id of the last stage info shown, from 0 (none) to 6. Each showInfos step needs the previous
    /// id, so infos never skip or repeat.
    /// </summary>
    private uint m_unShowInfo = 0;
    private InfoBox m_kInfoBox;

    public Scene60() {
    }

    protected override void Awake() {
        base.Awake();

        GameData.cutScene(true);
        Tools.removeBrooklynConditions();
        // DestroyImmediate removes the Coachman3 carriage during this call rather than at frame
        // end. If no carriage is found, this step is skipped.
        Carriage3 oCarriage = Tools.findGameObject<Carriage3>("Coachman3");
        if (oCarriage != null) {
            DestroyImmediate(oCarriage.gameObject);
        }
        GameData.WestJerrod = true;

        ParserValues.removeCityCondition("HasAnimals");
        ParserValues.removeCityCondition("GrassTask");
        ParserValues.removeCityCondition("Camp");

        m_kGameManager.Sound.playMusic("8. Leaving on the Stage", 0.08f, true);
        m_kInfoBox = Tools.findGameObject<InfoBox>("InfoBox");

        m_akLines[0].renderer.enabled = true;
        m_akLines[0].resume();

        ParserValues.addCityCondition("Scene60");

        if (ParserValues.getCondition("AfterScene114")) {
            ParserValues.removeCityCondition("AfterScene114");
            m_akLines[0].offset(-0.273f, 0.0f);
            m_unShownMessages = 5;
            m_unShowInfo = 6;
            
            //stage switch

            StartCoroutine(addScene("62"));
           
        } else if (ParserValues.getCondition("AfterScene118")) {
            m_akLines[0].offset(-0.38f, 0.0f);
            m_unShownMessages = 5;
            m_unShowInfo = 6;
            
            //stage switch

            StartCoroutine(addScene("68"));
           
        } else if (ParserValues.getCondition("AfterScene120")) {
            m_akLines[0].offset(-0.454f, 0.0f);
            m_unShownMessages = 5;
            m_unShowInfo = 6;
            
            //stage switch

            StartCoroutine(addScene("113"));
            
        } else {
            m_kInfoImage.show(
                Resources.Load("Textures/Info/jerrod_on_train", typeof(Texture2D)) as Texture2D,
                Defines.Scene60.JerrodOnTrainPoint
            );
            m_akLines[0].resume();
        }
    }

    protected override void Update() {
        showMessages();
        showInfos();
    }

    private void showMessages() {
        Debug.Log("X: " + m_akLines[0].offset().x);

        // Each step needs the offset at or below its threshold and the counter equal to the
        // previous id, so at most one message fires per frame. For example, at -0.195 with counter
        // 1, message 2 fires and the line pauses; message 3 then waits for -0.199.
        if(m_akLines[0].offset().x <= -0.053f && m_unShownMessages == 0) {
            showMessage(1);
            m_kInfoImage.show(
                Resources.Load("Textures/Info/jerrod_on_lake_steamer", typeof(Texture2D)) as Texture2D,
                Defines.Scene60.JerrodOnSteamerPoint
            );
        } else if(m_akLines[0].offset().x <= -0.19f && m_unShownMessages == 1) {
            showMessage(2);
            m_kInfoImage.show(
                Resources.Load("Textures/Info/jerrod_on_lake_boat", typeof(Texture2D)) as Texture2D,
                Defines.Scene60.JerrodOnBoatPoint
            );
        } else if(m_akLines[0].offset().x <= -0.199f && m_unShownMessages == 2) {
            showMessage(3);
        } else if(m_akLines[0].offset().x <= -0.238f && m_unShownMessages == 3) {
            showMessage(4);
        } else if(m_akLines[0].offset().x <= -0.273f && m_unShownMessages == 4) {
            showMessage(5);
            m_kInfoImage.hide();
        }
    }

    private void showMessage(uint unId) {
        m_unShownMessages = unId;

        ParserValues.addCondition("Message" + unId, true);
        m_akLines[0].pause();
    }

    /// <summary>
    /// Uses the same gated chain as showMessages for the six stage infos, but never pauses the
    /// line.
    /// </summary>
    private void showInfos() {
        if(m_akLines[0].offset().x <= -0.055f && m_unShowInfo == 0) {
            showInfo(1);
        } else if(m_akLines[0].offset().x <= -0.083f && m_unShowInfo == 1) {
            showInfo(2);
        } else if(m_akLines[0].offset().x <= -0.090f && m_unShowInfo == 2) {
            showInfo(3);
        } else if(m_akLines[0].offset().x <= -0.096f && m_unShowInfo == 3) {
            showInfo(4);
        } else if(m_akLines[0].offset().x <= -0.107f && m_unShowInfo == 4) {
            showInfo(5);
        } else if(m_akLines[0].offset().x <= -0.147f && m_unShowInfo == 5) {
            showInfo(6);
        }
    }

    private void showInfo(uint unId) {
        m_unShowInfo = unId;
        m_kInfoBox.show(Text.Scene60.StageInfo(unId), 1.0f);
    }

    /// <summary>
    /// Waits until the message handler is hidden, checking once per frame, then waits a further 1.5
    /// seconds before loading MapScene_ plus the id additively.
    /// </summary>
    private IEnumerator addScene(string sId) {
        while(m_kGameManager.MessageHandler.IsVisible) {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1.5f);

        AsyncOperation async = Application.LoadLevelAdditiveAsync("MapScene_" + sId);
        yield return async;

        //reset cityconditions for new scene
        ParserValues.removeCityCondition("Scene60");
        ParserValues.removeCondition("Scene60");

        // Finds the Scene component on the child named Scene under the loaded object; for id 62,
        // that is the child of the Scene62 object.
        m_kChildScene = Tools.findGameObjectChild("Scene" + sId, "Scene").GetComponent(typeof(Scene)) as Scene;
        // Added only after m_kChildScene is assigned. startEvent checks this condition name before
        // forwarding events to the child.
        ParserValues.addCityCondition("Scene" + sId);
    }
    
    /// <summary>
    /// ResumeScene60 first replaces the finished leg. Any event is then forwarded to the active
    /// child, and only when no child condition holds does Scene60 handle ResumeLine1 itself.
    /// </summary>
    public override void startEvent(string sEvent) {
        if(sEvent == "ResumeScene60") {
            destroyChildScene();
        }

        if (
            ParserValues.getCondition("Scene62") ||
            ParserValues.getCondition("Scene64") ||
            ParserValues.getCondition("Scene66") ||
            ParserValues.getCondition("Scene68") ||
            ParserValues.getCondition("Scene111") ||
            ParserValues.getCondition("Scene113")
        ) {
            m_kChildScene.startEvent(sEvent);
            return;
        }

        if(sEvent == "ResumeLine1") {
            removeMessageValues(1, 11);

            // The fifth message is the last, so the city condition switches from Scene60 to
            // AfterScene60 and scene 114 loads instead of the line resuming.
            if(m_unShownMessages == 5) {
                ParserValues.addCityCondition("AfterScene60");
                ParserValues.removeCityCondition("Scene60");

                StartCoroutine(changeScene(114));
            } else {
                StartCoroutine(resumeLine(0));
            }
        }
    }

    private void destroyChildScene() {
        ParserValues.removeCityCondition("ResumeScene60");

        if(ParserValues.getCondition("Scene62")) {
            ParserValues.removeCityCondition("Scene62");
            m_akLines[0].offset(-0.31f, 0.0f);
            Destroy(GameObject.Find("Scene62"));

            StartCoroutine(addScene("64"));
        } else if(ParserValues.getCondition("Scene64")) {
            ParserValues.removeCityCondition("Scene64");
            m_akLines[0].offset(-0.365f, 0.0f);
            Destroy(GameObject.Find("Scene64"));

            StartCoroutine(addScene("66"));
        } else if(ParserValues.getCondition("Scene66")) {
            ParserValues.removeCityCondition("Scene66");
            m_akLines[0].offset(-0.38f, 0.0f);
            Destroy(GameObject.Find("Scene66"));

            StartCoroutine(addScene("68"));
        } else if(ParserValues.getCondition("Scene68")) {
            ParserValues.removeCityCondition("Scene68");
            m_akLines[0].offset(-0.425f, 0.0f);
            Destroy(GameObject.Find("Scene68"));

            StartCoroutine(addScene("111"));
        } else if(ParserValues.getCondition("Scene111")) {
            ParserValues.removeCityCondition("Scene111");
            m_akLines[0].offset(-0.45f, 0.0f);
            Destroy(GameObject.Find("Scene111"));

            StartCoroutine(addScene("113"));
        }
    }
}
