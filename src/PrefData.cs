using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's data and the rules of spending it. No spend takes a balance below zero: the call
/// returns false and changes nothing. Each list is one PlayerPrefs string of "key:v1,v2;" entries.
/// </summary>
public class PrefData {
	public int coins;
	public int gold;
	public int best;
	// Shop items (1-10) and SP items (patches, gift boxes) by id.
	private Dictionary<int, int> items = new Dictionary<int, int>();
	private Dictionary<int, SkillData> skills = new Dictionary<int, SkillData>();
	private Dictionary<string, ActorData> actors = new Dictionary<string, ActorData>();
	private Dictionary<int, AchievementData> achievements = new Dictionary<int, AchievementData>();
	private Dictionary<int, DayMissionData> missions = new Dictionary<int, DayMissionData>();
	private Dictionary<string, int> codes = new Dictionary<string, int>();
	private Dictionary<int, int> goldPacks = new Dictionary<int, int>();
	// Upgrade prices of an owned hero by its level.
	private static int[] lvUpCoin = new int[]{0, 5000, 10000, 0, 0};
	private static int[] lvUpGold = new int[]{0, 0, 0, 20, 50};

	public bool AddCoins(int _count) {
		if (coins + _count < 0) { return false; }
		coins += _count;
		return true;
	}
	public bool AddGold(int _count) {
		if (gold + _count < 0) { return false; }
		gold += _count;
		return true;
	}
	/// <summary>
	/// Spends _gold gold on _coins coins; false when the gold is short.
	/// </summary>
	public bool BuyCoins(int _index, int _gold, int _coins) {
		if (!AddGold(-_gold)) { return false; }
		coins += _coins;
		return true;
	}
	public bool IsBuyed(int _index) {
		return goldPacks.ContainsKey(_index);
	}
	public bool BuyGold(int _index, int _count) {
		goldPacks[_index] = 1;
		return AddGold(_count);
	}

	public int GetItem(int _id) {
		int _count;
		items.TryGetValue(_id, out _count);
		return _count;
	}
	public bool AddItem(int _id, int _count) {
		if (GetItem(_id) + _count < 0) { return false; }
		items[_id] = GetItem(_id) + _count;
		return true;
	}
	public bool BuyItem(int _id, int _count) {
		return AddItem(_id, _count);
	}
	public bool AddSPItem(int _id, int _count) {
		return AddItem(_id, _count);
	}

	/// <summary>
	/// Null until the skill's first upgrade.
	/// </summary>
	public SkillData GetSkill(int _id) {
		SkillData _skill;
		skills.TryGetValue(_id, out _skill);
		return _skill;
	}
	/// <summary>
	/// One exp; the fifth makes a star. False at 5 stars.
	/// </summary>
	public bool UpSkill(int _id) {
		SkillData _skill = GetSkill(_id) ?? new SkillData{star = 1};
		if (_skill.star >= 5) { return false; }
		skills[_id] = _skill;
		if (++_skill.exp == 5) {
			_skill.star++;
			_skill.exp = 0;
		}
		return true;
	}

	/// <summary>
	/// Null unless the hero is owned.
	/// </summary>
	public ActorData GetActor(string _name) {
		ActorData _actor;
		actors.TryGetValue(_name, out _actor);
		return _actor;
	}
	/// <summary>
	/// The hero is owned from now on, at level 1.
	/// </summary>
	public void AddActor(string _name) {
		actors[_name] = new ActorData{level = 1};
	}
	public int GetCountOfActor() {
		return actors.Count;
	}
	public int GetLVUPByCoin(int _level) {
		return lvUpCoin[_level];
	}
	public int GetLVUPByGold(int _level) {
		return lvUpGold[_level];
	}

	public AchievementData GetAchievement(int _id) {
		if (!achievements.ContainsKey(_id)) { achievements[_id] = new AchievementData(); }
		return achievements[_id];
	}
	public bool AddAchie(int _id, int _count, bool _replace) {
		AchievementData _achievement = GetAchievement(_id);
		_achievement.count = (_replace ? 0 : _achievement.count) + _count;
		return true;
	}
	/// <summary>
	/// Marks the achievement finished and claimed; false when it was claimed already.
	/// </summary>
	public bool FinishAchievement(int _id) {
		AchievementData _achievement = GetAchievement(_id);
		if (_achievement.geted == 1) { return false; }
		_achievement.finish = 1;
		_achievement.geted = 1;
		return true;
	}

