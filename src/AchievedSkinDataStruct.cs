/*
 * Plain record pairing a player model ID with a color ID, both strings.
 */
using UnityEngine;

/// <summary>
/// 玩家达成的皮肤数据结构
/// </summary>
public class AchievedSkinDataStruct 
{
    public string PlayerModelID;
    public string PlayerColorID;
}
