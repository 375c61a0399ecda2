/*
 * Ranged enemy that re-plans a path to the player every 2 seconds and walks until it is within its
 * rolled distance. In range, it fires a bullet carrying its damage each time the timer passes
 * attackDelay.
 */
using UnityEngine;

public class Bat : AIControl {

	#region Var

	public GameObject bullet;

	private float currentTime;


	#endregion

	// Use this for initialization
	void Start () {
		Tile.SetSize (gameObject, 0.5f);
		tf = transform;
		anim = GetComponent<Animator> ();
		Init ();
		// The walking animations double as idle poses.
		stayUp = goUp;
		stayDown = goDown;
		stayLeft = goLeft;
		stayRight = goRight;
		playerTransform = PlayerControl.main.PlayerTransform;
		// Starting at attackDelay lets the first shot fire just after reaching range.
		currentTime = attackDelay;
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

		if (Vector2.Distance (playerTransform.position, tf.position) > distanceToPlayer) {
			GoToDestination ();
		} else {
			// attack player
			currentTime += Time.deltaTime;
			if (currentTime > attackDelay) {
				currentTime = 0;
				Attack ();
			} else {
				SetDirection ();
			}
		}
	}

	private void Attack() {
		GameObject b = Instantiate (bullet, tf.position, bullet.transform.rotation) as GameObject;
		Tile.SetSize (b, 0.2f);
		b.GetComponent<EnemySkill> ().damge = damge;
		Destroy (b, 2f);
	}
}
