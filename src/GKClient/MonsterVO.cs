using SELSAVIO.I18N;

namespace GKClient
{
	/// <summary>A map monster or object of GDS_monster; type 2 is a fog tower, 3 a merchant, 4 a merchant station.</summary>
	public class MonsterVO
	{
		public long id;
		public int typeId;
		public int type;
		public string name = "";
		public string desc = "";

		public MonsterVO(long id, int typeId)
		{
			this.id = id;
			this.typeId = typeId;
			MonsterGDS gds;
			if (GDSManager.Instance.monsterGDS.TryGetValue(typeId, out gds))
			{
				type = gds.TYPE;
				name = I18n.T("monster.name." + gds.NAME);
				desc = I18n.T(gds.DESC);
			}
		}
	}
}
