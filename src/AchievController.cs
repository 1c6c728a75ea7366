/*
 * Turns stored achievement records into a progress fraction, a display string and finished/claimed
 * flags for the achievement UI. GetAchievData reads the flags from the record of the requested id
 * and takes the counter from one of three places: that record, a paired record picked by
 * GetAchieveId, or the caller. It then lets GetAchievProcess clamp the counter against that id's
 * maximum. Results are left in the public fields rather than returned, so each call overwrites the
 * previous one and callers must read them right after it. UpDateAchievData and FinishAchiev write
 * through prefData, and HasGift scans the id table of AnchievScrollView for a finished entry whose
 * geted flag is not set.
 */
using System;
using UnityEngine;

public class AchievController : MonoBehaviour
{
	/// <summary>
	/// Achievement ids that UpDateAchievData counts. Both count gold spent, which id 4 tallies
	/// (Room_TouchController adds a flyer's 5 gold to it too).
	/// </summary>
	public enum AchievDataType
	{
		/// <summary>
		/// Both names share the value 4, so either one cast to int addresses the same record.
		/// </summary>
		EnergyUp = 4,
		PowerUp = 4
	}
	
	/// <summary>
	/// Display text built by GetAchievProcess as "完成度: count/max (percent%)", or empty for an id it
	/// does not know.
	/// </summary>
	public string processTxt = string.Empty;	//完成度
	public CameraAdjustGUIElementSize _MainAnchievScrollView;
	/// <summary>
	/// Counter of the last queried achievement, clamped to that achievement's maximum.
	/// </summary>
	public int time = 0;
	/// <summary>
	/// Fraction of the maximum reached, from 0 to 1 for non-negative counters.
	/// </summary>
	public float process = 0;
	/// <summary>
	/// True when the stored finish flag is 1 or the counter has reached the maximum.
	/// </summary>
	public bool finish = false;
	/// <summary>
	/// Mirrors the stored geted flag; HasGift reports a gift only while this is false and finish is
	/// true.
	/// </summary>
	public bool geted = false;
	public PlayerPref playerPref = null;

	/// <summary>
	/// Loads the flags and stored counter for _id, then computes progress. Returns false, with all
	/// outputs cleared, when _id has no case in GetAchievProcess.
	/// </summary>
	public bool GetAchievData (int _id)
	{
		if (playerPref == null) {
			playerPref = PlayerPref.identity ();
		}
		//finish 代表完成度, 范围0~1
		//time 表示计数
		//geted 领取
		
		int _achieveId = GetAchieveId (_id);
		AchievementData achieveData = null;
		AchievementData achieveData1 = playerPref.prefData.GetAchievement (_id);
		// For a paired id the flags still come from _id's own record but the counter comes from
		// the partner, so two tiers share one count: with record 0 counting 7, id 1 shows "完成度:
		// 7/1000 (0.7%)".
		if (_achieveId != _id) {
			//特殊ID,部分时候需要根据其他计数值判定完成度
			achieveData = playerPref.prefData.GetAchievement (_achieveId);
			finish = achieveData1.finish == 1;
			geted = achieveData1.geted == 1;
			time = achieveData.count; 
		} else {
			finish = achieveData1.finish == 1;
			geted = achieveData1.geted == 1;
			time = achieveData1.count;
		}
		return GetAchievProcess (_id);
	}

	/// <summary>
	/// The counter is supplied by the caller. As in the other overload, finish and geted are read
	/// from _id itself.
	/// </summary>
	public bool GetAchievData (int _id, int _defValue)
	{
		if (playerPref == null) {
			playerPref = PlayerPref.identity ();
		}
		//finish 代表完成度, 范围0~1
		//geted 领取
		
		int _achieveId = GetAchieveId (_id);
		AchievementData achieveData = null;
		AchievementData achieveData1 = playerPref.prefData.GetAchievement (_id);
		if (_achieveId != _id) {
			//特殊ID,部分时候需要根据其他计数值判定完成度
			achieveData = playerPref.prefData.GetAchievement (_achieveId);
			finish = achieveData1.finish == 1;
			geted = achieveData1.geted == 1;
		} else {
			finish = achieveData1.finish == 1;
			geted = achieveData1.geted == 1;
		}
		// The caller's value replaces any stored count but is still clamped; for ids 24 and 25 it
		// is discarded because those cases recount unlocked actors.
		time = _defValue;
		return GetAchievProcess (_id);
	}

	//返回判定的成就id
	public int GetAchieveId (int _id)
	{
		// Ids 1, 3, 5, 7, 9, 11, 18, 20, 22 and 25 read their counter from the id just below them;
		// every other id, including unknown ones, maps to itself.
		switch (_id) {
		case 1:
			return _id-1;
		case 3:
			return _id-1;
		case 5:
			return _id-1;
		case 7:
			return _id-1;
		case 9:
			return _id-1;
		case 11:
			return _id-1;
		case 18:
			return _id-1;
		case 20:
			return _id-1;
		case 22:
			return _id-1;
		case 25:
			return _id-1;
		default:
			break;
		}
		return _id;
	}

