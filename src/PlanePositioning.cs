using UnityEngine;

/// <summary>
/// Puts textures into the level as flat planes under "Layers", each named after the object in its
/// texture's name so that the text parser and Tools.findPlane find it. The place comes from the
/// texture name, whose parts 3 and 4 ("scene_name_type_x_y") are the HD position of its lower left
/// corner; a name without them places the texture at the lower left corner of the picture.
/// This base class gives every plane the depth of the HD y in Positions (one value per texture, e.g.
/// the y of the spot where a poster hangs); the subclasses place them in the background, in the
/// foreground or by their own top or bottom edge.
/// </summary>
public class PlanePositioning
{
    protected GameObject[] m_akPlanes = new GameObject[0];
    protected Texture2D[] m_akTextures = new Texture2D[0];

    /// <summary>
    /// HD y per texture whose depth the plane gets; missing entries use the plane's lower edge.
    /// </summary>
    private float[] m_afPositions = null;

    public PlanePositioning()
    {
    }

    public void setTextures(Texture2D[] akTextures)
    {
        m_akTextures = akTextures ?? new Texture2D[0];
    }

    public virtual void placePlanes()
    {
        m_akPlanes = new GameObject[m_akTextures.Length];

        for (int i = 0; i < m_akPlanes.Length; ++i)
        {
            Texture2D kTexture = m_akTextures[i];
            createPlane(i, kTexture);

            Vector2 kPosition = getPosition(kTexture);

            if (m_afPositions != null && i < m_afPositions.Length)
            {
                placePlane(i, kPosition, Calculator.PixelYToUnityZ(m_afPositions[i]));
            }
            else
            {
                placePlane(i, kPosition, kTexture);
            }
        }
    }

    /// <summary>
    /// Places plane nPlaneIndex with its centre at the HD position, at depth fPositionZ.
    /// </summary>
    protected virtual void placePlane(int nPlaneIndex, Vector2 kPosition, float fPositionZ)
    {
        Vector3 kPlanePosition = Calculator.TexturePosition(kPosition);

        m_akPlanes[nPlaneIndex].transform.position = new Vector3(kPlanePosition.x, kPlanePosition.y, fPositionZ);
    }

    /// <summary>
    /// Places plane nPlaneIndex with its centre at the HD position, at the depth of the texture's
    /// lower edge.
    /// </summary>
    protected virtual void placePlane(int nPlaneIndex, Vector2 kPosition, Texture2D kTexture)
    {
        float fPositionZ = Calculator.PixelYToUnityZ(kPosition.y - (kTexture.height * 0.5f));

        placePlane(nPlaneIndex, kPosition, fPositionZ);
    }

    /// <summary>
    /// Makes plane nPlaneIndex for the texture, the way Map makes its planes: a Plane primitive
    /// turned to face the camera, scaled by the texture's share of 1920x1080, transparent, without
    /// collider, under "Layers" and named after the texture's object ("ship" for
    /// "scene7_ship_look_100_200"), the name the text parser looks for under "Layers".
    /// </summary>
    protected void createPlane(int nPlaneIndex, Texture2D kTexture)
    {
        GameObject kPlane = GameObject.CreatePrimitive(PrimitiveType.Plane);
        string[] asParts = kTexture.name.Split('_');
        kPlane.name = asParts.Length > 1 ? asParts[1] : kTexture.name;
        kPlane.transform.parent = layers();
        kPlane.transform.Rotate(new Vector3(90, 180, 0));
        kPlane.transform.localScale = new Vector3(Defines.PlaneScale.x * (kTexture.width / 1920.0f), 1, Defines.PlaneScale.y * (kTexture.height / 1080.0f));
        kPlane.renderer.material.SetTexture("_MainTex", kTexture);
        kPlane.renderer.material.shader = Shader.Find("Transparent/Diffuse");

        if (kPlane.collider != null)
        {
            UnityEngine.Object.Destroy(kPlane.collider);
        }

        Color kColor = kPlane.renderer.material.color;
        kColor.a = 1.0f;
        kPlane.renderer.material.color = kColor;

        m_akPlanes[nPlaneIndex] = kPlane;
    }

    /// <summary>
    /// The HD position of the texture's centre: the lower left corner from its name plus half its
    /// size.
    /// </summary>
    protected Vector2 getPosition(Texture2D kTexture)
    {
        Vector2 kCorner = Vector2.zero;
        string[] asParts = kTexture.name.Split('_');

        float fX;
        float fY;
        if (asParts.Length >= 5 && parse(asParts[3], out fX) && parse(asParts[4], out fY))
        {
            kCorner = new Vector2(fX, fY);
        }

        return new Vector2(kCorner.x + kTexture.width * 0.5f, kCorner.y + kTexture.height * 0.5f);
    }

    public float[] Positions
    {
        get { return m_afPositions; }
        set { m_afPositions = value; }
    }

    public GameObject[] Planes
    {
        get { return m_akPlanes; }
    }

    /// <summary>
    /// The "Layers" object the planes go under; made at the origin like GameManager does when the
    /// level has none.
    /// </summary>
    private static Transform layers()
    {
        GameObject kLayers = GameObject.Find("Layers");
        if (kLayers == null)
        {
            kLayers = new GameObject();
            kLayers.name = "Layers";
            kLayers.transform.position = Vector3.zero;
            kLayers.transform.localScale = new Vector3(1, 1, 1);
        }

        return kLayers.transform;
    }

    private static bool parse(string sValue, out float fValue)
    {
        return float.TryParse(sValue, System.Globalization.NumberStyles.Float,
                              System.Globalization.CultureInfo.InvariantCulture, out fValue);
    }
}
