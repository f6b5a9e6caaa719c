using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;

/// <summary>
/// The kingdoms (game servers) the player knows.
/// </summary>
public class ServerProxy : Proxy
{
	public new const string NAME = "ServerProxy";

	public List<ServerVO> servers = new List<ServerVO>();

	public ServerProxy() : base(NAME) {}

	public static ServerProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ServerProxy; }
	}

	/// <summary>The player's own kingdom, GKGameVO.kid; one not listed is named by its number.</summary>
	public ServerVO GetSelfServerVO()
	{
		ServerVO vo = servers.Find(s => s.kid == GKGameVO.kid);
		return vo ?? new ServerVO { kid = GKGameVO.kid, kingdomName = "#" + GKGameVO.kid };
	}
}
