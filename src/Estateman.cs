/*
 * Controls a character that, once told to, walks four waypoints towards a house and then
 * disappears. startGoToHouse stops any running coroutine and starts goToHouse. goToHouse opens the
 * scene's gate after the second waypoint and its door after the third, then calls die at the
 * fourth. The scene reference is set only when the current scene is a Scene4, and goToHouse relies
 * on it.
 */
using UnityEngine;
using System.Collections;

public class Estateman : NPC
{
    private Scene4 m_kScene;
    private bool m_bAskToBuyHouse;
    private bool m_bAskedToSellHouse;
    private bool m_bGoToHouse;
    private int m_nCurrentWapoint;
    private Vector2[] m_kHouseWaypoints;

    protected override void Awake() 
	{
        base.Awake();

        m_nCurrentWapoint = 0;

        m_bAskToBuyHouse = false;
        m_bAskedToSellHouse = false;
        m_bGoToHouse = false;

        if (m_kGameManager.Scene.GetType() == typeof(Scene4))
            m_kScene = (Scene4)m_kGameManager.Scene;
    }

    /// <summary>
    /// Left empty, so the base per-tick update does not run for this character.
    /// </summary>
    protected override void FixedUpdate()
    {
    }

    public void talkingWithJerrod()
    {
        m_bAskToBuyHouse = true;
    }

    public void startGoToHouse()
    {
        // Stopping first means a repeat call restarts the route from waypoint 0 instead of running
        // two walks at once.
        StopAllCoroutines();
        StartCoroutine(goToHouse());
    }

    public IEnumerator goToHouse()
    {
        int nWaypoint = 0;
        m_bGoToHouse = true;

		yield return StartCoroutine(m_kMovement.moveToHd(Defines.Estateman.HouseWaypoints[nWaypoint]));
		
		nWaypoint++;
		yield return StartCoroutine(m_kMovement.moveToHd(Defines.Estateman.HouseWaypoints[nWaypoint]));
		
		m_kScene.openGate(true);
		yield return new WaitForSeconds(0.4f);
		nWaypoint++;
				
		yield return StartCoroutine(m_kMovement.moveToHd(Defines.Estateman.HouseWaypoints[nWaypoint]));

		m_kScene.openDoor(true);
		nWaypoint++;
        
        yield return StartCoroutine(m_kMovement.moveToHd(Defines.Estateman.HouseWaypoints[nWaypoint]));

        die();
    }

    private void evaluateConfirmationDialog()
    {

    }

    private void checkBlockades()
    {
        if (m_nCurrentWapoint == 1)
        {
            m_kScene.openGate(true);
            return;
        }

        if (m_nCurrentWapoint == 2)
        {
            m_kScene.openDoor(true);
            return;
        }
    }
}
