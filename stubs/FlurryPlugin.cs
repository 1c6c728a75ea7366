// Stand-in for the Flurry analytics plugin: events are written to the log instead of being sent.
using UnityEngine;
using System.Collections.Generic;

public class FlurryPlugin {
	
	public static void logEvent(string _event, Dictionary<string,string> _params)
	{
		List<string> _list = new List<string>();
		foreach(KeyValuePair<string,string> _pair in _params)
			_list.Add(_pair.Key + "=" + _pair.Value);
		Debug.Log("Flurry " + _event + " " + string.Join(",", _list.ToArray()));
	}
	
	public static void onEndSession()
	{
		Debug.Log("Flurry end session");
	}
}
