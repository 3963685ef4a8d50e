/*
 * A Blockade door that drives its "Open" animation clip in both directions and switches the
 * scene-change blocking flag. It plays an open or close sound effect through the game manager, and
 * Update draws a debug rectangle for its current state.
 */
using UnityEngine;
using System.Collections;

public class Door : Blockade 
{			
	public override void Awake()
	{	
		base.Awake();
	}
	
	public override void Update()
	{	
		// Green outlines the use rectangle while the door blocks; yellow outlines the open
		// rectangle otherwise.
		if(m_bIsBlocking){
			DebugDraw.rectangle(Calculator.HdRectToScreenRect(m_kUseRectangle), Color.green, 1.0f);
		}
		else{
			DebugDraw.rectangle(Calculator.HdRectToScreenRect(m_kOpenRect), Color.yellow, 1.0f);
		}
	}
	
	public override void open()
	{	
		animation["Open"].speed = 1;
		animation["Open"].time = 0.0f;
		
		m_bIsBlockingSceneChange = false;
		
		transform.animation.CrossFade("Open");
		
		StartCoroutine(preventMovement());
		
		base.open();
		
		m_kGameManager.Sound.playSfx("OpenDoor");
	}
	
	/// <summary>
	/// Only plays the animation and sound. Unlike open, it leaves the blocking flags and base state
	/// unchanged.
	/// </summary>
	public void startOpenAnimation()
	{
		animation["Open"].speed = 1;
		transform.animation.CrossFade("Open");
		
		m_kGameManager.Sound.playSfx("OpenDoor");
	}
	
	/// <summary>
	/// Clears both blocking flags without animating, calling base.open, or playing a sound.
	/// </summary>
	public void unlock()
	{
		m_bIsBlocking = false;
		m_bIsBlockingSceneChange = false;
	}
	
	/// <summary>
	/// Plays "Open" backwards from its last frame, so one clip serves both directions. The close
	/// sound waits 0.5 seconds in playCloseSound.
	/// </summary>
	public override void close()
	{		
		animation["Open"].speed = -1;
		m_bIsBlockingSceneChange = true;
		animation["Open"].time = animation["Open"].length;
		transform.animation.CrossFade("Open");
		base.close();
		
		StartCoroutine(playCloseSound());
	}
	
	IEnumerator playCloseSound()
	{
		yield return new WaitForSeconds(0.5f);
		m_kGameManager.Sound.playSfx("CloseDoor");
	}
	
	/// <summary>
	/// Jumps straight to the clip's end, so the door looks open at once, and plays no sound.
	/// </summary>
	public void openInstantly()
	{
		animation["Open"].speed = 1;
		m_bIsBlockingSceneChange = false;
		animation["Open"].time = animation["Open"].length;
		transform.animation.CrossFade("Open");
		
		base.open();
	}
}
