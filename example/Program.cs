using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host: loads the main menu and plays the player's input from standard input, one command
/// a line: press NAME, stick AXIS VALUE, wait SECONDS, screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        if (Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), out SystemLanguage language))
        {
            Application.systemLanguage = language;
        }
        Scenes.Register();
        Host.LoadScene("MainMenueScene");
        Host.Frame();
        bool any = false;
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            any = true;
            Console.WriteLine("> " + line.Trim());
            Run(words);
        }
        if (!any)
        {
            Console.Write(Screen());
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "press":
                Console.WriteLine(Press(words[1]) ? "" : "(no button " + words[1] + " to press)");
                break;
            case "stick":
                CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "screen":
                Console.Write(Screen());
                break;
            default:
                Console.WriteLine("commands: press NAME, stick AXIS VALUE, wait SECONDS, screen");
                break;
        }
    }

    /// <summary>
    /// Clicks the active, interactable button named so and lets two frames run (a scene that
    /// it loads is built at the start of the first).
    /// </summary>
    public static bool Press(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>()
            .FirstOrDefault(b => b.name == name && b.enabled && b.interactable);
        if (button == null)
        {
            return false;
        }
        button.onClick.Invoke();
        Host.Frame();
        Host.Frame();
        return true;
    }

    /// <summary>
    /// What a player sees: the scene, the active panels, the active texts and sliders.
    /// </summary>
    public static string Screen()
    {
        var objects = UnityEngine.Object.FindObjectsOfType<GameObject>();
        string result = "scene: " + Host.CurrentScene + "\n";
        result += "panels: " + string.Join(", ", objects.Where(o => o.name.Contains("Panel")).Select(o => o.name)) + "\n";
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            result += "  " + text.name + ": " + text.text + "\n";
        }
        foreach (var slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            result += "  " + slider.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture) + " of " + slider.maxValue.ToString(CultureInfo.InvariantCulture) + "\n";
        }
        return result;
    }
}
