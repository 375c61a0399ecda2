/*
 * Orbits center on a widening spiral. Each frame the offset is normalized, scaled to t (which
 * starts at 1 and grows 0.2 per second) and rotated about z by about 333 degrees per second,
 * because Start fixes speed at 500.
 */
using UnityEngine;

public class DirectionCircle : Direction {
	public float speed;
	float t = 1f;
	
	void Start () {
		tf = transform;
		speed = 500f;
		tf.position = new Vector3 ( center.position.x - 0.5f, center.position.y, center.position.z);
	}
	
	void Update () {
		SetDirection ();
		tf.position = center.position + direct;
	}
	
	void SetDirection () {
		direct = tf.position - center.position;
		direct.Normalize ();
		t += Time.deltaTime / 5;
		direct = new Vector3 (direct.x * t, direct.y * t, direct.z);
		direct = Quaternion.AngleAxis ( speed * 2 * Time.deltaTime / 3, Vector3.forward) * direct;
	}
}
