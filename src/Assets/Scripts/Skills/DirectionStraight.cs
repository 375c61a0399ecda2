/*
 * Moves its transform along direct at speed units per second, in local space.
 */
using UnityEngine;

public class DirectionStraight : Direction {
	public float speed;
	
	void Start () {
		tf = transform;
	}
	 
	void Update () {
		tf.Translate (direct * Time.deltaTime * speed);
	}
}
