/*
 * Plays a single clip on an AudioSource that starts muted and gets its volume applied later in
 * onReload. The volume is the saved SoundVolume preference times the per-clip param. onUnload
 * mutes a playing clip again. Once a non-looping clip stops, the object returns itself to the
 * cache under "Global"/"SoundAudioSource".
 */
using UnityEngine;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Cache;
using FennoDex.Application;

public class SoundAudioController : ReloadableController
{
	public AudioSource audioSource;
	
	bool isPlaying = false;
	float param = 1.0f;
	
	public void play(AudioClip clip, bool loop, float param)
	{
		audioSource.clip = clip;
		audioSource.volume = 0f;
		audioSource.loop = loop;
		this.param = param;
		audioSource.Play();
		// Clearing Loaded makes the next onReload apply the real volume to this clip.
		Loaded = false;
	}
	
	public void stop()
	{
		audioSource.clip = null;
		audioSource.volume = 0f;
		audioSource.Stop();
	}
	
	protected override void onReload()
	{
		if(!Loaded)
		{
			if(audioSource.isPlaying)
			{
				float SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
				// Example: SoundVolume 0.5 and param 0.8 give a volume of 0.4; a default
				// preference of 1 leaves the volume at param.
				audioSource.volume = SoundVolume * param;	
			}
			
			Loaded = true;
		}
	}
	
	protected override void onUnload()
	{
		if(Loaded)
		{
			if(audioSource.isPlaying)
			{
				audioSource.volume = 0f;
			}
			
			Loaded = false;
		}
	}
	
	void LateUpdate()
	{
		// Looping sounds are never released here; they keep playing until stop or reset.
		if(audioSource.loop)
		{
			return;
		}
		
		if(!audioSource.isPlaying)
		{
			CacheManager.unloadGameObject("Global", "SoundAudioSource", gameObject);
		}
	}
	
	public override void reset ()
	{
		audioSource.clip = null;
		audioSource.loop = false;
		audioSource.volume = 0f;
		audioSource.Stop();
	}
}
