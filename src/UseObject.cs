/*
 * Extends InteractiveObject with a public rectangle and a flag that starts true, both exposed
 * through properties.
 */
using UnityEngine;

public class UseObject : InteractiveObject 
{

	public Rect m_kBlockSceneChange;
	protected bool m_bIsBlockingSceneChange = true;


	public Rect BlockSceneChange { get { return m_kBlockSceneChange; } }
	public bool IsBlockingSceneChange { get { return m_bIsBlockingSceneChange; } set { m_bIsBlockingSceneChange = value; } }

} // UseObject
