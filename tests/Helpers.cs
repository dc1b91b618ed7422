using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world with the example's scenes, as the host starts the game.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Debug.Output = TextWriter.Null;
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>
    /// The first start in the main menu, then the level, as Play and Single do.
    /// </summary>
    protected static void StartLevel(int level = 0)
    {
        Load("MainMenueScene");
        PlayerPrefs.SetInt("currentLevel", level);
        Load("GameplayScene");
    }

    protected static void Press(string name) => Assert.True(Program.Press(name), "no button " + name);

    protected static void Stick(float value, string axis = "VerticalLeft") => CrossPlatformInputManager.SetAxis(axis, value);

    /// <summary>
    /// Holds the stick up for the given time, then lets it go.
    /// </summary>
    protected static void Lift(float seconds)
    {
        Stick(1f);
        Host.Run(seconds);
        Stick(0f);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static GameObject Player => Find<PlayerManager>().gameObject;

    protected static string TextOf(string name) => Object.FindObjectsOfType<Text>().First(t => t.name == name).text;

    protected static float SliderOf(string name) => Object.FindObjectsOfType<Slider>().First(t => t.name == name).value;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Runs the tool behind the component's context menu item, as the Unity editor does.
    /// </summary>
    protected static void Menu(object target, string item) => target.GetType().GetMethods()
        .Single(m => m.GetCustomAttributes(typeof(ContextMenu), false).Any(a => ((ContextMenu)a).menuItem == item)).Invoke(target, null);

    protected static T Field<T>(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            if (f != null)
            {
                return (T)f.GetValue(target);
            }
        }
        throw new System.ArgumentException(name);
    }
}
