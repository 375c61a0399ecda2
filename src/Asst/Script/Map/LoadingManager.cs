/*
 * Spawns one background chosen at random; the upper bound of the int Random.Range is exclusive, so
 * every element can be picked.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {

	public GameObject[] background;
	void Start () {
		Instantiate(background[Random.Range(0 , background.Length)] , Vector2.zero , Quaternion.identity );
	}
}
