using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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

    protected static void Press(string name) => Assert.True(Program.Press(name), "no button " + name);

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string TextOf(string name) => Object.FindObjectsOfType<Text>().First(t => t.name == name).text;

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
