using UnityEngine;

/// <summary>
/// 物体声音控制
/// 设置声音为 Sound 时 采用单例的声音管理这个脚本过后可以将次脚本挂载物体声音控制
/// 
/// 如果特殊物体 需要单独控制
/// 请在扩展里面单独编写控制脚本
/// 在此做统一管理 决定是否需要这个脚本
/// is_MusicConnmand 单独控制开关
/// 
/// </summary>
public class AudioMuteController : MonoBehaviour
{
    AudioSource this_audiosoure;//声音物体音频组件
    /// <summary>
    /// 声音类型 当声音类型为 none时 该脚本会制动被失效
    /// </summary>
    public enum AudiosoureType
    {
        None,
        Sound,
        Effect
    }
    /// <summary>
    /// With None the script leaves the volume alone.
    /// </summary>
    public AudiosoureType CurrentAudiosoureType=AudiosoureType.None;//当前声音类型
    public float TempSoundVolume = 1;//background音频组件的volume 值
    public float TempEffectVolume = 1;//效果音频组件的值 
    void Start()
    {
        if (gameObject.GetComponent<AudioSource>() != null)
        {
            this_audiosoure = gameObject.GetComponent<AudioSource>();
        }
        else
        {
            return;

        }

    }
    void Update()
    {

        // If Start found no AudioSource, this script does nothing.
        if (this_audiosoure == null)
        { return; }
        // Volume is re-applied every frame, so settings changes take effect at once and override
        // any volume set elsewhere on this source.
        switch (CurrentAudiosoureType)
        {
            case AudiosoureType.None:
                return;
               
            case AudiosoureType.Sound:
                this_audiosoure.volume = DataManger.SoundVolume;
                break;
            case AudiosoureType.Effect:
                this_audiosoure.volume = DataManger.EffectVolume;
                break;
        }

    }
}
