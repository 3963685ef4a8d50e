/*
 * Stages a boat ride. Awake places Jerrod, the guide, the three sitting passengers and the paddler
 * around the boat, parents them to it and starts moveBoat, which carries the boat in, stops it and
 * waits for the natives to walk up. Dialogue then drives the rest through startEvent, with shared
 * ParserValues conditions such as NativesArrived, AnswerNatives, NativeReachedLoot and BoatLeft
 * added or removed as steps pass. One branch zeroes Jerrod's money, trims his items and sends the
 * boat off with moveBoatOutOfScene before ChangeScene moves to scene 93; other events play the
 * spear throw or start jerrodDies.
 */
using System.Collections;
using UnityEngine;

public class Scene52 : Scene
{
    public GameObject m_kBoat = null;
    public Native1 m_kNative1 = null;
    public Native2 m_kNative2 = null;
    public Native3 m_kNative3 = null;
    public NativeGuide m_kNativeGuide = null;

    public BoatSittingNpc m_kBoatNpc = null;
    public BoatSittingNpc2 m_kBoatNpc2 = null;
    public BoatSittingNpc3 m_kBoatNpc3 = null;

    public Aborigine m_kAborigine = null;

    public Spear m_kSpear = null;

    public AnimateUV m_kBoatFront = null;
    public AnimateUV m_kBoatBack = null;

    public GameObject m_kPaddle = null;

    /// <summary>
    /// Added to the boat in Awake rather than assigned in the editor; both boat coroutines move the
    /// boat through it.
    /// </summary>
    private Movement m_kBoatMovement = null;

    private Jerrod m_kJerrod = null;

    protected override void Awake()
    {
        base.Awake();

        ParserValues.addCityCondition("AfterScene52");

        m_kJerrod = m_kGameManager.Jerrod;
        // Each rider is first placed in world space relative to the boat, e.g. Jerrod one unit
        // back and half a unit left. Setting Transform.parent later keeps that world position, so
        // the offsets hold once the boat moves.
        m_kJerrod.setPosition(m_kBoat.transform.position + Vector3.back + Vector3.left * 0.5f);
        // Changes only the mesh's local height to -1.65 and keeps x and z; change() sets it to
        // -1.22 when the scene changes.
        m_kJerrod.Animation.MeshNode.transform.localPosition = new Vector3(m_kJerrod.Animation.MeshNode.transform.localPosition.x, -1.65f,m_kJerrod.Animation.MeshNode.transform.localPosition.z);
        m_kNativeGuide.Transform.position = m_kBoat.transform.position + Vector3.forward + Vector3.left * 0.5f + Vector3.up;

        m_kBoatNpc.Transform.position = m_kBoat.transform.position + Vector3.back + Vector3.right * 0.2f;

        m_kBoatNpc2.Transform.position = m_kBoat.transform.position + Vector3.back * 2f + Vector3.left * 0.5f;
        m_kBoatNpc3.Transform.position = m_kBoat.transform.position + Vector3.back * 2f + Vector3.right * 0.2f;

        m_kAborigine.Transform.position = m_kBoat.transform.position + Vector3.forward * 1.5f + Vector3.right * 0.25f;

        // From here on the riders are children of the boat, so moving the boat in moveBoat and
        // moveBoatOutOfScene carries them along.
        m_kJerrod.Transform.parent = m_kBoat.transform;
        m_kJerrod.Animation.start("SittingIdle", true);

        m_kNativeGuide.Transform.parent = m_kBoat.transform;

        m_kBoatNpc.Transform.parent = m_kBoat.transform;

        m_kBoatNpc2.Transform.parent = m_kBoat.transform;
        m_kBoatNpc3.Transform.parent = m_kBoat.transform;

        m_kAborigine.Transform.parent = m_kBoat.transform;

        m_kBoat.GetComponent<DynamicObjects>().changeSize(m_fCharacterMinSize,m_fCharacterMaxSize);

        // Speed 6 applies to both boat legs, (1050, 250) and later (2300, 225) in HD coordinates.
        m_kBoatMovement = m_kBoat.AddComponent(typeof(Movement)) as Movement;
        m_kBoatMovement.Speed = 6f;

        StartCoroutine(moveBoat());

        m_kGameManager.Sound.playSfx("JungleNoise",true,0.1f);
    }

