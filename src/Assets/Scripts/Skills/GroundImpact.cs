/*
 * Ground impact skill: it does not fly, since Start only schedules its destruction, and every
 * enemy collider entering it takes HitEnemy damage plus the static bonus. Constructing it sets the
 * shared level, a mana cost of 30 and a bonus of 20 per level, so level 3 costs 90 and adds 60.
 */
using UnityEngine;

public class GroundImpact : Skill {
	internal static GroundImpactLevel level;
	internal static float manaSpend;
	internal static float damge;

	internal enum GroundImpactLevel {
		Level1 = 1,
		Level2,
		Level3
	}

	internal static GameObject giPic;

	internal GroundImpact (int lev) {
		type = SkillType.GroundImpact;
		level = (GroundImpactLevel) lev;
		delayTime = 8;

		manaSpend = 30f * lev;
		damge = 20f * lev;
	}

	void Start () {
		StartCoroutine ( "DestroySkill" );
	}

	internal override void SetLevelPic () {
		switch (level) {
		case GroundImpactLevel.Level1:
			giPic = ListSkill.main.groundImpactPicLv1;
			break;
		case GroundImpactLevel.Level2:
			giPic = ListSkill.main.groundImpactPicLv2;
			break;
		case GroundImpactLevel.Level3:
			giPic = ListSkill.main.groundImpactPicLv3;
			break;
		default:
			giPic = null;
			break;
		}
	}

	internal override GameObject GetPicture () {
		return giPic;
	}

	void OnTriggerEnter2D ( Collider2D col ) {
		if ( col.tag == "Enemies" ) {
			HitEnemy ( col, damge );
		}
	}
}
