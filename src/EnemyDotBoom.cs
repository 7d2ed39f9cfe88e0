/*
 * Handles what happens when two Enemy- or Player-tagged bodies collide. Each side classifies the
 * hit by comparing its own facing, and the other body's facing, with the line between them. It
 * then plays animation, expression and sound, and sets the other body's Rigidbody velocity to
 * knock it away. When both bodies carry this component, each runs the same handler for the same
 * contact and each pushes the other. IsInstanceParticle and IS_Playing are read on the other body
 * and set on this one, so a pair spawns one burst, one coin roll and one collision sound per
 * contact, until OnCollisionExit clears them.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyDotBoom : MonoBehaviour
{

    /// <summary>
    /// Which sector a contact falls in relative to a body's facing. None is only the starting
    /// value, since the three dot-product ranges used below together cover -1 to 1.
    /// </summary>
    public enum Direction_Boom
    {
        None,
        forword,
        side,
        behind
    };

    /// <summary>
    /// Base coin amount passed through DataManger.GrowUpCoin; the rarer drops pass three or five
    /// times this value.
    /// </summary>
    public int CoinBase = 5;
    /// <summary>
    /// Set after this body spawns the hit burst and coin roll. The other body checks it in its own
    /// handler, so one contact yields one burst; OnCollisionExit clears it.
    /// </summary>
    public bool IsInstanceParticle;
    /// <summary>
    /// Set when this body plays a collision sound. The other body's handler reads it and then stays
    /// quiet; OnCollisionExit clears it.
    /// </summary>
    public bool IS_Playing;
    /// <summary>
    /// Last knock strength computed in OnCollisionEnter. It is multiplied by the center-to-center
    /// offset and Time.deltaTime to give the other body's new velocity.
    /// </summary>
    public float RepelDistance;

    /// <summary>
    /// 侧面被攻击时，只弹开这个距离
    /// </summary>
    public float SideDistance;

    /// <summary>
    /// 不拿正面攻击时的弹开距离
    /// </summary>
    public float WeaknessDistance;
    private GameObject CoinPref;
    /// <summary>
    /// The last Enemy- or Player-tagged object that touched this one, overwritten on each such
    /// contact.
    /// </summary>
    public GameObject WhoHitMe;
    private NavMeshAgent m_Agent;
    [SerializeField]
    public Animator this_Animator;

    //模型朝向盘
    public Direction_Boom direction_Myself;
    //敌人朝向盘
    public Direction_Boom direction_Enemy;

    /// <summary>
    /// Caches the agent and loads the coin prefab from Resources; Resources.Load returns null when
    /// no asset exists at that path.
    /// </summary>
    void Start()
    {
        m_Agent = GetComponent<NavMeshAgent>();
        CoinPref = (GameObject)Resources.Load("Preafab/GoldCoin");
    }

    /// <summary>
    /// Runs for every collision but acts only while PlayerMoveControl is true. The steps run in
    /// order: agent off, screen shake, one-shot effects, classification, then the knock. The
    /// rear-hit case and the missing-RolesAtrribute returns exit before the enmity reset at the
    /// end.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (LevelConfigures._LevelConfigures.PlayerMoveControl != true) return;
        if (collision.collider.tag == "Enemy" || collision.collider.tag == "Player")
        {
            WhoHitMe = collision.collider.gameObject;
            // The agent is turned off so it stops steering this body after the hit; EnemyController
            // turns it back on when the knock settles.
            if (m_Agent)
                m_Agent.enabled = false;
            //玩家碰撞屏幕抖动
            PlayerControll playerControll = collision.collider.transform.GetComponent<PlayerControll>();
            // Shake is set on the other body's controller, not this one's; that body's own handler
            // sets the flags for this one.
            if (playerControll != null)
            {
                playerControll.m_is_Shake = true;
                playerControll.m_is_Shake_1 = true;
            }
            //敌人碰撞碰撞屏幕抖动
            EnemyController enemyControll = collision.collider.transform.GetComponent<EnemyController>();
            if (enemyControll != null)
            {
                enemyControll.m_is_Shake = true;
                enemyControll.m_is_Shake_1 = true;
            }
            // Reads the other body's flag, not this one's. The first of the two handlers to run
            // for a contact finds it false, spawns, and sets its own flag, so the second handler
            // finds true and skips. The other body must carry EnemyDotBoom for this lookup.
            if (collision.collider.GetComponent<EnemyDotBoom>().IsInstanceParticle == false)
            {
                // The first contact point places both the burst and any coins.
                ContactPoint contact = collision.contacts[0];
                Vector3 position = contact.point;

                GameObject boomParticle = Instantiate(ParticleManager.instance.CurrentSceneBoomParticle, position, Quaternion.identity);
                //生成金币
                float per = 50f;
                // Random.Range(int,int) excludes its upper bound, so this draws 0..99 and passes
                // for 51 of the 100 values, a 51% drop chance.
                if (Random.Range(0, 100) <= per)
                {
                    //生成金币
                    if (LevelConfigures._LevelConfigures.SpecialMode == 0)
                    {
                        // In normal mode, 85% of drops use CoinBase and 15% use three times it,
                        // for example 15 before GrowUpCoin when CoinBase is 5.
                        if (Random.Range(0f, 1f) < 0.85f)
                        {
                            Goldcoin.SpawnCoin(CoinPref, position, 1.5f, DataManger.GrowUpCoin(CoinBase), 0);
                        }
                        else
                        {
                            Goldcoin.SpawnCoin(CoinPref, position, 2.2f, DataManger.GrowUpCoin(CoinBase * 3), 1);
                        }
                    }
                    else
                    {
                        // In special mode the checkpoint type chooses the drop; a type other than
                        // 0 or 1 drops nothing.
                        if (LevelConfigures._LevelConfigures.CheckpointType == 0)
                        {
                            Goldcoin.SpawnCoin(CoinPref, position, 1.5f, DataManger.GrowUpCoin(CoinBase), 0);
                        }
                        if (LevelConfigures._LevelConfigures.CheckpointType == 1)
                        {
                            Goldcoin.SpawnCoin(CoinPref, position, 3f, DataManger.GrowUpCoin(CoinBase * 5), 2);
                        }
                    }
                }
                // The burst object is removed after half a second.
                Destroy(boomParticle, 0.5f);
                IsInstanceParticle = true;
            }
            //生成一个撞击作声音当前点
            if (Random.Range(0, 4) == 0)
            {
                // Reached one time in four, since 0..3 is drawn. Each of the two voice sounds then
                // plays on half of those, so each covers 12.5% of hits.
                if (Random.Range(0, 2) == 0)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_CollisionHumanSound1);
                }
                else
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_CollisionHumanSound2);
                }
            }


            // targetDir points from this body to the other and compd points the reverse way. So
            // dotMyself measures how far the other lies in front of this body, and dotEnemy how
            // far this body lies in front of the other.
            Vector3 targetDir = collision.collider.gameObject.transform.position - transform.position;

            // Unity returns a zero vector when normalizing a near-zero offset, so coinciding
            // centers give a dot of 0 and are classed as side.
            float dotMyself = Vector3.Dot(transform.forward.normalized, targetDir.normalized);

            Vector3 compd = transform.position - collision.collider.gameObject.transform.position;
            float dotEnemy = Vector3.Dot(collision.collider.gameObject.transform.forward.normalized, compd.normalized);

            // The 0.5 thresholds split at 60 degrees from the facing. For example, a body 30
            // degrees off this forward gives cos 30 ≈ 0.87, which is forword; at 90 degrees the
            // dot is 0, which is side; straight behind gives -1, which is behind.
            if (dotMyself > 0.5f && dotMyself <= 1f)
            {
                direction_Myself = Direction_Boom.forword;
            }
            else if (dotMyself >= -0.5f && dotMyself <= 0.5f)
            {
                direction_Myself = Direction_Boom.side;
            }
            else if (dotMyself >= -1 && dotMyself < -0.5f)
            {
                direction_Myself = Direction_Boom.behind;
            }
            if (dotEnemy > 0.5f && dotEnemy <= 1f)
            {
                direction_Enemy = Direction_Boom.forword;
            }
            else if (dotEnemy >= -0.5f && dotEnemy <= 0.5f)
            {
                direction_Enemy = Direction_Boom.side;
            }
            else if (dotEnemy >= -1 && dotEnemy < -0.5f)
            {
                direction_Enemy = Direction_Boom.behind;
            }

            // target_RA and rg belong to the other body. The knock below writes rg, so each
            // handler pushes the other body and is itself pushed by the other's handler.
            RolesAtrribute target_RA = collision.collider.transform.GetComponent<RolesAtrribute>();
            RolesAtrribute myself_RA = transform.GetComponent<RolesAtrribute>(); //自己
            Rigidbody rg = collision.collider.transform.GetComponent<Rigidbody>();

            //玩家屁股挨打的情况
            if (direction_Myself == Direction_Boom.behind)
            {
                // When this body's rear is hit it only reacts visually and returns. It sets no
                // velocity on the other body and skips the enmity reset at the end.
                this.GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_BigCollision);
                this_Animator.Play("屁股碰撞动画", 0, 0f);
                GameObject piguboomObject = GameObject.Instantiate(ParticleManager.instance.piguboom);
                // The first particle is parented to the rear marker so it follows the animation;
                // the second is only placed there and stays in the world. Both are destroyed after
                // 1.5 seconds.
                piguboomObject.transform.SetParent(this.transform.Find("MeshAnimController").Find("mesh/pigu").Find("BehanidRayPos"));
                piguboomObject.transform.position = this.transform.Find("MeshAnimController").Find("mesh/pigu").Find("BehanidRayPos").position;
                GameObject piguboom1Object = GameObject.Instantiate(ParticleManager.instance.piguboom1);
                piguboom1Object.transform.position = this.transform.Find("MeshAnimController").Find("mesh/pigu").Find("BehanidRayPos").position;
                GameObject.Destroy(piguboomObject, 1.5f);
                GameObject.Destroy(piguboom1Object, 1.5f);
                return;
            }

            // The six branches pair this body's sector (forword or side) with the other's sector
            // and are tested in order; this first one also catches an other sector still at None.
            // The base strength grows with how exposed the other is: facing it gives 300 head-on,
            // 500 on its side and 700 on its rear; meeting it with this body's side gives 150, 300
            // and 500.
            if ((direction_Myself == Direction_Boom.forword) && direction_Enemy != Direction_Boom.side && direction_Enemy != Direction_Boom.behind)
            {
                this_Animator.Play("身体碰撞动画", 0, 0f);
                if (!collision.collider.GetComponent<EnemyDotBoom>().IS_Playing)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_SmallCollision);
                    IS_Playing = true;
                }
                this.GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_SmallCollision);
                float Defenses = 0;
                // The null check comes after the animation, sound and expression, so those still
                // play when the other body lacks RolesAtrribute.
                if (collision.collider.transform.GetComponent<RolesAtrribute>() == null)
                {
                    Debug.Log("失去敌人信息。。。-EnemyBoom-91");
                    return;
                }
                Defenses = target_RA.Defenses;
                // Attack minus defence plus 60 scales the knock. For example, Aggressivity 40 and
                // Defenses 50 give 50, so RepelDistance = 300 + 4·50 = 500; a sum of zero or less
                // uses the fixed 304 instead.
                if (myself_RA.Aggressivity - Defenses + 60 > 0)
                {
                    RepelDistance = 300 + 4 * (myself_RA.Aggressivity - Defenses + 60);
                }
                else
                {
                    RepelDistance = 300 + 4;
                }
                Vector3 dirr = Vector3.zero;
                dirr = collision.collider.transform.position - transform.position;
                // The other body's velocity is replaced, not added to. The offset is not
                // normalized, so centers farther apart push harder: RepelDistance 500, a 2-unit
                // offset and deltaTime 0.02 give a speed of 500·2·0.02 = 20.
                rg.velocity = new Vector3(0, 0, 0);
                rg.velocity = dirr * RepelDistance * Time.deltaTime;

            }
            else if (direction_Myself == Direction_Boom.forword && direction_Enemy != Direction_Boom.forword && direction_Enemy != Direction_Boom.behind)
            {
                // Reached when this body faces the other and the other shows its side, giving a
                // base of 500.
                this_Animator.Play("身体碰撞动画", 0, 0f);
                if (!collision.collider.GetComponent<EnemyDotBoom>().IS_Playing)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_SmallCollision);
                    IS_Playing = true;
                }
                this.GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_SmallCollision);
                float Defenses = 0;

                //增加判空
                if (collision.collider.transform.GetComponent<RolesAtrribute>() == null)
                {
                    Debug.Log("失去敌人信息。。。-EnemyBoom-91");
                    return;
                }
                Defenses = target_RA.Defenses;
                if (myself_RA.Aggressivity - Defenses + 60 > 0)
                {
                    RepelDistance = 500 + 4 * (myself_RA.Aggressivity - Defenses + 60);
                }
                else
                {
                    RepelDistance = 500 + 6;
                }
                Vector3 dirr = Vector3.zero;
                dirr = collision.collider.transform.position - transform.position;
                rg.velocity = new Vector3(0, 0, 0);
                rg.velocity = dirr * RepelDistance * Time.deltaTime;

            }
            else if (direction_Myself == Direction_Boom.side && direction_Enemy != Direction_Boom.side && direction_Enemy != Direction_Boom.behind)
            {
                // This body meets the other with its side while the other faces it, or while the
                // other's sector is still None. This is the weakest knock: 150 plus 2 per point.
                this_Animator.Play("身体碰撞动画", 0, 0f);
                //播放冲撞声音
                if (!collision.collider.GetComponent<EnemyDotBoom>().IS_Playing)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_SmallCollision);
                    IS_Playing = true;
                }

                this.GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_SmallCollision);
                float Defenses = 0;

                //增加判空
                if (collision.collider.transform.GetComponent<RolesAtrribute>() == null)
                {
                    Debug.Log("失去敌人信息。。。-EnemyBoom-91");
                    return;
                }
                Defenses = target_RA.Defenses;
                if (myself_RA.Aggressivity - Defenses + 60 > 0)
                {
                    RepelDistance = 150 + 2 * (myself_RA.Aggressivity - Defenses + 60);
                }
                else
                {
                    RepelDistance = 150 + 2;
                }
                Vector3 dirr = Vector3.zero;
                dirr = collision.collider.transform.position - transform.position;
                rg.velocity = new Vector3(0, 0, 0);
                rg.velocity = dirr * RepelDistance * Time.deltaTime;
            }
            else if (direction_Myself == Direction_Boom.side && direction_Enemy != Direction_Boom.forword && direction_Enemy != Direction_Boom.behind)
            {
                // Both bodies meet side to side; the base is 300 with 3 per point.
                this_Animator.Play("身体碰撞动画", 0, 0f);
                //播放冲撞声音
                if (!collision.collider.GetComponent<EnemyDotBoom>().IS_Playing)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_SmallCollision);
                    IS_Playing = true;
                }

                this.GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_SmallCollision);
                float Defenses = 0;

                //增加判空
                if (collision.collider.transform.GetComponent<RolesAtrribute>() == null)
                {
                    Debug.Log("失去敌人信息。。。-EnemyBoom-91");
                    return;
                }
                Defenses = target_RA.Defenses;
                if (myself_RA.Aggressivity - Defenses + 60 > 0)
                {
                    RepelDistance = 300 + 3 * (myself_RA.Aggressivity - Defenses + 60);
                }
                else
                {
                    RepelDistance = 300 + 4;
                }
                Vector3 dirr = Vector3.zero;
                dirr = collision.collider.transform.position - transform.position;
                rg.velocity = new Vector3(0, 0, 0);
                rg.velocity = dirr * RepelDistance * Time.deltaTime;
            }
            else if (direction_Myself == Direction_Boom.forword && direction_Enemy != Direction_Boom.forword && direction_Enemy != Direction_Boom.side)
            {
                // This body rams the other's rear. It gets the strongest knock and the big
                // collision sound, and no expression change.
                this_Animator.Play("身体碰撞动画", 0, 0f);
                //播放冲撞声音
                if (!collision.collider.GetComponent<EnemyDotBoom>().IS_Playing)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_BigCollision);
                    IS_Playing = true;
                }

                float Defenses = 0;

                //增加判空
                if (collision.collider.transform.GetComponent<RolesAtrribute>() == null)
                {
                    Debug.Log("失去敌人信息。。。-EnemyBoom-91");
                    return;
                }

                Defenses = target_RA.Defenses;
                if (myself_RA.Aggressivity - Defenses + 60 > 0)
                {
                    RepelDistance = 700 + 4 * (myself_RA.Aggressivity - Defenses + 60);
                }
                else
                {
                    RepelDistance = 700 + 8;
                }
                Vector3 dirr = Vector3.zero;
                dirr = collision.collider.transform.position - transform.position;
                rg.velocity = new Vector3(0, 0, 0);
                rg.velocity = dirr * RepelDistance * Time.deltaTime;
            }
            else if (direction_Myself == Direction_Boom.side && direction_Enemy != Direction_Boom.forword && direction_Enemy != Direction_Boom.side)
            {
                // This body's side meets the other's rear, with the big collision sound and a base
                // of 500.
                this_Animator.Play("身体碰撞动画", 0, 0f);
                //播放冲撞声音
                if (!collision.collider.GetComponent<EnemyDotBoom>().IS_Playing)
                {
                    EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_BigCollision);
                    IS_Playing = true;
                }

                float Defenses = 0;

                //增加判空
                if (collision.collider.transform.GetComponent<RolesAtrribute>() == null)
                {
                    Debug.Log("失去敌人信息。。。-EnemyBoom-91");
                    return;
                }

                Defenses = target_RA.Defenses;
                if (myself_RA.Aggressivity - Defenses + 60 > 0)
                {
                    RepelDistance = 500 + 4 * (myself_RA.Aggressivity - Defenses + 60);
                }
                else
                {
                    RepelDistance = 500 + 6;
                }
                Vector3 dirr = Vector3.zero;
                dirr = collision.collider.transform.position - transform.position;
                rg.velocity = new Vector3(0, 0, 0);
                rg.velocity = dirr * RepelDistance * Time.deltaTime;
            }
        }
        // Sits outside the tag test, so any collision during play can reach it. In 60% of those
        // cases (a draw above 0.4) it clears IsStartEnmityContinueTime on this object's EnemyAI,
        // if there is one.
        if (Random.Range(0f, 1f) > 0.4f && GetComponent<EnemyAI>() != null)
        {
            GetComponent<EnemyAI>().IsStartEnmityContinueTime = false;
        }
    }
    /// <summary>
    /// Entering a Luosui-tagged trigger plays the water sound, adds a second sound only when this
    /// object has PlayerControll, and places a splash at this body.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Luosui")
        {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_WaterSpot);
            if (GetComponent<PlayerControll>())
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_PlayerDropInWater);

            }
            GameObject splash = Instantiate((GameObject)Resources.Load("CollisionParticle/luoshui"));
            splash.transform.position = transform.position;
        }
    }
    /// <summary>
    /// Clears both one-shot flags when leaving any Enemy or Player contact, without checking
    /// PlayerMoveControl, so the next contact can spawn effects again.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        if (collision.collider.tag == "Enemy" || collision.collider.tag == "Player")
        {
            IS_Playing = false;
            IsInstanceParticle = false;
        }

    }
}
