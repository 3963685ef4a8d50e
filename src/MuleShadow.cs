/*
 * Keeps a shadow child at its starting world rotation while stretching its x scale with the
 * parent's y rotation. In LateUpdate the factor rises from 0.1 at 0° to 0.2 at 90°, falls back to
 * 0.1 at 180°, and repeats that shape over 180° to 360°. Without a parent the object destroys
 * itself in Awake.
 */
using UnityEngine;

public class MuleShadow : MonoBehaviour
{
    private Quaternion m_kRotation = new Quaternion();
    Transform m_kTransform = null;
    Transform m_kParentTransform = null;

    void Awake()
    {
        m_kTransform = transform;
        m_kRotation = m_kTransform.rotation;
        m_kParentTransform = m_kTransform.parent;
        if(m_kParentTransform == null)
        {
            DestroyImmediate(gameObject);
        }
    }

    void LateUpdate()
    {
        float fParentRotation = m_kParentTransform.localEulerAngles.y;
        float fFactor = 0.1f;
        float fConst = 0.0011111111f;

        // fConst is 0.1 / 90, so 45° gives 0.1 + 45 × 0.00111 ≈ 0.15.
        if (fParentRotation >= 0f && fParentRotation <= 90f)
        {
            fFactor += fParentRotation * fConst;
        }
        else if (fParentRotation > 90f && fParentRotation <= 180f)
        {
            fFactor = 0.2f - (fParentRotation - 90f) * fConst;
        }
        else if (fParentRotation > 180f && fParentRotation <= 270f)
        {
            fFactor += (fParentRotation - 180f) * fConst;
        }
        else if (fParentRotation > 270f)
        {
            fFactor = 0.2f - (fParentRotation - 270) * fConst;
        }
        m_kTransform.localScale = new Vector3(fFactor, 0.1f, 0.1f);

        m_kTransform.rotation = m_kRotation;
    }

    
}
