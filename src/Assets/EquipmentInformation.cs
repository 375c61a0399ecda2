/*
 * Holds the static store data. There are description strings for each tier, and matching stat
 * tables built from explicit values. Both are indexed by slot 0 to 7 (hat, robe, bracelet, glove,
 * pants, belt, shoes, weapon). It also holds the two message strings, and item texts that
 * RefreshDamageItem rebuilds from the player's current damage and skill levels.
 */
using UnityEngine;

public class EquipmentInformation {

	/// <summary>
	/// The order must follow the slot index, because the dialog reads these arrays with the picked
	/// piece's Index. The numbers in the text are typed by hand and are not read from the stat
	/// tables.
	/// </summary>
	internal static string[] blaze =
	{
		"BLAZE HAT\n" +
		"Mana: +20\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE ROBE\n" +
		"Health: +30\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE BRACELET\n" +
		"Damage: +5\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE GLOVE\n" +
		"Attack Speed: +10%\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE PANTS\n" +
		"Mana: +10\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE BELT\n" +
		"Health: +15\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE SHOES\n" +
		"MoveSpeed: +10%\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"BLAZE WEAPON\n" +
		"Damage: +10\n\n" +
		"This item only has eff\n" +
		"when you equip it !"
	};

	internal static string[] darkness =
	{
		"DARKNESS HAT\n" +
		"Mana: +50\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS ROBE\n" +
		"Health: +100\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS BRACELET\n" +
		"Damage: +20\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS GLOVE\n" +
		"Attack Speed: +20%\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS PANTS\n" +
		"Mana: +30\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS BELT\n" +
		"Health: +50\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS SHOES\n" +
		"MoveSpeed: +20%\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"DARKNESS WEAPON\n" +
		"Damage: +50\n\n" +
		"This item only has eff\n" +
		"when you equip it !"
	};

	internal static string[] light =
	{
		"LIGHT HAT\n" +
		"Mana: +80\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT ROBE\n" +
		"Health: +150\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT BRACELET\n" +
		"Damage: +40\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT GLOVE\n" +
		"Attack Speed: +30%\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT PANTS\n" +
		"Mana: +50\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT BELT\n" +
		"Health: +100\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT SHOES\n" +
		"MoveSpeed: +30%\n\n" +
		"This item only has eff\n" +
		"when you equip it !",

		"LIGHT WEAPON\n" +
		"Damage: +100\n\n" +
		"This item only has eff\n" +
		"when you equip it !"
	};
	
	/// <summary>
	/// This array is filled only by RefreshDamageItem, and every entry is null until that runs.
	/// </summary>
	internal static string[] item = new string[8];

	/// <summary>
	/// The argument order is damgeUp, healthUp, manaUp, speedUp, attackSpeedUp. A fraction such as
	/// 0.1f corresponds to the "+10%" shown in the text.
	/// </summary>
	internal static Equipment[] blazeEquipment = {
		new BlazeEquipment (0, 0, 20, 0, 0),		// BLAZE HAT
		new BlazeEquipment (0, 30, 0, 0, 0),		// BLAZE ROBE
		new BlazeEquipment (5, 0, 0, 0, 0),			// BLAZE BRACELET
		new BlazeEquipment (0, 0, 0, 0, 0.1f),      // BLAZE GLOVE
		new BlazeEquipment (0, 0, 10, 0, 0),		// BLAZE PANTS
		new BlazeEquipment (0, 15, 0, 0, 0),		// BLAZE BELT
		new BlazeEquipment (0, 0, 0, 0.1f, 0),		// BLAZE SHOES
		new BlazeEquipment (10, 0, 0, 0, 0)			// BLAZE WEAPON
	};

