/*
 * Shows the daily mission's question image. init reuses the question index stored for mission slot
 * 0; when that is -1, it picks a random index and saves it. It then gives each GUITexture in text
 * its texture, a half-transparent black colour and a scale matching the texture's pixel size.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayQuateionScript : MonoBehaviour {
	
	public UnityEngine.GUITexture[] text;	
	public Texture2D[] queation;
	
	public List<int> num;
	public NumObjectScript[] gift;
	private float defWidth = 167;
	private float PositionX = -64.7f;
	private int random = 3;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void init()
	{
		num = new List<int>();
		int cont= 0;
		PlayerPref _playpref = PlayerPref.identity();
		int _id = _playpref.prefData.GetMissionId(0);
		if( _id == -1)
		{
			// Random.Range with ints excludes queation.Length, so n is always a valid index into
			// queation.
			int n = Random.Range(0,queation.Length);
			num.Add(n);
			_playpref.prefData.SetMissionId(n,0);
			_playpref.Save();
		}
		else
		{
			num.Add(_id);
		}
		foreach( UnityEngine.GUITexture _text in text)
		{
			int _index = num[cont];
			_text.texture = queation[_index];
			_text.guiTexture.color = new Color(0,0,0,0.5f);
			_text.transform.localScale = new Vector3(_text.texture.width,_text.texture.height,1);
			cont++;
		}
	}
	
	[ContextMenu("BlackColor")]
	public void BlackColor()
	{
		foreach( UnityEngine.GUITexture _text in text)
		{
			_text.guiTexture.color = new Color(0,0,0,0.5f);
		}
	}
}
