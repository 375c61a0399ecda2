using UnityEngine;
using System.Collections;

public abstract class Skill : MonoBehaviour, ISkill {
	// Time destroy skill
	public float timeToDestroy;

	internal SkillType type;
	// Time to wait before the skill can be used again
	internal float delayTime;

	bool canUse = true;

	internal bool CanUse { get { return canUse; } set { canUse = value; } }
	internal float DelayTime { get { return delayTime; } }

	internal abstract void SetLevelPic ();

	internal abstract GameObject GetPicture ();

	internal void SetType ( GUISkill guiSkill ) {
		guiSkill.Type = type;
	}

	/// <summary>
	/// Subclasses start this by its name as a string, so renaming it stops them being destroyed.
	/// </summary>
	public virtual IEnumerator DestroySkill () {
		yield return new WaitForSeconds (timeToDestroy);
		Destroy (gameObject);
	}

	// fly from where it is toward the touched point, turned by angle
	protected void FlyToTouch ( float speed, float angle ) {
		Vector2 heading = PlayerControl.main.posTouch - (Vector2) transform.position;
		heading.Normalize ();
		rigidbody2D.velocity = (Vector2) ( Quaternion.AngleAxis ( angle, Vector3.forward ) * heading ) * speed;
	}

	// damage, coins and texts as LightningBolt deals them
	protected void HitEnemy ( Collider2D col, float skillDamge ) {
		AIControl controlEnemy = col.GetComponent<AIControl>();
		
		// A player damage of 12 gives a range of 2, so the roll falls between 10 and 14, plus the
		// skill's own damage.
		float damgeRange = PlayerControl.main.Damge / 6;
		float damge = Random.Range ( PlayerControl.main.Damge - damgeRange, PlayerControl.main.Damge + damgeRange );
		float damgeIn = damge + skillDamge;
		
		// Taken before subtracting, so only the hit that crosses zero pays coins. Later
		// overlapping hits do not.
		bool alive = controlEnemy.Health > 0;
		controlEnemy.Health -= damgeIn;
		
		if ( alive && controlEnemy.Health <= 0 ) {
			TextList.InstanceCoin ( controlEnemy.coin, col.transform.position );
			
			Information.main.Coin += controlEnemy.coin;
		}
		
		TextList.InstancePlayerDamage ( damgeIn, col.transform.position );
	}
}
