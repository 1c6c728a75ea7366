/*
 * Spawns 2D note effects under effectLayer at the player's on-screen position and passes each one
 * a target through SoundNoteEffect.init.
 */
using UnityEngine;

public class Effect2DController : MonoBehaviour {
	public Camera _camera;
	public Transform effectLayer;
	public Transform playerPosition;
	public Transform barPosition;
	public GameObject soundNote;
	public GameObject scoreNote;
	
	[ContextMenu("Test_soundNoteEffect")]
	public void PlaySoundNoteEffect()
	{
		GameObject _obj = Instantiate(soundNote,Vector3.zero,Quaternion.identity) as GameObject;
		_obj.transform.parent = effectLayer;
		_obj.transform.localScale = Vector3.one;
		Vector3 _pos = _camera.WorldToScreenPoint(playerPosition.position);
		// Maps screen pixels to a 640 by 960 layout; for example, x 600 on a 1280-wide screen
		// becomes 300, and the 20-unit offset makes it 320.
		_pos.x = _pos.x * (640f/Screen.width) + 20;
		_pos.y = _pos.y * (960f/Screen.height) ;
		_obj.transform.localPosition = _pos;
		
		SoundNoteEffect _note = _obj.transform.GetComponent<SoundNoteEffect>();
		if(_note)
		{
			_note.init(barPosition);
		}else
		{
			// A prefab without SoundNoteEffect is destroyed at once rather than left in the layer.
			Destroy(_obj);
		}
	}
	
	[ContextMenu("Test_scoreNoteEffect")]
	public void PlayScoreNoteEffect()
	{
		GameObject _obj = Instantiate(scoreNote,Vector3.zero,Quaternion.identity) as GameObject;
		_obj.transform.parent = effectLayer;
		_obj.transform.localScale = Vector3.one;
		Vector3 _pos = _camera.WorldToScreenPoint(playerPosition.position);
		_pos.x = _pos.x * (640f/Screen.width) + 110;
		_pos.y = _pos.y * (960f/Screen.height) +200;
		_obj.transform.localPosition = _pos;
		
		SoundNoteEffect _note = _obj.transform.GetComponent<SoundNoteEffect>();
		if(_note)
		{
			// The score note gets a fixed upward vector instead of the bar's transform.
			_note.init(new Vector3(0f,1f,0f));
		}else
		{
			Destroy(_obj);
		}
	}
}
