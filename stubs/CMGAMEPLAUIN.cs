// Stand-in for the payment channel's plugin (billing and quit). No billing service is reached:
// every order answers "FAILED". Only a test's own code may set testAnswer ("PAID" or "CANCEL").
using UnityEngine;

public class CMGAMEPLAUIN {
	
	public static string testAnswer = "FAILED";
	
	public static bool inited()
	{
		return true;
	}
	
	public static void quit()
	{
		Application.Quit();
	}
	
	public static string order(string _code, string _info)
	{
		Debug.Log("Payment order " + _code + " (" + _info + "): " + testAnswer);
		return testAnswer;
	}
}
