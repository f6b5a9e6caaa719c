using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Property effects, e.g. of the player's skills. Each source id holds at most one effect, a
/// percentage on one property, read from that source's level table.
/// </summary>
public class PropertyProxy : Proxy
{
	public new const string NAME = "PropertyProxy";

	private class Effect
	{
		public int level;
		public PropertyConstants property;
		public float percent;
	}

	private Dictionary<PropertySourceConstants, Dictionary<int, Effect>> _effects = new Dictionary<PropertySourceConstants, Dictionary<int, Effect>>();

	public PropertyProxy() : base(NAME) {}

	public static PropertyProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as PropertyProxy; }
	}

	/// <summary>Sets the effect of this id at this level, replacing the one of its former level.</summary>
	public void addUpdateEffect(int id, int level, PropertySourceConstants source)
	{
		Effect effect = findEffect(id, level, source);
		Dictionary<int, Effect> map;
		if (!_effects.TryGetValue(source, out map))
		{
			map = new Dictionary<int, Effect>();
			_effects.Add(source, map);
		}
		if (effect == null)
			map.Remove(id);
		else
			map[id] = effect;
	}

	/// <summary>Removes the effect this id holds at this level.</summary>
	public void removeEffect(int id, int level, PropertySourceConstants source)
	{
		Dictionary<int, Effect> map;
		Effect effect;
		if (_effects.TryGetValue(source, out map) && map.TryGetValue(id, out effect) && effect.level == level)
			map.Remove(id);
	}

	/// <summary>
	/// The base value raised by the sum of the percentages on this property, e.g. 100 with +10% and
	/// +5% gives 115. With no effect the base comes back unchanged.
	/// </summary>
	public float GetProperty1(PropertyConstants property, float baseValue)
	{
		float percent = 0;
		foreach (Dictionary<int, Effect> map in _effects.Values)
			foreach (Effect effect in map.Values)
				if (effect.property == property)
					percent += effect.percent;
		return percent == 0 ? baseValue : baseValue * (100 + percent) / 100;
	}

	private Effect findEffect(int id, int level, PropertySourceConstants source)
	{
		Dictionary<string, Dictionary<int, SkillLevelGDS>> table = GDSManager.Instance.skillLevelGDS;
		Dictionary<int, SkillLevelGDS> levels;
		SkillLevelGDS row;
		if (source != PropertySourceConstants.SKILL || table == null || !table.TryGetValue(id.ToString(), out levels)
			|| !levels.TryGetValue(level, out row) || row.PROPERTY == 0)
			return null;
		return new Effect { level = level, property = (PropertyConstants)row.PROPERTY, percent = row.VALUE };
	}
}
