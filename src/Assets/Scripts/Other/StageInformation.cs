using UnityEngine;

/// <summary>
/// StageInformation
/// the number of stages passed, loaded from PlayerPrefs when it wakes.
/// </summary>
public class StageInformation : MonoBehaviour {
	internal static StageInformation main;

	internal int MapHasPass { get; set; }

	void Awake () {
		main = this;
		MapHasPass = PlayerPrefs.GetInt ("MapHasPass", 0);
	}

	internal void RefreshMapHasPass () {
		PlayerPrefs.SetInt ("MapHasPass", MapHasPass);
	}
}
