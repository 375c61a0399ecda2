using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a host scene on fresh saved data and drives it with the host's commands.</summary>
static class Play
{
    /// <summary>
    /// Replaced on every Load, so Output only holds what was written since the last load. Tests
    /// share this static state, which is why parallel runs are turned off.
    /// </summary>
    static StringWriter output;

    public static void Start(string scene)
    {
        // Saved data is cleared before loading, so no test sees values saved by an earlier one.
        PlayerPrefs.DeleteAll();
        Load(scene);
    }

    public static void Load(string scene)
    {
        output = new StringWriter();
        Engine.Out = output;
        Engine.Errors.Clear();
        Door.isOpen = true;
        // A fixed seed makes random outcomes repeat from run to run.
        UnityEngine.Random.seed = 1;
        Host.Start(scene);
    }

    /// <summary>Loads stage n of Nidavellir on fresh saved data, with the given saved values.</summary>
    public static void Stage(int n, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        // Saved values go in after the clear and before the load, so the stage reads them when it
        // starts.
        foreach (var s in saved) PlayerPrefs.SetInt(s.key, s.value);
        MapInstance.worldIndex = 0;
        MapInstance.stageIndex = n;
        Load("map");
        Run("wait 0.2");
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
        // Any error logged while the commands ran fails the test.
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Runs frames until the condition holds, for at most the seconds given.</summary>
    public static void Until(System.Func<bool> condition, float seconds = 3)
    {
        // The condition is checked before each frame, and the loop runs at most seconds /
        // FrameTime frames. The assert below still fails if it never held.
        for (float t = 0; t < seconds && !condition(); t += Engine.FrameTime) Engine.Frame();
        Assert.True(condition());
        Assert.Empty(Engine.Errors);
    }

    public static string Output { get { return output.ToString(); } }

    public static string[] Texts()
    {
        // Only active objects with an enabled renderer count, so hidden messages are left out.
        return Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMesh>() != null && o.GetComponent<Renderer>().enabled)
            .Select(o => o.GetComponent<TextMesh>().text).ToArray();
    }

    public static GameObject Find(string name) { return Host.Find(name); }
}
