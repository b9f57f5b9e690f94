/*
 * Binds two sliders to the sound-effect and music volumes stored in PlayerPrefs. init loads the
 * saved values into the sliders and looks up the current scene's root object from Variables.
 * Update checks every frame and, when a slider differs from its stored value, saves the new value
 * and passes it to AudioManager.
 */
using FennoDex.Application;
using FennoDex.Util;
using UnityEngine;

/// <summary>
/// UI设置控制器
/// </summary>
public class UISettingController : UIController
{  
    /// <summary>
    /// 音效滑块
    /// </summary>
    public UISlider soundEffectSlider;
    /// <summary>
    /// 音乐滑块
    /// </summary>
    public UISlider musicSlider;
    /// <summary>
    /// 根对象
    /// </summary>
    private GameObject rootObj;

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        this.initBackground();
    }

    /// <summary>
    /// 初始方法
    /// </summary>
    /// <param name="param">参数</param>
    public override void init(object param)
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so on first use both sliders start at
        // 0.
        this.soundEffectSlider.value = PlayerPrefs.GetFloat("SoundVolume");
        this.musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        
        string currentScene = FennoDexApplication.Instance.Variables["current_scene"] as string;
        // The key is the current scene name plus "Root"; for example, "Home" looks up "HomeRoot".
        this.rootObj=FennoDexApplication.Instance.Variables[currentScene+"Root"] as GameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.musicSlider.value!=PlayerPrefs.GetFloat("MusicVolume"))
        {     
            PlayerPrefs.SetFloat("MusicVolume",this.musicSlider.value);
            AudioManager.instance.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
            
            // Copying the stored value back keeps slider and stored value equal, so this branch
            // won't fire again until the slider moves.
            musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        }
        if (this.soundEffectSlider.value != PlayerPrefs.GetFloat("SoundVolume"))
        {          
            PlayerPrefs.SetFloat("SoundVolume", this.soundEffectSlider.value);
            AudioManager.instance.SoundVolume = PlayerPrefs.GetFloat("SoundVolume");
            
            this.soundEffectSlider.value = PlayerPrefs.GetFloat("SoundVolume");
        }
    }

    /// <summary>
    /// 当前对象激活时
    /// </summary>
    private void OnEnable()
    {
        
    }

    
}
