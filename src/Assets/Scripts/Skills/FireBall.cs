/*
 * Fireball skill: every ball flies at the touched point, turned by its own angle, and the cast one
 * also spawns one more ball per level above 1. Level and mana cost are static and shared by all
 * fireballs, and the bonus damage stays 5 at every level.
 */
using UnityEngine;

public class FireBall : Skill {
	public float speed;

	internal static FireBallLevel level;
	internal static float manaSpend;
	internal static float damge = 5f;

	internal enum FireBallLevel {
		Level1 = 1,
		Level2,
		Level3,
		Level4
	}

	internal static GameObject fbPic;

	// the fireball the player casts sends out one more per level above 1
	internal bool IsParent;
	internal float angle;

	internal FireBall (int lev) {
		type = SkillType.FireBall;
		level = (FireBallLevel) lev;
		delayTime = 1;

		manaSpend = 10f * lev;
	}

	void Start () {
		FlyToTouch ( speed, angle );
		if ( IsParent ) {
			// Level 3 runs i = 1 and 2, giving angles 10 and -10; level 4 adds i = 3 at 20, so the
			// extra balls fan out alternately on each side.
			for ( int i = 1; i < (int) level; ++i ) {
				GameObject fb = Instantiate ( ListSkill.main.fireBall, transform.position, transform.rotation ) as GameObject;
				fb.GetComponent<FireBall> ().angle = ( i % 2 == 0 ? -10 : 10 ) * ( ( i + 1 ) / 2 );
			}
		}
		StartCoroutine ( "DestroySkill" );
	}

	internal override void SetLevelPic () {
		switch (level) {
		case FireBallLevel.Level1:
			fbPic = ListSkill.main.fireBallPicLv1;
			break;
		case FireBallLevel.Level2:
			fbPic = ListSkill.main.fireBallPicLv2;
			break;
		case FireBallLevel.Level3:
			fbPic = ListSkill.main.fireBallPicLv3;
			break;
		case FireBallLevel.Level4:
			fbPic = ListSkill.main.fireBallPicLv4;
			break;
		}
	}

	internal override GameObject GetPicture () {
		return fbPic;
	}

	void OnTriggerEnter2D ( Collider2D col ) {
		if ( col.tag == "Enemies" ) {
			HitEnemy ( col, damge );
		}
	}
}