	public DayMissionData GetDayMission(int _index) {
		if (!missions.ContainsKey(_index)) { missions[_index] = new DayMissionData(); }
		return missions[_index];
	}
	public int GetMissionId(int _index) {
		return GetDayMission(_index).id;
	}
	public void SetMissionId(int _id, int _index) {
		GetDayMission(_index).id = _id;
	}
	/// <summary>
	/// Claims the mission's reward; false when it was claimed already.
	/// </summary>
	public bool GetMissionGift(int _index) {
		DayMissionData _mission = GetDayMission(_index);
		if (_mission.geted == 1) { return false; }
		_mission.geted = 1;
		return true;
	}

	/// <summary>
	/// How many times the gift code was used.
	/// </summary>
	public int GetICodeData(string _code) {
		int _count;
		codes.TryGetValue(_code, out _count);
		return _count;
	}
	public void AddICode(string _code, int _count) {
		codes[_code] = GetICodeData(_code) + _count;
	}

	public void Load() {
		coins = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_COINS, 0);
		gold = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_GOLD, 0);
		best = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_BEST, 0);
		Read(GameConfig.PLAYERPREFS_ITEMS, (k, v) => items[int.Parse(k)] = v[0]);
		Read(GameConfig.PLAYERPREFS_SKILLS, (k, v) => skills[int.Parse(k)] = new SkillData{star = v[0], exp = v[1]});
		Read(GameConfig.PLAYERPREFS_ACTORS, (k, v) => actors[k] = new ActorData{level = v[0]});
		Read(GameConfig.PLAYERPREFS_ACHIEVEMENTS, (k, v) => achievements[int.Parse(k)] = new AchievementData{count = v[0], finish = v[1], geted = v[2]});
		Read(GameConfig.PLAYERPREFS_MISSIONS, (k, v) => missions[int.Parse(k)] = new DayMissionData{id = v[0], finish = v[1], geted = v[2]});
		Read(GameConfig.PLAYERPREFS_CODES, (k, v) => codes[k] = v[0]);
		Read(GameConfig.PLAYERPREFS_GOLDPACKS, (k, v) => goldPacks[int.Parse(k)] = v[0]);
		// The free heroes are owned from the start.
		for (int i = 0; i < ActorInforBox.ActorValue.GetLength(0); i++) {
			if (ActorInforBox.ActorValue[i, 2] == "FREE" && GetActor(ActorInforBox.ActorValue[i, 0]) == null) {
				AddActor(ActorInforBox.ActorValue[i, 0]);
			}
		}
	}

	public void Save() {
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_COINS, coins);
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_GOLD, gold);
		PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_BEST, best);
		Write(GameConfig.PLAYERPREFS_ITEMS, items, v => "" + v);
		Write(GameConfig.PLAYERPREFS_SKILLS, skills, v => v.star + "," + v.exp);
		Write(GameConfig.PLAYERPREFS_ACTORS, actors, v => "" + v.level);
		Write(GameConfig.PLAYERPREFS_ACHIEVEMENTS, achievements, v => v.count + "," + v.finish + "," + v.geted);
		Write(GameConfig.PLAYERPREFS_MISSIONS, missions, v => v.id + "," + v.finish + "," + v.geted);
		Write(GameConfig.PLAYERPREFS_CODES, codes, v => "" + v);
		Write(GameConfig.PLAYERPREFS_GOLDPACKS, goldPacks, v => "" + v);
	}

	private static void Read(string _key, Action<string, int[]> _add) {
		foreach (string _entry in PlayerPrefs.GetString(_key, string.Empty).Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries)) {
			string[] _pair = _entry.Split(':');
			_add(_pair[0], Array.ConvertAll(_pair[1].Split(','), int.Parse));
		}
	}

	private static void Write<K, V>(string _key, Dictionary<K, V> _list, Func<V, string> _values) {
		StringBuilder _text = new StringBuilder();
		foreach (KeyValuePair<K, V> _pair in _list) {
			_text.Append(_pair.Key).Append(':').Append(_values(_pair.Value)).Append(';');
		}
		PlayerPrefs.SetString(_key, _text.ToString());
	}
}
