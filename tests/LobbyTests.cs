// Jobs 6-12 (the lobby, UIManager) and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using GenerateChineseWords;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each case builds a fresh lobby through Open, steps Unity frames with Frames, reads what an
/// action writes with Log and runs ad cases under NoFill, all from the World base.
/// </summary>
public class LobbyTests : World
{
    /// <summary>
    /// Tables load before the scene is built so UIManager's start finds them; one frame then lets
    /// Start run.
    /// </summary>
    static LobbyScene Open()
    {
        LoadTables();
        LobbyScene s = new LobbyScene();
        Frames(1);
        return s;
    }

    /// <summary>
    /// DataManger.Load runs last so its statics pick up the prefs just written. The default hinted
    /// list "Player_1," marks only the first skin as already hinted.
    /// </summary>
    static void Save(string coin, int frag = 0, string hinted = "Player_1,", int ads = 0)
    {
        PlayerPrefs.SetString("Coin", coin);
        PlayerPrefs.SetInt("Frag", frag);
        PlayerPrefs.SetString("HintsNewSkin", hinted);
        PlayerPrefs.SetInt("ADSTotalCount", ads);
        DataManger.Load();
    }

    [Fact]
    public void Job06_LobbyStart()
    {
        PlayerPrefs.SetString("Name", "Bob");
        // IsFirstOpen is 1, so the double-coin panel opens here, unlike in NewSkinHint.
        PlayerPrefs.SetInt("IsFirstOpen", 1);
        Save("12345", 35);
        LobbyScene s = Open();
        // 12345 coins show as "12.34K" because the value is cut to two places, not rounded. 35
        // frags give Gold with 3 stars and the next target 60.
        Assert.Equal("12.34K", s.UI.CoinText.text);
        Assert.Equal("Bob", s.UI.InputName.text);
        Assert.Equal("Gold", s.UI.LevelText.text);
        Assert.Equal("35/60", s.UI.FragText.text);
        Assert.Equal(3, s.UI.Start_Parent.childCount);
        Assert.Equal("1003", s.UI.Start_Parent.GetChild(2).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.True(s.UI.CustomColorButton_O.GetComponent<Animator>().enabled);
        Assert.True(s.UI.CoinDoublePanel.activeSelf);
        Assert.Equal("5GoldCoin", s.UI.GetComponent<Animator>().LastPlayed);
    }

    [Fact]
    public void Job07_NameInput()
    {
        LobbyScene s = Open();
        s.UI.InputName.text = "Hero";
        // Setting the field's text fires its change handler, which stores the name in prefs and in
        // DataManger at once, with no frame stepped.
        Assert.Equal("Hero", PlayerPrefs.GetString("Name"));
        Assert.Equal("Hero", DataManger.PlayerName);
    }

    [Fact]
    public void Job08_SettingsAndComment()
    {
        LobbyScene s = Open();
        Animator animator = s.UI.GetComponent<Animator>();
        s.UI.Setup_O.onClick.Invoke();
        Assert.True(s.UI.SetUpPlane.activeSelf);
        Assert.Equal("Setting", animator.LastPlayed);
        s.UI.Setup_C.onClick.Invoke();
        Assert.Equal("SettingReverse", animator.LastPlayed);
        // Closing only plays SettingReverse; the panel stays active until the animation event of
        // the same name arrives, sent here by hand.
        s.UI.SendMessage("SettingReverse");
        Assert.False(s.UI.SetUpPlane.activeSelf);
        Assert.Contains("play.google.com/store/apps/details?id=", Log(s.UI.CommentButton.onClick.Invoke));
    }

    [Fact]
    public void Job09_Rank()
    {
        LobbyScene s = Open();
        Assert.Contains("Leaderboard " + SDKContent.Leaderboard_Id, Log(s.UI.RankButton_O.onClick.Invoke));
        // After sign-out the click writes "没有登录" and must not reach the leaderboard call.
        GameCenter.instance.SignOut();
        string signedOut = Log(s.UI.RankButton_O.onClick.Invoke);
        Assert.Contains("没有登录", signedOut);
        Assert.DoesNotContain("Leaderboard", signedOut);
    }

    [Fact]
    public void Job10_CoinDouble()
    {
        LobbyScene s = Open();
        s.UI.CoinDoubleButton_O.onClick.Invoke();
        Assert.True(s.UI.CoinDoublePanel.activeSelf);
        s.UI.CoinDoubleButton.onClick.Invoke();
        Assert.True(s.UI.ADSLoadingPanle.activeSelf);
        // One frame lets the rewarded ad complete: the multiplier becomes 2, the ad count 1 and
        // the loading panel closes. The target lies more than 14 minutes ahead and a moment has
        // passed, so the minutes read "14:".
        Frames(1);
        Assert.Equal(2, DataManger.CoinMultiples);
        Assert.Equal(1, DataManger.ADSTotalCount);
        Assert.False(s.UI.ADSLoadingPanle.activeSelf);
        Assert.Equal("14:", s.Countdown.min.text);
        Assert.Equal("07广告", s.UI.CoinDoubleButton.GetComponent<Image>().sprite.name);
        Assert.True(DateTime.Parse(PlayerPrefs.GetString("FiveTimesTargetTime")) > DateTime.Now.AddMinutes(14));
    }

    [Fact]
    public void Job11_AttributeUpgrade()
    {
        PlayerPrefs.SetString("LastSelectPlayerID", "Player_8");
        Save("250");
        LoadTables();
        // This is set after LoadTables, so it overrides the loaded Speed level; stored 4 shows as
        // "Lv.6".
        ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed = 4;
        LobbyScene s = new LobbyScene();
        Frames(1);
        // 大厅打开即显示（未点任何属性）：存档等级加皮肤加成 2，下次升级消耗
        Assert.Equal(new[] { "Lv.6", "1.6K" }, s.Labels("Speed"));
        // The expected costs fit 100 times the stored level squared: stored 1 costs 100, 2 costs
        // 400, 3 costs 900 and 4 costs 1.6K.
        Assert.Equal(new[] { "Lv.3", "100" }, s.Labels("DropCoin"));
        Assert.Equal("Aggressivity", s.Upgrade.name);
        s.Buttons.ReceiveButtonControlMessage("Defenses");
        Assert.Equal(new[] { "Lv.3", "100" }, s.Labels("Defenses"));
        // Paying 100 of 250 leaves 150 coins and adds one upgrade effect under UPEffect_Parent.
        s.Upgrade.Upgrade();
        Assert.Equal(150, DataManger.coin);
        Assert.Equal("150", s.UI.CoinText.text);
        Assert.Equal(new[] { "Lv.4", "400" }, s.Labels("Defenses"));
        Assert.Equal(1, s.UI.UPEffect_Parent.childCount);
        // 看视频升级
        s.Upgrade.Pay_Upgrade_Button();
        Frames(1);
        // The video path raises Defenses to stored 3 without taking coins.
        Assert.Equal(new[] { "Lv.5", "900" }, s.Labels("Defenses"));
        Assert.Equal(150, DataManger.coin);
        // The save waits for a quiet stretch after the last upgrade; 202 frames after it, the
        // coins and the enciphered attribute file both hold the new values.
        Frames(201);
        Assert.Equal("150", PlayerPrefs.GetString("Coin"));
        string file = File.ReadAllText(Application.persistentDataPath + "/PlayerAttributesData.json");
        Assert.Equal(3, JsonUtility.FromJson<PlayerAttributes>(RSAEncryption.Decipher(file)).gPlayerAttributes[0].Leve_Defense);
    }

    [Fact]
    public void Job12_Begin()
    {
        PlayerPrefs.SetInt("Scene_Index", 1);
        Save("70");
        LobbyScene s = Open();
        // Five names are drawn before the start; after it, five fresh draws must all differ.
        for (int i = 0; i < 5; i++) CreatEnemyName.GetNameBy(1);
        GameManager._GameManager.PlayerState = EPlayerState.EPS_Defeated;
        // Coin set directly to 80 must be what BeginButton writes to prefs, not the 70 that was
        // loaded.
        DataManger.coin = 80;
        s.UI.BeginButton.onClick.Invoke();
        Assert.Equal(EPlayerState.EPS_Gaming, GameManager._GameManager.PlayerState);
        Assert.Equal("80", PlayerPrefs.GetString("Coin"));
        Assert.True(s.UI.StartPlayMask.gameObject.activeSelf);
        // Forty frames carry the mask to 0 and load the level: Scene_Index 1 opens Level_002.
        Frames(40);
        Assert.Equal(0, s.UI.StartPlayMask.material.GetFloat("_MaskValue"));
        Assert.Equal("Level_002", SceneManager.GetActiveScene().name);
        Assert.Equal(5, Enumerable.Range(0, 5).Select(i => CreatEnemyName.GetNameBy(1)).Distinct().Count());
    }

    [Fact]
    public void NameKeepsSevenHalfWidthPlaces()
    {
        LobbyScene s = Open();
        // ASCII counts as one place and CJK as two, capped at 7: "abcde一" is 5+2, so 二 is cut;
        // "一二三" is 6, and a fourth would make 8.
        foreach (string[] c in new[] { new[] { "abcdefghij", "abcdefg" }, new[] { "一二三四", "一二三" }, new[] { "abcde一二", "abcde一" } })
        {
            s.UI.InputName.text = c[0];
            Assert.Equal(c[1], s.UI.InputName.text);
            Assert.Equal(c[1], PlayerPrefs.GetString("Name"));
        }
    }

    [Fact]
    public void AchievementRankAndStars()
    {
        LobbyScene s = Open();
        // Fresh prefs give Bronze with a target of 10.
        Assert.Equal("Bronze", s.UI.LevelText.text);
        Assert.Equal("0/10", s.UI.FragText.text);
        // At 10 frags the rank is Silver with 2 stars and target 30; at 150, Diamond with 5 stars
        // shows the bare count with no target.
        foreach ((int frag, string rank, int stars, string shown) in new[] { (10, "Silver", 2, "10/30"), (150, "Diamond", 5, "150") })
        {
            DataManger.Frag = frag;
            s.UI.AppraisalAchiveMentLevel();
            Frames(1);
            Assert.Equal(rank, s.UI.LevelText.text);
            Assert.Equal(stars, s.UI.Start_Parent.childCount);
            Assert.Equal(shown, s.UI.FragText.text);
        }
    }

    [Theory]
    [InlineData("Player_1,", 1999, 19, 2, false)]
    [InlineData("Player_1,", 2000, 0, 0, true)]
    [InlineData("Player_1,", 0, 20, 0, true)]
    [InlineData("Player_1,", 0, 0, 3, true)]
    [InlineData("Player_1,Player_3,", 0, 20, 0, false)]
    public void NewSkinHint(string hinted, int coin, int frag, int ads, bool hint)
    {
        Save(coin.ToString(), frag, hinted, ads);
        LobbyScene s = Open();
        Assert.Equal(hint, s.UI.CustomColorButton_O.GetComponent<Animator>().enabled);
        // 首次安装不弹金币加倍面板
        Assert.False(s.UI.CoinDoublePanel.activeSelf);
        // With IsFirstOpen unset the panel stays closed and the start stores IsFirstOpen as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirstOpen"));
    }

    [Fact]
    public void CountdownResumesAndEnds()
    {
        // A target 10 minutes ahead resumes the double: multiplier 2, minutes "09:" since time has
        // passed, and is_Clicking held true while it runs.
        PlayerPrefs.SetString("FiveTimesTargetTime", DateTime.Now.AddMinutes(10).ToString());
        PlayerPrefs.SetInt("IsFirstOpen", 1);
        LobbyScene s = Open();
        Assert.Equal(2, DataManger.CoinMultiples);
        Assert.True(s.Countdown.is_CutDowning);
        Assert.Equal("09:", s.Countdown.min.text);
        Assert.True(UIManager.is_Clicking);
        Assert.False(s.UI.CoinDoublePanel.activeSelf);
        // 时间到
        s.Countdown.AddFiveTimesTime(DateTime.Now);
        // Within 55 frames of the target being moved to now, the countdown ends, drops the
        // multiplier to 1, clears is_Clicking and sets the "06广告按钮" sprite.
        Frames(55);
        Assert.Equal(1, DataManger.CoinMultiples);
        Assert.False(s.Countdown.is_CutDowning);
        Assert.False(UIManager.is_Clicking);
        Assert.Equal("06广告按钮", s.UI.CoinDoubleButton.GetComponent<Image>().sprite.name);
        // 过时后重启
        DataManger.CoinMultiples = 2;
        UIManager.is_Clicking = true;
        // A countdown woken with a past target does not run: it shows zeros and resets the
        // multiplier and is_Clicking set just above.
        ADSCountDown again = s.NewCountdown();
        Assert.False(again.is_CutDowning);
        Assert.Equal("00:00:00", again.hour.text + again.min.text + again.sec.text);
        Assert.Equal(1, DataManger.CoinMultiples);
        Assert.False(UIManager.is_Clicking);
    }

    [Fact]
    public void UpgradeRefusedAndSavedFourSecondsAfterLast()
    {
        Save("500");
        LobbyScene s = Open();
        // Aggressivity starts at stored 1: 100 and then 400 spend all 500 coins, ending at stored
        // 3.
        s.Upgrade.Upgrade();
        Frames(150);
        s.Upgrade.Upgrade();
        Assert.Equal(0, DataManger.coin);
        // The second upgrade restarts the save delay: 150 frames after it nothing is saved, and by
        // 205 the zero balance is.
        Frames(150);
        Assert.Equal("500", PlayerPrefs.GetString("Coin"));
        Frames(55);
        Assert.Equal("0", PlayerPrefs.GetString("Coin"));
        // 金币不足
        s.Upgrade.Upgrade();
        Assert.Equal(3, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity);
        Assert.Equal(2, s.UI.UPEffect_Parent.childCount);
    }

    [Fact]
    public void GradedisplayAddsSkinBonus()
    {
        PlayerPrefs.SetString("LastSelectPlayerID", "Player_8");
        DataManger.Load();
        LobbyScene s = Open();
        // Stored 10 plus the skin bonus shows "Lv.12", and the cost is 100 × 10² = "10K".
        ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin = 10;
        s.Buttons.ReceiveButtonControlMessage("DropCoin");
        Assert.Equal(new[] { "Lv.12", "10K" }, s.Labels("DropCoin"));
        Assert.Equal("DropCoin", s.Buttons.NowClickUpAttributeButtonName);
    }

    [Theory]
    [InlineData(35, 4, "Special_001")]
    [InlineData(14, 4, "Special_002")]
    [InlineData(1, 4, "Level_003")]
    [InlineData(35, 3, "Level_003")]
    public void BeginSpecialLevelChance(int seed, int plays, string scene)
    {
        PlayerPrefs.SetInt("PlayCount", plays);
        PlayerPrefs.SetInt("Scene_Index", 2);
        DataManger.Load();
        LobbyScene s = Open();
        // Seeding fixes the random draw: with 4 plays, seeds 35 and 14 pick special levels and
        // reset PlayCount to 0, while seed 1, and seed 35 with 3 plays, stay on Level_003 from
        // Scene_Index 2 and keep the count.
        UnityEngine.Random.InitState(seed);
        s.UI.BeginButton.onClick.Invoke();
        Frames(40);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(scene.StartsWith("Special") ? 0 : plays, DataManger.PlayCount);
    }

    [Fact]
    public void VideoCodesReachCallers()
    {
        NoFill(() =>
        {
            LobbyScene s = Open();
            // 3：奖励前关闭
            s.UI.CoinDoubleButton.onClick.Invoke();
            // Closing before any reward hides both loading panels and clears is_Clicking without
            // doubling.
            UAdmobAds.instance.HandleRewardBasedVideoClosed(null, EventArgs.Empty);
            Frames(1);
            Assert.False(s.UI.ADSLoadingPanle.activeSelf);
            Assert.False(s.UI.ADSLoadingDelayPanle.activeSelf);
            Assert.False(UIManager.is_Clicking);
            Frames(5);
            // 1：无填充，延迟面板显示一个状态长度
            s.UI.CoinDoubleButton.onClick.Invoke();
            Frames(5);
            // With no fill the delay panel replaces the loading panel, stays up a little over 50
            // frames, and the multiplier is untouched.
            Assert.True(s.UI.ADSLoadingDelayPanle.activeSelf);
            Assert.False(s.UI.ADSLoadingPanle.activeSelf);
            Assert.Equal(1, DataManger.CoinMultiples);
            Frames(51);
            Assert.False(s.UI.ADSLoadingDelayPanle.activeSelf);
            s.Buttons.ReceiveButtonControlMessage("Speed");
            // A paid upgrade with no fill also shows the delay panel and leaves Speed at Lv.1.
            s.Upgrade.Pay_Upgrade_Button();
            Frames(5);
            Assert.True(s.UI.ADSLoadingDelayPanle.activeSelf);
            Assert.Equal("Lv.1", s.Labels("Speed")[0]);
            // 去广告直接升级
            DataManger.bRemoveAD = true;
            // With ads removed the paid upgrade applies at once, with no frame stepped.
            s.Upgrade.Pay_Upgrade_Button();
            Assert.Equal("Lv.2", s.Labels("Speed")[0]);
        });
    }

    [Fact]
    public void UnitConversionCutsToTwoPlaces()
    {
        Assert.Equal("999", DataManger.UnitConversion(999));
        // Values are cut to two places without rounding, and trailing zeros drop: 1999999 gives
        // "1.99M", 2500000000 gives "2.5B"; T is the top unit, so larger values grow in front of
        // it.
        Assert.Equal("1K", DataManger.UnitConversion(1000));
        Assert.Equal("1.99M", DataManger.UnitConversion(1999999));
        Assert.Equal("2.5B", DataManger.UnitConversion(2500000000));
        Assert.Equal("1234.56T", DataManger.UnitConversion(1234567890123456));
    }

    [Fact]
    public void CalculationCoinDataRefusesShortBalance()
    {
        DataManger.coin = 50;
        // With false the amount is spent only if the balance covers it: 60 from 50 is refused and
        // the balance kept, while 50 from 50 leaves 0. With true, 30 is added.
        Assert.False(DataManger.CalculationCoinData(60, false));
        Assert.Equal(50, DataManger.coin);
        Assert.True(DataManger.CalculationCoinData(50, false));
        Assert.Equal(0, DataManger.coin);
        Assert.True(DataManger.CalculationCoinData(30, true));
        Assert.Equal(30, DataManger.NowCoin);
    }
}
