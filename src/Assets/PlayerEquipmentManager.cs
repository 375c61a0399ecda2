/*
 * Builds the player's eight-slot bar. Awake publishes main. Start sets the shared slot size, then
 * spaces the slot positions evenly along the bottom of the screen. It then spawns a border and
 * loads the current piece for each slot, and refreshes the health and mana texts last.
 */
using UnityEngine;

public class PlayerEquipmentManager : MonoBehaviour {

	internal static PlayerEquipmentManager main;
	
	public float offset;
	private PlayerEquipment[] equipment = new PlayerEquipment[8];
	
	internal PlayerEquipment[] Equipment {
		get {
			return this.equipment;
		}
	}
	
	private void Awake() {
		main = this;
	}
	
	private void Start() {
		SetSize();
		SetPos();
		InstancePlayerEquipment();
		HealthFrame.RefreshHealthText();
		ManaFrame.RefreshManaText ();
	}
	
	private void SetSize() {
		PlayerEquipment.size = Background.main.WorldScreenWidth / 20;
	}
	
	private void SetPos() {
		float xpos;
		// This is the total bar width. For example, with size 1, offset 0.2 and 8 slots, the width
		// is 1.2 × 8 − 0.2 = 9.4. The slot centres then run from −4.2 to 4.2 in steps of 1.2.
		float width = (PlayerEquipment.size + this.offset) * this.equipment.Length - this.offset;
		for (int i = 0; i < this.equipment.Length; ++i) {
			xpos = -width / 2 + PlayerEquipment.size / 2 + (PlayerEquipment.size + this.offset) * i;
			// Each slot sits 0.8 units above the bottom edge of the screen and starts with no
			// tier.
			this.equipment[i] = new PlayerEquipment(new Vector3(xpos, -Background.main.WorldScreenHeight / 2 + 0.8f, 0),
			                                        i, PlayerEquipment.PlayerEquipmentType.None);
		}
	}
	
	private void InstancePlayerEquipment() {
		foreach (PlayerEquipment eqp in this.equipment) {
			// A ratio of 1 scales each border to the full slot size. The border is neither stored
			// nor parented.
			PlayerEquipment.SetSize (Instantiate (EquipmentList.main.playerEquipmentBorder,
			                                      eqp.Position, Quaternion.identity) as GameObject, 1);
			eqp.RefreshEquipment();
		}
	}
}
