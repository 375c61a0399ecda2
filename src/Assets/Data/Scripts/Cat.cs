/*
 * Melee enemy that walks to a random free tile, idles in a random pose for 2 or 3 seconds, then
 * picks a new tile. Touching the player deals its damage, and it dies without dropping a jar.
 */
using UnityEngine;

public class Cat : AIControl {

	// Use this for initialization
	void Start () {
		tf = transform;
		Tile.SetSize (gameObject, 0.5f);
		anim = GetComponent<Animator> ();
		Init ();
		stayUp = Animator.StringToHash ("stayUp");
		stayDown = Animator.StringToHash ("stayDown");
		stayLeft = Animator.StringToHash ("stayLeft");
		stayRight = Animator.StringToHash ("stayRight");
		RandomFindWay ();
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

		if ((Vector2)tf.position != destination) {
			GoToDestination ();
		} else {
			SetDirection ();
		}
	}

	private void RandomFindWay() {
		int x, y;
		do {
			x = Random.Range (0, 20);
			y = Random.Range (0, 20);
		} while (mapTile[x, y].HasItem);
		FindWay (mapTile [x, y].Position);
	}

	/// <summary>
	/// Hides the base SetDirection. The IsInvoking check keeps only one pending RandomFindWay while
	/// idle, and the int Random.Range(2, 4) gives 2 or 3 seconds.
	/// </summary>
	protected void SetDirection() {
		if (!IsInvoking ("RandomFindWay")) {
			switch (Random.Range (0, 4)) {
			case 0:
				anim.Play (stayUp);
				break;
			case 1:
				anim.Play (stayDown);
				break;
			case 2:
				anim.Play (stayLeft);
				break;
			case 3:
				anim.Play (stayRight);
				break;
			}
			Invoke ("RandomFindWay", Random.Range (2, 4));
		}
	}

	// Chac voi PlayerControl
	private void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
			PlayerControl.main.Health -= damge;
			TextList.InstanceEnemyDamage (damge, col.transform.position);
			// A zero chance, so this death drops no jar.
			probabilityHasJar = 0;
			DieBlood ();		// Dam xong la chet
		}
	}
}
