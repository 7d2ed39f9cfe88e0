/*
 * Loads collision-burst and coin-pickup effect prefabs from Resources and exposes them through the
 * static instance for other scripts to spawn.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public static ParticleManager instance;
    public GameObject CurrentSceneBoomParticle;
    public GameObject piguboom;
    public GameObject piguboom1;
    

    public GameObject jinbishanshansmall;
    public GameObject jinbishanshanIn;
    public GameObject jinbishanshanBig;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Loading happens in Start, so these fields are null for anything that reads them earlier,
        // such as another script's Awake; the as cast also leaves null when a path has no
        // GameObject.
        CurrentSceneBoomParticle = Resources.Load("CollisionParticle/boom") as GameObject;
        piguboom = Resources.Load("CollisionParticle/piguboom") as GameObject;
        piguboom1 = Resources.Load("CollisionParticle/piguboom1") as GameObject;
        jinbishanshansmall= Resources.Load("shanshan/prafab/EatGoldCoin_00") as GameObject;
        jinbishanshanIn = Resources.Load("shanshan/prafab/EatGoldCoin_01") as GameObject;
        jinbishanshanBig = Resources.Load("shanshan/prafab/EatGoldCoin_02") as GameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
