// The host does Unity's part for the game: it registers the scenes and prefabs, starts a scene,
// runs frames and turns typed commands into touches.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "menu");
        string line;
        while ((line = Console.ReadLine()) != null) Host.Run(line);
    }
}
