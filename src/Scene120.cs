/*
 * Runs a snowstorm scene in which the wagon company drives off and Jerrod has to drink and eat
 * within a time limit. Awake locks input, puts Jerrod at the right edge and starts the intro,
 * which walks him in while the wagon and oxen leave to the left. Two timers start at the same
 * moment. Update turns them into "StarveToDeath" after 120 seconds and "WagonLeft" after 180
 * seconds, and pause and resume hold both timers. Once both drinking and eating are done,
 * checkDrinkAndFood stops the hunger timer, speeds Jerrod up and lifts the blockade.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class Scene120 : Scene
{
    public Blockade m_kSceneBlockade;
    public UseObject m_kMeat;
    public GameObject m_kWagonParent;
    public Oxen m_kOx1;
    public Oxen m_kOx2;
    public Oxen m_kOx3;
    public Oxen m_kOx4;
    public TrekCarriage m_kWagon;

    private Jerrod m_kJerrod;
    private Timer m_kNutritionTimer = new Timer();
    private Timer m_kWagonLeftTimer = new Timer();
    private ItemHint m_kMeatHint;

    protected override void Awake()
    {
        base.Awake();

        m_kJerrod = m_kGameManager.Jerrod;
        // Jerrod uses the snowstorm idle and walk animations until he is refreshed;
        // checkDrinkAndFood replaces them after that.
        m_kJerrod.Animation.initialize("SnowstormIdle", "SnowstormWalk", "Talking", "SnowstormIdle");
        Tools.lookLeft(m_kJerrod.Transform);

        GameData.preventInteraction(true);
        // "CompanyInSight" stays set until the wagon reaches its off-screen point in moveCompany.
        ParserValues.addCondition("CompanyInSight");

        m_kJerrod.movementSpeed(4.0f);

        m_akUseObjects.Add(m_kMeat);

        ParserValues.addCityCondition("AfterScene120");
        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(2325.0f, 165.0f)));
        StartCoroutine(startSceneIntro());
        m_kNutritionTimer.start();
        m_kWagonLeftTimer.start();

        // The blockade's tiles are locked for A* mouse movement and are unlocked only in
        // checkDrinkAndFood.
        m_akBlockingObjects.Add(m_kSceneBlockade);
        m_kGameManager.AStarMouseMovement.lockTilesFor(m_kSceneBlockade, true);

        m_kGameManager.Sound.playSfx("Desert", true, 0.2f);

        // If the water was already drunk, the barrel texture is renamed from "use" to "look", just
        // as drink does. Regex.Replace changes every "use" in the name. change() reverses this
        // when the scene is left.
        if (ParserValues.getCondition("DrinkWater"))
        {
            Texture2D kTexture = null;
            kTexture = m_kGameManager.InputTouch.getTexture(new string[] { "barrel", "use" });
            if (kTexture != null)
                kTexture.name = Regex.Replace(kTexture.name, "use", "look");
        }
        m_kMeatHint = Tools.findGameObject<ItemHint>("Meat_Wagon");
    }

    private IEnumerator startSceneIntro()
    {
        Movement kWagonMovement = m_kWagonParent.AddComponent<Movement>();
        kWagonMovement.Speed = 10.0f;
        StartCoroutine(moveCompany());
        // Interaction is unlocked only after Jerrod reaches (1820, 165), while the company keeps
        // moving in parallel.
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1820.0f, 165.0f)));
        ParserValues.addCondition("EnterScene");
        GameData.cutScene(false);
        GameData.preventInteraction(false);
    }

    private IEnumerator moveCompany()
    {
        Movement kWagon = m_kWagonParent.GetComponent<Movement>();
        // All oxen walk at 1.65 speed but start 0.1 seconds apart, so their walk cycles are out of
        // step.
        m_kOx1.Animation.speedFor(1.65f, "OxWalk");
        m_kOx2.Animation.speedFor(1.65f, "OxWalk");
        m_kOx3.Animation.speedFor(1.65f, "OxWalk");
        m_kOx4.Animation.speedFor(1.65f, "OxWalk");
        m_kOx1.Animation.start("OxWalk", true);
        yield return new WaitForSeconds(0.1f);
        m_kOx2.Animation.start("OxWalk", true);
        yield return new WaitForSeconds(0.1f);
        m_kOx3.Animation.start("OxWalk", true);
        yield return new WaitForSeconds(0.1f);
        m_kOx4.Animation.start("OxWalk", true);

        m_kWagon.Animation.speedFor(1.65f, "WagonDrive");
        m_kWagon.Animation.start("WagonDrive", true);

        m_kGameManager.Sound.playSfx("OxNoise", true, 0.2f);
        StartCoroutine(oxSnuffle());

        // The group drives to x = -300, left of the zero edge. Only then is the company out of
        // sight and the ox noise faded out.
        yield return StartCoroutine(kWagon.moveToWithoutLook(Calculator.HdPixelToUnity(new Vector2(-300.0f, 165.0f))));
        ParserValues.removeCondition("CompanyInSight");
        m_kGameManager.Sound.stop("OxNoise", 0.2f);

        Destroy(m_kWagon);
    }

    /// <summary>
    /// Plays six snuffles at set gaps that add up to 10.25 seconds; the last two are quieter.
    /// </summary>
    private IEnumerator oxSnuffle()
    {
        yield return new WaitForSeconds(1.5f);
        m_kGameManager.Sound.playSfx("OxSnuffle", false, 0.2f);

        yield return new WaitForSeconds(1.7f);
        m_kGameManager.Sound.playSfx("OxSnuffle", false, 0.2f);

        yield return new WaitForSeconds(1.0f);
        m_kGameManager.Sound.playSfx("OxSnuffle", false, 0.2f);

        yield return new WaitForSeconds(1.8f);
        m_kGameManager.Sound.playSfx("OxSnuffle", false, 0.2f);

        yield return new WaitForSeconds(1.75f);
        m_kGameManager.Sound.playSfx("OxSnuffle", false, 0.18f);

        yield return new WaitForSeconds(2.5f);
        m_kGameManager.Sound.playSfx("OxSnuffle", false, 0.1f);
    }

    protected override void Update()
    {
        // Each timer fires only once because stop() follows the first hit. The hunger timer is
        // also stopped once Jerrod is refreshed, but the wagon timer is not.
        if (m_kNutritionTimer.IsRunning && m_kNutritionTimer.timeElapsedInSeconds() >= 120)
        {
            m_kNutritionTimer.stop();
            ParserValues.addCondition("StarveToDeath");
        }
        if (m_kWagonLeftTimer.IsRunning && m_kWagonLeftTimer.timeElapsedInSeconds() >= 180)
        {
            m_kWagonLeftTimer.stop();
            ParserValues.addCondition("WagonLeft");
        }
    }

    public override void change()
    {
        Texture2D kTexture = null;
        // Renames the barrel's "look" texture back to "use" before base.change() runs.
        kTexture = m_kGameManager.InputTouch.getTexture(new string[] { "barrel", "look" });
        if (kTexture != null)
            kTexture.name = Regex.Replace(kTexture.name, "look", "use");
        base.change();
    }

    public override void pause()
    {
        m_kNutritionTimer.pause();
        m_kWagonLeftTimer.pause();
    }

    public override void resume()
    {
        m_kNutritionTimer.resume();
        m_kWagonLeftTimer.resume();
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "JerrodDies")
        {
            // Both timeout conditions are cleared before the death sequence so neither stays set
            // afterwards.
            ParserValues.removeCondition("WagonLeft");
            ParserValues.removeCondition("StarveToDeath");
            StartCoroutine(m_kGameManager.jerrodDies());
        }
        else if (sEvent == "DrinkWater")
        {
            ParserValues.addCondition("DrinkWater");
            StartCoroutine(drink());
            // Each action runs the check, so the two can happen in either order and the second one
            // completes the refresh.
            checkDrinkAndFood();
        }
        else if (sEvent == "EatMeat")
        {
            ParserValues.addCondition("EatMeat");
            StartCoroutine(eat());
            // After eating, the meat is deactivated and its hint hidden so the meat cannot be used
            // again.
            m_kMeat.IsActive = false;
            checkDrinkAndFood();
            m_kMeatHint.IsVisible = false;
        }
        else
            base.startEvent(sEvent);
    }

    private IEnumerator drink()
    {
        // Input is blocked for about 2.2 seconds while Jerrod turns and drinks; afterwards the
        // barrel shows its "look" texture.
        GameData.preventInteraction(true);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
        yield return new WaitForSeconds(0.2f);
        m_kJerrod.Animation.start("DrinkOutBarrel", false);
        yield return new WaitForSeconds(2.0f);
        Texture2D kTexture = null;
        kTexture = m_kGameManager.InputTouch.getTexture(new string[] { "barrel", "use" });
        if (kTexture != null)
            kTexture.name = Regex.Replace(kTexture.name, "use", "look");
        GameData.preventInteraction(false);
    }

    private IEnumerator eat()
    {
        GameData.preventInteraction(true);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
        yield return new WaitForSeconds(0.2f);
        m_kJerrod.Animation.start("EatMeat", false);
        yield return new WaitForSeconds(2.0f);
        GameData.preventInteraction(false);
    }

    private void checkDrinkAndFood()
    {
        if (ParserValues.getCondition("DrinkWater") && ParserValues.getCondition("EatMeat"))
        {
            // "Refreshed" is set only once both conditions are present; the timer is stopped and
            // Jerrod's speed doubles from 4 to 8.
            ParserValues.addCondition("Refreshed");
            m_kNutritionTimer.stop();
            m_kJerrod.movementSpeed(8.0f);
            // The blockade is deactivated and its tiles unlocked so that pathfinding can route
            // through it again.
            m_kSceneBlockade.IsActive = false;
            m_kGameManager.AStarMouseMovement.lockTilesFor(m_kSceneBlockade, false);
            Jerrod kJerrod = m_kGameManager.Jerrod;
            kJerrod.Animation.initialize("BreathA", "Walking", "Talking", "BreathA");
        }
    }

    public override void useItemWith(string sItem, string sObject) { }

    public override void use(string sCommand)
    {
        if (sCommand == "barrel")
        {
            m_kGameManager.ParserInput.parse("drink water");
        }
        else if (sCommand == "Meat")
        {
            m_kGameManager.ParserInput.parse("eat meat");
        }
    }

    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        // The walk direction is passed through unchanged, and walking to a fixed target is never
        // used here.
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}
