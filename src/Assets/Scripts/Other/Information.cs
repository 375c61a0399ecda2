/*
 * Holds the player's damage, health and mana maxima, coins, eight equipment values and five skill
 * levels. Awake reads each from PlayerPrefs with a default and publishes the instance as main.
 * Each Refresh method writes one value back, so a property changed without its Refresh is not
 * saved. The map and store scenes each create one of these objects.
 */
using UnityEngine;

/// <summary>
/// Information
/// the player's saved data, loaded from PlayerPrefs when it wakes.
/// </summary>
public class Information : MonoBehaviour {
	/// <summary>
	/// Points to the instance that woke most recently.
	/// </summary>
	internal static Information main;

	internal float Damge { get; set; }
	internal float MaxHealth { get; set; }
	internal float MaxMana { get; set; }
	internal int Coin { get; set; }

	// 0 none, 1 blaze, 2 darkness, 3 light
	internal int[] Equipment = new int[8];

	internal int FireBallLevel { get; set; }
	internal int FireArcLevel { get; set; }
	internal int FlameLevel { get; set; }
	internal int GroundImpactLevel { get; set; }
	internal int DragonLevel { get; set; }

	void Awake () {
		main = this;
		// With nothing saved, the player starts with 10 damage, 100 health, 100 mana and 1000
		// coins.
		Damge = PlayerPrefs.GetFloat ("Damge", 10);
		MaxHealth = PlayerPrefs.GetFloat ("MaxHealth", 100);
		MaxMana = PlayerPrefs.GetFloat ("MaxMana", 100);
		Coin = PlayerPrefs.GetInt ("Coin", 1000);
		// Each entry is read from key "Equipment" plus its index, so keys "Equipment0" through
		// "Equipment7" are used.
		for ( int i = 0; i < Equipment.Length; ++i ) {
			Equipment [i] = PlayerPrefs.GetInt ("Equipment" + i, 0);
		}
		// FireBall starts at level 1, while every other skill starts at 0.
		FireBallLevel = PlayerPrefs.GetInt ("FireBallLevel", 1);
		FireArcLevel = PlayerPrefs.GetInt ("FireArcLevel", 0);
		FlameLevel = PlayerPrefs.GetInt ("FlameLevel", 0);
		GroundImpactLevel = PlayerPrefs.GetInt ("GroundImpactLevel", 0);
		DragonLevel = PlayerPrefs.GetInt ("DragonLevel", 0);
	}

	internal void RefreshDamge () {
		PlayerPrefs.SetFloat ("Damge", Damge);
	}

	internal void RefreshMaxHealth () {
		PlayerPrefs.SetFloat ("MaxHealth", MaxHealth);
	}

	internal void RefreshMaxMana () {
		PlayerPrefs.SetFloat ("MaxMana", MaxMana);
	}

	internal void RefreshCoin () {
		PlayerPrefs.SetInt ("Coin", Coin);
	}

	/// <summary>
	/// The index must be 0 to 7, otherwise Equipment[index] throws.
	/// </summary>
	internal void RefreshPlayerEquipment (int index) {
		PlayerPrefs.SetInt ("Equipment" + index, Equipment [index]);
	}

	internal void RefreshFireBallLevel () {
		PlayerPrefs.SetInt ("FireBallLevel", FireBallLevel);
	}

	internal void RefreshFireArcLevel () {
		PlayerPrefs.SetInt ("FireArcLevel", FireArcLevel);
	}

	internal void RefreshFlameLevel () {
		PlayerPrefs.SetInt ("FlameLevel", FlameLevel);
	}

	internal void RefreshGroundImpactLevel () {
		PlayerPrefs.SetInt ("GroundImpactLevel", GroundImpactLevel);
	}

	internal void RefreshDragonLevel () {
		PlayerPrefs.SetInt ("DragonLevel", DragonLevel);
	}
}
