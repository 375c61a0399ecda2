/*
 * A light-type store slot whose stat boosts come from EquipmentInformation.lightEquipment at its
 * slot index; the slot index also serves as its EquipmentType. Buying it stores the given type in
 * the player's equipment at this slot's type, then refreshes the player equipment and the health
 * and mana texts, whose totals depend on equipped items.
 */
using UnityEngine;

public class LightEquipment : Equipment {
  internal LightEquipment(int index) {
    this.index = index;
    type = (EquipmentType)index;
    damgeUp = EquipmentInformation.lightEquipment[index].DamgeUp;
    healthUp = EquipmentInformation.lightEquipment[index].HealthUp;
    manaUp = EquipmentInformation.lightEquipment[index].ManaUp;
    speedUp = EquipmentInformation.lightEquipment[index].SpeedUp;
    attackSpeedUp = EquipmentInformation.lightEquipment[index].AttackSpeedUp;
  }

  /// <summary>
  /// This constructor sets only the stats, so index and type keep their defaults.
  /// </summary>
  internal LightEquipment(float damgeUp, float healthUp, float manaUp, float speedUp, float attackSpeedUp) {
    this.damgeUp = damgeUp;
    this.healthUp = healthUp;
    this.manaUp = manaUp;
    this.speedUp = speedUp;
    this.attackSpeedUp = attackSpeedUp;
  }

  internal override void InstanceEquipment() {
    icon = Instantiate(EquipmentList.main.lightEquipment[index], iconPos, Quaternion.identity) as GameObject;
    text = Instantiate(EquipmentList.main.lightText[index], textPos, Quaternion.identity) as GameObject;

    InstanceEquipmentCost();
    textCost.GetComponent<TextMesh>().color = Color.yellow;
  }

  /// <summary>
  /// Places only the icon, with no name or cost text, and records its position.
  /// </summary>
  internal override void InstanceEquipment(Vector3 iconPos) {
    this.iconPos = iconPos;
    icon = Instantiate(EquipmentList.main.lightEquipment[index], iconPos, Quaternion.identity) as GameObject;
  }

  internal override void SetEquipmentCost() {
    cost = EquipmentList.main.lightCost[index];
  }

  internal override void BuyItem(int type) {
    SoundManager.main.PlaySound(StoreSoundList.main.bought);
    Information.main.Equipment[(int)this.type] = type;
    PlayerEquipmentManager.main.Equipment[(int)this.type].RefreshEquipment();
    Information.main.RefreshPlayerEquipment((int)this.type);
    HealthFrame.RefreshHealthText();
    ManaFrame.RefreshManaText();
  }
}
