using UnityEngine;

/// <summary>
/// Keeps a shadow at the rotation it had on Awake, whatever its parent does.
/// </summary>
public class Shadow : MonoBehaviour
{
    private Transform m_kTransform;
    private Quaternion m_kRotation;

	// Use this for initialization
	void Awake ()
    {
        m_kTransform = transform;
        m_kRotation = m_kTransform.rotation;
	}
	
	// Update is called once per frame
	void LateUpdate () 
    {
        m_kTransform.rotation = m_kRotation;
	}
}
