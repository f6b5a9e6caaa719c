/// <summary>
/// Cost slots from zero: build costs, then heal costs, then items.
/// </summary>
public enum CostConstants
{
	COST_TIME,
	COST_FOOD,
	COST_WOOD,
	COST_STONE,
	COST_ORE,
	COST_TIME_HEAL,
	COST_FOOD_HEAL,
	COST_WOOD_HEAL,
	COST_STONE_HEAL,
	COST_ORE_HEAL,
	COST_ITEM
}
