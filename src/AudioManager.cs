using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Util;

/// <summary>
/// Plays sounds and the background music. A clip is looked up by name in the nearest audioMap above
/// the object that plays it (a HeroController's or SceneController's), then in this one's. Sounds
/// play on pooled "SoundAudioSource" objects of the Global bundle, music on this object's AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public ObjectCollection audioMap;

    private AudioSource musicSource;
    private float musicVolume;
    private float musicRate = 1f;

    void Awake()
    {
        instance = this;
        musicSource = GetComponent<AudioSource>();
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
    }

    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            musicSource.volume = value * musicRate;
        }
    }

    /// <summary>
    /// SoundAudioController reads the saved setting itself when a sound starts.
    /// </summary>
    public float SoundVolume { get; set; }

    public void playMusic(string name, float volume)
    {
        SceneController scene = curScene();
        musicRate = volume;
        musicSource.clip = getClip(name, scene != null ? scene.transform : null);
        musicSource.loop = true;
        musicSource.volume = musicVolume * volume;
        musicSource.Play();
    }

    public void stopMusic()
    {
        musicSource.Stop();
    }

    /// <summary>
    /// A sound at go, heard while the scene camera is near it.
    /// </summary>
    public void playSound(string name, GameObject go, bool loop = false, float volume = 1f)
    {
        SceneController scene = curScene();
        play(name, go, loop, volume, scene != null ? scene.cameraTrans : go.transform);
    }

    /// <summary>
    /// A sound at a UI object, always heard.
    /// </summary>
    public void playUiSound(string name, GameObject go, bool loop = false)
    {
        play(name, go, loop, 1f, go.transform);
    }

    public void stopSound(GameObject go)
    {
        foreach (SoundAudioController sound in go.GetComponentsInChildren<SoundAudioController>())
        {
            CacheManager.unloadGameObject("Global", "SoundAudioSource", sound.gameObject);
        }
    }

    private void play(string name, GameObject go, bool loop, float volume, Transform cameraTrans)
    {
        AudioClip clip = getClip(name, go.transform);
        if (clip == null)
        {
            return;
        }
        GameObject obj = CacheManager.loadGameObject("Global", "SoundAudioSource");
        if (obj == null)
        {
            return;
        }
        LuaUtil.initGameObject(obj, go.transform, "SoundAudioSource");
        SoundAudioController sound = obj.GetComponent<SoundAudioController>();
        sound.refCameraTrans = cameraTrans;
        sound.play(clip, loop, volume);
    }

    private AudioClip getClip(string name, Transform t)
    {
        for (; t != null; t = t.parent)
        {
            HeroController hero = t.GetComponent<HeroController>();
            SceneController scene = t.GetComponent<SceneController>();
            ObjectCollection map = hero != null ? hero.audioMap : scene != null ? scene.audioMap : null;
            Object clip = map != null ? map.getValue(name) : null;
            if (clip != null)
            {
                return clip as AudioClip;
            }
        }
        return audioMap != null ? audioMap.getValue(name) as AudioClip : null;
    }

    // The controller on the current scene's root (Variables "<current_scene>Root").
    private SceneController curScene()
    {
        Dictionary<string, object> vars = FennoDexApplication.Instance.Variables;
        object root;
        vars.TryGetValue(vars["current_scene"] + "Root", out root);
        return root is GameObject ? ((GameObject)root).GetComponent<SceneController>() : null;
    }
}
