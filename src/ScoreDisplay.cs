using UnityEngine;

/// <summary>
/// The room's score bar: the round's coins and the owned XChange, magnet and flyer items.
/// </summary>
public class ScoreDisplay : MonoBehaviour
{
	public NumObjectScript coins;
	public NumObjectScript xchange;
	public NumObjectScript magnet;
	public NumObjectScript flyer;
	
	void Start()
	{
		UpdateUI();
	}
	
	public void UpdateUI()
	{
		PrefData _data = PlayerPref.identity().prefData;
		coins.setValue(GameData.Coins);
		xchange.setValue(_data.GetItem((int)ShopScrollView.ItemType.XChange));
		magnet.setValue(_data.GetItem((int)ShopScrollView.ItemType.Magnet));
		flyer.setValue(_data.GetItem((int)ShopScrollView.ItemType.Fly));
	}
}
