/*
 * JsonUtility root of the scene index-to-name list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class LevelLoadData
{
    //配置表
    public List<Levels> gLevelData;
}
