/*
 * Gathers inspector-set prefabs for the skills and their effects, and the pictures for each skill
 * level, in one scene object; other scripts read them through the static main, which Awake sets.
 */
using UnityEngine;

/// the skills' prefabs and the pictures of their levels
public class ListSkill : MonoBehaviour {
	/// <summary>
	/// Null until a ListSkill wakes; if several wake, the last one to wake wins.
	/// </summary>
	internal static ListSkill main;

	public GameObject bitBase;
	public GameObject fireBall;
	public GameObject fireArcLv1;
	public GameObject flame;
	public GameObject groundImpact_Lv1;
	public GameObject dragonGround;

	public GameObject fireExplosion;
	public GameObject detonatorExplosion;
	public GameObject blood;
	public GameObject shell;

	public GameObject fireBallPicLv1;
	public GameObject fireBallPicLv2;
	public GameObject fireBallPicLv3;
	public GameObject fireBallPicLv4;
	public GameObject fireArcPicLv1;
	public GameObject fireArcPicLv2;
	public GameObject fireArcPicLv3;
	public GameObject fireArcPicLv4;
	public GameObject flamePicLv1;
	public GameObject flamePicLv2;
	public GameObject flamePicLv3;
	public GameObject groundImpactPicLv1;
	public GameObject groundImpactPicLv2;
	public GameObject groundImpactPicLv3;
	public GameObject dragonGroundPicLv1;
	public GameObject dragonGroundPicLv2;
	public GameObject dragonGroundPicLv3;

	void Awake () {
		main = this;
	}
}
