/*
 * Picks the localization language at startup and switches it on request, always through
 * LTLocalization.ManualSetLanguage. On start it follows the device language when no LanguageIndex
 * is saved. Otherwise it maps the saved integer to a language. ChangeLanguage either cycles
 * through a fixed list of fourteen languages or jumps to an explicit index. Neither path writes
 * PlayerPrefs or refreshes LTGameText. The explicit index table differs from the one Start uses,
 * so the same number can mean different languages in the two places.
 */
using UnityEngine;
using UnityEngine.UI;

public class LTLocMain : MonoBehaviour
{
    /// <summary>
    /// Cycle position for ChangeLanguage(); starts at 0 and is incremented before use, so the first
    /// cycle step selects ChineseSimplified, not Chinese.
    /// </summary>
    private int gLanguageIndex;

    // Start is called before the first frame update

   
    void Start()
    {
        // The static handle is null until this Start runs.
        LTLocMainInstance = this;
        // A first launch (nothing saved yet) follows the device language.
        int gCurLang = PlayerPrefs.GetInt("LanguageIndex");
        if (!PlayerPrefs.HasKey("LanguageIndex"))
        {
            LTLocalization.ManualSetLanguage(Application.systemLanguage);
        }
        else
        {
            // Saved codes are LanguageManager.ChangeLanguage's indices, 0 English to 9
            // ChineseTraditional, shifted by one onto the cases below; any other code falls back
            // to English.
            switch (gCurLang + 1)
            {
                case 1:
                    LTLocalization.ManualSetLanguage(SystemLanguage.English);
                    break;
                case 2:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Chinese);
                    break;
                case 3:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Japanese);
                    break;
                case 4:
                    LTLocalization.ManualSetLanguage(SystemLanguage.French);
                    break;
                case 5:
                    LTLocalization.ManualSetLanguage(SystemLanguage.German);
                    break;
                case 6:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Italian);
                    break;
                case 7:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Korean);
                    break;
                case 8:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Russian);
                    break;
                case 9:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Spanish);
                    break;
                case 10:
                    LTLocalization.ManualSetLanguage(SystemLanguage.ChineseTraditional);
                    break;
                default:
                    LTLocalization.ManualSetLanguage(SystemLanguage.English);
                    break;
            }
        }
        
    }

    //获取切换语言界面的语言
    public void ChangeLanguage(int LanguageIndex=-1)
    {
        //根据顺序进行语言切换
        if (LanguageIndex == -1)
        {
            // Only the cycling path touches gLanguageIndex; an explicit index leaves it unchanged,
            // so the next cycle continues from where cycling last stopped.
            gLanguageIndex++;
            // Wraps into 0..13; for example from 13, the increment gives 14 and 14 % 14 = 0, which
            // is Chinese, restarting the cycle.
            gLanguageIndex = gLanguageIndex % 14;
            switch (gLanguageIndex)
            {
                case 0:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Chinese);//中文
                    break;
                case 1:
                    LTLocalization.ManualSetLanguage(SystemLanguage.ChineseSimplified);//简体中文
                    break;
                case 2:
                    LTLocalization.ManualSetLanguage(SystemLanguage.ChineseTraditional);//繁体中文
                    break;
                case 3:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Japanese);//日文
                    break;
                case 4:
                    LTLocalization.ManualSetLanguage(SystemLanguage.French);//法文
                    break;
                case 5:
                    LTLocalization.ManualSetLanguage(SystemLanguage.German);//德文
                    break;
                case 6:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Russian);//俄文
                    break;
                case 7:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Spanish);//西班牙文
                    break;
                case 8:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Thai);//泰文
                    break;
                case 9:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Turkish);//土耳其文
                    break;
                case 10:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Korean);//韩文
                    break;
                case 11:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Italian);//意大利文
                    break;
                case 12:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Icelandic);//冰岛文
                    break;
                case 13:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Ukrainian);//乌克兰文
                    break;
                default:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Hebrew);//希伯来文
                    break;
            }
        }
        else
        {
            // Explicit table: 0 Chinese, 1 English, 2 Japanese, 3 French, 4 German, 5 Italian, 6
            // Korean, 7 Russian, 8 Spanish. Here 0 is Chinese, whereas in Start a saved 0 is
            // English.
            switch (LanguageIndex)
            {
                case 0:
                    LTLocalization.ManualSetLanguage(SystemLanguage.Chinese);
                    break;
                case 1:
                    LTLocalization.ManualSetLanguage(SystemLanguage.English);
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
                // Any other index falls back to English, for example 9 or any negative value
                // except -1. An explicit -1 cannot be selected, because it is the sentinel for
                // cycling.
                default:
                    LTLocalization.ManualSetLanguage(SystemLanguage.English);
                    break;
            }
        }

    }

    public static LTLocMain LTLocMainInstance=null;
}
