/*
 * Ranged enemy that re-plans a path to the player every second. Once within its rolled distance,
 * it faces the player and throws a circle at them each time the timer passes attackDelay.
 */
using UnityEngine;

public class Priest : AIControl {

	#region Var

	public GameObject priestCircle;

	public float bulletSpeed;

	private float currentTime;

	private GameObject[] circle = new GameObject[ 2 ];

	#endregion

	// Use this for initialization
	void Start () {
		Tile.SetSize (gameObject, 0.5f);
		tf = transform;
		anim = GetComponent<Animator> ();
		Init ();
		stayUp = Animator.StringToHash ("stayUp");
		stayDown = Animator.StringToHash ("stayDown");
		stayLeft = Animator.StringToHash ("stayLeft");
		stayRight = Animator.StringToHash ("stayRight");
		playerTransform = PlayerControl.main.PlayerTransform;
		// Starting at attackDelay makes the first throw come right after reaching range.
		currentTime = attackDelay;
		InvokeRepeating ("FindWay", 0, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerControl.main.IsDead) {
			return;
		}
		if (health <= 0) {
			SoundManager.main.PlaySound (deadSound, 0.4f);
			DieBlood ();
		} else {
			RefreshHealthBar ();
		}

		MapManager.SetSortingOrder (sr, tf);
		if (Vector2.Distance (playerTransform.position, tf.position) > distanceToPlayer) {
			GoToDestination ();
		} else {
			SetDirection ();
			currentTime += Time.deltaTime;
			if (currentTime > attackDelay) {
				currentTime = 0;
				Attack ();
			}
		}
	}

	private void Attack() {
		SoundManager.main.PlaySound (attackSound, 0.7f);
		GameObject g = Instantiate (priestCircle, tf.position, priestCircle.transform.rotation) as GameObject;
		Vector2 heading = (Vector2)PlayerControl.main.PlayerTransform.position - (Vector2)tf.position;
		heading.Normalize ();
		g.rigidbody2D.velocity = heading * bulletSpeed;
		// The prefab's first two children carry the CirclePriest parts that hit, so both get the
		// damage; the whole group is destroyed after 1.5 seconds.
		g.transform.GetChild (0).GetComponent<CirclePriest> ().damge = damge;		// Bat dau tu 0
		g.transform.GetChild (1).GetComponent<CirclePriest> ().damge = damge;
		Destroy (g, 1.5f);
	}
}
