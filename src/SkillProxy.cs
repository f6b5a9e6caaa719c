/*
 * Keeps the player's learned skills split into two level maps by the type found in
 * GDSManager.skillGDS, plus a catalogue of SkillVO objects for each skill id and level, built from
 * GDSManager.skillLevelGDS. SeedPlayerSkills merges incoming levels and ResetPlayerSkills replaces
 * them. Both go through SeedPlayerSkill, which updates a map and adds or removes the matching
 * PropertyProxy effect, then recompute the point totals and send player_skill_change. isSkillLock
 * reads the catalogue, so SeedGdsSkills must run before it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKClient;
using GKServer;
using SELSAVIO.MVC;
using SELSAVIO.Net.ServerPacket;
using LitJson;
using SELSAVIO.I18N;
/// <summary>
/// 技能
/// </summary>
public class SkillProxy : Proxy {

	public const string NAME = "SkillProxy";
	//普通技能
	public const int SKILLTYPE_NORMAL = 1;
	//怪物技能
	public const int SKILLTYPE_MONSTER = 2;
	
	private Dictionary<string,Dictionary<int,SkillVO>> _gdsSkills;
	/// <summary>
	/// These two maps hold learned skills as id to level, normal and monster types apart; an entry
	/// exists only while its level is non-zero, because SeedPlayerSkill removes it at 0.
	/// </summary>
	private Dictionary<string,int> _playerNormalSkills;
	private Dictionary<string,int> _playerMonsterSkills;
	//普通技能点数，指以你普技能中学过的技能，计算出的等级总和。
	public int normalSkillPoints;
	//怪物技能点数，指以你怪技能中学过的技能，计算出的等级总和。
	public int monsterSkillPoints;

	public SkillProxy() : base(NAME) {
		_gdsSkills = new Dictionary<string, Dictionary<int, SkillVO>>();
		_playerNormalSkills = new Dictionary<string, int>();
		_playerMonsterSkills = new Dictionary<string, int>();
	}
	
	/// <summary>Called when the proxy instance is registered</summary>
	public override void OnRegister() {}
	/// <summary>Called when the proxy instance is removed</summary>
	public override void OnRemove() {}
	public static SkillProxy Instance	{
		get	{ return Facade.Instance.RetrieveProxy(NAME) as SkillProxy;	}
	}

	/// <summary>
	/// Null or empty input removes every skill and its effect; otherwise entries are merged into
	/// what is already held, not replaced. The point totals are always recomputed from both maps,
	/// e.g. normal skills {a:2, b:1} give normalSkillPoints 3.
	/// </summary>
	public void SeedPlayerSkills(Dictionary<string,int> skills){
		if(skills==null || skills.Count==0){
			// Keys are copied first because SeedPlayerSkill(id,0) removes each entry from the
			// dictionary being walked; these calls also drop each skill's effect before the maps
			// are cleared.
			foreach(string id in new List<string>(_playerNormalSkills.Keys)){
				SeedPlayerSkill(id,0);
			}
			foreach(string id in new List<string>(_playerMonsterSkills.Keys)){
				SeedPlayerSkill(id,0);
			}
			_playerNormalSkills.Clear();
			_playerMonsterSkills.Clear();
		}else{
			foreach(KeyValuePair<string,int> pair in skills){
				SeedPlayerSkill(pair.Key,pair.Value);
			}
		}
		normalSkillPoints = 0;
		monsterSkillPoints = 0;
		foreach(int lvl in _playerNormalSkills.Values){
			normalSkillPoints += lvl;
		}
		foreach(int lvl in _playerMonsterSkills.Values){
			monsterSkillPoints += lvl;
		}
		SendNotification(new DefaultNotication("player_skill_change"));
	}

	/// <summary>
	/// Sets one skill's level in the map for its type, with 0 meaning unlearned, and keeps
	/// PropertyProxy in step. E.g. held at 2 and set to 0 removes the entry and calls
	/// removeEffect(id,2); an unheld skill set to 3 is added with addUpdateEffect(id,3); an
	/// unchanged level makes no effect call. The id must parse with Convert.ToInt32 whenever an
	/// effect call is made.
	/// </summary>
	public void SeedPlayerSkill(string id,int level){
		int type = getSkillType(id);
		Dictionary<string,int> skillMap = null;
		if(type==SKILLTYPE_NORMAL){
			skillMap = _playerNormalSkills;
		}else if(type==SKILLTYPE_MONSTER){
			skillMap = _playerMonsterSkills;			
		}
		int oldLevel = 0;
		if(skillMap.ContainsKey(id)){
			oldLevel = skillMap[id];
			if(level ==0){
				skillMap.Remove(id);
			}else{
				skillMap[id] = level;
			}
		}else{
			if(level!=0){
				skillMap.Add(id,level);
			}
		
		}

		if(oldLevel != level){
			if(level!=0){ //add
				PropertyProxy.Instance.addUpdateEffect(Convert.ToInt32(id),level,PropertySourceConstants.SKILL);
			}else if(oldLevel!=0){ //remove
				PropertyProxy.Instance.removeEffect(Convert.ToInt32(id),oldLevel,PropertySourceConstants.SKILL);
			}
		}
	}

	/// <summary>
	/// Makes the held skills equal to the given map, where SeedPlayerSkills only merges, so skills
	/// must not be null. E.g. held {a:2,b:1} and input {a:3,c:1}: a goes to 3, b is removed, c is
	/// added, and if all are normal, normalSkillPoints is 4.
	/// </summary>
	public void ResetPlayerSkills(Dictionary<string,int> skills){
		List<string> removed = new List<string>();
		
		// Walks a snapshot because SeedPlayerSkill may change or remove entries; absent ids are
		// only collected here and removed after both maps are scanned.
		foreach(KeyValuePair<string,int> pair in new List<KeyValuePair<string,int>>(_playerNormalSkills)){
			if(skills.ContainsKey(pair.Key)){
				int newLevel = skills[pair.Key];
				if(newLevel != pair.Value){
					SeedPlayerSkill(pair.Key,newLevel);
				}
			}else{
				removed.Add(pair.Key);
			}
		}

		foreach(KeyValuePair<string,int> pair in new List<KeyValuePair<string,int>>(_playerMonsterSkills)){
			if(skills.ContainsKey(pair.Key)){
				int newLevel = skills[pair.Key];
				if(newLevel != pair.Value){
					SeedPlayerSkill(pair.Key,newLevel);
				}
			}else{
				removed.Add(pair.Key);
			}
		}

		//去掉的玩家技能
		foreach(string id in removed){
			SeedPlayerSkill(id,0);
		}
		// Skills the player did not hold before are added.
		foreach(KeyValuePair<string,int> pair in skills){
			// Ids missing from both maps are new; an input level of 0 adds nothing, since
			// SeedPlayerSkill ignores 0 for unheld skills.
			if(!_playerNormalSkills.ContainsKey(pair.Key) && !_playerMonsterSkills.ContainsKey(pair.Key)){
				SeedPlayerSkill(pair.Key,pair.Value);
			}
		}
		normalSkillPoints = 0;
		monsterSkillPoints = 0;
		foreach(int lvl in _playerNormalSkills.Values){
			normalSkillPoints += lvl;
		}
		foreach(int lvl in _playerMonsterSkills.Values){
			monsterSkillPoints += lvl;
		}
		SendNotification(new DefaultNotication("player_skill_change"));
	}

	/// <summary>
	/// Returns the live map, so changes made through it skip the effect calls and the point totals.
	/// </summary>
	public Dictionary<string,int> getPlayerNormalSkills(){
		return _playerNormalSkills;
	}

	public bool isPlayerNormalSkill(string id){
		return _playerNormalSkills.ContainsKey(id);
	}

	public int getPlayerNormalSkillLevel(string id){
		if(_playerNormalSkills.ContainsKey(id)){
			return _playerNormalSkills[id];
		}
		return 0;
	}

	public Dictionary<string,int> getPlayerMonsterSkills(){
		return _playerMonsterSkills;
	}

	public bool isPlayerMonsterSkill(string id){
		return _playerMonsterSkills.ContainsKey(id);		
	}


	public int getPlayerMonsterSkillLevel(string id){
		if(_playerMonsterSkills.ContainsKey(id)){
			return _playerMonsterSkills[id];
		}
		return 0;		
	}

	public int getPlayerSkillLevel(string id){
		int type = getSkillType(id);
		if(type == SKILLTYPE_NORMAL){
			return Instance.getPlayerNormalSkillLevel(id);
		}else if(type == SKILLTYPE_MONSTER){
			return Instance.getPlayerMonsterSkillLevel(id);
		}
		return 0;
		
	}

	//从游戏数据中加载技能库
	public void SeedGdsSkills(){

		Dictionary<string,Dictionary<int,SkillLevelGDS>> gskills = GDSManager.Instance.skillLevelGDS;

		Dictionary<int,SkillVO> skills = null;
		foreach(KeyValuePair<string,Dictionary<int,SkillLevelGDS>> pair in gskills){
			skills = new Dictionary<int, SkillVO>();
			foreach(KeyValuePair<int,SkillLevelGDS> levelPair in pair.Value){
				
				skills.Add(levelPair.Key, new SkillVO(pair.Key,levelPair.Key));
			}
			// Dictionary.Add throws ArgumentException on a repeated id, so a second call fails
			// while _gdsSkills still holds entries.
			_gdsSkills.Add(pair.Key,skills);
		}

	}

	public Dictionary<string,Dictionary<int,SkillVO>> getAllSkillGds(){
		return _gdsSkills;
	}

	public SkillVO getSkillVO(string id,int level){
		// An unlearned skill (level 0) reads its level-1 data; an unknown id gives null, and a
		// known id without that level throws KeyNotFoundException.
		if(level==0){
			level = 1;
		}
		if(_gdsSkills.ContainsKey(id)){			
			return _gdsSkills[id][level];
		}
		return null;
	}

	/// <summary>
	/// 是否锁定此技能 ，有些技能是作为其它技能的先决条件的，普通技能有2级，如果前置某个技能满2级后，才能学
	/// </summary>
	/// <returns><c>true</c>, if skill is locked，不可以被学, <c>false</c> unlock 可以被学</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="level">Level.</param>
	public bool isSkillLock(string id,int level){
		bool isLock = false;
		// Only an unlearned skill can be locked. Each of up to two prerequisites counts unless its
		// id is 0 or its required level is 0 or less. It locks the skill when the player's level
		// in it is lower, e.g. required 2 but held at 1 gives true.
		if(level==0){
			SkillVO svo = Instance.getSkillVO(id,level+1); //找当前技能的下一级的先决条件
			if(svo.reqSkill1!=0){
				int requiredLevel = svo.reqSkill1Lv;
				if(requiredLevel > 0){
					int playerLevel = Instance.getPlayerSkillLevel(svo.reqSkill1.ToString());
					if(playerLevel < requiredLevel){
						isLock = true;
					}
				}
			}
			if(svo.reqSkill2!=0){
				int requiredLevel = svo.reqSkill2Lv;
				if(requiredLevel > 0){
					int playerLevel = Instance.getPlayerSkillLevel(svo.reqSkill2.ToString());
					if(playerLevel < requiredLevel){
						isLock = true;
					}	
				}
			}		
		}
		return isLock;
	}


	public int getSkillType(string id){
		if(GDSManager.Instance.skillGDS.ContainsKey(id)){
			return GDSManager.Instance.skillGDS[id].TYPE;
		}
		return SKILLTYPE_NORMAL;
	}

	public string getSkillDesc(string id){
		// Description and max level come from the level-1 entry, which must exist for every
		// catalogued id.
		if(_gdsSkills.ContainsKey(id)){
			return _gdsSkills[id][1].desc;
		}
		return "None";
	}

	public int getSkillMaxLevel(string id){
		if(_gdsSkills.ContainsKey(id)){
			return _gdsSkills[id][1].maxLevel;
		}
		return 0;
	}

	public Texture2D loadIcoTexture(SkillVO skill){
		if(skill==null){
			return null;
		}
		Texture2D tex = Resources.Load<Texture2D>(skill.getIcoPath());
		if(tex==null){
			tex = Resources.Load<Texture2D>(getDefaultIcoPath);
		}
		return tex;
	}

	 public string getDefaultIcoPath{
		 get{
			return "Textures/skill/ico/skill_ico_1001";
		 }
	 }

	/// <summary>
	/// Matches a roman-numeral suffix on the upper-cased name, so case is ignored: 'Fire.ii' gives
	/// 2 and '.V' gives 5. '.ADVANCE' anywhere in the name also gives 2, and any other name gives
	/// 0.
	/// </summary>
	public int getGrade(string name){
		int grade = 0;
		string uname = name.ToUpper();
		if(uname.EndsWith(".V")){
			grade = 5;
		}else if(uname.EndsWith(".IV")){
			grade = 4;
		}else if(uname.EndsWith(".III")){
			grade = 3;
		}else if(uname.EndsWith(".II")||uname.Contains(".ADVANCE")){
			grade = 2;
		}else if(uname.EndsWith(".I")){
			grade = 1;
		}
		return grade;
	}
}
