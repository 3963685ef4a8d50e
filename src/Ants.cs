/*
 * Places an ant object at its HD-pixel spawn point on wake and sets the speed of its existing
 * Movement component, which it exposes. hoverRect gives a character-sized rect at its position.
 */
using UnityEngine;

public class Ants : MonoBehaviour
{

    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

    private Movement m_kMovement = null;
    private Transform m_kTransform = null;

    void Awake()
    {
        m_kMovement = (Movement)gameObject.GetComponent(typeof(Movement));
        m_kMovement.Speed = 4f;
        m_kTransform = gameObject.transform;
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
    }

    void FixedUpdate()
    {

    }

    public Movement Movement
    {
        get { return m_kMovement; }
    }

    public Rect hoverRect()
    {
        return  Calculator.CharacterRect(m_kTransform.position, m_kTransform.localScale.x);
    }
}
