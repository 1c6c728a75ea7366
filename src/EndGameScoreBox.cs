using UnityEngine;

/// <summary>
/// The end-of-round score box: opens the shop view when the round's upgrades need more money.
/// </summary>
public class EndGameScoreBox : MonoBehaviour {
	
	public ShopScrollView shopView;
	
	/// <summary>
	/// Gold opens the shop's Gold page, Coin (and Shop) its Power page.
	/// </summary>
	public void ShowShopBoxWith(ShopScrollView.ShopBoxIndex _index)
	{
		shopView.pageIndex = _index == ShopScrollView.ShopBoxIndex.Gold ? ShopScrollView.PageIndex.Gold : ShopScrollView.PageIndex.Power;
		shopView.show = true;
	}
}
