/*
 * Changes scenes in two steps: LoadScene stores the target in a static field and opens the
 * "loading" scene. That scene's Start waits 1.5 seconds and then loads the stored target
 * asynchronously.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

    internal static string sceneLoad;

    void Start()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(1.5f);
        AsyncOperation async = Application.LoadLevelAsync(sceneLoad);

        while (!async.isDone)
        {
            yield return null;
        }
    }

    internal static void LoadScene(string scene)
    {
        sceneLoad = scene;
        Application.LoadLevel("loading");
    }
}
