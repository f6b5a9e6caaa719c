using System.Collections.Generic;

namespace GKClient
{
	public class PlayerVO
	{
		public long id;
		public string name;
		public int avatar;
		public int level;
		public long exp;
		public long power;
		public int vip;
		/// <summary>Player states, e.g. 5 = cave monster advanced mode is active.</summary>
		public List<int> states = new List<int>();
		public bool fteComplete;
		/// <summary>Server time when the chat ban ends; 0 when not banned.</summary>
		public int silenceEndTime;
	}
}
