/*
 * Editor-only setup helpers, run from the component's context menu, that prepare the actor object.
 * AddAnimation copies legacy animation clips from the children of actionLayer onto the actor.
 * AddShowoffScript makes sure the actor has ActorAnimationScript, AudioSource and Animation
 * components, then configures each one. It also rebuilds _markList by walking the actor's
 * hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorEditor : MonoBehaviour {

	public GameObject actor;

	public Transform actionLayer;

	public GameObject fxEffect;

	public List<Transform> _markList;

	public List<GameObject> _ItemList;

	[ContextMenu("AddAnimation")]
	public void AddAnimation()
	{
		foreach(Transform _action in actionLayer)
		{
			string _actioName = _action.name;

			// Each action child must be named with an '@', and the part after it names the clip,
			// so "Hero@Run" adds the clip "Run".
			string[] _names = _actioName.Split(new char[]{'@'});

			actor.animation.AddClip(_action.gameObject.animation.GetClip(_names[1]), _names[1]);
		}
	}

	[ContextMenu("AddShowoffScript")]
	public void AddShowoffScript()
	{
		ActorAnimationScript _animationScript = actor.transform.GetComponent<ActorAnimationScript>();
		if(!_animationScript)
		{
			_animationScript = actor.AddComponent<ActorAnimationScript>();
		}

		if(_animationScript)
		{
			bool _findMark = false;

			// Only the first child named "Reference" is searched, because the outer loop breaks
			// after it whether or not "Hips" was found.
			foreach(Transform _child in actor.transform)
			{
				if(_child.name == "Reference")
				{
					foreach(Transform _child1 in _child)
					{
						if(_child1.name == "Hips")
						{
							_findMark = true;
							_animationScript.actorHip = _child1;
							break;
						}
					}
					break;
				}
			}

			if(!_findMark)
			{
				Debug.Log("Miss Hips Mark");
			}



			_animationScript.effects = new GameObject[1];
			
			_animationScript.effects[0] = fxEffect;

			_animationScript.animatName = new string[1];

			_animationScript.animatName[0] = "Showoff";
		}

		AudioSource _audioSource = actor.transform.GetComponent<AudioSource>();
		if(!_audioSource)
		{
			_audioSource = actor.AddComponent<AudioSource>();
		}
		if(_audioSource)
		{
			_audioSource.mute = false;
			_audioSource.playOnAwake = false;
			_audioSource.loop = false;
		}


		Animation _animation = actor.transform.GetComponent<Animation>();
		if(!_animation)
		{
			_animation = actor.AddComponent<Animation>();
		}

		if(_animation)
		{
			_animation.playAutomatically = false;
			_animation.animatePhysics = false;
		}

		// The list is recreated so that running the command again does not add the same marks
		// twice.
		_markList = new List<Transform>();

		// The actor's direct children are never tested themselves, since SearchMark checks only
		// the children of the transform it receives.
		foreach(Transform _child in actor.transform)
		{
			SearchMark(_child);
		}


	}

	void SearchMark(Transform _child){
		foreach(Transform _child1 in _child)
		{
			// Matching is a case-sensitive substring test, so a name such as "LeftMarker" is added
			// because it contains "Mark".
			if(_child1.name.IndexOf("Mark") != -1 || _child1.name.IndexOf("mark") != -1 || _child1.name.IndexOf("Marker") != -1 || _child1.name.IndexOf("marker") != -1 )
			{
				_markList.Add(_child1);
			}

			SearchMark(_child1);
		}
	}
}
