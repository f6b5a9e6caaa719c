/// <summary>
/// Game properties that skills, research and buffs change. Starts at 1.
/// </summary>
public enum PropertyConstants
{
	HERO_ATTACK_STREAK = 1,
	HERO_STAMINA_COST
}
