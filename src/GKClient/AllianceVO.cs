/*
 * Holds an alliance's server record, its members as the very list passed in rather than a copy,
 * and its titles, which begin as an empty list.
 */
using System.Collections.Generic;
using GKServer;

namespace GKClient
{
	public class AllianceVO
	{
		public ApiAlliance info;
		public List<object> members;
		public List<ApiAllianceTitle> titles = new List<ApiAllianceTitle>();

		public AllianceVO(ApiAlliance info, List<object> members)
		{
			this.info = info;
			this.members = members;
		}

		/// <summary>The list replaces the held titles; null clears them.</summary>
		public void SeedTitleList(List<ApiAllianceTitle> titles)
		{
			this.titles = titles ?? new List<ApiAllianceTitle>();
		}
	}
}