    public override void change()
    {
        base.change();

        m_kJerrod.Animation.MeshNode.transform.localPosition = new Vector3(m_kJerrod.Animation.MeshNode.transform.localPosition.x, -1.22f, m_kJerrod.Animation.MeshNode.transform.localPosition.z);
    }

    /// <summary>
    /// Empty and without base.Update(), so the base class's per-frame work does not run in this
    /// scene.
    /// </summary>
    protected override void Update()
    {
           
    }

    private IEnumerator moveBoat()
    {
        Debug.Log("StartBoatMoving");

        // The front and back scrolling textures run only while the boat travels and are paused and
        // hidden once it arrives.
        m_kBoatFront.resume();
        m_kBoatBack.resume();
        yield return StartCoroutine(m_kBoatMovement.moveToHd(new Vector2(1050f,250f)));
        m_kBoatFront.GetComponent<Renderer>().enabled = false;
        m_kBoatFront.pause();
        m_kBoatBack.GetComponent<Renderer>().enabled = false;
        m_kBoatBack.pause();

        m_kAborigine.idle();
        
        m_kPaddle.GetComponent<Renderer>().enabled = false;
        // Speed 0 freezes the paddle animation in place; moveBoatOutOfScene sets it back to 1 and
        // shows the paddle again.
        m_kPaddle.animation["ControlShip"].speed = 0f;

        m_kGameManager.Sound.playMusic("20. Suspension", 1.0f,false);

        // Natives 2 and 3 walk alongside without being awaited; only Native1's two legs, to (765,
        // 405) then (950, 400), hold back the NativesArrived condition.
        StartCoroutine(m_kNative2.startMoving());
        StartCoroutine(m_kNative3.startMoving());
        yield return StartCoroutine(m_kNative1.Movement.moveToHd(new Vector2(765f,405f)));
        yield return StartCoroutine(m_kNative1.Movement.moveToHd(new Vector2(950f,400f)));

        ParserValues.addCondition("NativesArrived",true);

        m_kJerrod.Animation.startIdleAnimation();
        m_kNativeGuide.Animation.start("BreathA",true);

        // Takes Native1's position once its walk has ended, so the guide turns toward where
        // Native1 stopped.
        StartCoroutine(m_kNativeGuide.Movement.startLookAt(m_kNative1.getPosition()));

        Debug.Log("StopBoatMoving");
    }

