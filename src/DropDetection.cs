/*
 * Removes a character that falls below a height. For the player, it switches the match to defeat.
 * For an enemy, it credits a kill to the player if the player hit it last, clears its name and
 * target links, and destroys it. DeathDetection runs on every physics step during a match and can
 * also be called directly.
 */
using UnityEngine;

/// <summary>
/// 掉落检测：低于高度即掉出场地，玩家失败，敌人被淘汰
/// </summary>
public class DropDetection : MonoBehaviour
{
    //低于此高度视为掉落
    [SerializeField]
    private float height = -1f;
    //敌人已移除（击退停下与每帧检测只算一次）
    private bool m_IsRemoved;

    private void FixedUpdate()
    {
        //比赛中每帧检测：未被撞击走出场地、场地缩小也会掉落
        if (GameManager._GameManager.PlayerState == EPlayerState.EPS_Gaming)
        {
            DeathDetection();
        }
    }

    public void DeathDetection()
    {
        if (transform.position.y >= height || m_IsRemoved)
        {
            return;
        }
        // The player is told apart by its PlayerControll component. Anything else is treated as an
        // enemy and must carry EnemyDotBoom and CloneEnemyName.
        if (GetComponent<PlayerControll>() != null)
        {
            //玩家掉落，失败（只判一次）
            if (GameManager._GameManager.PlayerState == EPlayerState.EPS_Gaming)
            {
                // Only a Gaming state is turned into defeat, so a match already won is not
                // overwritten.
                GameManager._GameManager.PlayerState = EPlayerState.EPS_Defeated;
            }
            return;
        }
        // Set before the calls below, because Destroy takes effect only at the end of the frame
        // and another check may run before then.
        m_IsRemoved = true;
        //最后撞到它的是玩家，记一次击杀
        GameObject whoHitMe = GetComponent<EnemyDotBoom>().WhoHitMe;
        if (whoHitMe != null && whoHitMe.GetComponent<PlayerControll>() != null)
        {
            DataManger.NowFrag++;
            whoHitMe.GetComponent<PlayerControll>().CreateKillUI(DataManger.NowFrag);
            ScenceUIControl._ScenceUIControl.DragUIDisPlay();
        }
        GetComponent<CloneEnemyName>().DestroysEnemyName(0);
        EnemyManager._EnemyManager.ClearEnemyCurrentTarget(transform);
        //最后一个敌人移除时胜利
        EnemyManager._EnemyManager.RemoveEnemy(transform);
        Destroy(gameObject);
    }
}
