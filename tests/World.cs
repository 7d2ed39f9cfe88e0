// Test helper: every test starts from a fresh world, one test at a time (the scripts keep static
// singletons and tables).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
    protected World()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
        Application.platform = RuntimePlatform.Android;
        Application.systemLanguage = SystemLanguage.English;
        UnityEngine.Random.InitState(1);
        // 脚本的静态单例、表与可空值清空
        foreach (Type type in typeof(DataManger).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsLiteral || field.IsInitOnly || type.IsGenericTypeDefinition) continue;
                Type t = field.FieldType;
                if (typeof(UnityEngine.Object).IsAssignableFrom(t) || Nullable.GetUnderlyingType(t) != null || (t.Assembly == type.Assembly && t.IsClass && t.IsSerializable))
                {
                    field.SetValue(null, null);
                }
            }
        }
        // 外部 SDK 的单例重新创建
        foreach (Type type in typeof(Host).Assembly.GetTypes())
        {
            FieldInfo instance = type.GetField("Instance", BindingFlags.Static | BindingFlags.Public);
            if (instance != null && instance.FieldType == type) instance.SetValue(null, Activator.CreateInstance(type, true));
        }
        UnityEngine.Social.Active = new UnityEngine.SocialPlatforms.Local();
        DataManger.Load();
    }

    /// <summary>Steps n frames of dt seconds.</summary>
    protected static void Frames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++) Host.Step(dt);
    }

    /// <summary>The boot scene's table loaders, run until the tables are in.</summary>
    protected static void LoadTables()
    {
        GameObject go = new GameObject("Tables");
        go.AddComponent<InitPlayerAttributesStrut>();
        go.AddComponent<ReadPlayerAttributes>();
        go.AddComponent<ReaLevelConfigure>();
        go.AddComponent<ReadLevelLoadData>();
        go.AddComponent<ReadAchievementData>();
        go.AddComponent<ReadAILevel>();
        go.AddComponent<ReadColor>();
        go.AddComponent<LoadPlayerModelAttribute>();
        go.AddComponent<ReadMaterial>();
        go.AddComponent<ReplacementSkin>();
        go.AddComponent<ParticleManager>();
        Frames(2);
    }

    /// <summary>The sound manager with a placeholder clip for each EffectSoundType.</summary>
    public static EffectSoundManager Sounds()
    {
        GameObject go = new GameObject("EffectSoundManager");
        go.SetActive(false);
        EffectSoundManager m = go.AddComponent<EffectSoundManager>();
        m.effectAudioStuct = new List<EffectAudioStuct>();
        foreach (EffectSoundType type in Enum.GetValues(typeof(EffectSoundType)))
        {
            m.effectAudioStuct.Add(new EffectAudioStuct { ClipType = type, audioClip = new AudioClip { name = type.ToString() } });
        }
        go.SetActive(true);
        return m;
    }

    /// <summary>What the call writes to the console (Debug.Log, OpenURL, the Play Games stand-in).</summary>
    public static string Log(Action body)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            body();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>No ad unit fills (an empty id fails at once in the stand-ins); the ids are restored after.</summary>
    public static void NoFill(Action body)
    {
        string[] admob = SDKContent.AdmobAds_Videoid, facebook = SDKContent.Facebookads_VideoId;
        SDKContent.AdmobAds_Videoid = new[] { "" };
        SDKContent.Facebookads_VideoId = new[] { "", "", "" };
        try
        {
            body();
        }
        finally
        {
            SDKContent.AdmobAds_Videoid = admob;
            SDKContent.Facebookads_VideoId = facebook;
        }
    }
}
