/*
 * Turns worldIndex 0–7 into a world folder name and instantiates the prefab at Resources path
 * Prefabs/Maps/<world>/Map<stageIndex>. The static indices are set before this scene starts. An
 * index outside 0–7 leaves the previous worldName unchanged.
 */
using UnityEngine;

public class MapInstance : MonoBehaviour {
	internal static int worldIndex;
	internal static int stageIndex = 6;
	internal static string worldName = "Nidavellir";
	// Use this for initialization
	void Start () 
	{
		switch(worldIndex)
		{
		case 0:
			worldName = "Nidavellir";
			break;
		case 1:
			worldName = "Alfheim";
			break;
		case 2:
			worldName = "Svartalfaheim";
			break;
		case 3:
			worldName = "Jotunheim";
			break;
		case 4:
			worldName = "Muspelheim";
			break;
		case 5:
			worldName = "Midgard";
			break;
		case 6:
			worldName = "Niflheim";
			break;
		case 7:
			worldName = "Asgard";
			break;
		}
		GameObject map = (GameObject)Resources.Load("Prefabs/Maps/" + worldName + "/Map" + stageIndex);
		Instantiate(map);
	}
}
