/// <summary>Which kingdom the player belongs to (kid) and which one is on screen (CurrentKid).</summary>
public static class GKGameVO
{
	public static int kid;
	public static int CurrentKid;
}
