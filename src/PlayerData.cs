using System.IO;
using UnityEngine;

/// <summary>
/// The player's saved data, on the object tagged PlayerData: loaded when the scene starts, written by
/// savePlayerData.
/// </summary>
public class PlayerData : MonoBehaviour
{
    public playerData playerData;
    public float MusicVolume;

    private string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "playerData.json"); }
    }

    void Awake()
    {
        // Without a save a new player starts with the defaults.
        if (File.Exists(SavePath))
        {
            playerData = JsonUtility.FromJson<playerData>(File.ReadAllText(SavePath));
        }
        else
        {
            playerData = new playerData();
        }
        refreshData();
    }

    public void savePlayerData()
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(playerData));
    }

    /// <summary>
    /// Applies the audio settings: the master volume (0–100, as the options show it) goes to the
    /// listener, silenced when muted, and the music volume to MusicVolume.
    /// </summary>
    public void refreshData()
    {
        AudioListener.volume = playerData.mute ? 0f : playerData.masterVolume / 100f;
        MusicVolume = playerData.musicVolume;
    }
}
