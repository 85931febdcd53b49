/*
 * Scene tests of the camera's look control and the key bindings: the mouse steers the view outside
 * a dead zone and within a pitch clamp, a pad turns the view and moves a crosshair by the saved
 * sensitivities, quick turns run one at a time, and actions resolve to keys through
 * KeyBindingManager. Input is set by host commands or Input.Press, frames are run, and the view is
 * read back.
 */
using UnityEngine;
using Xunit;

public class LookTests : SceneTest
{
    [Fact]
    public void TheMouseOutsideTheDeadZoneTurnsTheViewWithinThePitchClamp()
    {
        Load("main");
        Transform view = GameObject.Find("Camera").transform;
        // On the default 1024 by 640 screen the centre is (512, 320), so 1000 puts the mouse 488
        // pixels right of it.
        Host.Run("mouse 1000 320");
        Host.Run("wait 0.5");
        Assert.InRange(view.eulerAngles.y, 20f, 60f);
        Host.Run("mouse 512 -5000");
        Host.Run("wait 1");
        // A mouse far below the screen drives the pitch to its clamp of 60 degrees.
        Assert.Equal(60f, view.localEulerAngles.x, 2);
        Host.Run("mouse 512 5000");
        Host.Run("wait 2");
        // Far above the screen the pitch clamps at -60, which the test expects to read as 300 in
        // the 0 to 360 range.
        Assert.Equal(300f, view.localEulerAngles.x, 2);
    }

    [Fact]
    public void APadTurnsTheViewAndMovesTheCrosshairByThePlayersSensitivities()
    {
        LoadSaved("main", data => { data.joystickSensitivity = 2f; data.rightJoystickSensitivity = 0.5f; });
        MouseLook look = Find<MouseLook>("Camera");
        Transform crosshair = look.joystickCrosshairs.transform;
        Host.Run("pad Gamepad");
        Host.Run("axis GamepadHorizontal 1");
        Host.Run("axis GamepadMouseHorizontal 1");
        Host.Run("wait 0.1");
        // The first frame swaps to the pad, then four steps: a full stick gives 0.3663 a step before
        // the player's factor and half the acceleration.
        Assert.True(look.joystickCrosshairs.activeSelf);
        Assert.False(Cursor.visible);
        // 4 × 0.3663 × 2 × 3.5 ≈ 10.26 degrees of yaw.
        Assert.Equal(4 * 0.3663f * 2f * 3.5f, look.transform.eulerAngles.y, 1);
        // The crosshair moves 7 pixels a step times the right stick's factor of 0.5, so 512 + 4 ×
        // 3.5 = 526.
        Assert.Equal(512f + 4 * 7f * 0.5f, crosshair.position.x, 3);
        Host.Run("wait 3");
        // After three more seconds at full stick it is expected to stop at 832, 320 right of the
        // centre.
        Assert.Equal(512f + 320f, crosshair.position.x, 3);
        // With no pad name the host drops back to the mouse, which should bring back the cursor
        // with the crosshair image.
        Host.Run("pad");
        Host.Run("wait 0.02");
        Assert.False(look.joystickCrosshairs.activeSelf);
        Assert.True(Cursor.visible);
        Assert.Same(look.crosshairs, Cursor.texture);
    }

    [Fact]
    public void ThePlayersDeadZoneHoldsAndQuickTurnsGoOneAtATime()
    {
        LoadSaved("main", data => data.deadzoneFactor = 0.45f);
        Transform view = GameObject.Find("Camera").transform;
        Host.Run("mouse 750 320");
        Host.Run("wait 0.2");
        // With a dead zone of 0.45, a mouse 238 pixels right of the centre leaves the yaw at
        // exactly 0.
        Assert.Equal(0f, view.eulerAngles.y);
        Host.Run("mouse 512 320");
        Host.Run("key E");
        Host.Run("wait 0.2");
        // This second press comes while the turn started by the first is still running.
        Host.Run("key E");
        Host.Run("wait 1");
        // The turn ends at 120 degrees, and the second key went unheard.
        Assert.Equal(120f, view.eulerAngles.y, 2);
    }

    [Fact]
    public void ActionsAnswerThroughTheGamesBindings()
    {
        Load("main");
        Assert.Equal(KeyCode.JoystickButton9, KeyBindingManager.GetKeyCode(KeyAction.CenterGamepadCursor));
        // Input.Press marks the key both down and held at once, so both checks pass before any
        // frame runs.
        Input.Press(KeyCode.Q);
        Assert.True(KeyBindingManager.GetKeyDown(KeyAction.QuickTurnLeft));
        Assert.True(KeyBindingManager.GetKey(KeyAction.QuickTurnLeft));
        Host.Run("wait 0.02");
        // At the frame's end the held set becomes the released set and the new held set is empty,
        // so the key reads as up and no longer held.
        Assert.True(KeyBindingManager.GetKeyUp(KeyAction.QuickTurnLeft));
        Assert.False(KeyBindingManager.GetKey(KeyAction.QuickTurnLeft));
    }

    [Fact]
    public void AnUnboundActionIsNoneAndBindingAgainOverwrites()
    {
        Load("main");
        KeyBindingManager.keyDict.Remove(KeyAction.Health);
        // With the entry removed the action maps to None, and pressing its usual H key no longer
        // fires it.
        Assert.Equal(KeyCode.None, KeyBindingManager.GetKeyCode(KeyAction.Health));
        Input.Press(KeyCode.H);
        Assert.False(KeyBindingManager.GetKeyDown(KeyAction.Health));
        KeyBindingManager.UpdateDictionary(new KeyBinding { keyAction = KeyAction.Health, keyCode = KeyCode.Q });
        // A second binding for the same action replaces the first rather than adding to it.
        KeyBindingManager.UpdateDictionary(new KeyBinding { keyAction = KeyAction.Health, keyCode = KeyCode.E });
        Assert.Equal(KeyCode.E, KeyBindingManager.GetKeyCode(KeyAction.Health));
    }

    [Fact]
    public void AnimatorsStopOnEnteringAndTheArmGoesOnWithAHealthKey()
    {
        Load("main");
        Animator arm = Find<Animator>("Arm");
        Animator cronut = Find<Animator>("Cronut");
        Assert.Equal(0f, arm.speed);
        Assert.Equal(0f, cronut.speed);
        // The pad's health key is expected to start the arm again while the cronut stays stopped.
        Host.Run("key JoystickButton3");
        Assert.Equal(1f, arm.speed);
        Assert.Equal(0f, cronut.speed);
        arm.speed = 0f;
        // After stopping the arm again, the keyboard H key is expected to restart it as well.
        Host.Run("key H");
        Assert.Equal(1f, arm.speed);
    }
}
