/*
 * Sets up each round's AI opponents and detects the round's end. Awake picks how many to spawn,
 * either from the level table or from VictoryTimes, and fills AllEnemyLevel from the AI level
 * table. It then clones that many models at distinct spawn points, giving each a level, model
 * stats and a color. Update shrinks Map while scaling is on, and RemoveEnemy declares victory once
 * the tracked list empties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// Set at the start of Awake, before the configuration check.
    /// </summary>
    public static EnemyManager _EnemyManager;
    //当前场景的敌人
    public List<Transform> CruuentSceneEnemys = new List<Transform>();
    //三级进度对应的敌人等级与配比
    public List<int> AllEnemyLevel = new List<int>();
    /// <summary>
    /// Set only after the configuration check passes, so it stays null when Awake returns early.
    /// </summary>
    public static EnemyManager enemyManagerInstance;
    public List<Transform> enemySpawnList;
    public Transform EnemySpawnParent;

    /// <summary>
    /// Default that Awake replaces: 13 or 12 in special mode, otherwise a formula of VictoryTimes.
    /// </summary>
    public int CloneEnemyCount = 16;
    /// <summary>
    /// Spawn-point child indices already used this round, so no two clones share a point.
    /// </summary>
    public List<int> spawnIndexPool;
    public List<GameObject> AllEnemyType; //所有的敌人类型
    public Transform Parent;
    /// <summary>
    /// Counts clones given a model chosen by the Replenish ranges. Once it reaches a limit based on
    /// VictoryTimes, CloneEnemy falls back to the first type.
    /// </summary>
    public int SkinNumber;
    /// <summary>
    /// Model of the clone being set up; ChangePlayerColor compares it with Player_1 to pick the
    /// renderer.
    /// </summary>
    private string modelName;
    /// <summary>
    /// Loop flag for the index search, reset after each clone so the next search runs.
    /// </summary>
    private bool isCloneEnemy;
    public Transform Map;
    public Transform WayPoints;
    /// <summary>
    /// Time gathered toward the next 0.1-second map shrink step.
    /// </summary>
    private float timer;

    /// <summary>
    /// 是否是特殊模式
    /// </summary>
    private bool is_SpecialMode;
    public void OnEnable()
    {

    }
    private void Awake()
    {
        _EnemyManager = this;
        //获取敌人等级
        //开发的时候，实际上是循环判断
        LevelConfigure levelConfigure = ReaLevelConfigure.gLevelConfigure;
        // Without a level configuration nothing is spawned and CruuentSceneEnemys stays empty.
        if (levelConfigure == null)
        {
            Debug.Log("场景配置为空");
            return;
        }
        //遍历场景配置数组找到当前场景的配置参数
        for (int j = 0; j < levelConfigure.gLevelConfigure[0].Levels.Count; j++)
        {
            // The first level whose ID equals the active scene's name decides the mode; checkpoint
            // types other than 0 or 1 keep the normal count.
            if (levelConfigure.gLevelConfigure[0].Levels[j].Level_ID.Equals(SceneManager.GetActiveScene().name))
            {
                if (levelConfigure.gLevelConfigure[0].Levels[j].Level_SetUp[0].SpecialMode == 1)
                {
                    if (levelConfigure.gLevelConfigure[0].Levels[j].Level_SetUp[0].CheckpointType == 0)
                    {
                        is_SpecialMode = true;
                        CloneEnemyCount = 13;
                    }
                    else if (levelConfigure.gLevelConfigure[0].Levels[j].Level_SetUp[0].CheckpointType == 1)
                    {
                        is_SpecialMode = true;
                        CloneEnemyCount = 12;
                    }
                }
                break;
            }
        }
        if (is_SpecialMode == false)
        {
            // For example, VictoryTimes 0 gives ceil(15·20/44) = ceil(6.82) = 7, 4 gives ceil(7.5)
            // = 8, and 100 gives ceil(12.5) = 13. For a non-negative VictoryTimes the ratio stays
            // below 15, so the count is at most 15.
            CloneEnemyCount = Mathf.CeilToInt((15f * (DataManger.VictoryTimes + 20f)) / (DataManger.VictoryTimes + 44f));//23.4.11
            if (CloneEnemyCount >= 20)
            {
                CloneEnemyCount = 20;
            }
        }

        //解析文件，给AllEnemyLevel赋值
        AILevel aiLevel = ReadAILevel.gAILevel;
        for (int i = 0; i < aiLevel.gAILevel.Count; i++)
        {
            // Every row matching the current outcome appends its entries strongest first:
            // VictoryTimes+3, +2, +1, +0 and −1, with the two weak levels clamped to 1.
            if (aiLevel.gAILevel[i].OutCome == DataManger.VictoryState())
            {
                // Each bucket gets the ceiling of its share of CloneEnemyCount, so the list can be
                // longer than the count. Five equal weights with a count of 7 give ceil(1.4) = 2
                // each, 10 entries in all, of which the spawn loop reads the first 7. With one
                // matching row the ceilings add up to at least CloneEnemyCount.
                float count = (aiLevel.gAILevel[i].strongstate0 + aiLevel.gAILevel[i].strongstate1 + aiLevel.gAILevel[i].strongstate2 +
                    aiLevel.gAILevel[i].weakstate1 + aiLevel.gAILevel[i].weakstate2);

                float strong2Share = aiLevel.gAILevel[i].strongstate2 / count;
                float strong1Share = aiLevel.gAILevel[i].strongstate1 / count;
                float strong0Share = aiLevel.gAILevel[i].strongstate0 / count;
                float weak1Share = aiLevel.gAILevel[i].weakstate1 / count;
                float weak2Share = aiLevel.gAILevel[i].weakstate2 / count;
                for (int j = 0; j < Mathf.CeilToInt(strong2Share * CloneEnemyCount); j++)
                {
                    int level = DataManger.VictoryTimes + 1 + 2;
                    AllEnemyLevel.Add(level);
                }
                for (int j = 0; j < Mathf.CeilToInt(strong1Share * CloneEnemyCount); j++)
                {
                    int level = DataManger.VictoryTimes + 1 + 1;
                    AllEnemyLevel.Add(level);
                }
                for (int j = 0; j < Mathf.CeilToInt(strong0Share * CloneEnemyCount); j++)
                {
                    int level = DataManger.VictoryTimes + 1;
                    AllEnemyLevel.Add(level);
                }
                for (int j = 0; j < Mathf.CeilToInt(weak1Share * CloneEnemyCount); j++)
                {
                    int level = DataManger.VictoryTimes + 1 - 1;
                    if (level < 1)
                    {
                        level = 1;
                    }
                    AllEnemyLevel.Add(level);
                }
                for (int j = 0; j < Mathf.CeilToInt(weak2Share * CloneEnemyCount); j++)
                {
                    int level = DataManger.VictoryTimes + 1 - 2;
                    if (level < 1)
                    {
                        level = 1;
                    }
                    AllEnemyLevel.Add(level);
                }
            }
        }
        enemyManagerInstance = this;
        enemySpawnList = new List<Transform>();
        spawnIndexPool = new List<int>();
        // i counts down, so clone names run from enemyN to enemy1 while the level index
        // CloneEnemyCount − i runs upward from 0. The first clone therefore gets the strongest
        // level.
        for (int i = CloneEnemyCount; i >= 1; i--)
        {
            // Random.Range(int,int) excludes its upper bound, so indices run 0..childCount−2. The
            // re-roll loop needs childCount−1 to be at least CloneEnemyCount to find an unused
            // index.
            int index = Random.Range(0, EnemySpawnParent.childCount-1);
            while (!isCloneEnemy)
            {
                if (spawnIndexPool.Contains(index))
                {
                    index = Random.Range(0, EnemySpawnParent.childCount-1);
                }
                else
                {
                    isCloneEnemy = true;
                    spawnIndexPool.Add(index);
                }
            }
            // CloneEnemy sets the modelName field that the stat lookup and ChangePlayerColor below
            // read, so it must run first.
            Transform clone = Instantiate(CloneEnemy(), EnemySpawnParent.GetChild(index).position, Quaternion.identity);
            clone.gameObject.SetActive(true);  //不知道为什么预设体默认未激活状态，可能是场景上预设体位置取不到，导致NavMeshAgent没其他设置
            // The Target child takes the same name as its clone.
            clone.transform.Find("Target").name = "enemy" + i;
            clone.SetParent(Parent);
            isCloneEnemy = false;
            clone.name = "enemy" + i;
            // Draws 1..12, naming one of the color sets Color1 to Color12 in ModelColorsDic.
            int colorNumber = Random.Range(1, 13);
            string ColorID = "Color" + colorNumber;
            RolesAtrribute enemyAttribute = clone.gameObject.AddComponent<RolesAtrribute>();
            enemyAttribute.Enemy_Level = AllEnemyLevel[CloneEnemyCount - i];//按生成顺序取敌人等级
            // Copies the first three effect values of the first model entry whose ID matches
            // modelName; with no match the temp stats keep their defaults.
            for (int j = 0; j < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; j++)
            {
                if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[j].PlayerModelID == modelName)
                {
                    enemyAttribute.TempAttr = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[j].playerModelEffects[0];
                    enemyAttribute.TempDef = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[j].playerModelEffects[1];
                    enemyAttribute.TempSpeed = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[j].playerModelEffects[2];
                    break;
                }
            }
            ChangePlayerColor(ColorID, clone.gameObject);
        }

        //初始化场景行为
        SceneController.CurrentRunScene = SceneManager.GetActiveScene().name;

        // Only this object's own children are registered, so clones count toward victory only when
        // Parent is this transform.
        for (int i = 0; i < transform.childCount; i++)
        {
            CruuentSceneEnemys.Add(transform.GetChild(i));
        }
    }

    void Update()
    {
        // Nothing shrinks before play starts or when there is no configuration.
        if (LevelConfigures._LevelConfigures == null || LevelConfigures._LevelConfigures.PlayerMoveControl != true) return;
        if (LevelConfigures._LevelConfigures != null && LevelConfigures._LevelConfigures.WhetherScale == 1)
        {
            timer += Time.deltaTime;
        }
        // Every 0.1 s the map narrows by 0.002 on x and z, about 0.02 per second. From scale 1 it
        // reaches the 0.2 floor after some 400 steps, a little over 40 seconds, since each step
        // waits at least 0.1 s.
        if (timer >= 0.1)
        {
            ChangeMapScale(0.002f);
            timer = 0;
        }
    }

    /// <summary>
    /// 负责Enemy数量减少是对应处理
    /// </summary>
    /// <param name="Enemytransform"></param>
    public void RemoveEnemy(Transform Enemytransform)
    {
        // Removing a transform that is not in the list changes nothing, but the empty check still
        // runs.
        CruuentSceneEnemys.Remove(Enemytransform);

        //场景Enemy清理完触发获得胜利
        if (CruuentSceneEnemys.Count <= 0)
        {
            //角色对象
            GameObject PlayerObjectTrans = GameObject.FindGameObjectWithTag("Player");//找寻角色
            // Victory is applied once and only while the round is in play: repeat calls, or a last
            // removal after the player has lost, return, and nothing happens without a
            // Player-tagged object.
            if (PlayerObjectTrans == null || GameManager._GameManager.PlayerState != EPlayerState.EPS_Gaming)
            {
                return;
            }
            //切换状态
            GameManager._GameManager.PlayerState = EPlayerState.EPS_Victory;//胜利0，失败1

            // Shows the win effect under the player mesh and zeroes its speed values before the
            // fragments are saved.
            PlayerObjectTrans.transform.Find("MeshAnimController").Find("mesh/Winner").gameObject.SetActive(true);//启动胜利效果
            PlayerObjectTrans.GetComponent<PlayerControll>().MoveSpeedStartChanged = 0;
            PlayerObjectTrans.GetComponent<PlayerControll>().MoveSpeedEndChanged = 0;
            PlayerObjectTrans.GetComponent<PlayerControll>().IsDorpd = true;
            //猪嘴表情变化
            PlayerObjectTrans.GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Victory);

            //保存碎片
            DataManger.SaveFragData();
        }
    }


    //随机不同颜色皮肤
    /// <summary>
    /// 通过设置id 获取对应属性的值
    /// </summary>
    /// <param name="ID">每个属性对用的id</param>
    /// <returns>返回值表示，具体对象索引/皮肤值</returns>
    public int Random_Index(int ID)
    {
        // Returns 0 when no ReadMaterial exists or ID is outside 1 to 3. ID 3 always yields 1, and
        // IDs 1 and 2 draw an index within the body or face color array.
        if (ReadMaterial._ReadMaterial != null)
        {
            int skinIndex = 0;
            switch (ID)
            {
                case 1:
                    skinIndex = Random.Range(0, ReadMaterial._ReadMaterial.Body_P.Length);
                    break;
                case 2:
                    skinIndex = Random.Range(0, ReadMaterial._ReadMaterial.FaceColor_P.Length);
                    break;
                case 3:
                    skinIndex = 1;
                    break;
            }
            return skinIndex;

        }
        else
        {
            return 0;
        }

    }

    private void ResetScene()
    {
        // LoadScene takes effect on the next frame, so ChangeSceneName runs before the new scene
        // loads.
        SceneManager.LoadScene(SceneController.SceneName[0]);
        SceneController.ChangeSceneName();
    }

    /// <summary>
    /// 清理当前场景敌人目标
    /// </summary>
    public void ClearEnemyCurrentTarget(Transform TargetName)
    {
        // BroadcastMessage reaches this object and all its children; DontRequireReceiver lets
        // objects without the method ignore it.
        BroadcastMessage(@"UpdateTempCurrentSneneEnemy", TargetName, SendMessageOptions.DontRequireReceiver);
    }

    public void ChangeMapScale(float Scale_Size)
    {
        if (Map != null)
        {
            // The test runs before subtracting, so the last step can take x just under 0.2; y is
            // reset to 1 on each step.
            if (Map.localScale.x >= 0.2f)
            {
                Map.localScale = new Vector3(Map.localScale.x - Scale_Size, 1.0f, Map.localScale.z - Scale_Size);
            }
        }
    }

    public Transform CloneEnemy()
    {
        // Draws 1..100 for the Replenish ranges.
        int point = Random.Range(1, 101);
        // While Frag is at or below Astrict every clone uses the first type and SkinNumber does
        // not grow.
        if(DataManger.Frag<=DataManger.Astrict)
        {
            modelName = AllEnemyType[0].name;
            return AllEnemyType[0].transform;
        }

        // Limit on chosen models: VictoryTimes 0 gives floor(18·18/150) = floor(2.16) = 2, and 50
        // gives floor(18·68/200) = 6.
        if (SkinNumber >= Mathf.FloorToInt((18f * (DataManger.VictoryTimes + 18f)) / (DataManger.VictoryTimes + 150f)))
        {
            modelName = AllEnemyType[0].name;
            return AllEnemyType[0].transform;
        }
        else
        {
            for (int i = 0; i < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; i++)
            {
                // Each range is open below and closed above, (Replenish[0], Replenish[1]]. The
                // first range containing the roll wins, and AllEnemyType is indexed in step with
                // the model list; when no range matches, the method returns null.
                if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].Replenish[0] < point && point <= LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].Replenish[1])
                {
                    SkinNumber++;
                    modelName = AllEnemyType[i].name;
                    return AllEnemyType[i].transform;
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// 改变AI玩家的皮肤颜色
    /// </summary>
    /// <param name="ColorID"></param>
    /// <param name="Player"></param>
    public void ChangePlayerColor(string ColorID, GameObject Player)
    {
        // Player_1 keeps a MeshRenderer on the mesh child; other models use a SkinnedMeshRenderer
        // on a child named after the model.
        if(modelName=="Player_1")
        {
            // Renderer.materials hands back per-renderer copies, so the recolor touches only this
            // clone. The color list needs an entry for each material slot.
            Material[] materials = Player.transform.Find("MeshAnimController/mesh").GetComponent<MeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string newcolor = LoadPlayerModelAttribute._instace.ModelColorsDic[modelName][ColorID][i];
                materials[i].SetColor("_Color", HexToColor(newcolor));
            }
        }
        else
        {
            Material[] materials = Player.transform.Find("MeshAnimController").Find("mesh").Find(modelName).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string newcolor = LoadPlayerModelAttribute._instace.ModelColorsDic[modelName][ColorID][i];
                materials[i].SetColor("_Color", HexToColor(newcolor));
            }
        }
        
    }

    /// <summary>
    /// 16进制转颜色
    /// </summary>
    /// <param name="hex">16进制字符串</param>
    public Color HexToColor(string hex)
    {
        // Reads eight hex digits as RRGGBBAA. For example, FF800080 gives r 1, g 128/255 ≈ 0.502,
        // b 0 and a ≈ 0.502. A string shorter than eight characters makes Substring throw.
        byte br = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte ba = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        float r = br / 255f;
        float g = bg / 255f;
        float b = bb / 255f;
        float a = ba / 255f;
        return new Color(r, g, b, a);
    }
}
