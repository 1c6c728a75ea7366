using UnityEngine;

/// <summary>
/// The end-of-round score box: opens the game's shop, the main page's, which stays loaded under the
/// run, when the round's upgrades need more money. The round's views are hidden under that shop
/// until the back key closes it. With no main page under the room, nothing opens.
/// </summary>
public class EndGameScoreBox : MonoBehaviour {
	
	private ShopScrollView shopView;
	
	public void ShowShopBoxWith(ShopScrollView.ShopBoxIndex _index)
	{
		Main_TouchController _main = Main_TouchController.identity();
		if(_main == null)
			return;
		_main.ShowShopBoxWith(_index);
		shopView = _main.shopView;
		ShowViews(false);
	}
	
	private void Update()
	{
		if(shopView && shopView.show && Input.GetKeyDown(KeyCode.Escape))
		{
			shopView.show = false;
			ShowViews(true);
		}
	}
	
	private void ShowViews(bool _show)
	{
		foreach(EndGameScrollView _view in ActorScript.identity().endGameViews)
			_view.show = _show;
	}
}
