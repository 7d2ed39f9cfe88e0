/*
 * Picks the UI language and holds default label text. One and a half seconds after Awake,
 * LanguageManager maps the device language to an index. ChangeLanguage turns that index into a
 * SystemLanguage for LTLocalization and saves it under "LanguageIndex". LevelConfigures reads that
 * key to choose a caption. The other classes only carry default strings: the display name of each
 * language, and Chinese labels for the colour, settings, start, game-over and ad panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LanguageManager : MonoBehaviour
{
    void Awake()
    {
        // Invoke looks the method up by name, so renaming ChangeLanage makes this call silently do
        // nothing.
        Invoke("ChangeLanage", 1.5f);
    }
    public void ChangeLanage()
    {
        // Traditional Chinese maps to index 9, the other Chinese variants to 1 (Chinese), and every
        // other device language to 0, English.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            ChangeLanguage(Application.systemLanguage == SystemLanguage.ChineseTraditional ? 9 : 1);
        }
        else
        {
            ChangeLanguage(0);
        }
    }
    /// <summary>
    /// Indices 0 to 9 each select one language; any other index falls back to English.
    /// </summary>
    public void ChangeLanguage(int LanguageIndex)
    {
        switch (LanguageIndex)
        {
            case 0:
                LTLocalization.ManualSetLanguage(SystemLanguage.English);
                break;
            case 1:
                LTLocalization.ManualSetLanguage(SystemLanguage.Chinese);
                break;
            case 2:
                LTLocalization.ManualSetLanguage(SystemLanguage.Japanese);
                break;
            case 3:
                LTLocalization.ManualSetLanguage(SystemLanguage.French);
                break;
            case 4:
                LTLocalization.ManualSetLanguage(SystemLanguage.German);
                break;
            case 5:
                LTLocalization.ManualSetLanguage(SystemLanguage.Italian);
                break;
            case 6:
                LTLocalization.ManualSetLanguage(SystemLanguage.Korean);
                break;
            case 7:
                LTLocalization.ManualSetLanguage(SystemLanguage.Russian);
                break;
            case 8:
                LTLocalization.ManualSetLanguage(SystemLanguage.Spanish);
                break;
            case 9:
                LTLocalization.ManualSetLanguage(SystemLanguage.ChineseTraditional);
                break;

            // The unmapped index is still saved below as given; for example, 12 is stored as 12
            // while English is shown.
            default:
                LTLocalization.ManualSetLanguage(SystemLanguage.English);
                break;
        }

        // Persists the choice across sessions; LevelConfigures compares it with 0 to pick between
        // its English and Chinese captions.
        PlayerPrefs.SetInt("LanguageIndex", LanguageIndex);
        Debug.Log(LanguageIndex + "LanguageIndex");
    }
}
/// <summary>
/// Native display name for each of the ten languages that ChangeLanguage handles.
/// </summary>
public class GameLanguage
{
    public string CNText = "中文简体";
    public string ENText = "English";
    public string JPText = "日本語";
    public string FRText = "Français";
    public string GEText = "Deutsch";
    public string ITText = "In Italiano";
    public string KRText = "한국어";
    public string RUText = "русский";
    public string SPText = "Elespañol";
    public string CTText = "中文繁体";
}

/// <summary>
/// Default labels for the colour customisation and unlock panel.
/// </summary>
public class CustomColorPanel
{
    public string FaceColorStr = "脸部颜色";
    public string BodyColorStr = "身体颜色";
    public string ConfirmStr = "确认";
    public string ColorTipStr = "颜色";
    public string HueStr = "色調";
    public string SaturationStr = "飽和度";
    public string BrightnessStr = "亮度";

    public string AttributeStr = "属性提升";

    public string UnlockTipStr = "提示类型";

    public string UnlockBStr = "未解锁";
    public string UseStr = "使用";
    public string UsedStr = "使用中";
}

/// <summary>
/// Default labels for the settings panel, including music, sound, purchases, ads and the rating
/// prompt.
/// </summary>
public class SetUpPlane
{
    public string MusicStr = "音乐";
    public string SoundStr = "音效";
    public string GlodTimesStr = "5倍金币";
    public string RestoreStr = "恢复购买";
    public string NoAdsStr = "去广告";
    public string NoAdsNotesStr = "删除填充广告";

    public string CommentStr = "喜欢吗？";

    public string ExplainStr1 = "双倍收益";
    public string ExplainStr2 = "觀看廣告，在15分鐘內將金币收益加倍";
    public string ExplainButtonStr = "变得更大";
    public string CommentButtonStr = "评论";
}

/// <summary>
/// Default labels for the start panel.
/// </summary>
public class BeginPanel
{
    public string PlayStr = "开始";
    public string KillStr = "杀人数";
    public string UpStr = "升级";
    public string FreeStr = "免费";
    public string PayUpStr = "升级";
}

/// <summary>
/// Default labels for the game-over panel and its free upgrade offers.
/// </summary>
public class GameOverPanel
{
    public string KillStr = "杀人数";
    public string BonusStr = "奖励";
    public string ContinueStr = "继续";
    public string FreeUpStr = "免费升级";
    public string DobuleBonusStr = "双倍奖励";
    public string DobuleStr = "双倍";
    public string RestartStr = "重新开始";

    public string FreeEnhance1Str = "免费增强";
    public string FreeEnhance2Str = "免费增强";
    public string FreeEnhanceButStr = "免费增强";
    
    public string MoveTipsStr = "拖到移动";
    public string FreeGetStr = "免费获取";
}

/// <summary>
/// Default messages shown when a video ad fails or is still loading.
/// </summary>
public class GameAd
{

    public string AdLoadTipStr1 = "播放視頻廣告失敗";
    public string AdLoadTipStr2 = "廣告正在加載.請等待";
}
