// The start: does Unity's part for the game's first (boot) scene and no more. It builds the scene's
// objects in code, runs frames, sends the intro animation's LoadAnimEnd event, and stops once the
// game has moved on to the lobby scene "Loading".
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

class Program
{
    static void Main(string[] args)
    {
        // The save folder is the first argument, else a folder named save beside the program, made
        // absolute; CreateDirectory leaves an existing folder as it is.
        string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save"));
        Directory.CreateDirectory(folder);
        // Set before any component exists, so every save and PlayerPrefs.json, whose path the
        // PlayerPrefs stub takes from persistentDataPath, land in this folder.
        Application.persistentDataPath = folder;

        // 启动场景
        new GameObject("InitPlayerAttributesStrut").AddComponent<InitPlayerAttributesStrut>();
        // Host.Step runs each callback over objects in creation order, so this is the order in
        // which these components run in every frame.
        new GameObject("ReadPlayerAttributes").AddComponent<ReadPlayerAttributes>();
        new GameObject("ReaLevelConfigure").AddComponent<ReaLevelConfigure>();
        new GameObject("ReadLevelLoadData").AddComponent<ReadLevelLoadData>();
        new GameObject("ReadAchievementData").AddComponent<ReadAchievementData>();
        new GameObject("ReadAILevel").AddComponent<ReadAILevel>();
        new GameObject("ReadColor").AddComponent<ReadColor>();
        new GameObject("LoadPlayerModelAttribute").AddComponent<LoadPlayerModelAttribute>();
        new GameObject("ReadMaterial").AddComponent<ReadMaterial>();
        new GameObject("ReplacementSkin").AddComponent<ReplacementSkin>();
        new GameObject("ParticleManager").AddComponent<ParticleManager>();
        GameObject sound = new GameObject("EffectSoundManager");
        // The object is kept inactive while the clip list is filled, so the component is neither
        // active nor enabled, and cannot start, until every clip is in place.
        sound.SetActive(false);
        EffectSoundManager effects = sound.AddComponent<EffectSoundManager>();
        effects.effectAudioStuct = new List<EffectAudioStuct>();
        foreach (EffectSoundType type in Enum.GetValues(typeof(EffectSoundType)))
        {
            // There is one placeholder clip per EffectSoundType value, named after that value, so
            // the list covers the whole enum.
            effects.effectAudioStuct.Add(new EffectAudioStuct { ClipType = type, audioClip = new AudioClip { name = type.ToString() } });
        }
        sound.SetActive(true);
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("GetLastData").AddComponent<GetLastData>();
        new GameObject("LTLocMain").AddComponent<LTLocMain>();
        new GameObject("LanguageManager").AddComponent<LanguageManager>();
        GameObject sdk = new GameObject("SDKobj");
        sdk.AddComponent<SDKobj>();
        sdk.AddComponent<UAdmobAds>();
        sdk.AddComponent<UFacebookAds>();
        sdk.AddComponent<AdmobInterstitial>();
        AnimtionEevent intro = new GameObject("LoadAnim").AddComponent<AnimtionEevent>();

        // 片头动画 2 秒后发出 LoadAnimEnd
        for (int frame = 0; frame < 500 && SceneManager.GetActiveScene().name != "Loading"; frame++)
        {
            // The loop runs at most 500 steps of 0.02 s, 10 s of game time, and stops early once
            // the active scene is Loading; when frame is 100, the 100 earlier steps make 2.0 s.
            if (frame == 100)
            {
                // SendMessage calls LoadAnimEnd by name on the intro object's components before
                // this frame's step runs.
                intro.SendMessage("LoadAnimEnd");
            }
            Host.Step(0.02f);
        }

        // Entry 0 of the attribute list that was read is the save whose upgrade levels are printed
        // below.
        PlayerAttributesData save = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0];
        Console.WriteLine("levels read: " + ReadLevelLoadData.gLevelData.gLevelData.Count);
        Console.WriteLine("skins read: " + LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count);
        Console.WriteLine("scene for Scene_Index " + DataManger.Scene_Index + ": " + ReadLevelLoadData.SelectNowScene());
        Console.WriteLine("attribute levels: aggressivity " + save.Leve_Aggressivity + ", defense " + save.Leve_Defense + ", speed " + save.Leve_Speed + ", coin " + save.Leve_Coin);
        Console.WriteLine("coins: " + DataManger.coin);
        Console.WriteLine("text 1117: " + LTLocalization.GetText("1117"));
        // Shows whether the boot reached Loading within the 500 frames; the loop ends either way.
        Console.WriteLine("scene now: " + SceneManager.GetActiveScene().name);
    }
}
