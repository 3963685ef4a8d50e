using UnityEngine;
using Xunit;

/// <summary>
/// The conversions between HD, screen and collision pixels and world units that every movement,
/// tap and collision test rests on, on a letterboxed screen.
/// </summary>
public class CalculatorTests
{
    [Fact]
    public void HdScreenCollisionAndWorldAgreeOnALetterboxedScreen()
    {
        Screen.width = 1280;
        Screen.height = 1024;
        Defines.initialize();

        Assert.Equal(152, AspectRatioEnforcer.yOffset);
        Assert.Equal(new Vector2(640, 360), Calculator.HdPixelToScreenPixel(new Vector2(960, 540)));
        Assert.Equal(new Vector2(240, 135), Calculator.HdToCollision(new Vector2(960, 540)));
        Assert.Equal(new Vector2(479, 0), Calculator.HdToCollision(new Vector2(2500, -50)));

        Vector2 kBack = Calculator.UnityToHd(Calculator.HdPixelToUnity(new Vector2(300, 800)));
        Assert.Equal(300f, kBack.x, 2);
        Assert.Equal(800f, kBack.y, 2);

        Screen.width = 1920;
        Screen.height = 1080;
        Defines.initialize();
    }
}
