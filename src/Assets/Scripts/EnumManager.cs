public enum SkillType
{
	FireBall,
	FireArc,
	Flame,
	GroundImpact,
	DragonGround
}
