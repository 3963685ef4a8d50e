/*
 * Drives a character that appears at a fixed spawn point, walks right along up to three waypoints,
 * then returns to the spawn point and dies. After the first and second waypoints a coin flip
 * decides whether to turn back early, so each trip covers one, two or all three waypoints. spawn
 * places the character and starts the walk, and moveToSpawnpoint ends each trip with die.
 */
using UnityEngine;
using System.Collections;

public class CrewMan : NPC
{
    /// spawn position (HD Pixel)
    private Vector2 m_kSpawnpoint = new Vector2(500, 610);

    protected override void Awake() 
	{
        base.Awake();

        m_akWaypoints = new Vector2[]
        {
            new Vector2(700, 610),
            new Vector2(950, 610),
            new Vector2(1250, 610),
        };

        spawn();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override IEnumerator moveWithWaypoints()
    {
        {
            int nWaypoint = 0;

            yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[nWaypoint]));

            // Random.Range with integer bounds excludes the upper bound, so this yields 1 or 2 and
            // turns back with a one-in-two chance.
            if (Random.Range(1, 3) == 1)
            {
                StartCoroutine(moveToSpawnpoint());
                yield break;
            }

            nWaypoint++;

            yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[nWaypoint]));


            if (Random.Range(1, 3) == 1)
            {
                StartCoroutine(moveToSpawnpoint());
                yield break;
            }

            nWaypoint++;

            yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[nWaypoint]));

            StartCoroutine(moveToSpawnpoint());
        }
    }

    protected override IEnumerator moveToSpawnpoint()
    {
        yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));

        die();
    }

    public override void spawn()
    {
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

        if (Application.loadedLevel == (int)SCENES.SCENE_6)
            m_kDynamicObjects.offsetZ(12);

        StartCoroutine(moveWithWaypoints());
    }
}
