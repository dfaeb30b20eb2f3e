/*
 * Plays stage 21. Each tap on DoorTenkey steps the square's colour, and the colour showing when
 * the door is tapped decides how the stage clears. Colour reloads the stage before tapping, so
 * every test starts from white: one tap gives black, two red, three blue, and four white again.
 * Red goes straight to the clear popup. The other colours open the door, and tapping the open door
 * fades FeadBG to an alpha that depends on the colour.
 */
using UnityEngine;
using Xunit;

// Stage 21: the square's colour (white, black, red, blue) picks the door's clear.
public class Stage21Tests : Play
{
    private static void Colour(int taps)
    {
        Load("st21");
        Do("wait 2.5");
        for (int i = 0; i < taps; i++)
            Do("tap DoorTenkey");
    }

    private static Color Square
    {
        get { return Obj("DoorTenkey").GetComponent<SpriteRenderer>().color; }
    }

    [Fact]
    public void RedOpensTheClosedDoorStraightToTheClearPopup()
    {
        Colour(2);
        Assert.Equal(new Color(1, 0, 0, 1), Square);
        Do("tap DoorClose", "wait 0.75");
        // At 0.75 seconds both door sprites are about half transparent, and the popup does not
        // appear until a further 1.3 seconds have passed.
        Assert.InRange(Obj("DoorOpen").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        Assert.InRange(Obj("DoorClose").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        Assert.False(Obj("ClearPopup").activeSelf);
        Do("wait 1.3");
        Assert.True(Reported("ad: rectangle クリア"));
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Theory]
    [InlineData(0, 1f)]
    [InlineData(1, 0.5f)]
    [InlineData(3, 0f)]
    public void OtherColoursOpenTheDoorAndTheOpenDoorFadesToTheClearPopup(int taps, float fade)
    {
        Colour(taps);
        Do("tap DoorClose");
        Assert.False(Obj("DoorClose").activeSelf);
        Assert.True(Obj("DoorOpen").activeSelf);
        Do("tap DoorOpen", "wait 1.55");
        // White leaves FeadBG at alpha 1, black at 0.5 and blue at 0, compared to two decimals.
        // FeadBG is active only when that alpha is above 0.
        Assert.Equal(fade > 0, Obj("FeadBG").activeSelf);
        Assert.Equal(fade, Obj("FeadBG").GetComponent<UISprite>().color.a, 2);
        Assert.False(Obj("ClearPopup").activeSelf);
        Do("wait 0.8");
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Fact]
    public void TapsCycleTheColourUntilTheDoorIsTapped()
    {
        Colour(1);
        Assert.Equal(new Color(0, 0, 0, 1), Square);
        Do("tap DoorTenkey", "tap DoorTenkey");
        Assert.Equal(new Color(0, 0, 1, 1), Square);
        Do("tap DoorTenkey");
        Assert.Equal(new Color(1, 1, 1, 1), Square);
        Do("tap DoorClose", "tap DoorTenkey");
        // Once the door has been tapped, the square no longer changes colour.
        Assert.Equal(new Color(1, 1, 1, 1), Square);
        Assert.True(Obj("DoorOpen").activeSelf);
    }
}
