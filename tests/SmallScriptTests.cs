// Job 31: the small scripts and static calls.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test adds one or a few small components to bare objects, runs frames and checks their
/// effects.
/// </summary>
public class SmallScriptTests : World
{
    [Fact]
    public void Job31_AsyncLoading_HeldUntilAnyKey()
    {
        // No scene loads during 5 frames without a key, and the active scene keeps its empty name.
        // One frame after Space is pressed, it should be Level_001.
        new GameObject("AsyncLoading").AddComponent<AsyncLoading>();
        Frames(5);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.SetKeys(KeyCode.Space);
        Frames(1);
        Assert.Equal("Level_001", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job31_CameraDepth_UPEffect_AnimatorKeys()
    {
        // A camera on the default depth mode is switched to Depth, while one already on
        // DepthNormals keeps that mode.
        Camera plain = new GameObject("Camera").AddComponent<EnableCameraDepthInForward>().GetComponent<Camera>();
        Camera normals = new GameObject("Camera2").AddComponent<Camera>();
        normals.depthTextureMode = DepthTextureMode.DepthNormals;
        normals.gameObject.AddComponent<EnableCameraDepthInForward>();
        GameObject up = new GameObject("UPEffect");
        Image image = up.AddComponent<Image>();
        up.AddComponent<UPEffect>();
        Animator animator = new GameObject("Anim").AddComponent<Animator>();
        AnimatiorTest test = animator.gameObject.AddComponent<AnimatiorTest>();
        // this_Animator is private, so it is set by reflection.
        typeof(AnimatiorTest).GetField("this_Animator", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(test, animator);
        Frames(40);
        Assert.Equal(DepthTextureMode.Depth, plain.depthTextureMode);
        Assert.Equal(DepthTextureMode.DepthNormals, normals.depthTextureMode);
        // After 40 frames, _Frame reads 12.8 and the object still exists. Eleven frames later it
        // should be destroyed, which Unity's bool conversion reports as false.
        Assert.Equal(12.8f, image.material.GetFloat("_Frame"), 2);
        Assert.True(up);
        Frames(11);
        Assert.False(up);
        // Each key plays its state on the next frame.
        foreach ((KeyCode key, string state) in new[] { (KeyCode.U, "升级动画"), (KeyCode.I, "身体碰撞动画"), (KeyCode.O, "屁股碰撞动画") })
        {
            Host.SetKeys(key);
            Frames(1);
            Assert.Equal(state, animator.LastPlayed);
        }
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 2)]
    public void Job31_Loaders_FaceIndex_LastData(int seed, int face)
    {
        // The seed fixes the face: seed 1 gives 0 and seed 2 gives 2.
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.SetString("LastSelectPlayerID", "Player_3");
        // Load reads the saved skin Player_3 before GetLastData runs, and the colour falls back to
        // Color1.
        DataManger.Load();
        GameObject go = new GameObject("Loaders");
        go.AddComponent<ReadColor>();
        go.AddComponent<ParticleManager>();
        go.AddComponent<ReadMaterial>();
        GetLastData last = go.AddComponent<GetLastData>();
        Frames(1);
        Assert.Equal(face, ReadColor.RandomFaceIndex);
        ParticleManager p = ParticleManager.instance;
        Assert.Equal("boom piguboom piguboom1 EatGoldCoin_00 EatGoldCoin_01 EatGoldCoin_02", string.Join(" ", new[] { p.CurrentSceneBoomParticle, p.piguboom, p.piguboom1, p.jinbishanshansmall, p.jinbishanshanIn, p.jinbishanshanBig }.Select(g => g.name)));
        Assert.Equal(12, ReadMaterial._ReadMaterial.FaceExpression_P.Length);
        Assert.Equal("00", ReadMaterial._ReadMaterial.FaceExpression_P[0].name);
        Assert.Equal("Player_3Color1", last.LastSkinID + last.LastColorID);
        // SendMessage reaches RecordCurrentClickColorID on GetLastData by name.
        go.SendMessage("RecordCurrentClickColorID", "Color5");
        Assert.Equal("Color5", last.LastColorID);
    }

    [Fact]
    public void Job31_Parse_Timestamp_HexToColor()
    {
        // Parsing and writing back drops the whitespace.
        Assert.Equal("{\"a\":[1,\"b\"]}", SimpleJSON.JSON.Parse("{ \"a\": [1, \"b\"] }").ToString());
        // InterstitialFuc is found by name in DataManger's assembly, and GetTimestamp is invoked
        // as a static method. One day after the epoch in UTC gives 86400 seconds.
        MethodInfo stamp = typeof(DataManger).Assembly.GetType("InterstitialFuc").GetMethod("GetTimestamp");
        Assert.Equal(86400d, stamp.Invoke(null, new object[] { new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc) }));
        GameObject off = new GameObject("Off");
        // All three components sit on an inactive object, so none of them wakes.
        off.SetActive(false);
        foreach (Func<string, Color> hex in new Func<string, Color>[] { off.AddComponent<EnemyManager>().HexToColor, off.AddComponent<PlayerModelShowLogic>().HexToColor, off.AddComponent<PlayerRoleManager>().HexToColor })
        {
            // FF800080 gives red 255/255 = 1, green and alpha 128/255 ≈ 0.502, and blue 0, and all
            // three HexToColor methods must agree. A four-character string throws
            // ArgumentOutOfRangeException, and non-hex digits throw FormatException.
            Color c = hex("FF800080");
            Assert.Equal((1f, 0.502f, 0f, 0.502f), ((float)Math.Round(c.r, 3), (float)Math.Round(c.g, 3), c.b, (float)Math.Round(c.a, 3)));
            Assert.Throws<ArgumentOutOfRangeException>(() => hex("FF80"));
            Assert.Throws<FormatException>(() => hex("GG800080"));
        }
    }
}
