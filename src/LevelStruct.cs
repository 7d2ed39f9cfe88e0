/*
 * Wrapper holding the list of per-scene setups.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelStruct
{
    //某场景配置表
    public List<LevelSetUp> Levels;
}
