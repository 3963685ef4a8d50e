/*
 * Scrolls a texture on one of the renderer's materials by m_kRate texture units per second in
 * LateUpdate, unless paused.
 */
using UnityEngine;

public class AnimateUV : MonoBehaviour
{
    public Vector2 m_kRate = new Vector2(1,0);
    public string  m_sTextureName = "_MainTex";
    public int     m_nMaterialIndex = 0;

    private bool   m_bPaused = false;
	private bool   m_bDebugSpeed = false;
    private Vector2 m_kOffset = Vector2.zero;

    void LateUpdate() {
		if (m_bPaused) {
			return;
		}

        // The offset keeps advancing while the renderer is disabled and is applied only while it
        // is enabled.
        m_kOffset += m_kRate * Time.deltaTime;

        if (renderer.enabled) {
            renderer.materials[m_nMaterialIndex].SetTextureOffset(m_sTextureName, m_kOffset);
        }
    }

    public void pause () {
        m_bPaused = true; 
    }

    public void resume () {
        m_bPaused = false;
    }

    public bool isRunning () {
        return !m_bPaused;
    }

    public Vector2 offset () {
        return m_kOffset;
    }

    public void offset (float fX, float fY) {
        m_kOffset = new Vector2 (fX, fY);
		// The new offset is applied at once, even while paused.
		renderer.materials[m_nMaterialIndex].SetTextureOffset(m_sTextureName, m_kOffset);
    }
}
