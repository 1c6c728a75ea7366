/*
 * OnGUI shows the accelerometer y reading as a label, and Update stores the Horizontal input axis
 * in a field and logs it each frame. Three callback delegate types are declared: no argument, a
 * phase string, a detail string.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
	#region callback
	public delegate void CallBack();

	public delegate void CallBackWithPhase(string Phase);
	
	public delegate void CallBackWithDetail(string Detail);
	#endregion
	
	public float percent = 100;
	public float maxValue = 100;
	public float defultScaleX;
	bool inited = false;
	
	public Camera GUI3DCam;
	
	private float AxisRotationH = 0;			//左右
	
	void OnGUI()
	{
	   GUI.Label(new Rect(50,50,100,50), "" + Input.acceleration.y);
	}

	void Update ()
	{
		// left & right
        AxisRotationH =   Input.GetAxis("Horizontal");
		Debug.Log(Input.GetAxis("Horizontal"));
	}
}
