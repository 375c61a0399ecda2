/*
 * Holds the prefabs, text objects and costs assigned in the Inspector. Awake publishes the
 * component as the static main, and the Equipment subclasses, the dialog and the slot bar read
 * from it. The per-tier lists are indexed by the same slot number as the EquipmentInformation
 * tables, so blazeEquipment[i], blazeText[i] and blazeCost[i] all describe one piece. Awake must
 * run before any code reads main.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentList : MonoBehaviour {

	internal static EquipmentList main;

	public List<GameObject> blazeEquipment;
	public List<GameObject> darknessEquipment;
	public List<GameObject> lightEquipment;

	public List<GameObject> items;

	public List<GameObject> fireBall;
	public List<GameObject> fireArc;
	public List<GameObject> flame;
	public List<GameObject> groundImpact;
	public List<GameObject> dragon;

	public List<GameObject> blazeText;
	public List<GameObject> darknessText;
	public List<GameObject> lightText;

	public List<GameObject> itemText;

	public List<GameObject> fireBallText;
	public List<GameObject> fireArcText;
	public List<GameObject> flameText;
	public List<GameObject> groundImpactText;
	public List<GameObject> dragonText;

	public List<int> blazeCost;
	public List<int> darknessCost;
	public List<int> lightCost;

	public List<int> itemCost;

	public List<int> fireBallCost;
	public List<int> fireArcCost;
	public List<int> flameCost;
	public List<int> groundImpactCost;
	public List<int> dragonCost;

	public GameObject playerEquipmentBorder;
	public GameObject equipmentBorder;
	public GameObject frame;
	public GameObject textMesh;
	public GameObject bar;
	public GameObject arrow;
	public GameObject coin;
	public GameObject heart;
	public GameObject mana;
	public GameObject equipmentInformation;

	private void Awake() {
		main = this;
	}
}
