/*
 * Creates a plane for each texture and places it at the texture-derived x and y, with a depth
 * computed per plane from its pixel y offset by half the texture height plus 20 pixels.
 */
using UnityEngine;

public class PlanePositioningTop : PlanePositioning
{
    public PlanePositioningTop()
    {
    }

    ~PlanePositioningTop()
    {
    }

    override public void placePlanes()
    {
        m_akPlanes = new GameObject[m_akTextures.Length];

        Vector2 kPosition;

        for (int i = 0; i < m_akPlanes.Length; ++i)
        {
            // Setup the plane
            Texture2D kTexture = m_akTextures[i];
            createPlane(i, kTexture);
            kPosition = getPosition(kTexture);

            // Set the planes position.
            placePlane(i, kPosition, kTexture);
        }
    }

    override protected void placePlane(int nPlaneIndex, Vector2 kPosition, Texture2D kTexture)
    {
        // For a 100-pixel-high texture at pixel y 400, depth is PixelYToUnityZ(470); unlike the
        // bottom variant, every offset here is added before the conversion.
        float fPositionZ = Calculator.PixelYToUnityZ(kPosition.y + (kTexture.height * 0.5f) + 20.0f);

        // Calculate the plane's position
        Vector3 kPlanePosition = Calculator.TexturePosition(kPosition);

        // Set position
        m_akPlanes[nPlaneIndex].transform.position = new Vector3(kPlanePosition.x, kPlanePosition.y, fPositionZ);
    }
}
