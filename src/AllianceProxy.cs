using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The player's alliance, its leader's map position and the position recommended for joining it.
/// </summary>
public class AllianceProxy : Proxy
{
	public new const string NAME = "AllianceProxy";

	/// <summary>Null while the player is in no alliance.</summary>
	public AllianceVO alliance;
	public bool isLeader;

	public AllianceProxy() : base(NAME) {}

	public static AllianceProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as AllianceProxy; }
	}

	public int LeaderX { get; set; }
	public int LeaderY { get; set; }
	public int RecommendX { get; set; }
	public int RecommendY { get; set; }

	/// <summary>A null alliance means the player left it.</summary>
	public void SeedAllianceVO(ApiAlliance alliance, List<object> members, int leaderX, int leaderY)
	{
		this.alliance = alliance == null ? null : new AllianceVO(alliance, members);
		LeaderX = leaderX;
		LeaderY = leaderY;
	}
}
