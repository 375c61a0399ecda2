/*
 * Enemy that paths toward the player until within its rolled distance, then switches for good into
 * a love state. In that state it shows love, cuts health to at most a tenth of max, and chases the
 * player directly at 1.5 times speed, ignoring tiles. Touching the player damages and slows them;
 * touching an item while in love makes it explode.
 */
using UnityEngine;

public class Princess : AIControl {

	public GameObject love;

	private bool isLove;

	// Use this for initialization
	void Start () {
		Tile.SetSize (gameObject, 0.6f);
		tf = transform;
		anim = GetComponent<Animator> ();
		Init ();
		stayUp = goUp;
		stayDown = goDown;
		stayLeft = goLeft;
		stayRight = goRight;
		playerTransform = PlayerControl.main.PlayerTransform;
		InvokeRepeating ("FindWay", 0, 2f);
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerControl.main.IsDead) {
			return;
		}
		if (health <= 0) {
			SoundManager.main.PlaySound (deadSound);
			DieBlood ();
		} else {
			RefreshHealthBar ();
		}

		MapManager.SetSortingOrder (sr, tf);

		// Once isLove is set this is always false, so the path FindWay keeps planning is no longer
		// walked.
		if (Vector2.Distance (playerTransform.position, tf.position) > distanceToPlayer && !isLove) {
			GoToDestination ();
		} else {
				SetDirection ();
			if (!isLove) {
				love.SetActive (true);
				if (health > maxHealth / 10) {
					health = maxHealth / 10;
				}
				isLove = true;
			}
				tf.position = Vector2.MoveTowards (tf.position, playerTransform.position, Time.deltaTime * moveSpeed * 1.5f);
		}
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Item" && col.gameObject.layer != 9 && isLove) {
			SoundManager.main.PlaySound (deadSound);
			probabilityHasJar = 0;
			DieExplosion ();
		} else if (col.tag == "Player") {
			SoundManager.main.PlaySound (deadSound);
			PlayerControl.main.Health -= damge;
			PlayerControl.main.Slow (3f);
			Instantiate (ListSkill.main.fireExplosion, col.transform.position, Quaternion.identity);
			TextList.InstanceEnemyDamage (damge, col.transform.position);
			probabilityHasJar = 0;
			DieBlood ();
		}
	}
}
