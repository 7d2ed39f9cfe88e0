// Stand-in for the Unity engine: Application (platform, language, data folders, OpenURL) and the
// RuntimePlatform / SystemLanguage enums.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public static class Application
    {
        static string m_PersistentDataPath;

        // 默认是这份代码面向的 Google Play 版本
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Settable by the host here, whereas Unity's systemLanguage is read-only.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = CultureLanguage();

        public static string dataPath { get { return AppContext.BaseDirectory + "Assets"; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        /// <summary>
        /// Settable here, unlike in Unity, and the first read or any set creates the folder.
        /// </summary>
        public static string persistentDataPath
        {
            get { return m_PersistentDataPath ?? (persistentDataPath = AppContext.BaseDirectory + "PersistentData"); }
            set { Directory.CreateDirectory(m_PersistentDataPath = value); }
        }

        /// <summary>
        /// Only prints the URL, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine(url); }

        // 机器的界面语言，按英文名对上枚举
        static SystemLanguage CultureLanguage()
        {
            CultureInfo c = CultureInfo.CurrentUICulture;
            if (c.TwoLetterISOLanguageName == "zh")
            {
                return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
            string english = (c.IsNeutralCulture ? c : c.Parent).EnglishName.Split(' ')[0];
            return Enum.TryParse(english, out SystemLanguage language) ? language : SystemLanguage.Unknown;
        }
    }
}
