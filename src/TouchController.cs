/*
 * Holds a static controller name set through SetControllerName and a static instance that identity
 * returns, or null when unset.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public static TouchController touchController = null;
	public static string controllerName = string.Empty;
	public static void SetControllerName(string _name)
	{
		controllerName = _name;
	}
	public static TouchController identity()
	{
		if( touchController )
		{
			return touchController;
		}
		return null;
	}
}
