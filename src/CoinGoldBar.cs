/*
 * On each physics step, copies coins, gold and, when enabled, the best score from PlayerPref into
 * NumObjectScript counters; ShowBestScore shows or hides the best-score bar and its counter
 * together.
 */
using UnityEngine;

public class CoinGoldBar : MonoBehaviour {
	public NumObjectScript coin;
	public NumObjectScript gold;
	public NumObjectScript score;
	public GuiButton addCoin;
	public GuiButton addGold;
	public Transform bestScorebar;
	public bool showBestScore = true;
	private PlayerPref playerPref;
	
	void Start () {
		playerPref = PlayerPref.identity();		
	}
	
	void FixedUpdate () {
		// Unity's bool test on the object also re-fetches it after it has been destroyed.
		if(!playerPref)
		{
			playerPref = PlayerPref.identity();
		}
		coin.setValue(playerPref.prefData.coins);
		gold.setValue(playerPref.prefData.gold);
		if(score && showBestScore)
		{
			double _score = playerPref.prefData.best;
			// Clamps to six digits for display; for example, a best of 1234567 shows as 999999.
			int num = (int)( _score > 999999 ?999999:_score);
			score.setValue(num);
		}
	}
	
	[ContextMenu("Show")]
	public void Show()
	{
		ShowBestScore(true);
	}
	
	[ContextMenu("Hide")]
	public void Hide()
	{
		ShowBestScore(false);
	}
	
	public void ShowBestScore(bool _show)
	{
		showBestScore = _show;
		bestScorebar.gameObject.SetActiveRecursively(_show);
		if(score)
		{
			score.gameObject.SetActiveRecursively(_show);
		}
	}
}