	/// <summary>
	/// Picks the maximum for _id, clamps time to it and fills process and processTxt. For ids 24
	/// and 25 it reads playerPref directly, so playerPref must already have been set by one of the
	/// other entry points.
	/// </summary>
	public bool GetAchievProcess (int _id)
	{
		// Being a float, processMax makes time / processMax a floating-point division in every
		// case that uses it.
		float processMax = 0;
		switch (_id) {
		case 0:
			//kunchong & boss
			processMax = 10;
			// Mathf.Min works on floats here, so the clamped value is cast back to int. For
			// example, time 37 against 50 gives process 0.74 and "37/50 (74%)", while 80 is cut to
			// 50 and shows 100%.
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 1:
			//area
			processMax = 1000;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 2:
			//coins
			processMax = 100000;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 3:
			//brick
			int processTime = 10000000;
			if (time > processTime)
				time = processTime;
			// processTime is an int, so the cast to float is what keeps the division from
			// truncating to 0 for every count below 10,000,000.
			process = Mathf.Min (1.0f, ((float)time / processTime));
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processTime, Math.Round (process * 100, 1));
			break;
		case 4:
			//burst
			processMax = 50;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 5:
			//def
			processMax = 500;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 6:
			//girl
			processMax = 50;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 7:
			//girl
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 8:
			//cannon
			processMax = 10;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 9:
			//Cannon
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 10:
			//brickheart
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 11:
			//Brickheart
			processMax = 1000;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 12:
			//Generator
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 13:
			//Flyer
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 14:
			//Balongeshao
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 15:
			//bulloon
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 16:
			//Heliacrafter
			processMax = 30;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 17:
			//Heliacrafter
			processMax = 10;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 18:
			//antman
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 19:
			//antman
			processMax = 10;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 20:
			//greenhat
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 21:
			//greenhat
			processMax = 10;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 22:
			//Shadowgirl
			processMax = 100;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 23:
			//top10
			processMax = 30;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 24:
			//actorhero & transform
			//特殊成就,需要判定已解锁的不同角色的数目
			processMax = 3;
			// The counter passed in or read from storage is ignored here; progress is the number
			// of unlocked actors from prefData.
			time = playerPref.prefData.GetCountOfActor ();
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 25:
			//actorhero & transform
			//特殊成就,需要判定已解锁的不同角色的数目
			processMax = 5;
			// Same actor count against a maximum of 5, so 4 actors give "4/5 (80%)".
			time = playerPref.prefData.GetCountOfActor ();
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		case 26:
			//Invaders
			processMax = 25;
			time = (int)Mathf.Min (time, processMax);
			process = Mathf.Min (1.0f, time / processMax);
			processTxt = string.Format ("完成度: {0}/{1} ({2}%)", time, processMax, Math.Round (process * 100, 1));
			break;
		default:
			// An id without a case clears every output field and returns false, which makes
			// HasGift skip it.
			time = 0;
			process = 0;
			processTxt = string.Empty;
			finish = false;
			geted = false;
			return false;
		}
		// finish is only raised here. A stored finish flag keeps it true below the maximum;
		// otherwise it becomes true once process is exactly 1, which the clamp guarantees when
		// time reaches processMax. The result is not written back to storage.
		if (!finish) {
			finish = process == 1;
		}
		return true;
	}
	/// <summary>
	/// 更新成就
	/// </summary>
	/// <returns><c>true</c>, if achiev data was updated, <c>false</c> otherwise.</returns>
	/// <param name="_id">成就id</param>
	/// <param name="_count">增加数值</param>
	public bool UpDateAchievData (int _id, int _count = 1)
	{
		if (playerPref == null) {
			playerPref = PlayerPref.identity ();
		}
		// Adds _count (1 by default) to the record of _id through prefData.AddAchie and returns
		// its result; none of the progress fields are refreshed.
		return playerPref.prefData.AddAchie (_id, _count, false);
	}
	//强制设置成就完成为true
	public bool FinishAchiev (int _id)
	{
		if (playerPref == null) {
			playerPref = PlayerPref.identity ();
		}
		return playerPref.prefData.FinishAchievement (_id);
	}
	
	public bool HasGift ()
	{
		if (playerPref == null) {
			playerPref = PlayerPref.identity ();
		}
		// GetLength(0) is the row count of the two-dimensional table. Column 0 of each row holds
		// an achievement id as text, so int.Parse throws on a non-numeric entry.
		int ct = AnchievScrollView.anchiev.GetLength (0);
		for (int n = 0; n < ct; n++) {
			int tId = int.Parse (AnchievScrollView.anchiev [n, 0]);
			if (GetAchievData (tId)) {
				GetAchievProcess (tId);
				// Stops at the first finished entry whose geted flag is not set; an empty table,
				// or no such entry, returns false.
				if (finish && !geted) {
					return true;
				}
			}
		}
		return false;
	}
}
