using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the host with a save folder of its own; the engine's state is static, so they run one at a time.
public abstract class HostTest : IDisposable
{
    /// <summary>
    /// Each test gets its own temporary folder, so no save leaks between tests.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("program-tests").FullName;
    protected readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        // The game's save path is pointed at the test folder, which is what SavePath reads.
        Application.persistentDataPath = folder;
        // Scene loads are written to this output, and the tests check its last line.
        Host.output = output;
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected string SavePath => Path.Combine(folder, "gameData.json");

    protected void Save(string fields)
    {
        // The fields are wrapped in braces to make one JSON object.
        File.WriteAllText(SavePath, "{" + fields + "}");
    }

    protected static Data Data => GameObject.Find("Data").GetComponent<Data>();

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Find<TextMeshProUGUI>(name).text;
    }

    protected static bool Shown(string name)
    {
        // An object counts as shown only while it can be found by name.
        return GameObject.Find(name) != null;
    }

    // A left click at the point, then time to walk there.
    protected static void Walk(float x, float y)
    {
        Host.Click(0, x, y);
        // Three seconds is taken to be long enough for any walk in these scenes.
        Host.Wait(3);
    }
}
