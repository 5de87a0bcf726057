using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour {
	public static SoundPlayer Instance;
	public List<AudioClip> clips = new List<AudioClip>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Plays the clip of that name through this object's AudioSource; an unknown name plays nothing.
	/// </summary>
	public void Play(string name)
	{
		foreach (AudioClip clip in clips)
		{
			if (clip.name == name)
			{
				GetComponent<AudioSource>().PlayOneShot(clip);
				return;
			}
		}
		Debug.Log("SoundPlayer: no clip " + name);
	}
}
