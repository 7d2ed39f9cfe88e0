/*
 * Public no-argument handlers that each do one thing: set a flag, load a scene, hide or show a UI
 * object, play a sound, or switch an animator state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimtionEevent : MonoBehaviour
{
    public AudioClip Read;//阅读声音
    public AudioClip Go;//游戏开始声音
    public AudioClip Dobule;//奖励翻倍声音
    //动画加载完
    public void LoadAnimEnd()
    {
        // Sets is_AnimEnd on the shared InitPlayerAttributesStrut instance to mark that the
        // loading animation is done.
        InitPlayerAttributesStrut._InitPlayerAttributesStrut.is_AnimEnd = true;
    }
    public void JumpMainScence()
    {

        // Loads by scene name, so a scene called "Loading" must be in the build.
        SceneManager.LoadScene("Loading");
    }
    /// <summary>
    /// 自定义结束动画
    /// </summary>
    public void CustomColorReverse()
    {
        UIManager._UIManager.CustomColorPlane.SetActive(false);
    }
    public void SettingReverse()
    {
        UIManager._UIManager.SetUpPlane.SetActive(false);
    }
    public void GoldCoinReverse()
    {
        UIManager._UIManager.CoinDoublePanel.SetActive(false);
    }
    //主菜单解锁动画结束
    public void DisplayPlayerModel()
    {

    }

    //场景准备中计数动画音效
    public void CountDown_Music1()
    {
        // The AudioSource is found again on every line, so this object must have one. Volume is
        // read at each call, so a changed effect volume applies on the next play.
        GetComponent<AudioSource>().clip = Read;
        GetComponent<AudioSource>().volume = DataManger.EffectVolume;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Play();
    }
    public void CountDown_Music2()
    {
        GetComponent<AudioSource>().clip = Go;
        GetComponent<AudioSource>().volume = DataManger.EffectVolume;
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// 打开特殊关卡面罩
    /// </summary>
    public void OpenMask()
    {
        // EffectSoundManager adds a new AudioSource for each call and removes it once the clip has
        // played.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_OpenMask);
    }
    /// <summary>
    /// 关闭特殊关卡面罩音效
    /// </summary>
    public void CloseMask()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_CloseMask);
    }
    /// <summary>
    /// 打开面板音效
    /// </summary>
    public void PublicMaskSound()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralOpenPanle);
    }
    /// <summary>
    /// 惊喜降临音效
    /// </summary>
    public void SurpriseStart()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_Surprised);
    }
    /// <summary>
    /// 惊喜降临结束
    /// </summary>
    public void SurpriseEnd()
    {
        // Shows the coin and fragment panels again once the surprise animation ends.
        ScenceUIControl._ScenceUIControl.CoinPlane.SetActive(true);
        ScenceUIControl._ScenceUIControl.FragPlane.SetActive(true);
    }
    /// <summary>
    /// 特殊关卡动画结束
    /// </summary>
    public void CloseSpecialPanel()
    {
        // A LanguageIndex of 0, which is also the default when nothing is stored, hides the
        // SurperiseComing child. Any other value hides the 惊喜降临 child. The path is relative to
        // this transform, and a missing child throws on .gameObject.
        if (PlayerPrefs.GetInt("LanguageIndex") == 0)
        {
            this.transform.Find("游戏界面/特殊关卡/SurperiseComing").gameObject.SetActive(false);
        }
        else
            this.transform.Find("游戏界面/特殊关卡/惊喜降临").gameObject.SetActive(false);
        // A fade time of 0 switches to FightingAnimation at once.
        ScenceUIControl._ScenceUIControl.GetComponent<Animator>().CrossFade("FightingAnimation", 0);
    }
    public void UpEffectDestroy()
    {
        // Deactivates this object instead of destroying it.
        gameObject.SetActive(false);
    }
    public void OpenUpeffect()
    {
        ScenceUIControl._ScenceUIControl.UpEffect.SetActive(true);
    }
}
