// Tests for jobs 24-26: the level's victory and defeat settlement, continue, the special-level restart.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a level, sets DataManger and PlayerPrefs values, ends the round through End,
/// then checks panels, texts, saved values and log lines.
/// </summary>
public class SettlementTests : SettlementScene
{
    [Fact]
    public void Job24_VictorySettlement()
    {
        Build("Level_001");
        // The expected texts follow from these values: 100 coins at multiple 2 show as 200 with
        // x2.
        DataManger.NowCoin = 100;
        DataManger.NowFrag = 3;
        DataManger.CoinMultiples = 2;
        Assert.Contains("FinishLevel Level_001", Log(() => End(EPlayerState.EPS_Victory)));
        Assert.True(Victory.activeSelf);
        Assert.Equal("Victory", Played);
        Assert.Equal("200", Text(Victory, "金币数量显示/金币数量显示_Text"));
        Assert.Equal("x2", Text(Victory, "金币数量显示/倍数显示"));
        Assert.Equal("3", Text(Victory, "杀人数显示/杀人数量显示_Text"));
        Assert.True(On(Victory, "广告按钮/0"));
        Assert.Equal("10", FaceName);
        Assert.Equal(1, PlayerPrefs.GetInt("VictoryTimes"));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene_Index"));
        // 看视频三倍金币
        Ui.Upgrade("DoubleCoin");
        Frames(90);
        Assert.Equal(600, DataManger.NowCoin);
        Assert.Equal("600", Ui.DoubleCointext.text);
        Assert.Equal("Dobule", Canvas.GetComponent<AudioSource>().LastPlayed.name);
        Assert.True(On(Victory, "广告按钮/Mask"));
        Assert.True(On(Canvas, "继续按钮"));
    }

    // 普通关卡：进度加一，最后一关后回到 0 并保存回绕后的值，连胜加一、连败清零；特殊关卡只清游戏局数
    [Theory]
    [InlineData("Level_005", 0, 5, 7, 0, 1)]
    [InlineData("Special_001", 4, 4, 0, 2, 0)]
    public void VictoryProgress(string scene, int index, int victories, int plays, int defeats, int victorys)
    {
        // Prefs are written before DataManger.Load, and Load runs before Build. The round
        // therefore starts from Scene_Index 4, 4 victories, 6 plays and 2 defeats in a row.
        PlayerPrefs.SetInt("Scene_Index", 4);
        PlayerPrefs.SetInt("VictoryTimes", 4);
        PlayerPrefs.SetInt("PlayCount", 6);
        PlayerPrefs.SetInt("Repeated_defeats", 2);
        DataManger.Load();
        Build(scene);
        End(EPlayerState.EPS_Victory);
        // In row one, Level_005 at index 4 is the last level, so the index wraps from 4 to 0.
        // Victories go from 4 to 5 and plays from 6 to 7, the 2 defeats are cleared, and the win
        // streak reaches 1. In row two, Special_001 keeps index 4, 4 victories and 2 defeats; only
        // PlayCount drops to 0.
        Assert.Equal(index, DataManger.Scene_Index);
        Assert.Equal(index, PlayerPrefs.GetInt("Scene_Index"));
        Assert.Equal(victories, PlayerPrefs.GetInt("VictoryTimes"));
        Assert.Equal(plays, DataManger.PlayCount);
        Assert.Equal(defeats, PlayerPrefs.GetInt("Repeated_defeats"));
        Assert.Equal(victorys, PlayerPrefs.GetInt("Repeated_victorys"));
    }

    [Fact]
    public void Job25_DefeatSettlement()
    {
        Build("Level_001");
        // 50 coins at multiple 2 show as 100.
        DataManger.NowCoin = 50;
        DataManger.CoinMultiples = 2;
        Random.InitState(16);   // 随机按钮：等级最低的第一个，攻击
        Assert.Contains("FailLevel Level_001", Log(() => End(EPlayerState.EPS_Defeated, 40)));
        Assert.True(Defeated.activeSelf);
        Assert.Equal("Failed", Played);
        Assert.Equal("100", Text(Defeated, "金币数量显示/金币数量显示_Text"));
        Assert.Equal("09", FaceName);
        Assert.Equal(1, DataManger.Repeated_defeats);
        Assert.Equal(1, PlayerPrefs.GetInt("Repeated_defeats"));
        Assert.True(On(Defeated, "广告随机按钮/0"));
        Assert.Equal("Attack", Text(Defeated, "广告随机按钮/0/按钮描述_Text"));
        // Picking the attack button should raise Leve_Aggressivity to 2 and show the 攻击 sprite
        // with Level Up!. The saved attributes file, read back through RSAEncryption.Decipher,
        // should hold the new level.
        Ui.Upgrade("Aggressivity");
        Frames(2);
        Assert.Equal(2, Attributes.Leve_Aggressivity);
        Assert.Equal("攻击", Defeated.transform.Find("底图").GetComponent<Image>().sprite.name);
        Assert.Equal("Level Up!", Text(Defeated, "等级提升表现/文字"));
        Assert.Contains("\"Leve_Aggressivity\":2", RSAEncryption.Decipher(File.ReadAllText(Application.persistentDataPath + "/PlayerAttributesData.json")));
    }

