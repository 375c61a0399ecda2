using UnityEngine;

public class CirclePriest : EnemySkill {

	private Vector3 direct;

	// Use this for initialization
	void Start () {
		tf = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps this child on a unit circle around its parent, turning speed degrees per second.
		// It calls no Init, so it lasts as long as its parent.
		direct = tf.localPosition;
		direct.Normalize ();
		direct = Quaternion.AngleAxis (speed * Time.deltaTime, Vector3.forward) * direct;
		tf.localPosition = direct;
	}
}