    /// <summary>
    /// Dispatches on the event name; an unknown name does nothing.
    /// </summary>
    public override void startEvent(string sName)
    {
        if(sName == "AnswerNatives")
        {
            ParserValues.removeCondition("NativesArrived");
            ParserValues.addCondition("AnswerNatives",true);
            m_kGameManager.ChoiceDialog.showYesNo();
        }
        else if(sName == "DropItems")
        {
            StartCoroutine(jerrodDropItems());

            ItemHandler kItemHandler = new ItemHandler();

            // Adding the negated balance sets money to zero, e.g. a balance of 120 adds -120.
            GameData.addMoney(-GameData.money());
            // Item ids 6, 4, 7 and 9 are always kept; id 8 is kept as well unless Jerrod holds
            // both the flake and the letter.
            if(kItemHandler.hasItem(Defines.Items.FlakeId) && kItemHandler.hasItem(Defines.Items.LetterId))
            {
                kItemHandler.removeAllExcept(new int[]{6,4,7,9});
            }
            else
            {
                kItemHandler.removeAllExcept(new int[]{6,4,7,9,8});
            }
        }
        else if(sName == "NativeTakeLoot")
        {
            StartCoroutine(m_kNative1.takeLoot());
        }
        else if(sName == "ResumeBoat")
        {
            ParserValues.removeCondition("NativeReachedLoot");
            m_kJerrod.Animation.start("SittingIdle",true);

            ItemHandler kItemHandler = new ItemHandler();
            // Trims to the same four ids again, so an id 8 that DropItems kept is removed at this
            // point.
            kItemHandler.removeAllExcept(new int[]{4,6,7,9});

            m_kNative1.forceLooked(true);

            StartCoroutine(moveBoatOutOfScene());
        }
        else if(sName == "ChangeScene")
        {
            StartCoroutine(m_kNative1.Movement.lookAtPosition(m_kNative2.getPosition()));
            StartCoroutine(m_kNative2.Movement.lookAtPosition(m_kNative1.getPosition()));
            m_kNative1.Animation.start("Talking",true);

            ParserValues.removeCondition("BoatLeft");

            // Undoes the parenting from Awake so Jerrod is no longer a child of the boat when the
            // scene changes.
            m_kGameManager.Jerrod.Transform.parent = null;
            StartCoroutine(changeScene(93));
        }
        else if(sName == "Native1Speak")
        {
            StartCoroutine(m_kNative1.Movement.lookAtPosition(m_kNative2.getPosition()));
            StartCoroutine(m_kNative2.Movement.lookAtPosition(m_kNative1.getPosition()));
            m_kNative1.Animation.start("Talking",true);
            m_kNative2.Animation.start("BreathA",true);
        }
        else if(sName == "Native2Speak")
        {
            StartCoroutine(m_kNative1.Movement.lookAtPosition(m_kNative2.getPosition()));
            StartCoroutine(m_kNative2.Movement.lookAtPosition(m_kNative1.getPosition()));
            m_kNative1.Animation.start("BreathA",true);
            m_kNative2.Animation.start("Talking",true);
        }
        else if(sName == "Native2SpeakDie")
        {
            StartCoroutine(m_kNative1.Movement.lookAtPosition(m_kNative2.getPosition()));
            StartCoroutine(m_kNative2.Movement.lookAtPosition(m_kNative1.getPosition()));
            m_kNative1.Animation.start("BreathA",true);
            m_kNative2.Animation.start("Talking",true);
            // Runs alongside the dialogue animations started just above.
            StartCoroutine(m_kGameManager.jerrodDies());
        }
        else if(sName == "ThrowSpear")
        {
            StartCoroutine(throwSpear());
        }
        else if(sName == "GuideLookNative")
        {
            StartCoroutine(m_kNativeGuide.Movement.lookAtPosition(m_kNative1.getPosition()));
            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kNative1.getPosition()));
        }
    }

    private IEnumerator throwSpear()
    {
        m_kNative1.Animation.start("ThrowSpear",false);
        // Waits 0.16 seconds into the throw animation before the spear starts flying.
        yield return new WaitForSeconds(0.16f);
        yield return StartCoroutine(m_kSpear.fly());
        // The spear is hidden only after fly() completes, and Jerrod's death animation starts at
        // that moment.
        m_kSpear.GetComponent<Renderer>().enabled = false;
        m_kJerrod.Animation.start("DieFromMeat",true);
    }

    private IEnumerator jerrodDropItems()
    {
        m_kJerrod.Animation.start("BreathA",true);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kNative1.getPosition()));
        // Gives the look-at half a second to run before the non-looping TakeStand animation
        // starts.
        yield return new WaitForSeconds(0.5f);
        m_kJerrod.Animation.start("TakeStand",false);
        yield return null;
    }

    private IEnumerator moveBoatOutOfScene()
    {
        m_kAborigine.work();
        m_kPaddle.animation["ControlShip"].speed = 1f;
        m_kPaddle.GetComponent<Renderer>().enabled = true;
        m_kBoatFront.resume();
        m_kBoatBack.resume();
        // BoatLeft is set only once the boat has reached (2300, 225); ChangeScene removes it
        // again.
        yield return StartCoroutine(m_kBoatMovement.moveToHd(new Vector2(2300f,225f)));
        ParserValues.addCondition("BoatLeft",true);
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }
}
