/*
 * Steers an enemy with its NavMeshAgent. During a match it heads for the nearest other character.
 * After being hit, it chases the hitter for EnmityContinueTime seconds. A hit is noticed by
 * comparing EnemyDotBoom.WhoHitMe with the last value seen, so only a change of hitter restarts
 * the chase. Pathing pauses while the agent is disabled, and speed drops to zero when enemies may
 * not move or no match is running.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 敌人AI：比赛中用NavMeshAgent追最近的角色；被撞后追撞它的角色一段时间
/// </summary>
public class EnemyAI : MonoBehaviour
{
    //是否开始持续仇恨计时（EnemyDotBoom碰撞后清除）
    public bool IsStartEnmityContinueTime;
    //仇恨持续时间（秒）
    [SerializeField]
    private float EnmityContinueTime = 3f;
    //移动速度
    [SerializeField]
    private float MoveSpeed = 2f;

    private NavMeshAgent m_Agent;
    //仇恨目标
    private Transform m_EnmityTarget;
    /// <summary>
    /// Only a change from this value counts as a new hit, so being hit again by the same character
    /// does not restart the timer.
    /// </summary>
    private GameObject m_LastHitMe;
    private float m_EnmityTime;

    void Start()
    {
        m_Agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        //被撞：转向撞它的角色，开始仇恨计时
        GameObject whoHitMe = GetComponent<EnemyDotBoom>().WhoHitMe;
        if (whoHitMe != m_LastHitMe)
        {
            m_LastHitMe = whoHitMe;
            if (whoHitMe != null)
            {
                m_EnmityTarget = whoHitMe.transform;
                IsStartEnmityContinueTime = true;
                m_EnmityTime = 0;
            }
        }
        if (IsStartEnmityContinueTime)
        {
            // The timer runs even while the agent is disabled, because it comes before the enabled
            // check. With the default 3 s, the chase ends after 3 s of game time.
            m_EnmityTime += Time.deltaTime;
            if (m_EnmityTime >= EnmityContinueTime)
            {
                IsStartEnmityContinueTime = false;
            }
        }
        //被撞飞时不寻路（EnemyDotBoom关掉了NavMeshAgent）
        if (!m_Agent.enabled)
        {
            return;
        }
        //敌人不可运动或不在比赛中时停下
        if (!LevelConfigures._LevelConfigures.EnemyMoveControl || GameManager._GameManager.PlayerState != EPlayerState.EPS_Gaming)
        {
            m_Agent.speed = 0;
            return;
        }
        m_Agent.speed = MoveSpeed;
        // When the chase time runs out, the target goes back to the nearest character, found again
        // every frame.
        Transform target = IsStartEnmityContinueTime ? m_EnmityTarget : NearestCharacter();
        // With no tagged player and no other enemy, the agent keeps whatever destination it last
        // had.
        if (target != null)
        {
            m_Agent.SetDestination(target.position);
        }
    }

    /// <summary>
    /// 最近的其他角色：玩家或场景中的其他敌人
    /// </summary>
    Transform NearestCharacter()
    {
        // The player is only the first candidate; any enemy that is closer replaces it.
        Transform nearest = null;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            nearest = player.transform;
        }
        foreach (Transform enemy in EnemyManager._EnemyManager.CruuentSceneEnemys)
        {
            if (enemy == transform)
            {
                continue;
            }
            // Squared distances keep the same order as real distances without taking a square
            // root.
            if (nearest == null || (enemy.position - transform.position).sqrMagnitude < (nearest.position - transform.position).sqrMagnitude)
            {
                nearest = enemy;
            }
        }
        return nearest;
    }

    /// <summary>
    /// 有敌人被移除（EnemyManager.ClearEnemyCurrentTarget广播）：不再追它，重新找最近的
    /// </summary>
    public void UpdateTempCurrentSneneEnemy(Transform enemy)
    {
        // The chase is dropped only if the removed enemy is the one being chased; any other
        // removal changes nothing here.
        if (m_EnmityTarget == enemy)
        {
            m_EnmityTarget = null;
            IsStartEnmityContinueTime = false;
        }
    }
}
