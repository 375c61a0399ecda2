/*
 * Handles taps on the stage picker: Start registers ChooseStage and Back with TouchStage.main; a
 * tapped stage at index i loads the map scene as stage i + 1 of world 0 when unlocked, and back
 * loads the menu.
 */
using UnityEngine;

/// <summary>
/// ChooseMap
/// the stages of Nidavellir: stage n opens when n <= MapHasPass + 1
/// </summary>
public class ChooseMap : MonoBehaviour {
	public GameObject[] stages;
	public GameObject back;
	
	void Start () {
		TouchStage.main.AddEvent ( ChooseStage, Back );
	}
	
	void ChooseStage ( GameObject obj ) {
		for ( int i = 0; i < stages.Length; ++i ) {
			if ( ReferenceEquals ( stages[i], obj ) && i + 1 <= StageInformation.main.MapHasPass + 1 ) {
				MapInstance.worldIndex = 0;
				MapInstance.stageIndex = i + 1;
				LoadingScreen.LoadScene ( "map" );
			}
		}
	}
	
	void Back ( GameObject obj ) {
		if ( ReferenceEquals ( back, obj ) ) {
			LoadingScreen.LoadScene ( "menu" );
		}
	}
}
