/*
 * Serves as the base for map cutscenes. Awake marks a cutscene, hides Jerrod, and pauses and hides
 * every animated line. Subclasses spawn a textured plane with create, which grows it, or
 * createInstant, and both then call startLine to show the first line. resumeLine restarts a given
 * line once no message is visible.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ShowMap Cutscene Script-Class
/// </summary>
public class Map : Scene
{
	public AnimateUV[] m_akLines;
	
	protected uint m_unShownMessages;
	protected InfoImage m_kInfoImage;

	public Map()
    {
		
	}
	
	protected override void Awake()
    {
		base.Awake();

        GameData.cutScene(true);
		
		m_kInfoImage = Tools.findGameObject<InfoImage>("InfoImage");
		
		m_kGameManager.Jerrod.hide();
		
		// With no lines assigned, setup stops after hiding Jerrod.
		if(m_akLines == null)
		{
			return;
		}
		
		for(int nCounter = 0; nCounter < m_akLines.Length; ++nCounter)
		{
			m_akLines[nCounter].pause();
			
			// To prevent Lag
			m_akLines[nCounter].renderer.enabled = false;
		}
	}
	
	protected override void Update()
    {
	}

	public override void startEvent (string sEvent)
	{
    }

	protected IEnumerator resumeLine(int nLine)
	{
        // Waits for the message box to close, then one physics step, before resuming.
        while (m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}

        yield return new WaitForFixedUpdate();

		m_akLines[nLine].resume();
	}

    protected void removeMessageValues(int nStartId, int nEndId)
    {
        // The range is inclusive; e.g. (3, 5) removes Message3, Message4 and Message5, and a start
        // above the end removes nothing.
        for (int counter = nStartId; counter <= nEndId; ++counter)
        {
            string sCondition = "Message" + counter;
            ParserValues.removeCondition(sCondition);
        }
    }

	protected IEnumerator create(Texture2D kTexture, Transform kParent)
	{
		GameObject kPlane = GameObject.CreatePrimitive(PrimitiveType.Plane);		
		kPlane.transform.parent = kParent;
		kPlane.transform.position = new Vector3(0.0f,0.0f,3.0f);					
		kPlane.transform.Rotate(new Vector3(90,180,0));		
		// Scales the plane by texture size relative to 1920x1080; e.g. a 960x540 texture gets half
		// of PlaneScale on both axes.
		kPlane.transform.localScale = new Vector3(Defines.PlaneScale.x * (kTexture.width / 1920.0f), 1, Defines.PlaneScale.y * (kTexture.height / 1080.0f));		
		kPlane.renderer.material.SetTexture("_MainTex",kTexture); 
		kPlane.renderer.material.shader = Shader.Find("Transparent/Diffuse");		
		
		Vector3 kMaxScale = kPlane.transform.localScale;
		Vector3 kCurrentScale = new Vector3(kMaxScale.x * 0.25f, kMaxScale.y * 0.25f, kMaxScale.z * 0.25f);
		
		// Removes the collider that CreatePrimitive adds.
		Destroy(kPlane.collider);
		
		Color kColor = kPlane.renderer.material.color;
		kColor.a = 1.0f;
		kPlane.renderer.material.color = kColor;
		
		float fScale = 0.25f;
		bool bFullyScaled = false;		
		
		while(!bFullyScaled)
		{			
			// Grows from 25% at 1.5 per second, so full size is reached after about 0.5 s.
			fScale += 1.5f * Time.smoothDeltaTime;
			if(fScale > 1.0f)
			{
				bFullyScaled = true;
				fScale = 1.0f;
			}		

			kPlane.transform.localScale = new Vector3(kMaxScale.x * fScale, kMaxScale.y * fScale, kMaxScale.z * fScale);	

			yield return null;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		startLine();
		
		yield return null;
	}
	
	
		
	protected IEnumerator createInstant(Texture2D kTexture, Transform kParent)
	{
		GameObject kPlane = GameObject.CreatePrimitive(PrimitiveType.Plane);		
		kPlane.transform.parent = kParent;
		kPlane.transform.position = new Vector3(0.0f,0.0f,3.0f);					
		kPlane.transform.Rotate(new Vector3(90,180,0));		
		kPlane.transform.localScale = new Vector3(Defines.PlaneScale.x * (kTexture.width / 1920.0f), 1, Defines.PlaneScale.y * (kTexture.height / 1080.0f));		
		kPlane.renderer.material.SetTexture("_MainTex",kTexture); 
		kPlane.renderer.material.shader = Shader.Find("Transparent/Diffuse");		
		
		Destroy(kPlane.collider);
		
		Color kColor = kPlane.renderer.material.color;
		kColor.a = 1.0f;
		kPlane.renderer.material.color = kColor;
		
		startLine();
		
		yield return null;
	}
	
	// Ermöglicht eine Bessere Lesbarkeit in den Subclassen
	protected virtual void startLine()
	{
		// Requires at least one entry in m_akLines; subclasses may override this to start other
		// lines.
		m_akLines[0].renderer.enabled = true;
		m_akLines[0].resume();
	}
}