	internal static Equipment[] darknessEquipment = {
		new DarknessEquipment (0, 0, 50, 0, 0),		// DARKNESS HAT
		new DarknessEquipment (0, 100, 0, 0, 0),	// DARKNESS ROBE
		new DarknessEquipment (20, 0, 0, 0, 0),		// DARKNESS BRACELET
		new DarknessEquipment (0, 0, 0, 0, 0.2f),	// DARKNESS GLOVE
		new DarknessEquipment (0, 0, 30, 0, 0),		// DARKNESS PANTS
		new DarknessEquipment (0, 50, 0, 0, 0),		// DARKNESS BELT
		new DarknessEquipment (0, 0, 0, 0.2f, 0),	// DARKNESS SHOES
		new DarknessEquipment (50, 0, 0, 0, 0)		// DARKNESS WEAPON
	};

	internal static Equipment[] lightEquipment = {
		new LightEquipment (0, 0, 80, 0, 0),		// LIGHT HAT
		new LightEquipment (0, 150, 0, 0, 0),		// LIGHT ROBE
		new LightEquipment (40, 0, 0, 0, 0),		// LIGHT BRACELET
		new LightEquipment (0, 0, 0, 0, 0.3f),		// LIGHT GLOVE
		new LightEquipment (0, 0, 50, 0, 0),		// LIGHT PANTS
		new LightEquipment (0, 100, 0, 0, 0),		// LIGHT BELT
		new LightEquipment (0, 0, 0, 0.3f, 0),		// LIGHT SHOES
		new LightEquipment (100, 0, 0, 0, 0)		// LIGHT WEAPON
	};
	
	internal static string notEnoughGold = "Not enough gold !";
	internal static string equipped = "Equipped !";

	/// <summary>
	/// The skill lines show the next level. For example, FireBallLevel 2 gives "FIRE BALL LEVEL 3"
	/// and "Damage: x3".
	/// </summary>
	internal static void RefreshDamageItem() {
		item [0] = "\n\n" +
			"BOOK OF APOLLO\n\n" +
			"Health: +5\n\n\n" +
			"Not Limited";
		item [1] = "\n\n" +
			"BOOK OF ATHENA\n\n" +
			"Mana: +4\n\n\n" +
			"Not Limited";
		item [2] = "\n\n" +
			"ORB OF FIRE\n\n" +
			"Damage: " + ((int)PlayerDamage () + 2).ToString () + "(+2)\n\n\n" +
			"Not Limited";
		item [3] = "\n" +
			"FIRE BALL LEVEL " + (Information.main.FireBallLevel + 1).ToString () + "\n" +
			"Damage: x" + (Information.main.FireBallLevel + 1).ToString ();
		item [4] = "\n" +
			"FIRE HOOK LEVEL " + (Information.main.FireArcLevel + 1).ToString () + "\n" +
			"Damage: x" + (Information.main.FireArcLevel + 1).ToString ();
		item [5] = "\n" +
			"FIRE DEMON LEVEL " + (Information.main.FlameLevel + 1).ToString () + "\n" +
			"Damage: x" + (Information.main.FlameLevel + 1).ToString ();
		item [6] = "\n" +
			"EARTHQUAKE LEVEL " + (Information.main.GroundImpactLevel + 1).ToString () + "\n" +
			"Damage: x" + (Information.main.GroundImpactLevel + 1).ToString ();
		item [7] = "\n" +
			"FIRE DRAGON LEVEL " + (Information.main.DragonLevel + 1).ToString () + "\n" +
			"Damage: x" + (Information.main.DragonLevel + 1).ToString ();
	}

	/// <summary>
	/// Adds the DamgeUp of each slot's current piece to the base damage. Slots with no piece have a
	/// null PlayerEqu and are skipped.
	/// </summary>
	private static float PlayerDamage() {
		float damage = Information.main.Damge;
		foreach (PlayerEquipment playerEquipment in PlayerEquipmentManager.main.Equipment) {
			if (!ReferenceEquals(playerEquipment.PlayerEqu, null)) {
				damage += playerEquipment.PlayerEqu.DamgeUp;
			}
		}
		return damage;
	}
}
