// Tests for job 30: effect sounds at the effect volume, AudioMuteController, the animation events' cues.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds the special-level settlement scene and checks its sound. Each effect sound type plays
/// once at the effect volume without looping, and a looping request keeps playing. The canvas
/// animation-event messages trigger the expected clips and panel toggles. The last test checks that
/// AudioMuteController copies the matching volume setting onto its source each frame.
/// </summary>
public class SoundTests : SettlementScene
{
    [Fact]
    public void Job30_SoundCues()
    {
        Build("Special_001");
        DataManger.EffectVolume = 0.4f;
        GameObject sounds = EffectSoundManager._EffectSoundManager.gameObject;
        // Counting the existing sources first lets Skip keep only the sources added by the calls
        // below, in enum order.
        int before = sounds.GetComponents<AudioSource>().Length;
        foreach (EffectSoundType type in Enum.GetValues(typeof(EffectSoundType)))
        {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(type);
        }
        AudioSource[] played = sounds.GetComponents<AudioSource>().Skip(before).ToArray();
        // The enum names must match the last-played clips in declaration order, so each call adds
        // one new source playing its own clip.
        Assert.Equal(Enum.GetNames(typeof(EffectSoundType)), played.Select(a => a.LastPlayed.name));
        Assert.All(played, a => Assert.True(a.volume == 0.4f && !a.loop));
        // 循环的音效一直在放
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_Surprised, true);
        Frames(60);
        // After 60 frames only the looping source is left, so the one-shot sources must already be
        // gone.
        AudioSource loop = Assert.Single(sounds.GetComponents<AudioSource>());
        Assert.True(loop.loop && loop.isPlaying && loop.clip.name == "EffectSound_Surprised" && loop.volume == 0.4f);
        // The loop is destroyed and a frame is stepped so the cue check below sees only the four
        // new sources.
        UnityEngine.Object.Destroy(loop);
        Frames(1);

        AudioSource source = Canvas.GetComponent<AudioSource>();
        Canvas.SendMessage("CountDown_Music1");
        Assert.True(source.LastPlayed.name == "Read" && source.volume == 0.4f && source.isPlaying);
        Canvas.SendMessage("CountDown_Music2");
        Assert.Equal("Go", source.LastPlayed.name);
        foreach (string cue in new[] { "OpenMask", "CloseMask", "PublicMaskSound", "SurpriseStart" })
        {
            Canvas.SendMessage(cue);
        }
        // PublicMaskSound maps to the EffectSound_GeneralOpenPanle clip.
        Assert.Equal(new[] { "EffectSound_OpenMask", "EffectSound_CloseMask", "EffectSound_GeneralOpenPanle", "EffectSound_Surprised" }, sounds.GetComponents<AudioSource>().Select(a => a.LastPlayed.name));

        Ui.CoinPlane.SetActive(false);
        Ui.FragPlane.SetActive(false);
        Canvas.SendMessage("SurpriseEnd");
        Assert.True(Ui.CoinPlane.activeSelf && Ui.FragPlane.activeSelf);
        // 语言 0 关英文节点，其他关中文节点
        Canvas.SendMessage("CloseSpecialPanel");
        Assert.False(On(Canvas, "游戏界面/特殊关卡/SurperiseComing"));
        Assert.Equal("FightingAnimation", Played);
        // Every special panel is switched back on so the second call shows which node it turns
        // off.
        foreach (Transform panel in Canvas.transform.Find("游戏界面/特殊关卡"))
        {
            panel.gameObject.SetActive(true);
        }
        PlayerPrefs.SetInt("LanguageIndex", 1);
        Canvas.SendMessage("CloseSpecialPanel");
        Assert.True(On(Canvas, "游戏界面/特殊关卡/SurperiseComing"));
        Assert.False(On(Canvas, "游戏界面/特殊关卡/惊喜降临"));
    }

    // 每帧按类型套用音量：None 不管，Sound 用 SoundVolume，Effect 用 EffectVolume
    [Fact]
    public void AudioMuteController_AppliesVolumes()
    {
        DataManger.SoundVolume = 0.3f;
        DataManger.EffectVolume = 0.6f;
        AudioSource[] sources = new AudioSource[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject go = new GameObject();
            sources[i] = go.AddComponent<AudioSource>();
            // Casting 0, 1 and 2 gives one source for each of None, Sound and Effect.
            go.AddComponent<AudioMuteController>().CurrentAudiosoureType = (AudioMuteController.AudiosoureType)i;
        }
        Frames(1);
        // The None source keeps the default volume of 1.
        Assert.Equal(new[] { 1f, 0.3f, 0.6f }, sources.Select(a => a.volume));
        // Setting the volume to zero checks that each later frame copies the new value.
        DataManger.SoundVolume = 0f;
        Frames(1);
        Assert.Equal(0f, sources[1].volume);
    }
}
