/*
 * Projectile aimed at the player's position at spawn. Angle grows each frame and is used as that
 * frame's rotation, so the spin speeds up until angle passes 360 and resets.
 */
using UnityEngine;

public class Bone : EnemySkill {

	private float angle;

	// Use this for initialization
	void Start () {
		Init ();
		sr = GetComponent<SpriteRenderer> ();
		Vector2 heading = (Vector2)PlayerControl.main.PlayerTransform.position - (Vector2)tf.position;
		heading.Normalize ();
		rigidbody2D.velocity = heading * speed;
		Tile.SetSize (gameObject, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		MapManager.SetSortingOrder (sr, tf);
		if (angle >= 360) {
			angle = 0;
		}
		angle += Time.deltaTime;
		tf.Rotate(new Vector3(0, 0, 1), angle);
	}
}
