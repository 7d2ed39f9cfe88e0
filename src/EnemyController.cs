using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 敌人被撞击后的状态，击退停下后重新寻路并检测是否掉落
/// </summary>
public class EnemyController : MonoBehaviour
{
    public bool m_is_Shake = false;
    public bool m_is_Shake_1 = false;

    private void FixedUpdate()
    {
        if (m_is_Shake)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            // Knockback ends when both x and z velocity are at most 0.1, as for the player.
            if (Mathf.Abs(rb.velocity.x) <= 0.1 && Mathf.Abs(rb.velocity.z) <= 0.1)
            {
                m_is_Shake = false;
                m_is_Shake_1 = false;
                rb.velocity = new Vector3(0, 0, 0);
                //EnemyDotBoom撞击时关掉了寻路
                GetComponent<NavMeshAgent>().enabled = true;
                GetComponent<DropDetection>().DeathDetection();
            }
        }
    }
}
