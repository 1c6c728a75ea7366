/*
 * SendMsg sends Received up the parent chain; each receiver logs its own object's name.
 */
using UnityEngine;

public class SendUp : MonoBehaviour
{
	public SendUp()
	{
	}
	
	[ContextMenu("SendMsg")]
	public void SendMsg()
	{
		SendMessageUpwards("Received",null,SendMessageOptions.RequireReceiver);
	}
	
    public void Received()
	{
		Debug.Log(transform.name);
	}
}
