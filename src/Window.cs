using UnityEngine;

public class Window : MonoBehaviour 
{
	
	// if window is opened or not
	private bool m_bOpen = false;



	// Use this for initialization
	public void Start () 
	{

	} // Start ()
	
	
	// Update is called once per frame
	public void Update () 
	{

	} // Update ()
	
	/// <summary>
	/// Uses the single "WindowOpen" clip; closing plays it backwards.
	/// </summary>
	public void open()
	{
		this.gameObject.animation["WindowOpen"].speed = 1;
		this.gameObject.animation.CrossFade ("WindowOpen");
		m_bOpen = true;
	} // open ()
	
	public void close()
	{
		this.gameObject.animation["WindowOpen"].speed = -1;
		// Reverse playback starts from the clip's end so the close runs in full.
		this.gameObject.animation["WindowOpen"].time = this.gameObject.animation["WindowOpen"].length;
		this.gameObject.animation.CrossFade ("WindowOpen");
		m_bOpen = false;
	} // close ()

	public void pause()
	{
		this.gameObject.animation["WindowOpen"].speed = 0;
	} // pause ()
	
	/// <summary>
	/// Restores the direction of the last open or close, since pause only zeroes the speed.
	/// </summary>
	public void resume()
	{
		if (m_bOpen)
			this.gameObject.animation["WindowOpen"].speed = 1;
		else
			this.gameObject.animation["WindowOpen"].speed = -1;
	} // resume ()

	/// <summary>
	/// Unlike close, the time is not reset, so reversing starts from wherever the clip currently
	/// is.
	/// </summary>
	public void closeImmediate()
	{
		this.gameObject.animation["WindowOpen"].speed = -1;
		this.gameObject.animation.CrossFade ("WindowOpen");
	} // closeImmediate ()

}
