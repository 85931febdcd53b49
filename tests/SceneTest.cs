using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example with a save folder of its own, and finds its parts.</summary>
public abstract class SceneTest
{
    /// <summary>Builds the scene; before runs ahead of its first frame.</summary>
    protected static void Load(string scene, System.Action before = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Host.Start(scene);
        before?.Invoke();
        Host.Run("wait 0.02");
    }

    /// <summary>Saves the player's data as changed, then starts the scene again from that save.</summary>
    protected static void LoadSaved(string scene, System.Action<playerData> change)
    {
        Load(scene);
        PlayerData data = Find<PlayerData>("PlayerData");
        change(data.playerData);
        data.savePlayerData();
        Reload(scene);
    }

    protected static void Reload(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Run("wait 0.04");
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
