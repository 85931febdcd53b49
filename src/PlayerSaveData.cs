using System;

/// <summary>
/// The saved fields of PlayerData. A new player gets the mouse defaults of the options, stick
/// sensitivities of 1 and full volumes (master 0–100, music 0–1).
/// </summary>
[Serializable]
public class playerData
{
    public bool creditsViewed;
    public bool firstCampaignComplete;
    public bool fifthCampaignComplete;
    public bool over3minutesEndless;
    public bool over6minutesEndless;
    public bool allMainLevelsComplete;
    public bool bonusComplete;
    public bool hasEatenDino;
    public bool hasEatenTrain;
    public int eatenCount;
    public float mouseSensitivity = 1.0f;
    public float deadzoneFactor = 0.25f;
    public float joystickSensitivity = 1f;
    public float rightJoystickSensitivity = 1f;
    public float masterVolume = 100f;
    public float musicVolume = 1f;
    public bool mute;
    public bool greyscale;
    public bool easyMode;
}
