/*
 * Opens and closes a door by itself as the Jerrod character moves through rectangles given in HD
 * coordinates. Each frame, Update converts the character's position and either starts the opening
 * coroutine or closes the door. The open flag also picks the rectangle UseRectangle reports and
 * whether the door blocks scene changes.
 */
using UnityEngine;
using System.Collections;

public class AutomaticDoor : UseObject 
{
    private GameManager m_kGameManager = null;

    private bool m_bIsOpen = false;

    public Rect m_kOpenRect = new Rect();
    public Rect m_kAutomaticOpenRect = new Rect();
    public Rect m_kAutomaticCloseRect = new Rect();

    public Vector2 m_kGoToPosition = new Vector2();

    public AutomaticDoor()
    {
    }

    public override void Awake()
    {
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
    }

    public override void Update()
    {
        Vector2 kJerrodPosition = Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition());

        // Closing needs the position inside the close rectangle but outside the open rectangle, so
        // a point in neither rectangle leaves the door as it is.
        if(m_kAutomaticOpenRect.Contains(kJerrodPosition) && !m_bIsOpen)
        {
            Debug.Log("DOOR OPEN");
            StartCoroutine(open());
        }
        else if(m_kAutomaticCloseRect.Contains(kJerrodPosition) && !m_kAutomaticOpenRect.Contains(kJerrodPosition) && m_bIsOpen)
        {
            Debug.Log("DOOR CLOSE");
            close();
        }

        DebugDraw.orangeHdRectangle((int)m_kAutomaticOpenRect.x, (int)m_kAutomaticOpenRect.y,
            (int)m_kAutomaticOpenRect.width, (int)m_kAutomaticOpenRect.height);
    }

    public Vector2 goToPosition()
    {
        // The returned point stays in HD coordinates; it is converted to screen pixels only for
        // the debug marker.
        DebugDraw.point(Calculator.HdPixelToScreenPixel(m_kGoToPosition), Color.cyan, 3f);
        return m_kGoToPosition;
    }

    private IEnumerator open()
    {
        GameData.preventInteraction(true);

        // Setting the flag before the animation runs stops Update from starting a second open
        // coroutine on the next frame.
        m_bIsOpen = true;
        m_bIsBlockingSceneChange = false;

        // Mumiehaus special behaviour
        if(Application.loadedLevel == 139)
        {
            animation["OpenExtra"].speed = 1;
            transform.animation.CrossFade("OpenExtra");

            m_kGameManager.Sound.playSfx("OpenDoor", 1f);
            // Interaction stays blocked for the opening clip's full length.
            yield return new WaitForSeconds(animation["OpenExtra"].length);
        }
        else
        {
            animation["Open"].speed = 1;
            transform.animation.CrossFade("Open");

            m_kGameManager.Sound.playSfx("OpenDoor", 1f);
            yield return new WaitForSeconds(animation["Open"].length);
        }

        GameData.preventInteraction(false);
    }

    private void close()
    {
        m_bIsOpen = false;
        m_bIsBlockingSceneChange = true;

        // Mumiehaus special behaviour
        if(Application.loadedLevel == 139)
        {
            // Playing the opening clip at speed -1 from its end closes the door without a separate
            // clip.
            animation["OpenExtra"].speed = -1;
            animation["OpenExtra"].time = animation["OpenExtra"].length;
            transform.animation.CrossFade("OpenExtra");

            m_kGameManager.Sound.playSfx("CloseDoor", 1f);
        }
        else
        {
            animation["Open"].speed = -1;
            animation["Open"].time = animation["Open"].length;
            transform.animation.CrossFade("Open");

            // For the normal door the close sound is delayed by half a second; the level-139
            // branch plays it at once.
            StartCoroutine(playCloseSound());
        }
    }

    private IEnumerator playCloseSound()
    {
        yield return new WaitForSeconds(0.5f);

        m_kGameManager.Sound.playSfx("CloseDoor", 1f);
    }

    public void openInstantly()
    {
        m_bIsOpen = true;
        m_bIsBlockingSceneChange = false;

        // Jumps to the end of the opening clip, with no sound and no interaction block.
        animation["Open"].time = animation["Open"].length;
        transform.animation.CrossFade("Open");
    }

    public override Rect UseRectangle
    {
        get
        {
            if(m_bIsOpen)
            {
                return m_kOpenRect;
            }
            else
            {
                return m_kUseRectangle;
            }
        }
    }

    public bool IsOpen
    {
        get
        {
            return m_bIsOpen;
        }
    }
}
