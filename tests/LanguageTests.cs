// Jobs 4-5: the language choice (LTLocMain, LanguageManager), LTLocalization.GetText, LTGameText.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : World
{
    // 当前语言的列名：键 1106 各语言文本互不相同
    static string Lang()
    {
        // GetText returns the text for the current language, and the column whose 1106 text equals
        // it gives the language name; First throws if no column matches.
        string text = LTLocalization.GetText("1106");
        return LTLocalization.gLocTable["1106"].First(p => p.Value == text).Key;
    }

    static string Seq(int n, Action<int> set)
    {
        // For each i from 0 to n − 1, runs set(i) and then reads the current language, joining the
        // names with spaces. For example, the stored-index run for n = 2 gives "English Chinese".
        return string.Join(" ", Enumerable.Range(0, n).Select(i => { set(i); return Lang(); }));
    }

    static T Add<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void Job04_Language()
    {
        // The system language is French and no LanguageIndex has been stored in this test yet, so
        // LTLocMain is expected to pick French after one frame.
        Application.systemLanguage = SystemLanguage.French;
        Add<LTLocMain>();
        Frames(1);
        Assert.Equal("French", Lang());
        // A stored LanguageIndex of 2 takes precedence over the system language: the result is
        // Japanese, not Chinese.
        PlayerPrefs.SetInt("LanguageIndex", 2);
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        LTLocMain loc = Add<LTLocMain>();
        Add<LanguageManager>();
        Frames(1);
        Assert.Equal("Japanese", Lang());
        // LanguageManager keeps index 2 for 73 frames after it is added, and has stored 1
        // (Chinese) by frame 76.
        Frames(72);
        Assert.Equal(2, PlayerPrefs.GetInt("LanguageIndex"));
        Frames(3);
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageIndex"));
        Assert.Equal("Chinese", Lang());
        Application.systemLanguage = SystemLanguage.ChineseTraditional;
        // With the system language set to ChineseTraditional, a new LanguageManager's ChangeLanage
        // stores index 9, which maps to ChineseTraditional.
        Add<LanguageManager>().ChangeLanage();
        Assert.Equal(9, PlayerPrefs.GetInt("LanguageIndex"));
        Assert.Equal("ChineseTraditional", Lang());
        loc.ChangeLanguage();
        Assert.Equal("Chinese", Lang());
        // LTLocMain numbers languages its own way. In LanguageIndexMaps, index 6 is Korean in both
        // schemes, but 0 and 1 are swapped and 9 gives English.
        loc.ChangeLanguage(6);
        Assert.Equal("Korean", Lang());
    }

    [Fact]
    public void LanguageIndexMaps()
    {
        // The language for each stored index from 0 to 9; index 10 is outside the list and must
        // fall back to English.
        const string ByIndex = "English Chinese Japanese French German Italian Korean Russian Spanish ChineseTraditional English";
        // Each step stores the index and wakes a fresh LTLocMain for one frame, so the stored
        // index alone decides the language.
        Assert.Equal(ByIndex, Seq(11, i => { PlayerPrefs.SetInt("LanguageIndex", i); Add<LTLocMain>(); Frames(1); }));
        LanguageManager manager = Add<LanguageManager>();
        Assert.Equal(ByIndex, Seq(11, i => manager.ChangeLanguage(i)));
        // LanguageManager.ChangeLanguage stores whatever index it is given, 10 included, even
        // though that index shows English.
        Assert.Equal(10, PlayerPrefs.GetInt("LanguageIndex"));
        LTLocMain loc = Add<LTLocMain>();
        Assert.Equal("Chinese English Japanese French German Italian Korean Russian Spanish English", Seq(10, i => loc.ChangeLanguage(i)));
        // The no-argument overload moves on from the English left by the ChangeLanguage(i) run
        // above. Fourteen calls give this sequence, which reaches English more than once and ends
        // on Chinese.
        Assert.Equal("Chinese ChineseTraditional Japanese French German Russian Spanish English English Korean Italian English English Chinese", Seq(14, i => loc.ChangeLanguage()));
    }

    [Fact]
    public void GetText_Fallbacks()
    {
        Application.systemLanguage = SystemLanguage.Korean;
        // No language has been chosen by hand in this test, so the system language Korean selects
        // the Korean column.
        Assert.Equal("확인", LTLocalization.GetText("1106"));
        // Thai has no column, so the English text is expected. An unknown key such as 9999 comes
        // back as the key itself.
        LTLocalization.ManualSetLanguage(SystemLanguage.Thai);
        Assert.Equal("Confirm", LTLocalization.GetText("1106"));
        LTLocalization.ManualSetLanguage(SystemLanguage.ChineseSimplified);
        Assert.Equal("确认", LTLocalization.GetText("1106"));
        Assert.Equal("9999", LTLocalization.GetText("9999"));
    }

    // LTGameText 的各个标签（except 之外）都指定好，未走帧
    static LTGameText Labels(string except)
    {
        LTGameText game = Add<LTGameText>();
        // Public fields of type Text are filled through reflection, and names listed in except
        // (separated by spaces) stay null. An empty except splits into one empty name, which
        // matches no field.
        foreach (FieldInfo f in typeof(LTGameText).GetFields().Where(f => f.FieldType == typeof(Text) && !except.Split(' ').Contains(f.Name)))
        {
            f.SetValue(game, new GameObject(f.Name).AddComponent<Text>());
        }
        return game;
    }

    static string Label(LTGameText game, string name)
    {
        return ((Text)typeof(LTGameText).GetField(name).GetValue(game)).text;
    }

    [Fact]
    public void Job05_GameText()
    {
        // Pairs of field name and localisation key. Several fields share a key, such as 1134 for
        // CommentText and CommentsText, and 1129 for the three kill labels.
        const string Keys = "ConfirmText 1106 UnlockText 1158 AttributeText 1157 UnlockBText 1161 UseText 1162 UsedText 1164 Music 1109 Sound 1110 NoAdsText 1121 NoAdsNotesText 1122 RestoreText 1120 GlodTimesText 1119 CommentText 1134 ExplainText1 1139 ExplainText2 1140 CommentsText 1134 CommentsButtonText 1135 PlayText 1117 KillText 1129 UpText 1118 FreeText 1153 PayUpText 1154 DobuleText 1124 KillText_G_V 1129 KillText_G_F 1129 BonusText_F 1130 BonusText_V 1130 ContinueText_V 1133 ContinueText_F 1133 FreeEnhance1Text 1142 FreeEnhance2Text 1143 FreeEnhanceButtonText 1144 MoveTipsText 1145 DobuleBonusText 1131 RestartText_F 1141 RestartText_V 1141 AdLoadTipText1 1146 AdLoadTipText2 1147";
        LTLocalization.ManualSetLanguage(SystemLanguage.Russian);
        LTGameText game = Labels("");
        Frames(1);
        string[] k = Keys.Split(' ');
        // Steps two at a time: k[i] is the field and k[i + 1] its key, and each label must equal
        // the Russian text for that key.
        for (int i = 0; i < k.Length; i += 2)
        {
            Assert.Equal(LTLocalization.gLocTable[k[i + 1]]["Russian"], Label(game, k[i]));
        }
    }

    // 代表标签没指定的面板跳过；结算面板的翻倍 / 重开标签可缺；UpdateLocData 按新语言重读
    [Fact]
    public void GameText_SkipsUnassignedPanels_AndRereads()
    {
        LTGameText game = Labels("UnlockText Music AdLoadTipText1 DobuleBonusText RestartText_F RestartText_V");
        Frames(1);
        // AttributeText, Sound and AdLoadTipText2 must stay empty, because their panels were
        // skipped when UnlockText, Music and AdLoadTipText1 were left out.
        Assert.Equal("", Label(game, "AttributeText") + Label(game, "Sound") + Label(game, "AdLoadTipText2"));
        LTLocalization.ManualSetLanguage(SystemLanguage.Spanish);
        // UpdateLocData refills the labels in the new language. PlayText and DobuleText show
        // Spanish even though DobuleBonusText and both restart labels are missing.
        game.UpdateLocData();
        Assert.Equal(LTLocalization.gLocTable["1117"]["Spanish"], Label(game, "PlayText"));
        Assert.Equal(LTLocalization.gLocTable["1124"]["Spanish"], Label(game, "DobuleText"));
    }
}
