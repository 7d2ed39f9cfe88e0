/*
 * Coin pickup that bursts out, spins and is collected on contact. SpawnCoin clones the prefab one
 * unit above the given position and sets its scale, value and size through initAttri. Start pushes
 * it once with a random sideways force plus an upward force. For the first 0.3 seconds collisions
 * are ignored. After that, touching a Player or Enemy shows a sparkle sized by goldSize, plays a
 * sound and destroys the coin, and only a Player is credited the value. Each collision past that
 * window also cuts upForce and reapplies it.
 */
using UnityEngine;

public class Goldcoin : MonoBehaviour
{
    public long goldValue;
    public int goldSize;//金币通行  0  小   1 中   2 大

    private Rigidbody rig;
    public float horiForce = 300f;
    public float upForce = 200f;

    /// <summary>
    /// Countdown in seconds that Update lowers by deltaTime and clamps at 0.
    /// </summary>
    float LimitCollisionTime = 0.3f;

    public void initAttri(float inscale, long score, int Size)
    {
        // Multiplies the prefab's own scale, so a prefab scale of 1 with inscale 1.5 gives 1.5.
        this.transform.localScale *= inscale;
        this.goldValue = score;
        this.goldSize = Size;
    }

    public static void SpawnCoin(GameObject CoinPref, Vector3 pos, float inscale, long score, int Size)
    {
        GameObject goldcoin = GameObject.Instantiate(CoinPref, pos + Vector3.up * 1f, Quaternion.identity);
        goldcoin.GetComponent<Goldcoin>().initAttri(inscale, score, Size);
    }
    void Start()
    {
        rig = GetComponent<Rigidbody>();

        //随机水平方向力

        float horiRandom1 = UnityEngine.Random.Range(-1f, 1);
        float horiRandom2 = UnityEngine.Random.Range(-1f, 1);
        // Each axis is random in [-1, 1], so the sideways push is at most 300 per axis.
        Vector3 horiForceVect3 = new Vector3(horiRandom1, 0, horiRandom2) * horiForce;
        //垂直方向跳起来的力
        horiForceVect3 += Vector3.up * upForce;

        // ForceMode.Force applied once in Start acts for a single physics step.
        rig.AddForce(horiForceVect3, ForceMode.Force);
    }

    // Update is called once per frame
    void Update()
    {
        LimitCollisionTime = Mathf.Max(LimitCollisionTime - Time.deltaTime, 0);
        transform.Rotate(0, 2, 0);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (LimitCollisionTime > 0)
        {
            return;
        }

        Transform collidedGameObject = collision.collider.transform;

        if (collidedGameObject.tag == "Player" || collidedGameObject.tag == "Enemy")
        {
            GameObject jinbishanshan = null;
            Vector3 particlePos = transform.position + Vector3.up * 1;
            // A goldSize outside 0 to 2 spawns no effect, and the null check below then skips its
            // Destroy.
            switch (goldSize)
            {
                case 0:
                    jinbishanshan = Instantiate(ParticleManager.instance.jinbishanshansmall, particlePos, Quaternion.identity);
                    break;
                case 1:
                    jinbishanshan = Instantiate(ParticleManager.instance.jinbishanshanIn, particlePos, Quaternion.identity);
                    break;
                case 2:
                    jinbishanshan = Instantiate(ParticleManager.instance.jinbishanshanBig, particlePos, Quaternion.identity);
                    break;
                default:
                    break;
            }

            //加钱啦，哈哈哈~ 碰到玩家加钱啦
            if (collidedGameObject.tag == "Player")
            {
                
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_SmallGold);

                collidedGameObject.GetComponent<PlayerControll>().CreateCoinUI(goldValue);

                DataManger.CalculationCoinData(goldValue, true);

            }

            //碰到敌人只播放音效
            if (collidedGameObject.tag == "Enemy")
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_SmallGold);
            }

            if (jinbishanshan != null)
            {
                Destroy(jinbishanshan, 1.0f);
            }

            // Destroy is deferred to the end of the frame, so the bounce code below still runs for
            // this collision.
            Destroy(this.gameObject);

        }

        if (upForce > 0)
        {
            // Each collision keeps 70% of the previous value: 200, 140, 98 and so on, giving
            // smaller bounces.
            upForce -= upForce * 0.3f;
            Vector3 upForceVect3 = Vector3.up * upForce;
            rig.AddForce(upForceVect3, ForceMode.Force);
        }
    }
}
