using UnityEngine;

public class FireArc : Skill {
	public float speed;

	internal static FireArcLevel level;
	internal static float manaSpend = 15f;
	internal static float damge = 10f;

	internal enum FireArcLevel {
		Level1 = 1,
		Level2,
		Level3,
		Level4
	}

	internal static GameObject faPic;
	internal static bool isInit = false;

	internal FireArc (int lev) {
		type = SkillType.FireArc;
		level = (FireArcLevel) lev;
		delayTime = 3;

		if ( !isInit ) {
			manaSpend *= lev;
			damge *= lev;

			isInit = true;
		}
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
