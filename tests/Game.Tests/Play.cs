using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a host scene on fresh saved data and drives it with the host's commands.</summary>
static class Play
{
    static StringWriter output;

    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        Load(scene);
    }

    public static void Load(string scene)
    {
        output = new StringWriter();
        Engine.Out = output;
        Engine.Errors.Clear();
        Door.isOpen = true;
        Host.Start(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
        Assert.Empty(Engine.Errors);
    }

    public static string Output { get { return output.ToString(); } }

    public static string[] Texts()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMesh>() != null && o.GetComponent<Renderer>().enabled)
            .Select(o => o.GetComponent<TextMesh>().text).ToArray();
    }

    public static GameObject Find(string name) { return Host.Find(name); }
}
