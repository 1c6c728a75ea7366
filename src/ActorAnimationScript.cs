/*
 * Drives one actor model: show-off animations with matching sounds and prop groups, effects
 * spawned beside it, and a timed transformation. XChange swaps the model for a "_People" prefab,
 * which runs for five seconds and plays its Stop clip before chained Invoke calls swap the model
 * back. While that prefab exists (_people non-null), ShowOff, PlayAnimation and XChange do
 * nothing. animatName, clips and actorItem are indexed with the same show-off index, so they need
 * matching lengths.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Props shown for one show-off animation, wrapped in a class so the inspector can hold one array
/// per animation.
/// </summary>
[System.Serializable]
public class ActorItem
{
	public GameObject[] _item;
}

public class ActorAnimationScript : MonoBehaviour
{
	public Transform actorHip;
	/// <summary>
	/// Index handed to the actor list's PlaySound when the transformation ends.
	/// </summary>
	public int actorListIndex = -1;
	public GameObject[] items;
	public List<ActorItem> actorItem;
	public GameObject[] effects;
	public AudioClip[] clips;
	public Transform shader;
	public string actorName = string.Empty;
	public string[] animatName;
	public bool showOffed = false;
	/// <summary>
	/// Next index for the sequential mode of ShowOff.
	/// </summary>
	public int animFlag = 0;
	public float shaderRotateZ = 0.0f;
	public bool xChanged = false;
	
	
	private GameObject _actor;
	private GameObject _people;
// Use this for initialization

	void Start ()
	{
		_actor = gameObject;
		HideItem ();
		
		// The indexer yields null when no Idle clip exists, so the wrap mode is set only if it
		// does.
		if (this.animation ["Idle"])
			this.animation ["Idle"].wrapMode = WrapMode.Loop;

	}
	
	public void ShowOff (int _index)
	{
		if (_people) {//变身中
			return;
		}
		// -1 plays index 0 the first time and a random show-off afterwards (Random.Range with ints
		// excludes the upper bound). -2 steps through in order, e.g. with three names: 0, 1, 2, 0.
		if (_index == -1) {
			if (showOffed) {
				_index = UnityEngine.Random.Range (0, animatName.Length);
			
			} else {
				showOffed = true;
				_index = 0;
			}
		} else if (_index == -2) {//顺序
			_index = animFlag;
			animFlag = (animFlag + 1) % animatName.Length;
		}
	
		if (IsInvoking ("StopSource")) {
			CancelInvoke ("StopSource");
		}
		// Every prop is hidden before the chosen group is shown, so groups from earlier show-offs
		// do not linger.
		foreach (GameObject child in items) {
			child.SetActiveRecursively (false);
		}
		audio.clip = clips [_index];
		// A null entry in clips leaves the show-off silent.
		if (audio.clip != null) {
			audio.volume = SoundControllerScript.identity ().GetSongValue ();
			audio.Play ();
		}
		foreach (GameObject child in actorItem[_index]._item) {
			child.SetActiveRecursively (true);
		}
		
		animation.CrossFade (animatName [_index]);
	}

	public void ShowItem ()
	{
		GameConfig.print ("show time");
		if (IsInvoking ("StopSource")) {
			CancelInvoke ("StopSource");
		}
		audio.volume = SoundControllerScript.identity ().GetSongValue ();
		audio.Play ();
		
		foreach (GameObject child in items) {
			child.SetActiveRecursively (true);
		}
	}
	
	public void HideItem ()
	{
		if (IsInvoking ("StopSource")) {
			CancelInvoke ("StopSource");
		}
		audio.Stop ();
		
	
		
		foreach (GameObject child in items) {
			child.SetActiveRecursively (false);
		}
	}

	public void StopSource ()
	{
		audio.Stop ();
	}

	public string GetCurrentPlayingAnimationClip ()
	{
		// Returns the first state reported as playing, logging each name checked, or an empty
		// string when none plays.
		foreach (AnimationState state in animation) {
			Debug.Log (state.name);
			if (animation.IsPlaying (state.name)) {
				return state.name;
			}
		}
		return string.Empty;
	}

	[ContextMenu("TestBuildEffect")]	
	public void TestBuildEffect ()
	{
		BuildEffect (0);
	}

	public void BuildEffect (int _index)
	{
		// The effect is reparented and its local position and rotation zeroed, so it sits at the
		// origin of the actor's parent.
		GameObject gmobj = Instantiate (effects [_index], Vector3.zero, Quaternion.identity) as GameObject;
		gmobj.transform.parent = transform.parent;
		gmobj.transform.localPosition = Vector3.zero;
		gmobj.transform.localEulerAngles = Vector3.zero;
		
	}

	public void BuildEffect (string _name)
	{
		// Spawns the first effect with that name; nothing is spawned if none matches.
		int index = 0;
		foreach (GameObject child in effects) {
			if (child.name == _name) {
				BuildEffect (index);
				break;
			}
			index++;
		}
	}
	
	public void PlayAnimation (string _name){
		if (_people) {//变身中
			return;
		}
		if (this.animation [_name]){
			animation.Play (_name);
		}		
	}
	
	public void StopAnimation (){
		animation.Stop ();
	}
	
	public void StopAnimation (string _name){
		animation.Stop (_name);
	}
	
	//idle 状态下为false
	public bool IsPlaying ()
	{
		return animation.isPlaying;
	}
	
	public bool IsPlaying (string _name)
	{
		return animation.IsPlaying (_name);
	}
	
	public bool IsShowoffing ()
	{
		foreach (string child in animatName) {
			if(IsPlaying(child)){
				return true;
			}
		}
		return false;
	}
	
	public bool IsXChanging ()
	{
		return _people != null;
	}
	//变身
	public void XChange ()
	{
		if (_people) {//变身的不能变
			return;
		}
		BuildEffect ("Change_FX");
		XChangeFinished ();
	}
	void XChangeFinished ()
	{
		SoundControllerScript.identity ().PlaySoundSpeaker (actorName);
		SoundControllerScript.identity ().PlaySoundSkillEffect ("Robot_Transform");
		// The actor is deactivated while the person prefab, loaded from Resources at
		// "Actor/<actorName>_People", stands in for it.
		_actor.SetActiveRecursively (false);
		if (_people) {
			Destroy (_people);
			_people = null;
		}
		_people = Instantiate (Resources.Load ("Actor/" + actorName + "_People", typeof(GameObject))) as GameObject;
		_people.transform.parent = transform.parent;
		_people.transform.name = actorName + "_People";
		_people.transform.localPosition = new Vector3 (0, -0.1f, 0);
		_people.transform.localEulerAngles = new Vector3 (0, 90, 0);
		
		_people.animation ["MRun"].wrapMode = WrapMode.Loop;
		_people.animation.Play ("MRun");
		Invoke ("XChangeBack", 5.0f);
		
		
	}
	void XChangeBack ()
	{
		_people.animation ["Stop"].wrapMode = WrapMode.Once;
		_people.animation.Play ("Stop");
		// Waits for the length of the Stop clip before restoring the actor.
		Invoke ("XChangeBacked", _people.animation ["Stop"].length);
	}

	void XChangeBacked ()
	{
		// The sound and effect play only when the actor list's PlaySound returns true; the actor
		// is restored either way.
		if (Main_TouchController.identity ().actorList.PlaySound (actorListIndex)) {
			SoundControllerScript.identity ().PlaySoundSkillEffect ("Changeback");
			BuildEffect ("Change_Back_FX");
		}
		_actor.SetActiveRecursively (true);
		if (_people) {
			Destroy (_people);
			_people = null;
		}
	}

	public void ChangeAngle (Vector3 _v, int _dir = 0)
	{
		transform.parent.localEulerAngles = _v;
		if (_people) {
			// Direction 0 turns the person 90 degrees about Y; any other value leaves it
			// unrotated.
			if (_dir == 0) {
				_people.transform.localEulerAngles = new Vector3 (0, 90, 0);
			} else {
				_people.transform.localEulerAngles = new Vector3 (0, 0, 0);
			}
		}
	}
	
	public string GetName ()
	{
		
		return transform.name;
	}
		
}
