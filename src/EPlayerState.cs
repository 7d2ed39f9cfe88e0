/// <summary>
/// 玩家状态：胜利0，失败1，游戏中2
/// </summary>
public enum EPlayerState
{
    EPS_Victory,
    EPS_Defeated,
    EPS_Gaming
}
