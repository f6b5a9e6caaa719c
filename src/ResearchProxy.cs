using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The player's research levels by research id.
/// </summary>
public class ResearchProxy : Proxy
{
	public new const string NAME = "ResearchProxy";

	public Dictionary<string, int> techs = new Dictionary<string, int>();

	public ResearchProxy() : base(NAME) {}

	public static ResearchProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ResearchProxy; }
	}

	/// <summary>Merges the levels in; level 0 removes a research.</summary>
	public void SeedPlayerResearchs(Dictionary<string, int> techs)
	{
		if (techs == null)
			return;
		foreach (KeyValuePair<string, int> kv in techs)
		{
			if (kv.Value == 0)
				this.techs.Remove(kv.Key);
			else
				this.techs[kv.Key] = kv.Value;
		}
	}
}
