/*
 * Drives the start menu, main and credits scenes through Host commands and checks what the menu
 * code leaves behind: canvas visibility, the selected button, time scale, cursor state, screen and
 * quality settings, PlayerPrefs keys and the saved player data after a reload. Each test starts
 * from a fresh save folder through Load or LoadSaved, so earlier tests' saves do not leak in.
 * Several tests switch to a gamepad first, because which button holds the selection is checked
 * only in that mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Reads the event system's current selection, which the tests compare against the button
    /// expected to hold focus after a menu change.
    /// </summary>
    static GameObject Selected => Find<EventSystem>("EventSystem").currentSelectedGameObject;

    [Fact]
    public void MusicPlaysATrackOfItsListAtThePlayersVolumeUnlessFading()
    {
        Load("start_menu");
        BackgroundMusicController music = Find<BackgroundMusicController>("Music");
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.Contains(source.clip, music.backgroundMusic);
        Assert.True(source.isPlaying);
        Host.Run("click Options");
        Host.Run("set MusicVolume 0.3");
        Assert.Equal(0.3f, source.volume);
        // With fading set, a volume change must leave the source untouched, so the volume stays at
        // 0.3 rather than following the slider to 0.6.
        music.fading = true;
        Host.Run("set MusicVolume 0.6");
        Assert.Equal(0.3f, source.volume);
    }

    [Fact]
    public void CancelPausesAndResumes()
    {
        Load("main");
        Canvas pause = Find<Canvas>("PauseCanvas");
        MouseLook look = Find<MouseLook>("Camera");
        // The first Cancel pauses: time stops, look and movement are disabled, and the cursor is
        // shown and confined; the second Cancel undoes all of it.
        Host.Run("button Cancel");
        Assert.True(Find<GameController>("GameController").paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(look.enabled);
        Assert.False(Find<PlayerController>("Player").enabled);
        Assert.True(pause.enabled);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Host.Run("button Cancel");
        Assert.False(Find<GameController>("GameController").paused);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(look.enabled);
        Assert.False(pause.enabled);
    }

    [Fact]
    public void OpenOptionsHoldThePauseAndAPadSelectsResume()
    {
        Load("main");
        Host.Run("pad Gamepad");
        Host.Run("button Cancel");
        Assert.Same(GameObject.Find("Resume"), Selected);
        Host.Run("click PauseOptions");
        // Cancel while the pause options are open must not resume, so time scale stays at zero
        // until Resume is clicked.
        Host.Run("button Cancel");
        Assert.Equal(0f, Time.timeScale);
        Host.Run("click GeneralBack");
        Assert.True(Find<Canvas>("PauseCanvas").enabled);
        Host.Run("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find<Canvas>("PauseCanvas").enabled);
    }

    [Fact]
    public void OptionsApplyTheSavedDisplayAndSaveWhatIsChanged()
    {
        // The prefs are written before the first frame, so the menu must apply them at start:
        // index 3 gives 1280 by 720 fullscreen at quality 2.
        Load("start_menu", () =>
        {
            PlayerPrefs.SetInt("Resolution", 3);
            PlayerPrefs.SetInt("Fullscreen", 1);
            PlayerPrefs.SetInt("Quality", 2);
        });
        Assert.Equal((1280, 720, true, 2), (Screen.width, Screen.height, Screen.fullScreen, QualitySettings.GetQualityLevel()));
        Host.Run("click Options");
        Assert.False(Find<Canvas>("MenuCanvas").enabled);
        Assert.True(Find<Canvas>("GeneralCanvas").enabled);
        Assert.Same(GameObject.Find("GeneralToControls"), Selected);
        Host.Run("set MusicVolume 0.45");
        Assert.Equal("45", Find<Text>("MusicVolumeText").text);
        Host.Run("click GeneralToControls");
        Assert.False(Find<Canvas>("GeneralCanvas").enabled);
        Assert.True(Find<Canvas>("ControlsCanvas").enabled);
        // The label shows twice the slider value as a percentage, 0.3 giving 60.00%, and the
        // preview is the screen height times the value, 720 × 0.3 = 216.
        Host.Run("set Deadzone 0.3");
        Assert.Equal("60.00%", Find<Text>("DeadzoneText").text);
        Assert.Equal(720 * 0.3f, Find<RectTransform>("DeadzonePreview").sizeDelta.x, 3);
        // After the defaults are applied the saved deadzone is 0.1 rather than the 0.3 set above,
        // and sensitivity is 1.5, as checked after the reload.
        Host.Run("click TrackpadDefaults");
        Host.Run("click ControlsBack");
        Assert.True(Find<Canvas>("MenuCanvas").enabled);
        Assert.False(Find<Canvas>("ControlsCanvas").enabled);
        Assert.Same(GameObject.Find("Options"), Selected);
        Reload("start_menu");
        playerData saved = Find<PlayerData>("PlayerData").playerData;
        Assert.Equal((0.45f, 1.5f, 0.1f), (saved.musicVolume, saved.mouseSensitivity, saved.deadzoneFactor));
    }

    [Fact]
    public void WindowModeResolutionQualityAndStickInversionAreKept()
    {
        Load("start_menu");
        Host.Run("click Options");
        Host.Run("set Resolution 10");
        Assert.Equal((1920, 1080, 10), (Screen.width, Screen.height, PlayerPrefs.GetInt("Resolution")));
        // Turning windowed off keeps the width at 1920 and stores Fullscreen as 1.
        Host.Run("set Windowed false");
        Assert.Equal((1920, true, 1), (Screen.width, Screen.fullScreen, PlayerPrefs.GetInt("Fullscreen")));
        Host.Run("set Graphics 1");
        Assert.Equal((1, 1), (QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Quality")));
        Host.Run("click GeneralToGamepad");
        // Only the left stick pref changes, to 1, while the right stick keeps -1.
        Host.Run("set InvertLeftStick false");
        Assert.Equal((1, -1), (PlayerPrefs.GetInt("leftStick"), PlayerPrefs.GetInt("rightStick")));
    }

    [Fact]
    public void AchievementsShowWhatIsEarnedAndCancelGoesBack()
    {
        // Thirty pastries and the dinosaur mark those two achievements finished, while the train
        // achievement stays unfinished.
        LoadSaved("start_menu", data => { data.eatenCount = 30; data.hasEatenDino = true; });
        CheevosController cheevos = Find<CheevosController>("AchievementsCanvas");
        Assert.Equal(cheevos.finishedColor, Find<Image>("Eaten30Pastries").color);
        Assert.Equal(cheevos.finishedColor, Find<Image>("EatenDino").color);
        Assert.Equal(cheevos.unfinishedColour, Find<Image>("EatenTrain").color);
        Host.Run("click Achievements");
        Assert.True(Find<Canvas>("AchievementsCanvas").enabled);
        Assert.False(Find<Canvas>("MenuCanvas").enabled);
        Host.Run("click EatenDino");
        Assert.Equal("Eat the dinosaur", cheevos.achievementText.text);
        Host.Run("button Cancel");
        Assert.False(Find<Canvas>("AchievementsCanvas").enabled);
        Assert.True(Find<Canvas>("MenuCanvas").enabled);
        Assert.Same(GameObject.Find("Achievements"), Selected);
    }

    [Fact]
    public void TwentyNineEatenIsNotEnoughAndAPadKeepsASelection()
    {
        // One short of the thirty needed, so the pastry achievement must show as unfinished.
        LoadSaved("start_menu", data => data.eatenCount = 29);
        CheevosController cheevos = Find<CheevosController>("AchievementsCanvas");
        Assert.Equal(cheevos.unfinishedColour, Find<Image>("Eaten30Pastries").color);
        Host.Run("pad Gamepad");
        Host.Run("click Achievements");
        // Clearing the selection while a pad is in use must be repaired within a frame, with
        // ViewCredits selected again.
        Find<EventSystem>("EventSystem").SetSelectedGameObject(null);
        Host.Run("wait 0.02");
        Assert.Same(GameObject.Find("ViewCredits"), Selected);
    }

    [Fact]
    public void CreditsTypeOutAndReturnToTheMenu()
    {
        Load("credits");
        CreditsController credits = Find<CreditsController>("CreditsCanvas");
        Text text = credits.levelDescription;
        // After 0.1 s only the start of the text has been typed out, and the return button is
        // still hidden.
        Host.Run("wait 0.1");
        Assert.Equal("Credit", text.text);
        Assert.False(credits.returnObject.activeSelf);
        Color before = text.color;
        Host.Run("wait 0.1");
        Assert.NotEqual(before, text.color);
        // Action skips the typing, showing the whole text ending in the closing line, and reveals
        // the return button.
        Host.Run("button Action");
        Assert.EndsWith("Thanks for playing!", text.text);
        Assert.True(credits.returnObject.activeSelf);
        Host.Run("click Return");
        // Midway through the fade both the fader alpha and the music volume sit between their
        // start and end values; two seconds later the start menu is loaded and creditsViewed has
        // been saved.
        Host.Run("wait 1.5");
        Assert.InRange(Find<Image>("Fader").color.a, 0.3f, 0.9f);
        Assert.InRange(Find<AudioSource>("Music").volume, 0.1f, 0.7f);
        Host.Run("wait 2");
        Assert.True(GameObject.Find("MenuCanvas"));
        Assert.True(Find<PlayerData>("PlayerData").playerData.creditsViewed);
    }
}
