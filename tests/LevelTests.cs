// Tests of the level jobs (18-23) and the rules they rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GenerateChineseWords;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

public class LevelTests : World
{
    static LevelScene Level(string scene = "Level_003")
    {
        // The scene name is loaded and stepped before the objects are built, so the level scripts
        // wake in that scene. The name decides the level type and enemy counts checked below.
        SceneManager.LoadScene(scene);
        Host.Step();
        LoadTables();
        // 大厅的开始按钮已重置本局名字
        CreatEnemyName.ResetName();
        return new LevelScene();
    }

    static bool Exists(string name)
    {
        // Matches the exact object name across all Transforms, such as boom(Clone) for a spawned
        // copy.
        return Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
    }

    [Fact]
    public void Job18_LevelStart()
    {
        LevelScene s = Level();
        // The open-mask sound is expected while the scene is being built, before any frame runs.
        Assert.True(s.Played("EffectSound_OpenMask"));
        Frames(1);
        Animator canvas = s.Ui.GetComponent<Animator>();
        // After one frame the level data is ready, WhetherScale is 1 and the canvas Animator is
        // off.
        Assert.True(s.Config.LevelDataInitEnd);
        Assert.Equal(1, s.Config.WhetherScale);
        Assert.False(canvas.enabled);
        // After 80 more frames the mask value has reached 1 and the mask is hidden, the canvas
        // Animator is back on, and, with no defeat streak set in this test, the growth panel stays
        // hidden.
        Frames(80);
        Assert.Equal(1f, s.Config.StartPlayMask.material.GetFloat("_MaskValue"));
        Assert.False(s.Config.StartPlayMask.gameObject.activeSelf);
        Assert.True(canvas.enabled);
        Assert.False(s.GrowthPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, "惊喜降临")]
    [InlineData(1, "SurperiseComing")]
    public void SurpriseLevel(int language, string hidden)
    {
        // Per the InlineData, LanguageIndex 0 hides 惊喜降临 and 1 hides SurperiseComing, and exactly
        // one panel child stays active.
        PlayerPrefs.SetInt("LanguageIndex", language);
        // Three defeats bring up the growth panel on Level_001, but on Special_002 the panel must
        // stay hidden.
        DataManger.Repeated_defeats = 3;
        LevelScene s = Level("Special_002");
        Frames(80);
        Transform panel = s.Ui.transform.Find("游戏界面/特殊关卡");
        Assert.Equal("suprise", s.Ui.GetComponent<Animator>().LastPlayed);
        Assert.False(panel.Find(hidden).gameObject.activeSelf);
        Assert.Single(panel.Cast<Transform>(), t => t.gameObject.activeSelf);
        Assert.Equal(1, s.Config.CheckpointType);
        // 惊喜关卡不弹成长面板
        Assert.True(s.Ui.GetComponent<Animator>().enabled);
        Assert.False(s.GrowthPanel.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GrowthPanelAfterThreeDefeats(bool video)
    {
        DataManger.Repeated_defeats = 3;
        LevelScene s = Level("Level_001");
        GameObject sdk = new GameObject("SDKobj");
        sdk.AddComponent<SDKobj>();
        sdk.AddComponent<UFacebookAds>();
        Frames(80);
        Animator canvas = s.Ui.GetComponent<Animator>();
        Assert.True(s.GrowthPanel.activeSelf);
        Assert.False(canvas.enabled);
        (video ? s.Ui.StartGrowthButton_T : s.Ui.StartGrowthButton_C).onClick.Invoke();
        Frames(2);
        Assert.False(s.GrowthPanel.activeSelf);
        Assert.True(canvas.enabled);
        // 视频看完：体积 1 -> 3，放大三倍，攻防加 体积/权重 的百分比
        RolesAtrribute ra = s.Player.GetComponent<RolesAtrribute>();
        Assert.Equal(video ? 3 : 1, ra.Volume);
        Assert.Equal(video ? 3f : 1f, s.Player.transform.localScale.x, 4);
        // Starting from 20, the +0.3 on attack is 1.5% and the +0.6 on defence is 3%.
        Assert.Equal(video ? 20.3f : 20f, ra.Aggressivity, 4);
        Assert.Equal(video ? 20.6f : 20f, ra.Defenses, 4);
        Assert.Equal(video ? 1 : 0, DataManger.ADSTotalCount);
    }

    [Fact]
    public void Job19_EnemySpawn()
    {
        LevelScene s = Level();
        Frames(1);
        List<Transform> enemies = s.Enemies.CruuentSceneEnemys;
        Dictionary<string, List<string>> colours = LoadPlayerModelAttribute._instace.ModelColorsDic["Player_1"];
        // Level_003 spawns seven enemies, each with one name label under Names, in the same order.
        Assert.Equal(7, enemies.Count);
        Assert.Equal(7, s.Names.childCount);
        for (int i = 0; i < 7; i++)
        {
            Transform e = enemies[i], label = s.Names.GetChild(i);
            int level = e.GetComponent<RolesAtrribute>().Enemy_Level;
            Material[] m = e.Find("MeshAnimController/mesh").GetComponent<MeshRenderer>().materials;
            // The list runs from enemy7 down to enemy1; each enemy has a child with its own name,
            // and enemy i's level is AllEnemyLevel[i].
            Assert.Equal("enemy" + (7 - i), e.name);
            Assert.NotNull(e.Find(e.name));
            Assert.Equal(s.Enemies.AllEnemyLevel[i], level);
            // The MeshRenderer means each enemy is a Player_1 body, and all four of its material
            // colours must match one colour set of Player_1.
            Assert.Contains(colours.Values, c => Enumerable.Range(0, 4).All(k => s.Enemies.HexToColor(c[k]) == m[k].color));
            Assert.NotNull(label.Find("国旗").GetComponent<SpriteRenderer>().sprite);
            // 玩家星级 1：高于它红色，相等白色
            Assert.Equal(level > 1 ? Color.red : Color.white, label.Find("EnemyNameText").GetComponent<TextMesh>().color);
        }
        // All seven label texts must differ.
        Assert.Equal(7, s.Names.Cast<Transform>().Select(t => t.Find("EnemyNameText").GetComponent<TextMesh>().text).Distinct().Count());
    }

    /// <summary>
    /// Level_003 with no wins lists nine tiers and spawns seven. Level_001 after 10 wins with a
    /// streak of 2 lists eleven, from 13 down to 9, and spawns nine. The two special levels list
    /// sixteen and fifteen and spawn thirteen and twelve.
    /// </summary>
    [Theory]
    [InlineData("Level_003", 0, 0, "3,2,2,1,1,1,1,1,1", 7)]
    [InlineData("Level_001", 10, 2, "13,13,13,12,12,12,11,11,11,10,9", 9)]
    [InlineData("Special_001", 0, 0, "3,3,2,2,2,1,1,1,1,1,1,1,1,1,1,1", 13)]
    [InlineData("Special_002", 0, 0, "3,3,2,2,2,1,1,1,1,1,1,1,1,1,1", 12)]
    public void EnemyCountsAndTiers(string scene, int victories, int streak, string levels, int count)
    {
        DataManger.VictoryTimes = victories;
        DataManger.Repeated_victorys = streak;
        EnemyManager em = Level(scene).Enemies;
        Assert.Equal(levels, string.Join(",", em.AllEnemyLevel));
        Assert.Equal(count, em.CruuentSceneEnemys.Count);
        // The spawned enemies take the first count tiers of the list, in order.
        Assert.Equal(em.AllEnemyLevel.Take(count), em.CruuentSceneEnemys.Select(e => e.GetComponent<RolesAtrribute>().Enemy_Level));
    }

    [Fact]
    public void VictoryStates()
    {
        // Tuples are (wins, losses, state). No streak gives 0, one or two wins give 1 or 2, and
        // one or two losses give 3 or 4. One win with two losses gives 1, so the win streak is
        // checked before losses.
        foreach ((int wins, int losses, int state) in new[] { (0, 0, 0), (1, 0, 1), (2, 0, 2), (0, 1, 3), (0, 2, 4), (1, 2, 1) })
        {
            DataManger.Repeated_victorys = wins;
            DataManger.Repeated_defeats = losses;
            Assert.Equal(state, DataManger.VictoryState());
        }
    }

    [Fact]
    public void ModelsByReplenishAndFrag()
    {
        EnemyManager em = Level().Enemies;
        for (int n = 1; n <= 40; n++)
        {
            // Rebuilds the draw expected inside CloneEnemy: a point from 1 to 100 gives Player_1
            // up to 30, otherwise (point − 1) / 10 − 1. For example, 31 gives 30 / 10 − 1 = 2
            // (Player_2), and 100 gives 8 (Player_8).
            Random.InitState(n);
            int point = Random.Range(1, 101);
            string model = "Player_" + (point <= 30 ? 1 : (point - 1) / 10 - 1);
            // 碎片不超过 Astrict 只出基础模型；胜 0 次时每个管理器最多两个按区间抽的模型
            foreach ((int frag, int drawn, string want) in new[] { (DataManger.Astrict, 0, "Player_1"), (DataManger.Astrict + 1, 0, model), (DataManger.Astrict + 1, 2, "Player_1") })
            {
                DataManger.Frag = frag;
                em.SkinNumber = drawn;
                // Re-seeding makes CloneEnemy's first Range(1, 101) draw equal point.
                Random.InitState(n);
                // SkinNumber counts models already drawn; at 2 the base model comes back even with
                // enough fragments.
                Assert.Equal(want, em.CloneEnemy().name);
            }
        }
    }

    [Fact]
    public void StrengthColour()
    {
        // 玩家星级 = (攻+防+速)/3 向上取整，金币等级不计
        Assert.Equal(Color.red, DataManger.CalculationStrength(1, 2, 2, 9, 3));
        Assert.Equal(Color.white, DataManger.CalculationStrength(1, 2, 2, 9, 2));
        Assert.Equal(Color.green, DataManger.CalculationStrength(1, 2, 2, 9, 1));
    }

    [Fact]
    public void EnemyNamesNotRepeated()
    {
        CreatEnemyName.ResetName();
        // After a reset, five draws for country 2 are all different, a sixth repeats one of them,
        // and ResetName makes five distinct names available again.
        List<string> round = Enumerable.Range(0, 5).Select(i => CreatEnemyName.GetNameBy(2)).ToList();
        Assert.Equal(5, round.Distinct().Count());
        // 该国名字用完只能重复
        Assert.Contains(CreatEnemyName.GetNameBy(2), round);
        CreatEnemyName.ResetName();
        Assert.Equal(5, Enumerable.Range(0, 5).Select(i => CreatEnemyName.GetNameBy(2)).Distinct().Count());
    }

    [Fact]
    public void GrowUpCoinByCoinLevel()
    {
        LoadTables();
        // At the default coin level, 5 coins stay 5; at Leve_Coin 2, 15 becomes 17.
        Assert.Equal(5, DataManger.GrowUpCoin(5));
        ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin = 2;
        Assert.Equal(17, DataManger.GrowUpCoin(15));
    }

    [Fact]
    public void Job20_Player()
    {
        // Skin and colour are chosen before the scene is built.
        DataManger.CurrentSelectSkinID = "Player_8";
        DataManger.CurrentSelectColorID = "Color3";
        LevelScene s = Level();
        // Set after the build but before the first frame, and 33 is what the player ends up with,
        // so the attributes are copied on the first frame.
        ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerAggressivity = 33;
        Frames(1);
        GameObject p = s.Player;
        List<string> colour = LoadPlayerModelAttribute._instace.ModelColorsDic["Player_8"]["Color3"];
        Assert.Equal("Player_8", p.name);
        // Only the selected body and its display model are active, and both the UI and the
        // joystick's camera target follow that body.
        Assert.True(p.activeSelf && s.Roles.NowRoleModels.activeSelf);
        Assert.False(s.Roles.AllRole[0].activeSelf);
        Assert.Same(p, s.Ui.Player);
        Assert.Same(p.transform, s.Joystick.cameraLookAt.parent);
        // Body slot 0 and display model slot 3 take the first and fourth hex colours of Player_8's
        // Color3.
        Assert.Equal(s.Roles.HexToColor(colour[0]), p.transform.Find("MeshAnimController/mesh/Player_8").GetComponent<SkinnedMeshRenderer>().materials[0].color);
        Assert.Equal(s.Roles.HexToColor(colour[3]), s.Roles.NowRoleModels.transform.Find("Player_8").GetComponent<SkinnedMeshRenderer>().materials[3].color);
        // Temporary attack, defence and speed all start at 2.
        Assert.Equal((2, 2, 2), (s.Roles.TempAttr, s.Roles.TempDef, s.Roles.TempSpeed));
        // 金币加成 2：等级 1 + 2
        Assert.Equal(6, DataManger.GrowUpCoin(5));
        RolesAtrribute ra = p.GetComponent<RolesAtrribute>();
        // Speed 14 and repel distance 800 match the values Job01 finds in the save.
        Assert.Equal((33f, 14f, 800), (ra.Aggressivity, ra.Speed, ra.TempRepelDistance));
        // 倒计时动画放开移动，摇杆推向右
        s.Config.PlayerMoveControl = true;
        s.Joystick.Move(1, 0);
        Frames(30);
        // Thirty frames of joystick input to the right turn the player to face +x and carry it
        // past x = 0.8.
        Assert.True(p.transform.forward.x > 0.99f);
        Assert.True(p.transform.position.x > 0.8f);
        PlayerControll pc = p.GetComponent<PlayerControll>();
        pc.OnPlaySkill();
        Assert.Equal(10f, pc.MoveSpeed);
        // 冲刺 0.2 s 内以 10 前进
        float x = p.transform.position.x;
        Frames(5);
        Assert.Equal(10f, pc.MoveSpeedEndChanged);
        // Five frames at 10 must carry the player one unit along x, to one decimal place.
        Assert.Equal(x + 1f, p.transform.position.x, 1);
        Frames(15);
        // Fifteen frames after that the speed is 0.8 or lower, and 55 frames later both speeds are
        // back at 2.
        Assert.True(pc.MoveSpeed <= 0.8f);
        Frames(55);
        Assert.Equal((2f, 2f), (pc.MoveSpeed, pc.MoveSpeedEndChanged));
    }

    [Fact]
    public void Job21_Collision()
    {
        LevelScene s = Level();
        Frames(1);
        s.Config.PlayerMoveControl = true;
        GameObject p = s.Player, e = s.Enemies.CruuentSceneEnemys[0].gameObject;
        // The enemy stands one unit ahead of the player, facing it at yaw 180.
        e.transform.position = Vector3.forward;
        e.transform.rotation = Quaternion.Euler(0, 180, 0);
        // A fixed seed makes the random parts of the hit repeat between runs.
        Random.InitState(1);
        LevelScene.Hit(p, e);
        // The enemy is pushed away along +z and the player back along −z.
        Assert.True(e.GetComponent<Rigidbody>().velocity.z > 0 && p.GetComponent<Rigidbody>().velocity.z < 0);
        Assert.True(s.Played("EffectSound_SmallCollision"));
        Assert.True(Exists("boom(Clone)"));
        // BoomRotate：正面受击前倾再回正
        Transform body = p.transform.GetChild(0);
        Frames(5);
        // Five frames in, the body leans 10 to 31 degrees; 20 frames later it is within half a
        // degree of upright.
        Assert.InRange(Vector3.Angle(Vector3.forward, body.localRotation * Vector3.forward), 10f, 31f);
        Frames(20);
        Assert.True(Vector3.Angle(Vector3.forward, body.localRotation * Vector3.forward) < 0.5f);
        // The coin is worth 5: it shows in NowCoin, in the AllCoin text and as a +5 popup under
        // the name root, and the coin object is gone one frame after the player touches it.
        Goldcoin coin = Object.FindObjectOfType<Goldcoin>();
        coin.SendMessage("OnCollisionEnter", LevelScene.Col(p));
        Frames(1);
        Assert.True(coin == null);
        Assert.Equal(5, DataManger.NowCoin);
        Assert.Equal("5", s.Ui.AllCoin.text);
        Assert.Equal("+5", s.Names.Find("GetCoinNumber(Clone)").GetComponent<Text>().text);
        // A collider tagged Luosui entering the player's trigger plays both water sounds and
        // spawns luoshui.
        Collider water = LevelScene.Add<Collider>(null, "Water");
        water.tag = "Luosui";
        p.SendMessage("OnTriggerEnter", water);
        Assert.True(s.Played("EffectSound_WaterSpot") && s.Played("EffectSound_PlayerDropInWater"));
        Assert.True(Exists("luoshui(Clone)"));
        // 模型自身转了 90 度：摇晃后仍回到这个朝向
        body.localRotation = Quaternion.Euler(0, 90, 0);
        LevelScene.Hit(p, e);
        Frames(25);
        Assert.True(Vector3.Angle(Vector3.right, body.localRotation * Vector3.forward) < 0.5f);
    }

    // 玩家在原点撞前方一格的敌人：双方朝向定方向，攻防差定弹开速度
    [Theory]
    [InlineData(0, 180, 20, 20, 540, false)]
    [InlineData(0, 90, 20, 20, 740, false)]
    [InlineData(90, 180, 20, 20, 270, false)]
    [InlineData(90, 90, 20, 20, 480, false)]
    [InlineData(0, 0, 20, 20, 940, true)]
    [InlineData(90, 0, 20, 20, 740, true)]
    [InlineData(0, 180, 80, 20, 780, false)]
    [InlineData(0, 180, 0, 100, 304, false)]
    [InlineData(180, 180, 20, 20, 0, false)]
    public void RepelTable(float myYaw, float otherYaw, float attack, float defence, float repel, bool big)
    {
        LevelScene s = Level();
        Frames(1);
        s.Config.PlayerMoveControl = true;
        GameObject p = s.Player, e = s.Enemies.CruuentSceneEnemys[0].gameObject;
        p.transform.rotation = Quaternion.Euler(0, myYaw, 0);
        e.transform.position = Vector3.forward;
        e.transform.rotation = Quaternion.Euler(0, otherYaw, 0);
        p.GetComponent<RolesAtrribute>().Aggressivity = attack;
        e.GetComponent<RolesAtrribute>().Defenses = defence;
        // Only the player's handler receives the collision, so the result comes from the player's
        // side alone.
        p.SendMessage("OnCollisionEnter", LevelScene.Col(e));
        // The z velocity is repel × 0.02; for example, 540 gives 10.8.
        Assert.Equal(repel * 0.02f, e.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(repel > 0 ? "身体碰撞动画" : "屁股碰撞动画", p.GetComponent<EnemyDotBoom>().this_Animator.LastPlayed);
        // A repel of 0 spawns piguboom and plays neither collision sound.
        Assert.Equal(repel == 0, Exists("piguboom(Clone)"));
        Assert.Equal(repel > 0 && big, s.Played("EffectSound_BigCollision"));
        Assert.Equal(repel > 0 && !big, s.Played("EffectSound_SmallCollision"));
    }

    [Theory]
    [InlineData(7, EPlayerState.EPS_Victory, true)]
    [InlineData(6, EPlayerState.EPS_Defeated, true)]
    [InlineData(0, EPlayerState.EPS_Defeated, false)]
    public void Job22_KnockOff(int knocked, EPlayerState end, bool knock)
    {
        LevelScene s = Level();
        Frames(1);
        s.Config.PlayerMoveControl = true;
        foreach (Transform e in s.Enemies.CruuentSceneEnemys.ToArray())
        {
            // 不撞：玩家自己走出场地
            if (knock) LevelScene.Hit(e.gameObject, s.Player);
            // 击退停下时已在场外；knocked 个之后是玩家被撞下去
            Transform off = DataManger.NowFrag < knocked ? e : s.Player.transform;
            // Zero velocity keeps the body where it was put.
            off.position = Vector3.down * 3;
            off.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Frames(1);
            if (off != e) break;
            // One frame later the enemy is destroyed, the kill count is shown and its name label
            // is removed.
            Assert.True(e == null);
            Assert.Equal(DataManger.NowFrag.ToString(), s.Ui.NowFrag.text);
            Assert.Equal(7 - DataManger.NowFrag, s.Names.Cast<Transform>().Count(t => t.name.StartsWith("EnemyName")));
            // The second kill shows the streak popup with text 1125 and KILL.
            if (DataManger.NowFrag == 2)
            {
                Transform popup = s.Ui.transform.Find("连杀弹窗(Clone)/背景图");
                Assert.Equal(LTLocalization.GetText("1125"), popup.Find("CountContent_Text").GetComponent<Text>().text);
                Assert.Equal("KILL", popup.Find("KillContent_Text").GetComponent<Text>().text);
            }
            // The game ends only on the seventh kill; before that it is still in play.
            Assert.Equal(DataManger.NowFrag == 7 ? end : EPlayerState.EPS_Gaming, GameManager._GameManager.PlayerState);
        }
        Assert.Equal(end, GameManager._GameManager.PlayerState);
        // Enemies still standing: none after seven kills, one after six, and seven when nothing
        // was hit.
        Assert.Equal(7 - knocked, s.Enemies.CruuentSceneEnemys.Count);
        Assert.Equal(knocked == 7, s.Player.transform.Find("MeshAnimController/mesh/Winner").gameObject.activeSelf);
        // The Frag preference records 7 only on victory.
        Assert.Equal(knocked == 7 ? 7 : 0, PlayerPrefs.GetInt("Frag"));
        // 玩家先掉下，最后一个敌人的击退随后停在场外：仍是失败
        if (knocked == 6)
        {
            Transform last = s.Enemies.CruuentSceneEnemys[0];
            last.position = Vector3.down * 3;
            last.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Frames(1);
            Assert.True(last == null);
            Assert.Equal(EPlayerState.EPS_Defeated, GameManager._GameManager.PlayerState);
            Assert.Equal(0, PlayerPrefs.GetInt("Frag"));
        }
    }

    static float Toward(Transform who, Vector3 from, Vector3 to)
    {
        // The cosine between the actual move since from and the direction to to. Above 0.99 means
        // almost straight at the target, and a body that did not move scores 0.
        return Vector3.Dot((who.position - from).normalized, (to - from).normalized);
    }

    [Fact]
    public void Job32_EnemyAI()
    {
        LevelScene s = Level();
        Frames(1);
        s.Config.PlayerMoveControl = s.Config.EnemyMoveControl = true;
        List<Transform> all = s.Enemies.CruuentSceneEnemys;
        // The other five enemies are parked far away, from x = 120 on, so only a and b are near.
        for (int i = 2; i < all.Count; i++) all[i].position = new Vector3(100 + 10 * i, 0, 100);
        Transform p = s.Player.transform, a = all[0], b = all[1];
        // a 离玩家最近，b 离 a 最近
        p.position = Vector3.zero;
        a.position = new Vector3(0, 0, 5);
        // a is 5 from the player. b is 8 from a but about 9.4 from the player, so b is expected to
        // chase a.
        b.position = new Vector3(8, 0, 5);
        Frames(10);
        Assert.True(Toward(a, new Vector3(0, 0, 5), Vector3.zero) > 0.99f);
        Assert.True(Toward(b, new Vector3(8, 0, 5), new Vector3(0, 0, 5)) > 0.99f);
        // b 撞了 a：a 转向 b；击退停下后重新寻路
        a.position = new Vector3(0, 0, 5);
        b.position = new Vector3(8, 0, 5);
        LevelScene.Hit(a.gameObject, b.gameObject);
        // The NavMeshAgent is off during the knockback; once the velocities are zero, one frame
        // turns it back on.
        Assert.False(a.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        a.GetComponent<Rigidbody>().velocity = b.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Frames(1);
        Assert.True(a.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        Vector3 at = a.position;
        Frames(10);
        Assert.True(a.GetComponent<EnemyAI>().IsStartEnmityContinueTime);
        Assert.True(Toward(a, at, b.position) > 0.99f);
        // b 掉出场地被移除：a 不再追它
        b.position = new Vector3(8, -3, 5);
        Frames(1);
        // Dropping b removes it from the shared list, which now holds six.
        Assert.Equal(6, all.Count);
        at = a.position;
        Frames(10);
        Assert.True(Toward(a, at, p.position) > 0.99f);
        // 敌人不可运动时不动
        s.Config.EnemyMoveControl = false;
        at = a.position;
        Frames(10);
        // With EnemyMoveControl off, a stays exactly where it was.
        Assert.Equal(at, a.position);
    }

    [Fact]
    public void EnemyGrudgeEnds()
    {
        LevelScene s = Level();
        Frames(1);
        s.Config.PlayerMoveControl = s.Config.EnemyMoveControl = true;
        EnemyAI ai = s.Enemies.CruuentSceneEnemys[0].GetComponent<EnemyAI>();
        // WhoHitMe is set by hand, without a collision.
        ai.GetComponent<EnemyDotBoom>().WhoHitMe = s.Enemies.CruuentSceneEnemys[1].gameObject;
        Frames(1);
        Assert.True(ai.IsStartEnmityContinueTime);
        // The grudge is still on after 149 frames and has ended by 151.
        Frames(148);
        Assert.True(ai.IsStartEnmityContinueTime);
        Frames(2);
        Assert.False(ai.IsStartEnmityContinueTime);
    }

    [Fact]
    public void DeathDetectionBranches()
    {
        LevelScene s = Level();
        Frames(1);
        List<Transform> enemies = s.Enemies.CruuentSceneEnemys;
        Transform first = enemies[0];
        // 还在台上：什么也不做
        first.GetComponent<DropDetection>().DeathDetection();
        // An enemy still on the stage stays in the list.
        Assert.Equal(7, enemies.Count);
        // 最后撞它的不是玩家：移除但不算击杀；最后一个移除时胜利
        first.GetComponent<EnemyDotBoom>().WhoHitMe = enemies[1].gameObject;
        // Each enemy is dropped and checked directly, without frames, and the state stays Gaming
        // until the last one.
        foreach (Transform e in enemies.ToArray())
        {
            Assert.Equal(EPlayerState.EPS_Gaming, GameManager._GameManager.PlayerState);
            e.position = Vector3.down * 3;
            e.GetComponent<DropDetection>().DeathDetection();
        }
        Frames(1);
        // No kills are counted because the player hit none, and all name labels are gone.
        Assert.Equal(0, DataManger.NowFrag);
        Assert.Equal(0, s.Names.childCount);
        Assert.Equal(EPlayerState.EPS_Victory, GameManager._GameManager.PlayerState);
        // On victory the player is marked as dropped, and slot 3 of its MeshRenderer holds
        // FaceExpression_P[10].
        Assert.True(s.Player.GetComponent<PlayerControll>().IsDorpd);
        Assert.Same(ReadMaterial._ReadMaterial.FaceExpression_P[10], s.Player.transform.Find("MeshAnimController/mesh").GetComponent<MeshRenderer>().sharedMaterials[3]);
        // 玩家掉下：只有游戏中才判失败
        DropDetection drop = s.Player.GetComponent<DropDetection>();
        s.Player.transform.position = Vector3.down * 3;
        // A drop after victory leaves the state alone; only from Gaming does it become Defeated,
        // and the player object is kept.
        drop.DeathDetection();
        Assert.Equal(EPlayerState.EPS_Victory, GameManager._GameManager.PlayerState);
        GameManager._GameManager.PlayerState = EPlayerState.EPS_Gaming;
        drop.DeathDetection();
        Assert.Equal(EPlayerState.EPS_Defeated, GameManager._GameManager.PlayerState);
        Assert.True(s.Player != null);
    }

    [Fact]
    public void Job23_ArenaShrink()
    {
        LevelScene s = Level();
        Frames(1);
        s.Config.PlayerMoveControl = true;
        // Twenty frames of 0.05 shrink the map to 0.98 on x and z, with y unchanged; the check
        // uses Vector3's == operator rather than Assert.Equal.
        Frames(20, 0.05f);
        Assert.True(new Vector3(0.98f, 1, 0.98f) == s.Map.localScale);
    }

    // 没有 LevelConfigures 的场景里 EnemyManager 每帧不出错
    [Fact]
    public void EnemyManagerWithoutLevelConfigures()
    {
        new GameObject("EnemyManager").AddComponent<EnemyManager>();
        // Anything written to Console.Error during the two frames counts as an error; the previous
        // writer is put back before the assertion.
        TextWriter console = System.Console.Error;
        StringWriter errors = new StringWriter();
        System.Console.SetError(errors);
        Frames(2);
        System.Console.SetError(console);
        Assert.Empty(errors.ToString());
    }

    [Fact]
    public void ArenaShrinkStops()
    {
        LevelScene s = Level();
        // Before PlayerMoveControl is set the map keeps its scale, and it also keeps it while
        // WhetherScale is 0.
        Frames(4, 0.05f);
        Assert.Equal(Vector3.one, s.Map.localScale);
        s.Config.PlayerMoveControl = true;
        s.Config.WhetherScale = 0;
        Frames(4, 0.05f);
        Assert.Equal(Vector3.one, s.Map.localScale);
        // 小于 0.2 后不再缩
        s.Config.WhetherScale = 1;
        // Starting at exactly 0.2, the map ends at 0.198 after six frames and goes no lower.
        s.Map.localScale = new Vector3(0.2f, 1, 0.2f);
        Frames(6, 0.05f);
        Assert.True(new Vector3(0.198f, 1, 0.198f) == s.Map.localScale);
    }
}
