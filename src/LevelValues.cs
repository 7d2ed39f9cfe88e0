using UnityEngine;



/// <summary>
/// Field names must match the JSON keys, because JsonUtility maps fields by name.
/// </summary>
[System.Serializable]
public class LevelValues
{
    //0 普通模式 1 惊喜模式 有不同代码驱动过程
    public int SpecialMode;
    //场景游戏阶段类型  0 单等级，1 等级序列，2 经验值阈值
    public int CheckpointType;
    //敌人初始等级
    public int EnemyInitGrade;
    //玩家初始等级
    public int PlyerInitGrade;
    //是否处于生长期  0 生长期，1 成长期
    public int WhetherGrow;
    //是否处于大小生长模式 0 普通 1 变小生长
    public int WhetherScale;
}
