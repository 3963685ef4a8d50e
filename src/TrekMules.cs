/*
 * The trek's mule team: fast-walking mules whose single mesh can be hidden or shown. They have a
 * fixed hover area only while visible and outside level 119, no collision or foot rect, and stay
 * usable until the AnimalsDrank condition is set.
 */
using UnityEngine;

public class TrekMules : Animal
{
    public GameObject m_kMesh;
	
	protected override void Awake()
	{
		base.Awake();

		m_kAnimation.initialize("Mule_Stand", "Mule_Walk", "", "" );
		// Movement at speed 12, with the walk clip played at double speed and very slow turning.
		m_kMovement.Speed = 12f;
		m_kAnimation.speedFor(2f, "Mule_Walk");
        m_kDynamicObjects.changeSize(1f, 1f);
        m_kMovement.RotationSpeed = 0.002f;
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	/// <summary>
	/// An empty override, so no spawn positioning is done here.
	/// </summary>
	protected override void spawn()
	{}

    public void hide()
    {
        m_kMesh.renderer.enabled = false;
    }

    public void show()
    {
        m_kMesh.renderer.enabled = true;
    }

	public override Rect hoverRect()
	{
        if ((m_kMesh.renderer.enabled) && (Application.loadedLevel != 119))
        {
            return Calculator.HdRectToScreenRect(new Rect(260f, 460f, 450f, 225f));
        }

        // An empty Rect leaves nothing to hover over while hidden or in level 119.
        return new Rect();
	}

    public override Rect collisionRect(){ return new Rect(); }

    public override Rect footRect() { return new Rect(); }


    public override bool isUsable()
    {
        return (! ParserValues.getCondition("AnimalsDrank") );
    }
}
