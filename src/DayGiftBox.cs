using UnityEngine;

/// <summary>
/// Holds the gift kinds of the day gifts, gift codes and shop callbacks.
/// </summary>
public class DayGiftBox : MonoBehaviour {
	/// <summary>
	/// 1-10 are the shop items (ShopScrollView.ItemType), 101 gold and 102 coins; the patches and
	/// the gift boxes are SP items.
	/// </summary>
	public enum GiftType {
		XChange = 1,
		Box,
		Five,
		BarCode,
		VIP01,
		SpeedUp,
		RePlay,
		Magnet,
		Fly,
		FreePlay,
		Gold = 101,
		Coin = 102,
		Patch_Panda = 501,
		Patch_Dog,
		Patch_Cat,
		Patch_Duck,
		GiftBox = 601,
		VIPGiftBox,
		DoubleDayGift
	}
}
