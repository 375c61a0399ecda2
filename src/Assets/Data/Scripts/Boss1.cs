/*
 * Boss that wanders between random free tiles and fires a ring of storms every attackDelay
 * seconds. Every 15 seconds it stops to heal for about 5 seconds while facing the player. Its
 * death shows the win table and drops no jar.
 */
using UnityEngine;

public class Boss1 : AIControl {

	#region Var

	public GameObject storm;

	#region Healing

	private bool isHealing;

	private float currentTime;

	private GameObject healing;

	private Renderer healingRenderer;

	#endregion


	#endregion

	// Use this for initialization
	void Start () {
		tf = transform;
		Tile.SetSize (gameObject, 2f);
		playerTransform = PlayerControl.main.PlayerTransform;
		anim = GetComponent<Animator> ();
		Init ();
		stayUp = Animator.StringToHash ("stayUp");
		stayDown = Animator.StringToHash ("stayDown");
		stayLeft = Animator.StringToHash ("stayLeft");
		stayRight = Animator.StringToHash ("stayRight");
		healing = tf.FindChild ("Healing").gameObject;
		healingRenderer = healing.renderer;
		RandomFindWay ();
		InvokeRepeating ("InstanceStorm", 1, attackDelay);
		// The first heal starts after 3 seconds; storms begin after 1 second.
		InvokeRepeating ("EnableHealing", 3, 15);
	}
	
	// Update is called once per frame
	void Update () {
		MapManager.SetSortingOrder (sr, tf);
		// Keeps the healing effect drawn just above the boss sprite.
		healingRenderer.sortingOrder = sr.sortingOrder + 1;
		if (health > 0 && maxHealth != 0) {
			RefreshHealthBar ();
		} else {
			Die ();
		}
		if (isHealing) {
			SetDirection ();
			currentTime += Time.deltaTime;
			if (currentTime > 5) {
				currentTime = 0;
				isHealing = false;
				healing.SetActive (false);
			} else {
				// Heals 8% of maxHealth per second, capped at maxHealth, which is about 40% over
				// the 5 seconds.
				health = Mathf.Clamp(health + maxHealth * 0.08f * Time.deltaTime, 0, maxHealth);
			}
		} else {
			if ((Vector2)tf.position != destination) {
				GoToDestination ();
			} else {
				RandomFindWay ();
			}
		}
	}

	/// <summary>
	/// Draws random cells until one has no item, so at least one free tile must exist.
	/// </summary>
	private void RandomFindWay() {
		int x, y;
		do {
			x = Random.Range (0, 20);
			y = Random.Range (0, 20);
		} while (mapTile[x, y].HasItem);
		FindWay (mapTile [x, y].Position);
	}

	private void InstanceStorm() {
		if (!isHealing) {
			SoundManager.main.PlaySound (attackSound);

			for (int i = 0; i < 9; i++) {
				GameObject temp = Instantiate (storm, tf.position, storm.transform.rotation) as GameObject;
				// Nine storms 40 degrees apart cover the full circle, each starting from straight
				// up rotated about z at speed 4.
				temp.rigidbody2D.velocity = Quaternion.AngleAxis (40 * i, Vector3.forward)* Vector3.up * 4;
				temp.GetComponent<EnemySkill> ().damge = damge;
			}
		}
	}

	private void EnableHealing() {
		isHealing = true;
		healing.SetActive (true);
	}

	private void Die() {
		UIManager.ShowWinTable ();
		EnemyInstance.main.EnemiesDestroyed++;
		Destroy (gameObject);
	}
}
