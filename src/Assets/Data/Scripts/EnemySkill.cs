/*
 * Base for enemy projectiles: subclasses call Init in Start to begin a timed self-destruct, and
 * the spawner writes damge after Instantiate. Touching the player applies the damage, optional
 * blood, a status effect and a damage number. The object is then destroyed unless
 * destroySkillAfterDamage is false.
 */
using UnityEngine;
using System.Collections;

public abstract class EnemySkill : MonoBehaviour, ISkill {

	#region Var

	// Speed of bullet
	public float speed;
	// Time destroy bullet
	public float timeToDestroy;

	public bool hasBlood;

	public SequelType sequel;
	// Time have effect
	public float timeSequel;

	// Damge attacker has
	internal float damge;

	protected Transform tf;
	protected SpriteRenderer sr;

	public bool destroySkillAfterDamage = true;
	#endregion

	protected void Init() {
		StartCoroutine ("DestroySkill");
		tf = transform;
	}

	public enum SequelType
	{
		None,
		Slow,
		Poisoning,
		Stun
	}

	/// <summary>
	/// None matches no case and applies nothing.
	/// </summary>
	public void Sequel() {
		switch (sequel) {
		case SequelType.Slow:
			PlayerControl.main.Slow (timeSequel);
			break;
		case SequelType.Poisoning:
			PlayerControl.main.Poisoning(timeSequel);
			break;
		case SequelType.Stun:
			PlayerControl.main.Stun (timeSequel);
			break;
		}
	}

	/// <summary>
	/// Started by Init; destroys the object after timeToDestroy seconds even if it hit nothing.
	/// </summary>
	public IEnumerator DestroySkill() {
		yield return new WaitForSeconds (timeToDestroy);
		Destroy (gameObject);
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
			PlayerControl.main.DecreseHealth (damge);
			if (hasBlood) {
				Instantiate (ListSkill.main.blood, new Vector3(col.transform.position.x, col.transform.position.y, col.transform.position.z - 1), ListSkill.main.blood.transform.rotation);
			}
			Sequel ();
			TextList.InstanceEnemyDamage (damge, col.transform.position);
			if (destroySkillAfterDamage) {
				Destroy (gameObject);
			}
		}
	}
}
