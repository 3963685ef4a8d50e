/*
 * Spear that rides on a parent object until it is thrown at Jerrod. Start attaches it to m_kParent
 * at a small local offset and gives it its own Movement component. fly waits 0.38 seconds,
 * detaches the spear, moves it to Jerrod and then waits one more second before finishing.
 */
using UnityEngine;
using System.Collections;

public class Spear : MonoBehaviour
{
    public GameObject m_kParent = null;
    
    private Transform m_kTransform = null;
    private Movement m_kMovement = null;
    private Jerrod m_kJerrod = null;

    public void Start()
    {
        m_kTransform = gameObject.transform;

        m_kTransform.position = m_kParent.transform.position;
        m_kTransform.parent = m_kParent.transform;
        m_kMovement = gameObject.AddComponent<Movement>();
        m_kMovement.Speed = 18.0f;

        m_kJerrod = Tools.findGameObject<Jerrod>("Jerrod");

        // Set after parenting, so the offset is relative to the parent.
        m_kTransform.localPosition = new Vector3(0.1f, 0.002f, 0.0f);
    }

    public void Update()
    {
    }

    public void show()
    {
        renderer.enabled = true;
    }

    public void hide()
    {
        renderer.enabled = false;
    }

    public IEnumerator fly()
    {
        Debug.Log("StartFly");
        yield return new WaitForSeconds(0.38f);

        // detach from jerrod
        m_kTransform.parent = null;

        // Jerrod's position is read once here and passed as the target.
        yield return StartCoroutine(m_kMovement.moveTo(m_kJerrod.getPosition()));

        yield return new WaitForSeconds(1.0f);
    }
}
