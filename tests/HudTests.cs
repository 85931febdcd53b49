/*
 * Scene tests of the on-screen display and the player's settings: the order list's pulsing colours
 * and blinking cursor, the clock icon's blinking coroutine, and default player data whose volume
 * changes are applied and survive a reload. Expected colours are built from the same Time.time
 * that the frames left behind.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void OrderTextsPulseAndTheCursorBlinks()
    {
        Load("main");
        OrderListController orders = Find<OrderListController>("OrderList");
        Text cursor = Find<Text>("OrderCursor");
        Host.Run("wait 0.5");
        Color expected = Color.Lerp(orders.titleTextMinColour, orders.titleTextMaxColour, Mathf.PingPong(Time.time, 1f)) * orders.multiplyFactor;
        // Colours are compared as text, so float differences below the printed precision do not
        // fail the test.
        Assert.Equal(expected.ToString(), Find<Text>("OrderTitle").color.ToString());
        HashSet<string> shown = new HashSet<string>();
        // Ten single frames of 0.02 s are expected to show the cursor both blank and drawn.
        for (int i = 0; i < 10; i++)
        {
            Host.Run("wait 0.02");
            shown.Add(cursor.text);
        }
        Assert.Equal(new HashSet<string> { "", "▮" }, shown);
    }

    [Fact]
    public void TheClockBlinksOnceStarted()
    {
        Load("main");
        ClockIconFlash clock = Find<ClockIconFlash>("ClockIcon");
        Image image = clock.GetComponent<Image>();
        // The coroutine runs to its first yield at once, so the icon is already hidden before any
        // frame.
        clock.StartCoroutine(clock.clockFlash());
        Assert.True(clock.running);
        Assert.False(image.enabled);
        Host.Run("wait 0.48");
        Assert.False(image.enabled);
        // The image comes back between 0.48 and 0.5 seconds, then hides again half a second later.
        Host.Run("wait 0.02");
        Assert.True(image.enabled);
        Host.Run("wait 0.5");
        Assert.False(image.enabled);
    }

    [Fact]
    public void ANewPlayerGetsDefaultsAndChangesAreSavedAndApplied()
    {
        Load("start_menu");
        PlayerData data = Find<PlayerData>("PlayerData");
        playerData values = data.playerData;
        Assert.Equal((0.25f, 1f, 1f, 1f, 100f, 1f), (values.deadzoneFactor, values.mouseSensitivity, values.joystickSensitivity, values.rightJoystickSensitivity, values.masterVolume, values.musicVolume));
        Assert.Equal(1f, AudioListener.volume);
        values.masterVolume = 50f;
        values.musicVolume = 0.2f;
        data.refreshData();
        // A master volume of 50 gives a listener volume of 0.5, so the setting is read as a
        // percentage.
        Assert.Equal((0.5f, 0.2f), (AudioListener.volume, data.MusicVolume));
        values.mute = true;
        data.savePlayerData();
        // Reloading rebuilds the scene from what was saved; the mute flag is expected to silence
        // the listener while the music volume keeps its 0.2.
        Reload("start_menu");
        Assert.Equal((0f, 0.2f), (AudioListener.volume, Find<PlayerData>("PlayerData").MusicVolume));
    }
}
