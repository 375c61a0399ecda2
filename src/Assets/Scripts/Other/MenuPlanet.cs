using UnityEngine;

public class MenuPlanet : MonoBehaviour {
	Transform tf;
	
	void Start () {
		tf = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// The object lies on its own axis through the origin, so it spins in place at 12 degrees
		// per second.
		tf.RotateAround (Vector3.zero, tf.position, Time.deltaTime * 12f);
	}
}
