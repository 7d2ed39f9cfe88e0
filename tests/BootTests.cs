// Jobs 1-3: the boot scene's loaders, Json.ReadFile's branches, the save encryption.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : World
{
    /// <summary>
    /// The save file the boot writes. Job01 decrypts and parses it, and PlainJsonSaves_StillRead
    /// overwrites it with plain JSON to check that the readers still accept that form.
    /// </summary>
    static string Save { get { return Application.persistentDataPath + "/PlayerAttributesData.json"; } }

    // 启动场景的读表脚本（同 example），未走帧
    static InitPlayerAttributesStrut Boot()
    {
        GameObject go = new GameObject("Boot");
        InitPlayerAttributesStrut init = go.AddComponent<InitPlayerAttributesStrut>();
        // The seven reader components share a GameObject with InitPlayerAttributesStrut. Returning
        // the init component lets a test change Leve_Coin before any frame runs, which Job01 does
        // so it can follow that value into the save.
        foreach (Type t in new[] { typeof(ReadPlayerAttributes), typeof(ReaLevelConfigure), typeof(ReadLevelLoadData), typeof(ReadAchievementData), typeof(ReadAILevel), typeof(ReadColor), typeof(LoadPlayerModelAttribute) })
        {
            go.AddComponent(t);
        }
        return init;
    }

    /// <summary>
    /// Runs once for Android and once for WindowsPlayer with the same expectations, so the tables,
    /// the save and the scene change must come out the same on both.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.WindowsPlayer)]
    public void Job01_Boot(RuntimePlatform platform)
    {
        Application.platform = platform;
        Boot().Leve_Coin = 3;
        AnimtionEevent intro = new GameObject("LoadAnim").AddComponent<AnimtionEevent>();
        Frames(5);
        // These are the expected table sizes after five frames: one level configure entry; five
        // rows each of level load data, achievements and AI levels; one role colour entry; and
        // eight player models, each with a colour entry.
        Assert.Single(ReaLevelConfigure.gLevelConfigure.gLevelConfigure);
        Assert.Equal(5, ReadLevelLoadData.gLevelData.gLevelData.Count);
        Assert.Equal(5, ReadAchievementData.gAchievementData.gAchievementData.Count);
        Assert.Equal(5, ReadAILevel.gAILevel.gAILevel.Count);
        Assert.Single(ReadColor.gRoleColor.gRoleColor);
        Assert.Equal(8, LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count);
        Assert.Equal(8, LoadPlayerModelAttribute._instace.ModelColorsDic.Count);
        // The save text goes through RSAEncryption.Decipher before JsonUtility parses it, so the
        // file on disk must be in the encrypted form. Its first attributes row must carry the
        // Leve_Coin of 3 set above, with speed 14 and repel distance 800.
        PlayerAttributesData saved = JsonUtility.FromJson<PlayerAttributes>(RSAEncryption.Decipher(File.ReadAllText(Save))).gPlayerAttributes[0];
        Assert.Equal((3, 14f, 800), (saved.Leve_Coin, saved.PlayerSpeed, saved.RepelDistance));
        // Records Player_2 with Color3 as achieved, so that after the restart the skin list read
        // back is expected to hold it after the Player_1 Color1 entry.
        LoadPlayerModelAttribute._instace.UpdateAchievedSkinData("Player_2", "Color3");
        // No scene is active until the intro object gets LoadAnimEnd; one frame after that message
        // the active scene must be Loading.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        intro.SendMessage("LoadAnimEnd");
        Frames(1);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);

        // 重启：静态表清空，存档读回（新的 InitPlayerAttributesStrut 金币等级是 1）
        Host.Reset();
        // Each static table is set back to null by hand, so the second Boot has to fill them
        // again. LoadPlayerModelAttribute._instace is not cleared here.
        ReadPlayerAttributes.gPlayerAttributes = null;
        ReaLevelConfigure.gLevelConfigure = null;
        ReadLevelLoadData.gLevelData = null;
        ReadAchievementData.gAchievementData = null;
        ReadAILevel.gAILevel = null;
        ReadColor.gRoleColor = null;
        Boot();
        Frames(2);
        Assert.Equal(3, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin);
        // Model and colour IDs are joined without a separator, in list order, so the order of the
        // achieved skins is checked as well as their content.
        Assert.Equal("Player_1Color1 Player_2Color3", string.Join(" ", LoadPlayerModelAttribute._instace.achievedSkinDataStructs.Select(a => a.PlayerModelID + a.PlayerColorID)));
        Assert.Equal(5, ReadLevelLoadData.gLevelData.gLevelData.Count);
    }

    // 找不到文件时 iPhone 抛异常，其余给空串
    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer)]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.IPhonePlayer)]
    public void Job02_JsonReadFile(RuntimePlatform platform)
    {
        Application.platform = platform;
        string dir = Application.persistentDataPath;
        // Writes a file that exists in persistentDataPath, read below through the two-argument
        // overload; b.json is never written.
        File.WriteAllText(dir + "/a.json", "{\"a\":1}");
        // With one argument the path is taken under streamingAssetsPath, so the result must equal
        // the raw Json/AILevel.json read from there.
        Assert.Equal(File.ReadAllText(Application.streamingAssetsPath + "/Json/AILevel.json"), Json.ReadFile("Json/AILevel.json"));
        Assert.Equal("{\"a\":1}", Json.ReadFile("a.json", dir));
        if (platform == RuntimePlatform.IPhonePlayer)
        {
            Assert.Throws<FileNotFoundException>(() => Json.ReadFile("b.json", dir));
        }
        else
        {
            Assert.Equal("", Json.ReadFile("b.json", dir));
        }
    }

    [Fact]
    public void ReadFile_UnlistedPlatform_GivesEmpty()
    {
        // OSXPlayer is not among the platforms the other tests set. For it, ReadFile must return
        // an empty string even for the streaming asset that Job02 reads successfully.
        Application.platform = RuntimePlatform.OSXPlayer;
        Assert.Equal("", Json.ReadFile("Json/AILevel.json"));
    }

    [Fact]
    public void Job03_SaveEncryption()
    {
        // A JSON text with a non-ASCII key and 300 padding characters, so the round trip is
        // checked on a long input that contains multibyte characters.
        string text = "{\"名字\":\"" + new string('x', 300) + "\"}";
        string code = RSAEncryption.Encrypt(text);
        Assert.DoesNotContain("名字", code);
        Assert.Equal(text, RSAEncryption.Decipher(code));
        // Plain JSON is not Base64, so Decipher fails with FormatException.
        // PlainJsonSaves_StillRead still expects the boot to read such saves.
        Assert.Throws<FormatException>(() => RSAEncryption.Decipher(text));
        // Base64 of 128 zero bytes decodes but is not valid cipher text. ThrowsAny also accepts
        // subclasses of CryptographicException.
        Assert.ThrowsAny<CryptographicException>(() => RSAEncryption.Decipher(Convert.ToBase64String(new byte[128])));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.IPhonePlayer)]
    public void PlainJsonSaves_StillRead(RuntimePlatform platform)
    {
        Application.platform = platform;
        // Plain JSON with only Leve_Speed set. The reader must take it as it is and return a
        // Leve_Speed of 4.
        File.WriteAllText(Save, "{\"gPlayerAttributes\":[{\"Leve_Speed\":4}]}");
        // The achieved skin file is plain as well: a JSON array with one entry, which must come
        // back as the only achieved skin.
        File.WriteAllText(Application.persistentDataPath + "/AchievedSkinData.json", "[{\"PlayerModelID\":\"Player_5\"}]");
        Boot();
        Frames(2);
        Assert.Equal(4, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed);
        Assert.Equal("Player_5", LoadPlayerModelAttribute._instace.achievedSkinDataStructs.Single().PlayerModelID);
    }
}
