/*
 * Represents one Blaze piece of gear. It is built either from a slot index, which copies its stats
 * from EquipmentInformation.blazeEquipment, or from explicit stat values. It spawns its icon, text
 * and cost from the EquipmentList prefabs. On purchase it stores the given tier code in the
 * player's slot record, rebuilds that slot and refreshes the health and mana texts.
 */
using UnityEngine;

public class BlazeEquipment : Equipment {

	/// <summary>
	/// The index is used both as the slot (cast to EquipmentType) and as the row in the 8-entry
	/// stat table, so it must be 0 to 7.
	/// </summary>
	internal BlazeEquipment(int index) {
		this.index = index;
		this.type = (EquipmentType)index;
		this.damgeUp = EquipmentInformation.blazeEquipment [index].DamgeUp;
		this.healthUp = EquipmentInformation.blazeEquipment [index].HealthUp;
		this.manaUp = EquipmentInformation.blazeEquipment [index].ManaUp;
		this.speedUp = EquipmentInformation.blazeEquipment [index].SpeedUp;
		this.attackSpeedUp = EquipmentInformation.blazeEquipment [index].AttackSpeedUp;
	}

	/// <summary>
	/// Only the five stat values are set here, and index and type keep their defaults. The static
	/// stat tables in EquipmentInformation are built with this constructor.
	/// </summary>
	internal BlazeEquipment(float damgeUp, float healthUp, float manaUp, float speedUp, float attackSpeedUp) {
		this.damgeUp = damgeUp;
		this.healthUp = healthUp;
		this.manaUp = manaUp;
		this.speedUp = speedUp;
		this.attackSpeedUp = attackSpeedUp;
	}

	/// <summary>
	/// The store layout relies on iconPos and textPos already being set. InstanceEquipmentCost must
	/// create textCost before the colour line can reach it.
	/// </summary>
	internal override void InstanceEquipment() {
		this.icon = Instantiate(EquipmentList.main.blazeEquipment[this.index],
		                        this.iconPos, Quaternion.identity) as GameObject;
		this.text = Instantiate(EquipmentList.main.blazeText[this.index],
		                        this.textPos, Quaternion.identity) as GameObject;
		InstanceEquipmentCost();
		this.textCost.GetComponent<TextMesh>().color = Color.red;
	}
	
	/// <summary>
	/// This overload is for the slot bar. It spawns only the icon at the given position, with no
	/// text or cost.
	/// </summary>
	internal override void InstanceEquipment(Vector3 iconPos) {
		this.iconPos = iconPos;
		this.icon = Instantiate(EquipmentList.main.blazeEquipment[this.index],
		                        this.iconPos, Quaternion.identity) as GameObject;
	}
	
	internal override void SetEquipmentCost() {
		this.cost = EquipmentList.main.blazeCost [this.index];
	}

	/// <summary>
	/// The slot record is written first because RefreshEquipment reads Information.main.Equipment
	/// to decide which piece to build. The stats and texts are refreshed after that.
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
