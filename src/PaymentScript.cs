using UnityEngine;

/// <summary>
/// Orders go to the payment channel's plugin; the answer is sent to the named object's method:
/// the order's detail when paid, otherwise the plugin's "FAILED" or "CANCEL".
/// </summary>
public class PaymentScript : MonoBehaviour {
	
	public static PaymentScript paymentScript = null;
	
	void Awake()
	{
		paymentScript = this;
	}
	
	public static PaymentScript identity()
	{
		if(paymentScript)
			return paymentScript;
		return null;
	}
	
	public void CallPaymentWithDetail(string _object, string _method, string _code, string _detail, string _info)
	{
		string _result = CMGAMEPLAUIN.order(_code, _info);
		GameObject.Find(_object).SendMessage(_method, _result == "PAID" ? _detail : _result);
	}
}
