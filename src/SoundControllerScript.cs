using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds. Named clips come from Resources "Sound/Message/", "Sound/Effect/",
/// "Sound/Speaker/" (by hero name), "Sound/Skill/" and "Sound/BG/" (background music by number).
/// The heroes' own audio sources are collected so they can be paused with the rest.
/// </summary>
public class SoundControllerScript : MonoBehaviour {
	
	public static SoundControllerScript soundController = null;
	public float songValue = 1f;
	public List<AudioSource> subAudios = new List<AudioSource>();
	private AudioSource musicSource;
	private AudioSource effectSource;
	private AudioSource voiceSource;
	
	void Awake()
	{
		soundController = this;
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		effectSource = gameObject.AddComponent<AudioSource>();
		voiceSource = gameObject.AddComponent<AudioSource>();
	}
	
	public static SoundControllerScript identity()
	{
		if(soundController)
			return soundController;
		return null;
	}
	
	void Play(AudioSource _source, string _path)
	{
		_source.clip = Resources.Load(_path, typeof(AudioClip)) as AudioClip;
		_source.volume = songValue;
		_source.Play();
	}
	
	public void PlayMessageSound(string _name)
	{
		Play(voiceSource, "Sound/Message/" + _name);
	}
	
	public void PlaySoundSpeaker(string _actorName)
	{
		Play(voiceSource, "Sound/Speaker/" + _actorName);
	}
	
	public void PlaySoundEffect(string _name)
	{
		Play(effectSource, "Sound/Effect/" + _name);
	}
	
	public void PlaySoundSkillEffect(string _name)
	{
		Play(effectSource, "Sound/Skill/" + _name);
	}
	
	public void PlayBGMusic(int _index)
	{
		Play(musicSource, "Sound/BG/" + _index);
	}
	
	public float GetSongValue()
	{
		return songValue;
	}
	
	public void init()
	{
		subAudios = new List<AudioSource>();
	}
	
	public void AddSubAuido(AudioSource _audio)
	{
		subAudios.Add(_audio);
	}
	
	/// <summary>
	/// Cuts the sounds in progress and silences the music until PauseAll(false).
	/// </summary>
	public void StopSound()
	{
		effectSource.Stop();
		voiceSource.Stop();
		foreach(AudioSource _audio in subAudios)
			_audio.Stop();
		PauseAll(true);
	}
	
	public void PauseAll(bool _pause)
	{
		musicSource.mute = _pause;
		effectSource.mute = _pause;
		voiceSource.mute = _pause;
		foreach(AudioSource _audio in subAudios)
			_audio.mute = _pause;
	}
}
