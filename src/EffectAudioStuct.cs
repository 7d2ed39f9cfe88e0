/*
 * Pairs one EffectSoundType with the clip played for it, as one entry in EffectSoundManager's
 * list.
 */
using System;
using UnityEngine;

/// <summary>
/// 音效列表项：音效类型与对应剪辑
/// </summary>
[Serializable]
public class EffectAudioStuct
{
    public EffectSoundType ClipType;
    public AudioClip audioClip;
}