    // 60% 以上出礼包；否则按等级升序：>0.6 最低，0.3-0.6 第二，0.1-0.3 第三，其余最高
    [Theory]
    [InlineData(2, 4)]
    [InlineData(3, 1)]
    [InlineData(9, 3)]
    [InlineData(5, 2)]
    [InlineData(11, 0)]
    public void RandomButtonRules(int seed, int index)
    {
        // Levels 4, 3 and 2 fix the ascending order of the stats. Each seed pins one draw: seed 2
        // lands in the gift range (index 4), while seeds 3, 9, 5 and 11 give buttons 1, 3, 2 and
        // 0.
        LoadTables();
        Attributes.Leve_Aggressivity = 4;
        Attributes.Leve_Speed = 3;
        Attributes.Leve_Coin = 2;
        // The object stays inactive, so adding ScenceUIControl runs neither Awake nor Start, and
        // RandomButtonRules is called on its own.
        GameObject go = new GameObject();
        go.SetActive(false);
        Random.InitState(seed);
        Assert.Equal(index, go.AddComponent<ScenceUIControl>().RandomButtonRules());
    }

    // 失败礼包视频：2 领取，1 无填充出等待失败页，3 中途关闭；1 和 3 之后可再点，领取后不能
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void DefeatGiftByVideo(int code)
    {
        // Run is a local function so the same steps can run inside NoFill for code 1 and without
        // it for the other codes.
        void Run()
        {
            Build("Level_001");
            Random.InitState(3);    // 礼包按钮，礼包倍数 36
            End(EPlayerState.EPS_Defeated, 40);
            // Gift button 4 shows 180 coins before the video.
            Assert.Equal("180", Text(Defeated, "广告随机按钮/4/获得金币数"));
            Ui.Upgrade("FailedCoin");
            if (code == 3)
            {
                SDKobj.instance.StopVideoAds(2);
            }
            Frames(5);
        }
        if (code == 1) NoFill(Run); else Run();
        // Only a reward (code 2) pays the 180 coins and opens 礼包. Only a missing fill leaves the
        // delay page up, and no code leaves the waiting panel on.
        Assert.Equal(code == 2 ? 180 : 0, DataManger.NowCoin);
        Assert.Equal(code == 2, On(Defeated, "礼包"));
        Assert.Equal(code == 1, Ui.ADSLoadingDelayPanle.activeSelf);
        Assert.False(Ui.ADSLoadingPanle.activeSelf);
        // A second click opens the waiting panel again, except after a reward, so the gift can't
        // be taken twice.
        Ui.Upgrade("FailedCoin");
        Assert.Equal(code != 2, Ui.ADSLoadingPanle.activeSelf);
    }

    [Fact]
    public void Job26_Continue()
    {
        Build("Level_001");
        // Continue banks NowCoin into coin, so 100 + 50 gives the saved "150" and NowCoin returns
        // to 0. The leaderboard then reports Frag, 7.
        DataManger.coin = 100;
        DataManger.NowCoin = 50;
        DataManger.Frag = 7;
        End(EPlayerState.EPS_Victory);
        Ui.ContinueButton();
        Host.Step();
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 7", Log(() => SDKobj.instance.ShowLeaderboard()));
        Assert.Equal("150", PlayerPrefs.GetString("Coin"));
        Assert.Equal(0, DataManger.NowCoin);
        Assert.Equal("Continue", Played);
        Assert.Equal(0, UI_Main.Instance.HeadInfoRoot.childCount);
        Assert.True(Ui.JumpMask.activeSelf);
        // JumpMask carries the AnimtionEevent added in Build. Sending JumpMainScence to it should
        // load Loading after one step.
        Ui.JumpMask.SendMessage("JumpMainScence");
        Host.Step();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job26_SpecialRestart()
    {
        string loaded = null;
        Button restart = null;
        // The first click runs under NoFill. The special defeat should already have cleared
        // PlayCount from 5 to 0, and the failed ad then shows the delay page.
        NoFill(() =>
        {
            Build("Special_001");
            DataManger.coin = 10;
            DataManger.NowCoin = 20;
            DataManger.PlayCount = 5;
            End(EPlayerState.EPS_Defeated, 40);
            Assert.Equal(0, DataManger.PlayCount);
            Assert.Equal("10", FaceName);
            restart = Defeated.transform.Find("广告随机按钮/0").GetComponent<Button>();
            restart.onClick.Invoke();
            Frames(5);
            Assert.True(Ui.ADSLoadingDelayPanle.activeSelf);
        });
        // This handler is subscribed only after Build's own load, so loaded records the restart
        // load alone.
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
        // The second click has fill, so Special_001 reloads, coin 10 + NowCoin 20 gives 30, and
        // play returns to EPS_Gaming.
        restart.onClick.Invoke();
        Frames(40);
        Assert.Equal("Special_001", loaded);
        Assert.Equal(30, DataManger.coin);
        Assert.Equal(EPlayerState.EPS_Gaming, GameManager._GameManager.PlayerState);
    }
}
