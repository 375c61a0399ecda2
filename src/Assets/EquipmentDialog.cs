/*
 * Shows the popup for the store entry held in FrameManager.main.EquipmentPicking. Start scales the
 * sprite to half the screen width and three quarters of its height. It then places the picked icon
 * with a border near the top, puts the description below it, and passes the dialog's Buy and
 * Cancel children to StoreTouches. The static Buy checks coins first and then whether the piece is
 * already equipped. Otherwise it deducts the cost and calls BuyItem with a tier code from 1 to 4.
 * Every path through Buy ends in Cancel, which destroys the dialog referenced by
 * FrameManager.main.PickDialog.
 */
using UnityEngine;

public class EquipmentDialog : MonoBehaviour {

	private float width;
	private float height;
	private Transform tf;

	public EquipmentDialog () {}

	private void Start() {
		this.tf = transform;
		SetSize();
		CreateEquipment();
		CreateText();
		AddEvent();
	}

	/// <summary>
	/// The scale is the target size divided by the sprite's current size. For example, with a
	/// screen 20 units wide and a sprite 5 wide, width becomes 10 and the x scale becomes 2.
	/// </summary>
	private void SetSize() {
		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		float olderWidth = rend.bounds.size.x;
		float olderHeight = rend.bounds.size.y;
		this.width = Background.main.WorldScreenWidth / 2;
		this.height = Background.main.WorldScreenHeight * 3 / 4;
		this.tf.localScale = new Vector3(width / olderWidth, height / olderHeight, 1);
	}

	private void CreateEquipment() {
		// The coordinates are absolute, not offset by the dialog's own x and y. The icon sits 1.5
		// below the top edge and one unit nearer in z, so it draws in front.
		Vector3 pos = new Vector3(0, height / 2 - 1.5f, tf.position.z - 1);
		GameObject obj = Instantiate(FrameManager.main.EquipmentPicking.Icon, pos, Quaternion.identity) as GameObject;
		GameObject brd = Instantiate(EquipmentList.main.equipmentBorder, pos, Quaternion.identity) as GameObject;
		SpriteRenderer rend = brd.GetComponent<SpriteRenderer>();
		float olderWidth = rend.bounds.size.x;
		float olderHeight = rend.bounds.size.y;
		// The border is scaled to 1.05 times the icon size so it shows just beyond the icon's
		// edges.
		brd.transform.localScale = new Vector3(FrameManager.main.EquipmentPicking.IconSize / olderWidth * 1.05f, FrameManager.main.EquipmentPicking.IconSize / olderHeight * 1.05f, 1);
		obj.transform.parent = this.tf;
		brd.transform.parent = this.tf;
	}

	private void CreateText() {
		// The text is placed below the icon: half the icon size plus 2.5 under the icon's row.
		Vector3 pos = new Vector3(0, height / 2 - FrameManager.main.EquipmentPicking.IconSize / 2 - 2.5f, tf.position.z - 1);
		GameObject obj = Instantiate(EquipmentList.main.textMesh, pos, Quaternion.identity) as GameObject;
		if (FrameManager.main.EquipmentPicking is BlazeEquipment) {
			obj.GetComponent<TextMesh> ().text = EquipmentInformation.blaze [FrameManager.main.EquipmentPicking.Index];
		} else if (FrameManager.main.EquipmentPicking is DarknessEquipment) {
			obj.GetComponent<TextMesh> ().text = EquipmentInformation.darkness [FrameManager.main.EquipmentPicking.Index];
		} else if (FrameManager.main.EquipmentPicking is LightEquipment) {
			obj.GetComponent<TextMesh> ().text = EquipmentInformation.light [FrameManager.main.EquipmentPicking.Index];
		} else {
			// Item texts depend on the current damage and skill levels. They are rebuilt here
			// before item[] is read, and stay null until the first rebuild.
			EquipmentInformation.RefreshDamageItem ();
			obj.GetComponent<TextMesh> ().text = EquipmentInformation.item [FrameManager.main.EquipmentPicking.Index];
		}
		obj.GetComponent<TextMesh>().color = Color.black;
		obj.transform.parent = this.tf;
	}

	private void AddEvent() {
		// FindChild searches only direct children, so the dialog prefab needs children named "Buy"
		// and "Cancel".
		StoreTouches.main.BuyBtn = this.tf.FindChild("Buy").gameObject;
		StoreTouches.main.CancelBtn = this.tf.FindChild("Cancel").gameObject;
	}

	/// <summary>
	/// The note and the sound only start when the note is hidden, so repeated taps don't retrigger
	/// them. The dialog closes even after a failed purchase.
	/// </summary>
	internal static void Buy() {
		if (FrameManager.main.EquipmentPicking.Cost > Information.main.Coin) {
			if (!TextNote.main.Rend.enabled) {
				TextNote.main.Rend.enabled = true;
				TextNote.main.Tm.text = EquipmentInformation.notEnoughGold;
				SoundManager.main.PlaySound(StoreSoundList.main.cannotBuy);
			}
			// not enough gold
		} else if (Equipped ()) {
			if (!TextNote.main.Rend.enabled) {
				TextNote.main.Rend.enabled = true;
				TextNote.main.Tm.text = EquipmentInformation.equipped;
				SoundManager.main.PlaySound(StoreSoundList.main.cannotBuy);
			}
			// the item has been equipped
		} else {
			// The coins are deducted, then saved and shown before the item is applied.
			Information.main.Coin -= FrameManager.main.EquipmentPicking.Cost;
			Information.main.RefreshCoin();
			CoinFrame.RefeshCoin ();
			// The codes match PlayerEquipmentType: 1 is Blaze, 2 is Darkness and 3 is Light. Any
			// other class gets 4.
			if (FrameManager.main.EquipmentPicking is BlazeEquipment) {
				FrameManager.main.EquipmentPicking.BuyItem (1);
			} else if (FrameManager.main.EquipmentPicking is DarknessEquipment) {
				FrameManager.main.EquipmentPicking.BuyItem (2);
			} else if (FrameManager.main.EquipmentPicking is LightEquipment) {
				FrameManager.main.EquipmentPicking.BuyItem (3);
			} else {
				FrameManager.main.EquipmentPicking.BuyItem (4);
			}
		}
		Cancel ();
	}

	/// <summary>
	/// This is true only when the slot's stored code equals the picked piece's tier. Any other
	/// class falls through to false.
	/// </summary>
	private static bool Equipped() {
		if (FrameManager.main.EquipmentPicking is BlazeEquipment && 
			Information.main.Equipment [(int)FrameManager.main.EquipmentPicking.Type]==1) {
			return true;
		} else if (FrameManager.main.EquipmentPicking is DarknessEquipment && 
			Information.main.Equipment [(int)FrameManager.main.EquipmentPicking.Type]==2) {
			return true;
		} else if (FrameManager.main.EquipmentPicking is LightEquipment && 
			Information.main.Equipment [(int)FrameManager.main.EquipmentPicking.Type]==3) {
			return true;
		}
		return false;
	}

	internal static void Cancel() {
		// The reference is cleared before Destroy so FrameManager no longer points at the dialog.
		GameObject obj = FrameManager.main.PickDialog;
		FrameManager.main.PickDialog = null;
		Destroy (obj);
	}
}
