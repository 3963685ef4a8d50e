using UnityEngine;

// Sinking class handles the Ship and House sinking effect
public class Sinking
{
    private Character m_kCharacter = null;
    private Transform m_kCharacterMeshTransform = null;
    
    private float m_fStartPoint = 0.0f;
    private float m_fEndPoint = 0.0f;
    private float m_fSinkPerPixel = 0.0f;

    private float m_fCharacterPoint = 0.0f;
    private float m_fStartSinkedValue = 0.0f;

    private bool m_bIsStarted = false;
    private Sink m_eSink = Sink.None;

    /// <summary>
    /// Sinking constructor
    /// </summary>
    /// <param name="fStartPoint">
    /// The x position where sinking starts
    /// </param>
    /// <param name="fEndPoint">
    /// The x position where sinking ends
    /// </param>
    /// <param name="fSinkPerStep">
    /// The amount of sinking per x pixel
    /// </param>
    public Sinking(Character kCharacter, float fStartPoint, float fEndPoint, float fSinkPerStep, float fStartSinkedValue, Sink eSink)
    {
        m_kCharacter = kCharacter;
        m_kCharacterMeshTransform = m_kCharacter.Animation.MeshNode.transform;

        m_fStartPoint = fStartPoint;
        m_fEndPoint = fEndPoint;

        m_fSinkPerPixel = fSinkPerStep;
        m_fStartSinkedValue = fStartSinkedValue;

        m_eSink = eSink;
    }

    /// <summary>
    /// Update the sinking n-th frame
    /// </summary>
    /// <param name="fCharacterPoint">
    /// The current x position of the character
    /// </param>
    public void update(float fCharacterPoint)
    {
        m_fCharacterPoint = fCharacterPoint;

        checkStart();
        checkEnd();

        if (m_bIsStarted)
        {
            updateHeight();
        }
    }

    /// <summary>
    /// Check if the sinking should start
    /// </summary>
    private void checkStart()
    {
        if (m_bIsStarted)
        {
            return;
        }

        // The bounds are exclusive, so standing exactly on a start or end point does not start
        // sinking.
        if (m_fCharacterPoint > m_fStartPoint && m_fCharacterPoint < m_fEndPoint)
        {
            m_bIsStarted = true;
        }
    }

    /// <summary>
    /// Check if the sinking should end
    /// </summary>
    private void checkEnd()
    {
        if (!m_bIsStarted)
        {
            return;
        }

        if (m_fCharacterPoint < m_fStartPoint || m_fCharacterPoint > m_fEndPoint)
        {
            m_bIsStarted = false;

            // In level 95 the height is kept when leaving the range.
            if (Application.loadedLevel == 95) // the blocks in scene 95 should not be put back
            {
                return;
            }

            // put character back to normal height
            m_kCharacterMeshTransform.localPosition = new Vector3(m_kCharacterMeshTransform.localPosition.x, -1.22f, m_kCharacterMeshTransform.localPosition.z);
        }
    }

    /// <summary>
    /// Update the height of the character
    /// </summary>
    private void updateHeight()
    {
        // determine x distance between character and start point
        float fDistToStartPoint = m_fCharacterPoint - m_fStartPoint;

        // With start 100, a sink of 0.01 per pixel and x = 150, the height is 0.5; with Sink.Down
        // it is -0.5, and then the start sinked value is added.
        float fNewHeight = fDistToStartPoint * m_fSinkPerPixel;
        
        if (m_eSink == Sink.Down)
        {
            fNewHeight *= -1.0f;
        }

        fNewHeight += m_fStartSinkedValue;

        // set new height of the character
        m_kCharacterMeshTransform.localPosition = new Vector3(m_kCharacterMeshTransform.localPosition.x, -1.22f + fNewHeight, m_kCharacterMeshTransform.localPosition.z);
    }
}
