using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Clip names become keys in a static table, so lookups work from anywhere without a reference to
/// this component.
/// </summary>
public class audiomanager : MonoBehaviour
{
	
	static Dictionary<string,AudioSource> mAudioDictionary = new Dictionary<string,AudioSource>();
	
	// Use this for initialization
	void Start ()
	{
	AudioSource[] audioClips;
		
		audioClips=gameObject.GetComponentsInChildren<AudioSource>();
		
		foreach (AudioSource audioClip in audioClips)
		{
			Debug.Log("adding audio clip : "+audioClip.clip.name);
			// A repeated name, from these children or a manager started before, keeps the newest source.
			mAudioDictionary[audioClip.clip.name] = audioClip;
		}
	
	}
	
	public static void PlayClip(string sName)
	{
		
		// Unknown names are ignored, so callers need no check before playing.
		if (mAudioDictionary.ContainsKey(sName))
		{				
			mAudioDictionary[sName].Play();
		}
	}
	
	public static void StopClip(string sName)
	{
		
		if (mAudioDictionary.ContainsKey(sName))
		{				
			mAudioDictionary[sName].Stop();
		}
	}
}
