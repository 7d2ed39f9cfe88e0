using UnityEngine;

/// <summary>
/// 敌人AI
/// </summary>
public class EnemyAI : MonoBehaviour
{
    //是否开始持续仇恨计时（EnemyDotBoom碰撞后清除）
    public bool IsStartEnmityContinueTime;
}
