/// <summary>
/// Horse.cs
/// Class to represent a horse. The horse won't wander off at all and is called
/// whenever the player clicks it. It somehow feels like he's waiting for us.
/// </summary>

using UnityEngine;

/// <summary>
/// Horse - represents that stupid animal
/// </summary>
public class Horse : Animal
{

    /// <summary>
    /// Horse - initialization
    /// </summary>
    public Horse()
    {
    }

    /// <summary>
    /// Awake - called on startup
    /// </summary>
    protected override void Awake()
    {
        // animal awake -----------
        base.Awake();

        // setup animations
        m_kAnimation.initialize((MovementCharacter)m_kMovement, "Horse_Stand", "Horse_Walk");
    }

    /// <summary>
    /// FixedUpdate - called at a fixed frame-rate
    /// for physics-calculations
    /// </summary>
    protected override void FixedUpdate()
    {
        // draw my rectangle
        DebugDraw.rectangle(hoverRect(), Color.magenta);
    }

    /// <summary>
    /// hoverRect - returns the rectangle in which the player
    /// can mouseover an object to see its name
    /// </summary>
    public override Rect hoverRect()
    {
        // get my position on the screen
        return Calculator.HorseRect(getPosition(), m_kTransform.localScale.x);
    }
}
