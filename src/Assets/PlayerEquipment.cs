using UnityEngine;

/// <summary>
/// Represents one of the eight slots on the player's bar, holding its position, slot index and
/// tier. RefreshEquipment reads the slot's stored tier code from Information.main.Equipment and
/// destroys the previous piece and icon. It then builds the matching piece from the slot index and
/// shows its icon 0.5 in front of the slot, scaled to 80 percent of the shared slot size.
/// </summary>
public class PlayerEquipment : MonoBehaviour {

	/// <summary>
	/// The values 1 to 3 are the tier codes that BuyItem stores. Codes outside this range match no
	/// case in RefreshEquipment.
	/// </summary>
	internal enum PlayerEquipmentType {
		None,
		BlazeEquipment,
		DarknessEquipment,
		LightEquipment
	};

	private Vector3 position;
	private GameObject border;
	private Equipment equipment;
	private PlayerEquipmentType type;
	private int index;

	/// <summary>
	/// PlayerEquipmentManager sets this to one twentieth of the screen width. SetSize scales by it,
	/// so calling SetSize before then gives a zero scale.
	/// </summary>
	internal static float size = 0;

	internal PlayerEquipment(Vector3 position, int index, PlayerEquipmentType type) {
		this.position = position;
		this.index = index;
		this.type = type;
	}

	internal Vector3 Position {
		get {
			return this.position;
		}
		set {
			this.position = value;
		}
	}

	internal GameObject Border {
		get {
			return this.border;
		}
		set {
			this.border = value;
		}
	}

	internal PlayerEquipmentType Type {
		get {
			return this.type;
		}
		set {
			this.type = value;
		}
	}

	internal Equipment PlayerEqu {
		get {
			return this.equipment;
		}
	}

	/// <summary>
	/// The scale is size divided by the current bounds, times ratio. For example, size 1, a sprite
	/// 0.5 wide and ratio 0.8 give a scale of 1.6.
	/// </summary>
	internal static void SetSize(GameObject obj, float ratio) {
		SpriteRenderer rend = obj.GetComponent<SpriteRenderer>();
		obj.transform.localScale = new Vector3(PlayerEquipment.size / rend.bounds.size.x * ratio, PlayerEquipment.size / rend.bounds.size.y * ratio, 1);
	}

	internal void RefreshEquipment() {
		this.type = (PlayerEquipmentType)Information.main.Equipment [this.index];
		if (!ReferenceEquals (this.equipment, null)) {
			Destroy (this.equipment.Icon);
			Destroy (this.equipment);
		}
		switch (this.type) {
		case PlayerEquipmentType.BlazeEquipment:
			this.equipment = new BlazeEquipment (this.index);
			break;
		case PlayerEquipmentType.DarknessEquipment:
			this.equipment = new DarknessEquipment (this.index);
			break;
		case PlayerEquipmentType.LightEquipment:
			this.equipment = new LightEquipment (this.index);
			break;
		}
		if (!ReferenceEquals (this.equipment, null)) {
			// The icon is moved half a unit nearer in z so it draws in front of the slot border.
			this.equipment.InstanceEquipment (new Vector3 (this.position.x, this.position.y, this.position.z - 0.5f));
			PlayerEquipment.SetSize (this.equipment.Icon, 0.8f);
		}
	}
}
