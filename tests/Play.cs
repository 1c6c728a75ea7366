using UnityEngine;

// Plays the example's scenes as a player does: the scene is loaded, typed commands run, then the
// game's objects and saved data are read.
static class Play
{
	public static void Scene(string _scene, params string[] _commands)
	{
		Program.Start(_scene);
		Do(_commands);
	}

	public static void Do(params string[] _commands)
	{
		foreach (string _command in _commands)
		{
			Program.Do(_command);
		}
	}

	// A scene object by name, active or not.
	public static GameObject Find(string _name)
	{
		return Host.objects.Find(_o => _o.name == _name);
	}

	public static T Find<T>(string _name) where T : Component
	{
		return Find(_name).GetComponent<T>();
	}

	public static PrefData data { get { return PlayerPref.identity().prefData; } }

	public static bool Logged(string _text)
	{
		return Host.log.Exists(_l => _l.Contains(_text));
	}

	// The last frame's GUI drew this text (or texture name).
	public static bool Drawn(string _text)
	{
		return Host.gui.Exists(_d => _d.text == _text);
	}

	// How much of a day gift's kind the data holds: the gold, the coins or the item.
	public static int Holds(PrefData _data, DayGiftBox.GiftType _type)
	{
		return _type == DayGiftBox.GiftType.Gold ? _data.gold : _type == DayGiftBox.GiftType.Coin ? _data.coins : _data.GetItem((int)_type);
	}
}
