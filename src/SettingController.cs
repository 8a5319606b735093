/*
 * Keeps two pairs of on/off toggles for background music and sound effects in step with the static
 * flags on SoundManager. Start copies the current flags into the toggles and then sets isInited,
 * so the change handlers only act after that. Each handler reads which toggle of its pair is on,
 * updates the flag, saves it to PlayerPrefs as 1 or 0 and asks SoundManager to apply it.
 */
using UnityEngine;

public class SettingController : BaseController<MainLogic>
{

    #region 模块变量
    /// <summary>
    /// Index 0 is the "on" toggle and index 1 the "off" toggle; the same layout holds for
    /// EffectToggleArray.
    /// </summary>
    public UIToggle[] SoundToggleArray;  //音乐按钮控制器组
    public UIToggle[] EffectToggleArray;  //音效按钮控制器组
    public bool isInited;  //界面是否初始化完成
    
    #endregion

    #region 重用代码块

    public override void InitController()
    {
        base.InitController();
    }

    #endregion
    // Use this for initialization
    void Start()
    {
        if (SoundManager.bMusic)
        {
            // Both toggles may be off while the two values are set, so setting one cannot force
            // the other before it is assigned; the flag is then turned back to false.
            SoundToggleArray[0].optionCanBeNone = true;
            SoundToggleArray[1].optionCanBeNone = true;
            SoundToggleArray[0].value = true;
            SoundToggleArray[1].value = false;
            SoundToggleArray[0].optionCanBeNone = false;
            SoundToggleArray[1].optionCanBeNone = false;
        }
        else
        {
            SoundToggleArray[0].optionCanBeNone = true;
            SoundToggleArray[1].optionCanBeNone = true;
            SoundToggleArray[0].value= false;
            SoundToggleArray[1].value= true;
            SoundToggleArray[0].optionCanBeNone = false;
            SoundToggleArray[1].optionCanBeNone = false;
        }
        if (SoundManager.bSound)
        {
            EffectToggleArray[0].optionCanBeNone = true;
            EffectToggleArray[1].optionCanBeNone = true;
            EffectToggleArray[0].value = true;
            EffectToggleArray[1].value = false;
            EffectToggleArray[0].optionCanBeNone = false;
            EffectToggleArray[1].optionCanBeNone = false;
        }
        else
        {
            EffectToggleArray[0].optionCanBeNone = true;
            EffectToggleArray[1].optionCanBeNone = true;
            EffectToggleArray[0].value = false;
            EffectToggleArray[1].value = true;
            EffectToggleArray[0].optionCanBeNone = false;
            EffectToggleArray[1].optionCanBeNone = false;
        }
        // Set last, so handlers triggered while Start assigns toggle values do nothing.
        isInited = true;
    }

    public void OnSoundValueModify()
    {
        if (isInited)
        {
            // The effects pair drives the "Sound" preference; if neither toggle is on, nothing
            // changes.
            if (EffectToggleArray[0].value)
            {
                //打开Toggle
                SoundManager.bSound = true;
                PlayerPrefs.SetInt("Sound", 1);
                // The 3D sound state is refreshed along with the effect channel.
                SoundManager.Instance.ModifySoundState(SoundType.EFFECT);
                SoundManager.Instance.Modify3DSoundState();
            }
            else if (EffectToggleArray[1].value)
            {
                //关闭Toggle
                SoundManager.bSound = false;
                PlayerPrefs.SetInt("Sound", 0);
                SoundManager.Instance.ModifySoundState(SoundType.EFFECT);
                SoundManager.Instance.Modify3DSoundState();
            }
        }
    }

    public void OnMusicValueModify()
    {
        if (isInited)
        {
            // The SoundToggleArray pair drives the "Music" preference.
            if (SoundToggleArray[0].value)
            {
                //打开Toggle
                SoundManager.bMusic = true;
                PlayerPrefs.SetInt("Music", 1);
                SoundManager.Instance.ModifyMusicState();
            }
            else if (SoundToggleArray[1].value)
            {
                //关闭Toggle
                SoundManager.bMusic = false;
                PlayerPrefs.SetInt("Music", 0);
                SoundManager.Instance.ModifyMusicState();
            }
        }
    }

    public void OnReturnClick()
    {
        // Leaving the screen is handed to mainLogic.
        mainLogic.BackPreiousWindow();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
