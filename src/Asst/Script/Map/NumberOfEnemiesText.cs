/*
 * Shows "destroyed/total" enemies on the Dpad sorting layer every frame, and skips the update
 * while no EnemyInstance exists.
 */
using UnityEngine;

public class NumberOfEnemiesText : MonoBehaviour {

	TextMesh textMesh;

	void Start()
	{
		textMesh = GetComponent<TextMesh>();
		textMesh.renderer.sortingLayerName = "Dpad";
	}
	void Update()
	{
		if(EnemyInstance.main)
		textMesh.text = EnemyInstance.main.EnemiesDestroyed + "/" + EnemyInstance.main.numberOfEnemies;
	}
}
