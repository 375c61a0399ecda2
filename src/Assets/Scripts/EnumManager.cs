/// <summary>
/// Defines skill and equipment kinds; each member's value is its zero-based position.
/// </summary>
public enum SkillType
{
	FireBall,
	FireArc,
	Flame,
	GroundImpact,
	DragonGround
}

public enum EquipmentType
{
	Hat,
	Robe,
	Bracelet,
	Glove,
	Pants,
	Belt,
	Shoes,
	Weapon
}
