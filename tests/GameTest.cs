using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game scene as the host program does, on a phone, with its own save folder.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "parking-tests", Guid.NewGuid().ToString());
        Application.isMobilePlatform = true;
        GlobalAdManager.Instance.videoReady = true;
        Scenes.Register();
        SceneManager.LoadScene("GameScene");
        Player.Frame(0.1f);
    }

    protected static PersistentObject Saved
    {
        get { return DataManager.Instance.persistentObject; }
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    /// <summary>From the title screen into the first level, driving.</summary>
    protected static void StartFirstLevel()
    {
        Run("press Start", "press Pack1", "press Level1", "press Play", "press CloseTutorial", "press Go");
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }
}
