using UnityEngine;
using static Host;

public static partial class Scenes
{
    static void RegisterMap()
    {
    }
}
