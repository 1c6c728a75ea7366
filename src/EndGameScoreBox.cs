using UnityEngine;

/// <summary>
/// The end-of-round score box: opens the game's shop, the main page's, which stays loaded under the
/// run, when the round's upgrades need more money.
/// </summary>
public class EndGameScoreBox : MonoBehaviour {
	
	public void ShowShopBoxWith(ShopScrollView.ShopBoxIndex _index)
	{
		Main_TouchController.identity().ShowShopBoxWith(_index);
	}
}
