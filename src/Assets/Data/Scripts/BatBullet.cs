using UnityEngine;

public class BatBullet : EnemySkill {

	// Use this for initialization
	void Start () {
		Init ();
		sr = GetComponent<SpriteRenderer> ();
		// The aim is fixed at spawn, so the bullet flies straight and does not follow the player.
		Vector2 heading = (Vector2)PlayerControl.main.PlayerTransform.position - (Vector2)tf.position;
		heading.Normalize ();
		rigidbody2D.velocity = heading * speed;
		Tile.SetSize (gameObject, 0.3f);
	}
	
	// Update is called once per frame
	void Update () {
		MapManager.SetSortingOrder (sr, tf);
	}
}
