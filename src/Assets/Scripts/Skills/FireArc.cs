/*
 * Fire arc skill that flies straight at the touched point and hits each enemy collider it enters.
 * Its level, mana cost and bonus damage are static, so constructing any FireArc resets them for
 * every FireArc, and SetLevelPic must run after that for GetPicture to return the matching
 * skill-bar picture.
 */
using UnityEngine;

public class FireArc : Skill {
	public float speed;

	internal static FireArcLevel level;
	internal static float manaSpend;
	internal static float damge;

	internal enum FireArcLevel {
		Level1 = 1,
		Level2,
		Level3,
		Level4
	}

	internal static GameObject faPic;

	internal FireArc (int lev) {
		type = SkillType.FireArc;
		level = (FireArcLevel) lev;
		delayTime = 3;

		// Level 2 costs 30 mana and adds 20 to each hit.
		manaSpend = 15f * lev;
		damge = 10f * lev;
	}

	void Start () {
		FlyToTouch ( speed, 0 );
		StartCoroutine ( "DestroySkill" );
	}

	internal override void SetLevelPic () {
		switch (level) {
		case FireArcLevel.Level1:
			faPic = ListSkill.main.fireArcPicLv1;
			break;
		case FireArcLevel.Level2:
			faPic = ListSkill.main.fireArcPicLv2;
			break;
		case FireArcLevel.Level3:
			faPic = ListSkill.main.fireArcPicLv3;
			break;
		case FireArcLevel.Level4:
			faPic = ListSkill.main.fireArcPicLv4;
			break;
		default:
			faPic = null;
			break;
		}
	}

	internal override GameObject GetPicture () {
		return faPic;
	}

	void OnTriggerEnter2D ( Collider2D col ) {
		if ( col.tag == "Enemies" ) {
			HitEnemy ( col, damge );
		}
	}
}
