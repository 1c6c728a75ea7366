using UnityEngine;

/// <summary>
/// Game-wide settings: PlayerPrefs keys, the payment channel and its product table, message texts.
/// </summary>
public class GameConfig : MonoBehaviour {
	public const string PLAYERPREFS_TUTORIAL_KEY = "Tutorial";
	public const string PLAYERPREFS_UI_BTNPOINT = "UI_BtnPoint";
	public const string PLAYERPREFS_UI_BTNUPDOWN = "UI_BtnUpDown";
	public const string PLAYERPREFS_ACTOR = "Actor";
	public const string PLAYERPREFS_COINS = "Coins";
	public const string PLAYERPREFS_GOLD = "Gold";
	public const string PLAYERPREFS_BEST = "Best";
	public const string PLAYERPREFS_ITEMS = "Items";
	public const string PLAYERPREFS_SKILLS = "Skills";
	public const string PLAYERPREFS_ACTORS = "Actors";
	public const string PLAYERPREFS_ACHIEVEMENTS = "Achievements";
	public const string PLAYERPREFS_MISSIONS = "Missions";
	public const string PLAYERPREFS_CODES = "Codes";
	public const string PLAYERPREFS_GOLDPACKS = "GoldPacks";

	public static bool DebugMode = false;
	public static bool EnableFlurry = true;
	public static bool ShowGoldBox = true;
	// Column of SHOP_PAYMENT holding the product code for the payment channel (2 is the channel
	// of CMGAMEPLAUIN), and the column holding its description.
	public static int PaymentFlag = 2;
	public static int PAYMENT_INFOR_FLAG = 0;
	// Rows 4-8 are the gold packs of ShopScrollView.gold, 9 the VIP item, 16 the flyer.
	public static string[,] SHOP_PAYMENT = new string[,]{
		{"", "", ""}, {"", "", ""}, {"", "", ""}, {"", "", ""},
		{"20 gold 2.00", "P004", "004"},
		{"50 gold 5.00", "P005", "005"},
		{"100 gold 10.00", "P006", "006"},
		{"200 gold 20.00", "P007", "007"},
		{"300 gold 30.00", "P008", "008"},
		{"VIP 30.00", "P009", "009"},
		{"", "", ""}, {"", "", ""}, {"", "", ""}, {"", "", ""}, {"", "", ""}, {"", "", ""},
		{"Flyer 1.00", "P016", "016"}
	};
	public static string[,] GAME_MESSAGE = new string[,]{
		{"", ""},
		{"兑换码错误", "兑换码已使用"}
	};

	public static int GetDeviceDay() {
		return System.DateTime.Now.Day;
	}

	/// <summary>
	/// Adds a gift to the player's data the way ShopScrollView.Complete does; the caller saves.
	/// </summary>
	public static bool AddGiftWithItemTool(DayGiftBox.GiftType _type, int _count) {
		PrefData _data = PlayerPref.identity().prefData;
		if (_type == DayGiftBox.GiftType.Gold) { return _data.AddGold(_count); }
		if (_type == DayGiftBox.GiftType.Coin) { return _data.AddCoins(_count); }
		if (_type <= DayGiftBox.GiftType.FreePlay) { return _data.AddItem((int)_type, _count); }
		return _data.AddSPItem((int)_type, _count);
	}
}
