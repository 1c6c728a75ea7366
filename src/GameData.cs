/*
 * Holds global, static state for a game run: score, coins, distance, speed, flags, the replay
 * count and boss kills. Init resets most of it before each level, but Metre is not reset there.
 * The speed methods work against a baseline of 15: a boost sets speed to 30, which blocks
 * SetGameSpeed until AddSpeed(false) ends it. The time scale helpers store one scale so it can be
 * restored after a temporary change.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	/// <summary>
	/// This baseline is used by Init, AddSpeed, SmoothSpeed and GetSpeedOfFrame.
	/// </summary>
	static float DefineGameSpeed = 15.0f;											//设置默认游戏速度
	
	//Game Attr Info
	public static float GameSpeed = 15.0f;											//Define game speed
	public static double Score = 0.0;												//Define Score
	public static int Coins = 0;													//Define Coin
	public static float Metre = 0.0f;												//Define Metre
	public static float Times = 0f;													//Define game time

	//Flag Info
	public static bool GameOver = false;
	public static bool Pause = false;
	public static bool FinishStart = false;
	public static bool HasBoss = false;
	public static int MapType = 0;
	public static int RePlayTime = 0;

	public static int ReplayCoin = 10;
	public static int ReplayCoin2 = 20;

	public static int MainPageFlag = 0;
	public static int CurrentPageFlag = 0;

	public static int[] QuateionId = new int[]{0, 1, 2};
	
	//Time Info
	public static float CurrTimeScale = 1.0f;
	public static float CurrFixedTime = 0.0f;

	//Hero
	public static int killedBoss = 0;

	/// <summary>
	/// The explicit values leave gaps: Shop is 1, Setting is 7, and BarCode through GiftBox are 10
	/// to 13.
	/// </summary>
	public enum PageFlag{
		Main = 0,
		Shop,
		GameRoom = 3,
		Anchiev = 6,
		Setting,
		LuckDrop = 9,
		BarCode,
		MessagePage,
		DayMission,
		GiftBox,
	}

	//Init 多关卡默认初始化
	public static void Init(){
		Score = 0.0;
		Coins = 0;
		RePlayTime = 0;
		GameSpeed = DefineGameSpeed;
		Times = 0f;
		GameOver = false;
		Pause = false;
		FinishStart = false;
		HasBoss = false;
		MapType = 0;
		MainPageFlag = 0;
		CurrentPageFlag = 0;
		CurrFixedTime = 0f;
		killedBoss = 0;
	}
	
	//Add coin 加钱处理
	public static void AddCoin(int _coin){
		// Totals are capped, so 999990 coins plus 20 gives 999999. Negative input lowers the total
		// with no floor.
		Coins = Mathf.Min(Coins + _coin, 999999);
	}

	public static void AddScore(float _score){
		Score += _score;
	}

	//Set metre 设置米数
	public static void SetMetre(float _time){
		// Distance is ten times the value passed, so 12.5 gives 125.
		Metre = Mathf.Min(_time * 10f, 999999.0f);
	}
	
	//Change gameSpeed 改变游戏速度处理
	public static void SetGameSpeed(float _speed){
		// While boosted, outside speed changes are ignored until the boost ends.
		if(!IsSpeedUp()){
			GameSpeed = _speed;
		}
	}

	public static void AddSpeedWith30Sec(){
		// A step is taken only if the result stays at or under 25, so 24 becomes 25 but 24.5 stays
		// 24.5.
		GameSpeed = GameSpeed + 1 > 25f ? GameSpeed : GameSpeed + 1f;
	}

	//加速情况下碰撞障碍
	public static void AddSpeed(bool _add){
		if(_add){
			GameSpeed = 30f;
		}else{
			// Ending a boost from 30 drops the speed to 20; any speed at or below 20 goes back to
			// the baseline.
			GameSpeed = GameSpeed > 20 ? 20 : DefineGameSpeed;
		}
	}

	public static bool IsSpeedUp(){
		// The boost is detected by exact equality with the 30 that AddSpeed assigns.
		return GameSpeed == 30f;
	}
	
	//Get game speed offset of Frame 游戏速度已经帧数比
	public static float GetSpeedOfFrame(){
		// At boost speed this gives 30 / 15 = 2.
		return GameSpeed / DefineGameSpeed;
	}

	//Define replay 复活处理
	public static void RePlay(bool _replay){
		if(_replay){
			RePlayTime++;
		}else{
			RePlayTime = 0;
		}
	}

	//Change Speed With Respwan 复活后设置游戏速度
	public static void SmoothSpeed(bool _smooth){
		GameSpeed = _smooth ? 10f : DefineGameSpeed;
	}

	public static int GetReplayGold(){
		// The first revive costs 10, and every later one costs 20, until RePlay(false) or Init
		// resets the count.
		return RePlayTime > 0 ? ReplayCoin2 : ReplayCoin;
	}

	/// <summary>
	/// The stored scale is the one that SetDefTimeScale restores after SetTimeScale applies a
	/// temporary value.
	/// </summary>
	public static void SaveTimeScale(float _scale){
		CurrTimeScale = _scale;

		Time.timeScale = CurrTimeScale;
	}

	public static void SetTimeScale(float _scale){
		Time.timeScale = _scale;
	}

	public static void SetDefTimeScale(){
		Time.timeScale = CurrTimeScale;
	}


	public static void UpdateTime(float _value){
		CurrFixedTime += _value;
	}

	public static void KillBoss(){
		killedBoss += 1;
	}
	
	public static bool KilledAllBoss(){
		// This is true only at exactly three kills.
		return killedBoss == 3;
	}

	[ContextMenu("Display")]
	public void Display(){
		GameConfig.print("==================");
		GameConfig.print("score " + Score);
		GameConfig.print("coin " + Coins);
		GameConfig.print("replay " + RePlayTime);
		GameConfig.print("speed " + GameSpeed);
		GameConfig.print("gameOver " + GameOver);
		GameConfig.print("pause " + Pause);
		GameConfig.print("start " + FinishStart);
		GameConfig.print("played " + CurrFixedTime);
		GameConfig.print("kill " + killedBoss);
		GameConfig.print("==================");
	}
}
