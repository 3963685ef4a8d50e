using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no behaviour.
/// </summary>
public class BlendShape : MonoBehaviour 
{
	// Use this for initialization
	public void Start () 
    {
	    
	}
	
	// Update is called once per frame
	public void Update () 
    {
	    
	}
}
