// The host's commands (wait, tap, hold, key, screen) and the helpers its scenes are built with.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Set once the first Start call has run Scenes.Register, so calling Start again loads a scene
    /// without registering the scenes or building their prefabs a second time.
    /// </summary>
    static bool registered;

    public static void Start(string scene)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        // A scene name that was never registered is printed and replaced by "menu", which
        // Scenes.Register always registers, so a mistyped argument still opens a scene.
        if (!Engine.HasScene(scene))
        {
            Engine.Print("unknown scene: " + scene);
            scene = "menu";
        }
        Engine.LoadScene(scene);
    }

    public static void Run(string line)
    {
        // Only spaces separate words and empty pieces are dropped, so "tap  1   2" still gives
        // three words. A blank or all-space line returns without printing anything.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        float a, b;
        switch (words[0])
        {
            case "wait":
                // Numbers are parsed with the invariant culture, so "0.5" reads the same on every
                // machine locale. A wrong word count or a number that does not parse falls through
                // to the break and reaches the "unknown command" print.
                if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a))
                {
                    Wait(a);
                    return;
                }
                break;
            case "tap":
                // Two numbers make a world point. One argument is taken as an object name, so "tap
                // 3" looks for an object named "3" rather than failing.
                if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                    && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                {
                    Touch(new Vector3(a, b, 0), 0f);
                    return;
                }
                if (words.Length == 2)
                {
                    TouchObject(words[1], 0f);
                    return;
                }
                break;
            case "hold":
                // hold only accepts an object name followed by seconds. Only the seconds word is
                // parsed; the name is passed on as typed.
                if (words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out a))
                {
                    TouchObject(words[1], a);
                    return;
                }
                break;
            case "key":
                // Only "escape" is accepted. The key-up is set and then one frame is run so that
                // scripts can see it.
                if (words.Length == 2 && words[1] == "escape")
                {
                    Input.SetKeyUp(KeyCode.Escape);
                    Engine.Frame();
                    return;
                }
                break;
            // Any words after "screen" are ignored.
            case "screen":
                Screen();
                return;
        }
        Engine.Print("unknown command: " + line);
    }

    public static void Wait(float seconds)
    {
        // The frame count is round(seconds / FrameTime), and Math.Round rounds halves to even.
        // With a frame time of 0.02, Wait(0.5) runs 25 frames. Zero or negative seconds run none.
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Frame();
    }

    /// <summary>The active object of that name (or its clone), one that can be touched first.</summary>
    public static GameObject Find(string name)
    {
        // The o && test drops entries that convert to false before their fields are read. A name
        // also matches the "(Clone)" suffix that instantiated copies carry.
        GameObject[] found = Engine.Objects.Where(o => o && o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)")).ToArray();
        // If no match has a Collider2D, the first match is returned. If nothing matched at all,
        // the result is null.
        return found.FirstOrDefault(o => o.GetComponent<Collider2D>() != null) ?? found.FirstOrDefault();
    }

    static void TouchObject(string name, float seconds)
    {
        GameObject go = Find(name);
        // A missing object is reported and nothing is touched, so a script of commands keeps
        // running.
        if (go == null) Engine.Print("no object named " + name);
        else Touch(go.transform.position, seconds);
    }

    /// <summary>Touches the world point: Began, Stationary for the seconds held, then Ended.</summary>
    static void Touch(Vector3 world, float seconds)
    {
        // Camera.main is the object tagged MainCamera, which every scene here gets from Camera2D.
        Vector2 point = Camera.main.WorldToScreenPoint(world);
        // The edges count as on screen. A point outside the screen is printed and no touch phase
        // is sent at all.
        if (point.x < 0 || point.y < 0 || point.x > UnityEngine.Screen.width || point.y > UnityEngine.Screen.height)
        {
            Engine.Print("off screen: " + world);
            return;
        }
        Input.SetTouch(point, TouchPhase.Began);
        Engine.Frame();
        // The Began frame counts as the first held frame, so the loop starts at 1. For seconds
        // spanning 3 frames this sends Began, Stationary, Stationary, Ended over 4 frames. A tap
        // (0 seconds) sends Began then Ended over 2 frames.
        for (int i = 1; i < Math.Round(seconds / Engine.FrameTime); i++)
        {
            Input.SetTouch(point, TouchPhase.Stationary);
            Engine.Frame();
        }
        Input.SetTouch(point, TouchPhase.Ended);
        Engine.Frame();
    }

    static void Screen()
    {
        foreach (GameObject go in Engine.Objects)
        {
            Renderer r = go.GetComponent<Renderer>();
            // Objects with no Renderer, a disabled one, or an inactive hierarchy are left out of
            // the listing.
            if (!go.activeInHierarchy || r == null || !r.enabled) continue;
            Vector3 p = go.transform.position;
            TextMesh text = go.GetComponent<TextMesh>();
            // Coordinates print with up to two decimals and newlines are escaped, so each object
            // stays on one line. A TextMesh object at (0, -3) holding Loading... prints as:
            // LoadingText (0, -3) "Loading...".
            Engine.Print(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}){3}", go.name, p.x, p.y,
                text == null ? "" : " \"" + text.text.Replace("\n", "\\n") + "\""));
        }
    }

    // --- building scenes and prefabs ---

    /// <summary>An object drawn with a blank 1x1 placeholder sprite, with a box collider when it can be touched or hit.</summary>
    public static GameObject Sprite(string name, float x, float y, float z, float scaleX = 1f, float scaleY = 1f, bool collider = false, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The position and scale are written as local values before any parent is set. Child keeps
        // them as they are, so they become offsets inside the parent.
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localScale = new Vector3(scaleX, scaleY, 1);
        go.AddComponent<SpriteRenderer>();
        // Only objects built with collider true can be hit by Physics2D.OverlapPoint, and Find
        // prefers them.
        if (collider) go.AddComponent<BoxCollider2D>();
        return go;
    }

    public static GameObject Text(string name, float x, float y, float z, string text = "")
    {
        GameObject go = new GameObject(name);
        go.transform.localPosition = new Vector3(x, y, z);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    /// <summary>
    /// The local position and scale are saved before reparenting and written back after it. This
    /// makes the numbers given at creation relative to the parent, whatever the reparenting did to
    /// them.
    /// </summary>
    public static GameObject Child(GameObject parent, GameObject child)
    {
        Vector3 local = child.transform.localPosition;
        Vector3 scale = child.transform.localScale;
        child.transform.parent = parent.transform;
        child.transform.localPosition = local;
        child.transform.localScale = scale;
        return child;
    }

    /// <summary>
    /// The set callback runs right after AddComponent. Scenes use it to fill public fields the way
    /// a scene file would.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    /// <summary>
    /// Engine.BuildingPrefabs is true only while build runs. The finally clears it even if build
    /// throws, so objects created afterwards are not made under the flag.
    /// </summary>
    public static T Prefab<T>(Func<T> build)
    {
        Engine.BuildingPrefabs = true;
        try { return build(); }
        finally { Engine.BuildingPrefabs = false; }
    }

    public static AudioClip Clip(string name) { return new AudioClip(name); }

    /// <summary>
    /// The tag lets Camera.main find this camera. It sits at z -10 with an orthographic size of 5
    /// world units.
    /// </summary>
    public static GameObject Camera2D()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.localPosition = new Vector3(0, 0, -10);
        go.AddComponent<UnityEngine.Camera>().orthographicSize = 5f;
        return go;
    }
}

/// <summary>Unity's UI button: calls its method when a touch ends on it.</summary>
public class UIButton : MonoBehaviour
{
    /// <summary>
    /// This must be set before a touch ends on the button, because Update calls it directly.
    /// </summary>
    public Action onClick;

    void Update()
    {
        // Every ended touch this frame is turned into a world point. The button fires only when
        // the collider found at that point is this object's own collider.
        foreach (Touch t in Input.touches)
            if (t.phase == TouchPhase.Ended && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(t.position)) == GetComponent<Collider2D>())
                onClick();
    }
}
