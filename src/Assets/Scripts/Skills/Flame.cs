/*
 * Flame skill whose Start only schedules its destruction after timeToDestroy, with no hit handler
 * here. Constructing it sets the shared static level and a mana cost of 20 per level, which
 * SetLevelPic then uses to pick its picture.
 */
using UnityEngine;

/// burns the enemies standing in it: its prefab is tagged "Burn", which AIControl looks for
public class Flame : Skill {
	internal static FlameLevel level;
	internal static float manaSpend;

	internal enum FlameLevel {
		Level1 = 1,
		Level2,
		Level3
	}

	internal static GameObject flPic;

	internal Flame (int lev) {
		type = SkillType.Flame;
		level = (FlameLevel) lev;
		delayTime = 5;

		manaSpend = 20f * lev;
	}

	void Start () {
		StartCoroutine ( "DestroySkill" );
	}

	internal override void SetLevelPic () {
		switch (level) {
		case FlameLevel.Level1:
			flPic = ListSkill.main.flamePicLv1;
			break;
		case FlameLevel.Level2:
			flPic = ListSkill.main.flamePicLv2;
			break;
		case FlameLevel.Level3:
			flPic = ListSkill.main.flamePicLv3;
			break;
		default:
			flPic = null;
			break;
		}
	}

	internal override GameObject GetPicture () {
		return flPic;
	}
}
