/// <summary>
/// Matches the resource IDs 1 to 6 of GDS_resources. SLIVER is the silver resource.
/// </summary>
public enum ResourceConstants
{
	FOOD = 1,
	WOOD,
	STONE,
	ORE,
	SLIVER,
	GOLD
}
