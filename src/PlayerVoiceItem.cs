using System;

/// <summary>
/// A voice line of the player, listed by the pastries and endless mode.
/// </summary>
[Serializable]
public class PlayerVoiceItem
{
}
