using System.Collections.Generic;
using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The alliance's territory buildings by building type.
/// </summary>
public class AllianceTerritoryProxy : Proxy
{
	public new const string NAME = "AllianceTerritoryProxy";

	public Dictionary<int, List<AllianceBuildingResultVO>> buildings = new Dictionary<int, List<AllianceBuildingResultVO>>();

	public AllianceTerritoryProxy() : base(NAME) {}

	public static AllianceTerritoryProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as AllianceTerritoryProxy; }
	}

	/// <summary>The reply holds every building of these types, so their lists are replaced.</summary>
	public void SeedTerritoryInfo(AllianceBuildingResponseVO info, int[] types)
	{
		foreach (int type in types)
			buildings[type] = new List<AllianceBuildingResultVO>();
		SeedTerritoryInfo(info, 0);
	}

	/// <summary>
	/// Each building replaces the held one with the same object id, or is added; 0 takes each
	/// building's own type.
	/// </summary>
	public void SeedTerritoryInfo(AllianceBuildingResponseVO info, int type)
	{
		if (info == null || info.buildings == null)
			return;
		foreach (AllianceBuildingResultVO b in info.buildings)
		{
			int t = type != 0 ? type : b.building_typeid;
			List<AllianceBuildingResultVO> list;
			if (!buildings.TryGetValue(t, out list))
				buildings[t] = list = new List<AllianceBuildingResultVO>();
			int i = list.FindIndex(h => h.building_objid == b.building_objid);
			if (i >= 0)
				list[i] = b;
			else
				list.Add(b);
		}
	}
}
