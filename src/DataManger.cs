/*
 * Holds the game's global state as static fields: saved progress read from PlayerPrefs, and
 * per-match values that are reset on load. Coins earned in a match collect in NowCoin and move
 * into coin and the save only when InitBureauData runs. Spending takes from coin directly and does
 * not write the save. Each Save method writes only its own PlayerPrefs keys.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 全局数据：存档数据（PlayerPrefs）与本局数据
/// </summary>
public static class DataManger
{
    //存档数据
    public static long coin;                        //金币（PlayerPrefs 无 long，存为字符串）
    public static int Frag;                         //碎片（击杀数）
    public static int ADSTotalCount;                //观看视频总次数
    public static int VictoryTimes;                 //胜利次数
    public static int Scene_Index;                  //当前关卡索引
    public static int PlayCount;                    //游戏局数
    public static int Repeated_defeats;             //连续失败次数
    public static int Repeated_victorys;            //连续获胜次数
    public static string CurrentSelectSkinID;       //当前使用的皮肤
    public static string CurrentSelectColorID;      //当前使用的颜色
    public static string HintsOfNewSkinField;       //已提示过的可解锁皮肤
    public static string PlayerName;                //玩家名字

    //本局数据
    public static long NowCoin;                     //本局金币
    public static int NowFrag;                      //本局击杀
    public static int CoinMultiples;                //金币倍数
    public static bool is_Opened;                   //大厅是否已打开过
    public static GameObject CurrentSelectPlayer;   //当前展示的模型
    public static float SoundVolume;
    public static float EffectVolume;
    public static bool bRemoveAD;                   //去广告（无购买代码，仅测试设置）

    //碎片不超过此值时只生成基础敌人
    public const int Astrict = 10;

    /// <summary>
    /// The static constructor runs before the class is first used, so every saved value is loaded
    /// before any member is read.
    /// </summary>
    static DataManger()
    {
        Load();
    }

    /// <summary>
    /// 读取存档并重置本局数据
    /// </summary>
    public static void Load()
    {
        // A stored coin string that is not a whole number makes long.Parse throw.
        coin = long.Parse(PlayerPrefs.GetString("Coin", "0"));
        Frag = PlayerPrefs.GetInt("Frag", 0);
        ADSTotalCount = PlayerPrefs.GetInt("ADSTotalCount", 0);
        VictoryTimes = PlayerPrefs.GetInt("VictoryTimes", 0);
        Scene_Index = PlayerPrefs.GetInt("Scene_Index", 0);
        PlayCount = PlayerPrefs.GetInt("PlayCount", 0);
        Repeated_defeats = PlayerPrefs.GetInt("Repeated_defeats", 0);
        Repeated_victorys = PlayerPrefs.GetInt("Repeated_victorys", 0);
        CurrentSelectSkinID = PlayerPrefs.GetString("LastSelectPlayerID", "Player_1");
        CurrentSelectColorID = PlayerPrefs.GetString("LastSelectPlayerColorID", "Color1");
        HintsOfNewSkinField = PlayerPrefs.GetString("HintsNewSkin", "");
        PlayerName = PlayerPrefs.GetString("Name", "");
        NowCoin = 0;
        NowFrag = 0;
        CoinMultiples = 1;
        is_Opened = false;
        CurrentSelectPlayer = null;
        SoundVolume = 1f;
        EffectVolume = 1f;
        bRemoveAD = false;
    }

    /// <summary>
    /// 关卡表中最大的关卡索引
    /// </summary>
    public static int Level_Number
    {
        get
        {
            // Starting at 0 means an empty table, or one with only negative indexes, gives 0.
            int max = 0;
            foreach (Levels level in ReadLevelLoadData.gLevelData.gLevelData)
            {
                max = Math.Max(max, level.Level_Index);
            }
            return max;
        }
    }

    /// <summary>
    /// 单位换算：1000 以上换成 K/M/B/T，最多两位小数（截断不四舍五入）
    /// </summary>
    public static string UnitConversion(long value)
    {
        string[] units = { "", "K", "M", "B", "T" };
        int k = 0;
        long div = 1;
        // Divides by 1000 until the quotient falls below 1000, stopping at T. For 1,234,567 the
        // divisor goes 1, then 1000, then 1,000,000, with k = 2. Negative values never enter the
        // loop and print in full.
        while (k < 4 && value / div >= 1000)
        {
            div *= 1000;
            k++;
        }
        if (k == 0)
        {
            return value.ToString();
        }
        // Integer division by div/100 truncates to two decimal places before the decimal divide.
        // For 1,234,567 this gives 123 / 100 = 1.23, so "1.23M"; 1500 gives "1.5K". The invariant
        // culture keeps the point as a dot.
        return (value / (div / 100) / 100m).ToString("0.##", CultureInfo.InvariantCulture) + units[k];
    }

    /// <summary>
    /// 金币计算：增加计入本局金币；消耗从总金币扣除，不够时返回 false
    /// </summary>
    public static bool CalculationCoinData(long value, bool isAdd)
    {
        // Only NowCoin changes when adding. The coin display refreshes only when a level UI
        // exists.
        if (isAdd)
        {
            NowCoin += value;
            if (ScenceUIControl._ScenceUIControl != null)
            {
                ScenceUIControl._ScenceUIControl.CoinUIDisPlay();
            }
            return true;
        }
        // Spending checks coin alone, so coins earned in the current match cannot be spent. The
        // caller must call SaveCoinData to keep the change.
        if (coin < value)
        {
            return false;
        }
        coin -= value;
        return true;
    }

    /// <summary>
    /// 金币掉落数值：base x (1 + 0.1 x (金币等级 - 1)) 向上取整
    /// </summary>
    public static long GrowUpCoin(int coinBase)
    {
        int level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin;
        if (PlayerRoleManager._PlayerRoleManager != null)
        {
            level += PlayerRoleManager._PlayerRoleManager.TempCoin;
        }
        // Decimal keeps 0.1 exact, so Ceiling does not round up a float error. Base 10 at level 4
        // gives 13, level 1 gives 10, level 0 gives 9.
        return (long)Math.Ceiling(coinBase * (1 + 0.1m * (level - 1)));
    }

    /// <summary>
    /// 敌人名字颜色：敌人星级高于玩家红色，相等白色，低于绿色（金币等级不计入）
    /// </summary>
    public static Color CalculationStrength(int attack, int defence, int speed, int coin, int enemyStar)
    {
        // Attack 3, defence 4 and speed 4 give 11 / 3 = 3.67, rounded up to 4. Enemy star 5 is
        // red, 4 is white, 3 is green.
        int playerStar = Mathf.CeilToInt((attack + defence + speed) * 1f / 3);
        if (enemyStar > playerStar)
        {
            return Color.red;
        }
        return enemyStar == playerStar ? Color.white : Color.green;
    }

    /// <summary>
    /// 胜负状态：0 无连续，1 连胜一次，2 连胜两次以上，3 连败一次，4 连败两次以上
    /// </summary>
    public static int VictoryState()
    {
        // Victories are checked first, so if both counters are above zero the win state is
        // reported.
        if (Repeated_victorys > 0)
        {
            return Repeated_victorys >= 2 ? 2 : 1;
        }
        if (Repeated_defeats > 0)
        {
            return Repeated_defeats >= 2 ? 4 : 3;
        }
        return 0;
    }

    public static void UpdateADSTotalCount()
    {
        ADSTotalCount++;
        PlayerPrefs.SetInt("ADSTotalCount", ADSTotalCount);
    }

    public static void SavaName()
    {
        PlayerPrefs.SetString("Name", PlayerName);
    }

    public static void SaveCoinData()
    {
        PlayerPrefs.SetString("Coin", coin.ToString());
    }

    /// <summary>
    /// 本局击杀计入碎片并保存（NowFrag 保留给结算界面）
    /// </summary>
    public static void SaveFragData()
    {
        // NowFrag is not cleared here, so each call adds it again; InitBureauData is what clears
        // it.
        Frag += NowFrag;
        PlayerPrefs.SetInt("Frag", Frag);
    }

    /// <summary>
    /// 保存战斗数据
    /// </summary>
    public static void SaveWarInformation()
    {
        PlayerPrefs.SetInt("VictoryTimes", VictoryTimes);
        PlayerPrefs.SetInt("Scene_Index", Scene_Index);
        PlayerPrefs.SetInt("PlayCount", PlayCount);
        PlayerPrefs.SetInt("Repeated_defeats", Repeated_defeats);
        PlayerPrefs.SetInt("Repeated_victorys", Repeated_victorys);
    }

    /// <summary>
    /// 结束本局：本局金币存入总金币，清空本局数据
    /// </summary>
    public static void InitBureauData()
    {
        // Coins are added and saved before NowCoin is cleared, so the match's earnings are never
        // lost between the steps.
        coin += NowCoin;
        SaveCoinData();
        NowCoin = 0;
        NowFrag = 0;
    }
}
