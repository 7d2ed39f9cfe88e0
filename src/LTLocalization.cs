using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Texts by key in the chosen language, from StreamingAssets/Json/Localization.json
/// (key -> language name -> text).
/// </summary>
public static class LTLocalization
{
    /// <summary>
    /// Read on the first GetText; null it to read the file again.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> gLocTable;

    //未设置时用设备语言
    static SystemLanguage? gLanguage;

    public static void ManualSetLanguage(SystemLanguage language)
    {
        gLanguage = language;
    }

    /// <summary>
    /// A language without text falls back to English; a key without text returns the key.
    /// </summary>
    public static string GetText(string key)
    {
        if (gLocTable == null)
        {
            WWW www = new WWW(Application.streamingAssetsPath + "/Json/Localization.json");
            while (!www.isDone)
            {

            }
            gLocTable = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(www.text);
        }
        SystemLanguage language = gLanguage ?? Application.systemLanguage;
        //简体中文用中文列
        string name = language == SystemLanguage.ChineseSimplified ? "Chinese" : language.ToString();
        Dictionary<string, string> texts;
        string text;
        if (gLocTable.TryGetValue(key, out texts) && (texts.TryGetValue(name, out text) || texts.TryGetValue("English", out text)))
        {
            return text;
        }
        return key;
    }
}
