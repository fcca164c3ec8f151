using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the engine starts a built phone game, then takes the player's input a line at
/// a time and prints what the screen shows after each.
/// </summary>
public static class Program
{
    const float FRAME_TIME = 0.1f;

    public static void Main()
    {
        Application.isMobilePlatform = true;
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        Player.Frame(FRAME_TIME);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Show());
        }
    }

    /// <summary>
    /// press NAME, wait SECONDS, drive X Z (facing the way it drove), crash, engine on|off; then a frame (wait runs its own).
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0f, z = 0f;
        string command = words.Length > 0 ? words[0] + "/" + words.Length : "";
        if (command == "wait/2" && Number(words[1], out x))
        {
            for (int frames = (int)Math.Round(x / FRAME_TIME); frames > 0; frames--)
                Player.Frame(FRAME_TIME);
            return;
        }
        if (command == "press/2")
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
            if (button == null)
                Console.WriteLine("No button " + words[1] + " is shown");
            else
                button.onClick.Invoke();
        }
        else if (command == "drive/3" && Number(words[1], out x) && Number(words[2], out z))
        {
            Transform car = PlayerCar.Instance.transform;
            car.eulerAngles = new Vector3(0f, Mathf.Atan2(x - car.position.x, z - car.position.z) * Mathf.Rad2Deg, 0f);
            car.position = new Vector3(x, 0f, z);
        }
        else if (command == "crash/1" && PlayerCar.Instance.gameObject.activeInHierarchy)
            GameHud.Instance.onPlayerCollision();
        else if (command == "engine/2" && (words[1] == "on" || words[1] == "off"))
            GameController.Instance.engineOn = words[1] == "on";
        else
            Console.WriteLine("Unknown line: " + line);
        Player.Frame(FRAME_TIME);
    }

    /// <summary>The scene, then each visible button, image and text (a text with its value), and the car on the road.</summary>
    public static string Show()
    {
        Transform car = PlayerCar.Instance.transform;
        return "scene: " + Player.sceneName
            + "\nbuttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name))
            + "\nimages: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Image>().Select(i => i.gameObject.name))
            + "\ntexts: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + " \"" + t.text + "\""))
            + (car.gameObject.activeInHierarchy ? string.Format(CultureInfo.InvariantCulture, "\ncar: at ({0}, {1}), heading {2}", car.position.x, car.position.z, car.eulerAngles.y) : "");
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
