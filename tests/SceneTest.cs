using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player anew on an empty data folder, as the example does, and reads the log.
public abstract class SceneTest : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Console.SetOut(log);
        Engine.Reset();
        Application.persistentDataPath = data;
        Scenes.Install();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        Directory.Delete(data, true);
    }

    protected static string Run(string command) => Commands.Run(command);

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected static string Hex(Color c) => GameController.ColorTypeConverter.ToRGBHex(c);

    protected static void PlayRound(int landX = 0)
    {
        Run("swipe 240 700");
        Run("wait 1");
        Run("land " + landX);
        Run("wait 1");
    }
}
