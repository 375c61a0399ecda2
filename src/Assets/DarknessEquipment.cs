/*
 * Represents one Darkness piece of gear and mirrors the Blaze class. It is built from a slot
 * index, which copies its stats from EquipmentInformation.darknessEquipment, or from explicit
 * stats. It spawns its icon, text and cyan cost text from the EquipmentList prefabs. On purchase
 * it writes the tier code into the player's slot record, rebuilds that slot and refreshes the
 * health and mana texts.
 */
using UnityEngine;

public class DarknessEquipment : Equipment {

	/// <summary>
	/// The index is both the slot (cast to EquipmentType) and the row in the 8-entry darkness stat
	/// table, so valid values are 0 to 7.
	/// </summary>
	internal DarknessEquipment(int index) {
		this.index = index;
		this.type = (EquipmentType)index;
		this.damgeUp = EquipmentInformation.darknessEquipment [index].DamgeUp;
		this.healthUp = EquipmentInformation.darknessEquipment [index].HealthUp;
		this.manaUp = EquipmentInformation.darknessEquipment [index].ManaUp;
		this.speedUp = EquipmentInformation.darknessEquipment [index].SpeedUp;
		this.attackSpeedUp = EquipmentInformation.darknessEquipment [index].AttackSpeedUp;
	}

	/// <summary>
	/// Only the stats are filled in, and index and type stay at their defaults. This is the form
	/// used for the static darknessEquipment table.
	/// </summary>
	internal DarknessEquipment(float damgeUp, float healthUp, float manaUp, float speedUp, float attackSpeedUp) {
		this.damgeUp = damgeUp;
		this.healthUp = healthUp;
		this.manaUp = manaUp;
		this.speedUp = speedUp;
		this.attackSpeedUp = attackSpeedUp;
	}
	
	/// <summary>
	/// This depends on iconPos and textPos being set beforehand. The cost text must exist, via
	/// InstanceEquipmentCost, before it is coloured.
	/// </summary>
	internal override void InstanceEquipment() {
		this.icon = Instantiate(EquipmentList.main.darknessEquipment[this.index],
		                        this.iconPos, Quaternion.identity) as GameObject;
		this.text = Instantiate(EquipmentList.main.darknessText[this.index],
		                        this.textPos, Quaternion.identity) as GameObject;
		InstanceEquipmentCost();
		this.textCost.GetComponent<TextMesh>().color = Color.cyan;
	}
	
	/// <summary>
	/// Slot-bar variant: it spawns the icon only, at the given position.
	/// </summary>
	internal override void InstanceEquipment(Vector3 iconPos) {
		this.iconPos = iconPos;
		this.icon = Instantiate(EquipmentList.main.darknessEquipment[this.index],
		                        this.iconPos, Quaternion.identity) as GameObject;
	}
	
	internal override void SetEquipmentCost() {
		this.cost = EquipmentList.main.darknessCost [this.index];
	}

	/// <summary>
	/// Information.main.Equipment is updated before RefreshEquipment because that method rebuilds
	/// the slot from the stored code.
	/// </summary>
	internal override void BuyItem(int type) {
		SoundManager.main.PlaySound (StoreSoundList.main.bought);
		Information.main.Equipment [(int)this.type] = type;
		PlayerEquipmentManager.main.Equipment[(int)this.type].RefreshEquipment();
		Information.main.RefreshPlayerEquipment ((int)this.type);
		HealthFrame.RefreshHealthText ();
		ManaFrame.RefreshManaText();
	}
}
