using UnityEngine;

/// <summary>
/// The player's saved data. It is read from PlayerPrefs when this wakes and written back by Save.
/// </summary>
public class PlayerPref : MonoBehaviour {
	private static PlayerPref instance;
	public PrefData prefData;
	/// <summary>
	/// The chosen hero, a prefab name under Resources/Actor.
	/// </summary>
	public string actorName;

	public static PlayerPref identity() {
		return instance;
	}

	void Awake() {
		instance = this;
		prefData = new PrefData();
		prefData.Load();
		actorName = PlayerPrefs.GetString(GameConfig.PLAYERPREFS_ACTOR, ActorInforBox.ActorValue[0, 0]);
	}

	public void Save() {
		prefData.Save();
		PlayerPrefs.SetString(GameConfig.PLAYERPREFS_ACTOR, actorName);
	}
}
