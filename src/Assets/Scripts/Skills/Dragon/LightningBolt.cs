/*
 * The dragon-ground skill. The constructor sets level-scaled static values that every instance and
 * every Dragon hit share. Once placed, the object moves its particles to the Bar sorting layer,
 * spawns dragonGround after 0.25 seconds and destroys itself after timeToDestroy. Its own trigger
 * also damages enemies.
 */
using UnityEngine;
using System.Collections;

public class LightningBolt : Skill {
	public GameObject dragonGround;
	
	internal static LightningLevel level;
	internal static float manaSpend;
	internal static float damge;
	
	internal enum LightningLevel {
		Level1 = 1,
		Level2,
		Level3
	}
	
	internal static GameObject lbPic;
	
	/// <summary>
	/// Example: level 2 gives a mana cost of 100 and bonus damage of 40, and level 3 gives 150 and
	/// 90.
	/// </summary>
	internal LightningBolt (int lev) {
		type = SkillType.DragonGround;
		level = (LightningLevel) lev;
		delayTime = 30;
		manaSpend = 50f * lev;
		damge = 10f * lev * lev;
	}
	
	void Start () {
		ParticleSystem[] part = GetComponentsInChildren <ParticleSystem> ();
		
		foreach ( ParticleSystem part1 in part ) {
			part1.renderer.sortingLayerName = "Bar";
		}
		
		Invoke ("InstanceDragon", 0.25f);
		StartCoroutine ( "DestroySkill" );
	}
	
	void InstanceDragon () {
		Instantiate ( dragonGround, transform.position, dragonGround.transform.rotation );
	}
	
	public override IEnumerator DestroySkill()
	{
		yield return new WaitForSeconds (timeToDestroy);
		Destroy (gameObject);
	}
	
	/// <summary>
	/// The picture follows the static level, so the most recently constructed LightningBolt decides
	/// it for all instances.
	/// </summary>
	internal override void SetLevelPic () {
		switch (level) {
		case LightningLevel.Level1:
			lbPic = ListSkill.main.dragonGroundPicLv1;
			break;
		case LightningLevel.Level2:
			lbPic = ListSkill.main.dragonGroundPicLv2;
			break;
		case LightningLevel.Level3:
			lbPic = ListSkill.main.dragonGroundPicLv3;
			break;
		}
	}
	
	internal override GameObject GetPicture () {
		return lbPic;
	}
	
	void OnTriggerEnter2D ( Collider2D col ) {
		if ( col.tag == "Enemies" ) {
			AIControl controlEnemy = col.GetComponent<AIControl>();
			
			// Rolls Damge plus or minus a sixth, so Damge 60 gives 50 to 70, then adds the level
			// bonus.
			float damgeRange = PlayerControl.main.Damge / 6;
			float damge = Random.Range ( PlayerControl.main.Damge - damgeRange, PlayerControl.main.Damge + damgeRange );
			float damgeIn = damge + LightningBolt.damge;
			
			bool alive = controlEnemy.Health > 0;
			controlEnemy.Health -= damgeIn;
			
			if ( alive && controlEnemy.Health <= 0 ) {
				TextList.InstanceCoin ( controlEnemy.coin, col.transform.position );
				
				Information.main.Coin += controlEnemy.coin;
			}
			
			TextList.InstancePlayerDamage ( damgeIn, col.transform.position );
		}
	}
}
