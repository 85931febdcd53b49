/// <summary>
/// The actions that have a key binding, for the keyboard and the gamepad.
/// </summary>
public enum KeyAction
{
    Health,
    QuickTurnLeft,
    QuickTurnRight,
    GamepadHealth,
    GamepadQuickTurnLeft,
    GamepadQuickTurnRight,
    CenterGamepadCursor
}
