/*
 * JsonUtility root of the level configuration JSON file.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelConfigure
{
    //配置表
    public List<LevelStruct> gLevelConfigure;
}
