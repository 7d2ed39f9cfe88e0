/// <summary>
/// 皮肤解锁方式，与 int 型 PlayerUnlockModelType 比较（2 为看视频）
/// </summary>
public static class EUNLOCK_TYPE
{
    public const int EUP_COIN = 0;//金币解锁
    public const int EUP_DEBRIS = 1;//碎片解锁
}
