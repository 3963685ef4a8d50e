/*
 * The trek's carriage, handled as an NPC that cannot talk or be saved and uses a driving clip.
 * hide and show toggle the renderers of every mesh in m_akMeshs. Its hover area is a fixed HD
 * rect, and it collides with nothing.
 */
using UnityEngine;

public class TrekCarriage : NPC
{
    public GameObject[] m_akMeshs;

	protected override void Awake()
	{
		base.Awake();

        // WagonDrive goes in the second slot, where the mule team puts its walking clip.
        m_kAnimation.initialize("", "WagonDrive", "", "");

		m_bCanTalk = false;
        m_bCanSave = false;

        m_kDynamicObjects.changeSize(1f, 1f);
	}

	public void Update()
	{
	}

	public void hide()
	{
        for (int i = 0; i < m_akMeshs.Length; i++)
        {
            m_akMeshs[i].renderer.enabled = false;
        }
	}

	public void show()
	{
        for (int i = 0; i < m_akMeshs.Length; i++)
        {
            m_akMeshs[i].renderer.enabled = true;
        }
	}

	public override Rect hoverRect()
	{
		// The HD rect is converted to screen space on each call.
		return Calculator.HdRectToScreenRect(new Rect(0f, 460f, 260f, 300f));
	}

    public override Rect collisionRect() { return new Rect(); }

	public override Rect footRect()
	{
		return base.footRect();
	}
}
