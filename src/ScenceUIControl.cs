using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScenceUIControl : MonoBehaviour
{
    public static ScenceUIControl _ScenceUIControl;
    public Text AllCoin;                           //总（表现）金币
    public Text NowFrag;                           //现在碎片

    public GameObject CoinPlane;                    //金币面板
    public GameObject FragPlane;                    //碎片数量面板
    public GameObject Defeated_Plane;               //战败面板         
    public GameObject Victory_Plane;                //胜利面板
    public GameObject All_AI;                       //AI集合
    public GameObject Player;                       //玩家玩家
    public GameObject Player_Model;                 //显示玩家整体
    public GameObject Camera;                       //主相机
    public GameObject Player_Image;                 //玩家Image
    public GameObject JumpMask;                     //播放转场动画的UI图片

    public Text DoubleCointext;                     //双倍金币数值（转动的数）


    public GameObject GameOverMask;                 //游戏失败的遮蔽物
    public GameObject UpEffect;                     //升级特效  弃用
    public GameObject StartGrowthPanel;             //开始成长面板

    public Button StartGrowthButton_T;              //开始成长面板 - 确定 
    public Button StartGrowthButton_C;              //开始成长面板 - 取消
    [Header("摇杆-游戏结束后，关闭摇杆")]
    public GameObject Rocker;

    public GameObject ADSLoadingPanle;              //广告播放等待页
    public GameObject ADSLoadingDelayPanle;         //广告加载失败等待页


    public bool TripleCoin;                         //防止三倍时候展示界面被重置数值
    private bool is_Frist = true;                   //只执行一次

    private GameObject mask;

    public bool is_ClickGrowthIng; //正在点击任务等待广告播放
    public bool is_ClickRestart; //正在点击重玩按钮

    private int Coin_Length;
    private bool is_FristClick = true;              //防止点击按钮产生的BUG（已经弃用）


    private int FailGiftsTimes = 1;                 //失败增益道具


    private List<SortLevel> Player_Level = new List<SortLevel>();


    void Awake()
    {
        _ScenceUIControl = this;
        mask = this.transform.Find("转场紫色遮罩").gameObject;
    }

    void Start()
    {
        CoinUIDisPlay();
        DragUIDisPlay();
        StartGrowthButton_T.GetComponent<Button>().onClick.AddListener(StartGrowth_T);
        StartGrowthButton_C.GetComponent<Button>().onClick.AddListener(StartGrowth_C);
        Victory_Plane.SetActive(false);
        Defeated_Plane.SetActive(false);
    }

    /// <summary>
    /// 展示金币金额
    /// </summary>
    public void CoinUIDisPlay()
    {
        this.AllCoin.text = DataManger.UnitConversion(DataManger.coin + DataManger.NowCoin * DataManger.CoinMultiples);
    }

    /// <summary>
    /// 展示碎片金额
    /// </summary>
    public void DragUIDisPlay()
    {
        this.NowFrag.text = DataManger.NowFrag.ToString() ;
    }

    void Update()
    {

#if UNITY_EDITOR
        //编辑器内调试：A 键直接胜利
        if (Input.GetKeyDown(KeyCode.A))
        {
            GameManager._GameManager.PlayerState = EPlayerState.EPS_Victory;
        }
#endif

        if (GameManager._GameManager.PlayerState == EPlayerState.EPS_Defeated && this.is_Frist == true)
        {
            DataManger.NowCoin *= DataManger.CoinMultiples;
            this.is_Frist = false;
            this.Camera.SetActive(true);
            this.Player_Model.SetActive(true);
            this.transform.Find("云纹").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/09失败");
            this.transform.Find("胜利失败界面").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/结算背景-失败");
            StartCoroutine(WaitDisplay(this.transform.Find("继续按钮").gameObject));
            this.Invoke("FailureInterface", 0.7f);
        }

        if (GameManager._GameManager.PlayerState == EPlayerState.EPS_Victory && this.is_Frist == true)
        {
            DataManger.NowCoin *= DataManger.CoinMultiples;
            this.is_Frist = false;
            this.Camera.SetActive(true);
            this.Player_Model.SetActive(true);
            this.transform.Find("云纹").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/07成功1");
            this.transform.Find("胜利失败界面").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/结算背景-胜利");
            StartCoroutine(WaitDisplay(this.transform.Find("继续按钮").gameObject));
            this.Invoke("VictoryInterface", 1.5f);
        }
    }

    /// <summary>
    /// 显示继续按钮
    /// </summary>
    /// <param name="Contiune"></param>
    /// <returns></returns>
    IEnumerator WaitDisplay(GameObject Contiune)
    {
        yield return new WaitForSeconds(3f);
        Contiune.SetActive(true);
        Contiune.GetComponent<Animator>().Play("jixu", 0, 0f);
    }




    /// <summary>
    /// 失败界面UI
    /// </summary>
    public void FailureInterface()
    {
        if (LevelConfigures._LevelConfigures.SpecialMode == 0)
        {
            string levelName = (DataManger.VictoryTimes + 1).ToString();
            if (levelName.Length == 1)
            {
                levelName = "Level_00" + levelName;
            }
            else if (levelName.Length == 2)
            {
                levelName = "Level_0" + levelName;
            }
            else
            {
                levelName = "Level_" + levelName;
            }
            Debug.Log(" curlevel =  " + levelName);
            SDKobj.instance.FailLevel(levelName);
        }
        FailGiftsTimes = Random.Range(30, 51);
        Rocker.SetActive(false);
        this.Defeated_Plane.SetActive(true);
        this.GameOverMask.SetActive(true);
        this.transform.Find("云纹").gameObject.SetActive(true);
        this.GetComponent<Animator>().Play("Failed", 0, 0f);
        this.Defeated_Plane.transform.Find("杀人数显示/杀人数量显示_Text").GetComponent<Text>().text = DataManger.NowFrag.ToString();
        this.Defeated_Plane.transform.Find("金币数量显示/金币数量显示_Text").GetComponent<Text>().text = DataManger.UnitConversion(DataManger.NowCoin);



        if (LevelConfigures._LevelConfigures.SpecialMode == 0) {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GameFailed, false);
            int index=RandomButtonRules();
            Defeated_Plane.transform.GetChild(3).transform.GetChild(index).gameObject.SetActive(true);
            switch (index)
            {
                case 0:
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("按钮描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1112");
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("功能描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1132");
                    break;
                case 1:
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("按钮描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1111");
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("功能描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1132");
                    break;
                case 2:
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("按钮描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1113");
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("功能描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1132");
                    break;
                case 3:
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("按钮描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1114");
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("功能描述_Text").GetComponent<Text>().text = LTLocalization.GetText("1132");
                    break;
                case 4:
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("免费礼包").GetComponent<Text>().text = LTLocalization.GetText("1116");
                    Defeated_Plane.transform.GetChild(3).transform.GetChild(index).transform.Find("获得金币数").GetComponent<Text>().text = DataManger.UnitConversion(DataManger.GrowUpCoin(5) * FailGiftsTimes);
                    break;
            }

        }else
        {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GameVictory, false);
            this.transform.Find("云纹").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/07成功1");
            this.transform.Find("胜利失败界面").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/结算背景-胜利");
            Defeated_Plane.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
            Defeated_Plane.transform.GetChild(3).transform.GetChild(0).GetComponent<Button>().onClick.AddListener(this.ReStart);
        }

        Player_Image.SetActive(true);
        PlayerModelControl(false);
        this.Player.SetActive(false);


        if (LevelConfigures._LevelConfigures.SpecialMode == 1)
        {
            DataManger.PlayCount = 0;
        }
        else
        {
            DataManger.PlayCount++;
            DataManger.Repeated_defeats++;          //连续失败次数
            DataManger.Repeated_victorys = 0;           //将连续获胜次数变为0
        }
        DataManger.SaveWarInformation();//保存战斗数据

        

        if (DataManger.CoinMultiples > 1)
        {
            this.Defeated_Plane.transform.Find("金币数量显示/倍数显示").gameObject.SetActive(true);
            this.Defeated_Plane.transform.Find("金币数量显示/倍数显示").GetComponent<Text>().text = "x" + DataManger.CoinMultiples;
        }
    }




    /// <summary>
    /// 获胜结算界面
    /// </summary>
    public void VictoryInterface()
    {
        if (LevelConfigures._LevelConfigures.SpecialMode == 0)
        {
            string levelName = (DataManger.VictoryTimes + 1).ToString();
            if (levelName.Length == 1)
            {
                levelName = "Level_00" + levelName;
            }
            else if (levelName.Length == 2)
            {
                levelName = "Level_0" + levelName;
            }
            else
            {
                levelName = "Level_" + levelName;
            }
            Debug.Log(" curlevel =  " + levelName);
            Debug.Log(" level_name " + SceneManager.GetActiveScene().name);
            SDKobj.instance.FinishLevel(levelName);
        }
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GameVictory, false);
        Rocker.SetActive(false);
        this.Victory_Plane.SetActive(true);
        this.GameOverMask.SetActive(true);
        this.transform.Find("云纹").gameObject.SetActive(true);
        this.GetComponent<Animator>().Play("Victory", 0, 0f);
        int value = 0;
        this.Victory_Plane.transform.Find("杀人数显示/杀人数量显示_Text").GetComponent<Text>().text = DataManger.NowFrag.ToString();
        this.Victory_Plane.transform.Find("金币数量显示/金币数量显示_Text").GetComponent<Text>().text = DataManger.UnitConversion(DataManger.NowCoin);
        Victory_Plane.transform.GetChild(3).transform.GetChild(value).gameObject.SetActive(true);
        Player_Image.SetActive(true);
        PlayerModelControl(true);
        this.Player.SetActive(false);



        if (LevelConfigures._LevelConfigures.SpecialMode == 1)
        {
            DataManger.PlayCount = 0;
            Victory_Plane.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
            Victory_Plane.transform.GetChild(3).transform.GetChild(0).GetComponent<Button>().onClick.AddListener(this.ReStart);
        }
        else
        {
            DataManger.VictoryTimes++;
            DataManger.PlayCount++;
            DataManger.Scene_Index++;
            if (DataManger.Scene_Index > DataManger.Level_Number)
            {
                DataManger.Scene_Index = 0;
            }
            DataManger.Repeated_defeats = 0;
            DataManger.Repeated_victorys++;
            DataManger.SaveWarInformation();//保存战斗数据
        }

        if (DataManger.CoinMultiples > 1)
        {
            this.Victory_Plane.transform.Find("金币数量显示/倍数显示").gameObject.SetActive(true);
            this.Victory_Plane.transform.Find("金币数量显示/倍数显示").GetComponent<Text>().text = "x" + DataManger.CoinMultiples;
        }

    }


    /// <summary>
    /// 所有属性升级按钮
    /// </summary>
    /// <param name="name"></param>
    public void Upgrade(string name)
    {
        if (is_FristClick == false)
        {
            return;
        }
        is_FristClick = false;
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);

        string adType = "None";

        switch (name)
        {
            case "Aggressivity":
                adType = "AttackUpgrade";
                break;
            case "Defenses":
                adType = "DefenseUpgrade";
                break;
            case "Speed":
                adType = "SpeedUpgrade";
                break;
            case "Coin":
                adType = "CoinDropRate";
                break;
            case "FailedCoin":
                adType = "DefeatedCoin";
                break;
            case "DoubleCoin":
                adType = "VictoryCoin";
                break;
            default:
                break;
        }

        Dictionary<string, string> k_Dictionary = new();
        k_Dictionary.Add("Type", adType);
        SDKobj.instance.LogEvent("VideoAds", k_Dictionary);
        ADSLoadingPanle.SetActive(true);

        if (DataManger.bRemoveAD)
        {
            UpAttributeInterface(2, name);
        }
        else
        {
            SDKobj.instance.PlayVideoAds(name, UpAttributeInterface);
        }

    }



    /// <summary>
    /// 玩家皮肤切换
    /// </summary>
    public void PlayerModelControl(bool is_Victory)
    {
        if (Player_Model.name == "Player_1")
        {
            if (is_Victory == true)
            {
                ReplacementSkin._ReplacementSkin.ReplacementFace(Player_Model.transform.Find("MeshAnimController").Find("mesh").gameObject, 3, (int)RolesAtrribute.eFaceState.EFS_Victory);
            }
            else
            {
                if (LevelConfigures._LevelConfigures.SpecialMode == 1)
                {
                    ReplacementSkin._ReplacementSkin.ReplacementFace(Player_Model.transform.Find("MeshAnimController").Find("mesh").gameObject, 3, (int)RolesAtrribute.eFaceState.EFS_Victory);
                }
                else
                {
                    ReplacementSkin._ReplacementSkin.ReplacementFace(Player_Model.transform.Find("MeshAnimController").Find("mesh").gameObject, 3, 9);
                }
                
            }
        }
    }

    /// <summary>
    /// 在战败或者胜利界面进入下一局游戏界面
    /// </summary>
    public void ContinueButton()
    {
        SDKobj.instance.PostScore(DataManger.Frag);
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        if (Player_Model.name == "Player_1")
        {
            ReplacementSkin._ReplacementSkin.ReplacementFace(Player_Model.transform.Find("MeshAnimController").Find("mesh").gameObject, 3, ReadColor.RandomFaceIndex);
        }
        GetComponent<Animator>().Play("Continue", 0, 0f);
        Player_Image.SetActive(true);
        Player_Image.transform.SetAsLastSibling();
        UI_Main.Instance.ClearName();
        DataManger.InitBureauData();
        this.JumpMask.SetActive(true);

        if (LevelConfigures._LevelConfigures.SpecialMode == 1)
        {
            DataManger.PlayCount = 0;
        }
    }


    /// <summary>
    /// 开始成长确定
    /// </summary>
    public void StartGrowth_T()
    {
        if (is_ClickGrowthIng == true)
        {
            return;
        }
        is_ClickGrowthIng = true;

        //测试事件
        Dictionary<string, string> k_Dictionary = new();
        k_Dictionary.Add("Type", "TempEnhance");
        SDKobj.instance.LogEvent("VideoAds", k_Dictionary);


        if (DataManger.bRemoveAD)
        {
            PlayADS_StartGrowth_TComplete(2,"none");
        }
        else
        {
            SDKobj.instance.PlayVideoAds("BigStart", PlayADS_StartGrowth_TComplete);
            ADSLoadingPanle.SetActive(true);
        }
    }

    /// <summary>
    /// 开始成长广告播放回调
    /// </summary>
    public void PlayADS_StartGrowth_TComplete(int code, string attribute)
    {
        if (code == 1)
        {
            is_ClickGrowthIng = false;
            ADSLoadingPanle.SetActive(false);
            ADSLoadingDelayPanle.SetActive(true);
            Invoke("CloseADSDelayPanle", ADSLoadingDelayPanle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
            Debug.LogError("广告播放失败!");
            return;
        }else if (code == 2)
        {
            ADSLoadingPanle.SetActive(false);
            is_ClickGrowthIng = true;
            //测试事件
            Dictionary<string, string> k_Dictionary = new();
            k_Dictionary.Add("Type", "TempEnhance");
            SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);

            this.Player.GetComponent<RolesAtrribute>().CalculationVolume(2);
            StartGrowthPanel.SetActive(false);
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
            LevelConfigures._LevelConfigures.CanvasAnimator.enabled = true;

        }else if(code == 3)
        {
            is_ClickGrowthIng = false;
            ADSLoadingPanle.SetActive(false);
        }
    }


    /// <summary>
    /// 开始成长取消
    /// </summary>
    public void StartGrowth_C()
    {
        LevelConfigures._LevelConfigures.CanvasAnimator.enabled = true;
        StartGrowthPanel.SetActive(false);
    }

    /// <summary>
    ///  重新开始游戏（已经修改成专门按钮了)
    /// </summary>
    public void ReStart()
    {
        ADSLoadingPanle.SetActive(true);
        if (is_ClickRestart == true)
        {
            return;
        }
        is_ClickRestart = true;
        Dictionary<string, string> k_Dictionary = new();
        k_Dictionary.Add("Type", "SpecialLevelReStart");
        SDKobj.instance.LogEvent("VideoAds", k_Dictionary);
        Dictionary<string, string> k_Dictionary1 = new();
        k_Dictionary1.Add("Type", LevelConfigures._LevelConfigures.CheckpointType.ToString());
        SDKobj.instance.LogEvent("SpecialLevelReStart", k_Dictionary1);

        if (DataManger.bRemoveAD)
        {
            OnADSReStartComplete(2, "none");
        }
        else
        {
            SDKobj.instance.PlayVideoAds("RestartSL", OnADSReStartComplete);
        }
    }

    IEnumerator adsCompleteTest()
    {
        yield return new WaitForSeconds(5);

        OnADSReStartComplete(1, "none");
    }


        /// <summary>
    /// 重新开始逻辑(广告播放回调)
    /// </summary>
    void OnADSReStartComplete(int code,string attribute)
    {
        if (code == 2)
        {
            Dictionary<string, string> k_Dictionary = new();
            k_Dictionary.Add("Type", "SpecialLevelReStart");
            SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);
            Dictionary<string, string> k_Dictionary1 = new();
            k_Dictionary1.Add("Type", LevelConfigures._LevelConfigures.CheckpointType.ToString());
            SDKobj.instance.LogEvent("SpecialLevelReStartSucc", k_Dictionary1);
            ADSLoadingPanle.SetActive(false);
            mask.SetActive(true);
            float maskValue = mask.GetComponent<Image>().material.GetFloat("_MaskValue");
            Hashtable k_HashTable = new();
            k_HashTable.Add("from", maskValue);
            k_HashTable.Add("to", 0);
            k_HashTable.Add("time", 0.65f);
            k_HashTable.Add("easetype", iTween.EaseType.linear);
            k_HashTable.Add("onupdate", "OnValueChanged");
            k_HashTable.Add("onupdatetarget", this.gameObject);
            k_HashTable.Add("onupdateparams", maskValue);
            k_HashTable.Add("oncomplete", "OnITWeenOver");
            k_HashTable.Add("ignoretimescale", true);
            iTween.ValueTo(this.gameObject, k_HashTable);
            GenerateChineseWords.CreatEnemyName.ResetName();
        }else if (code == 1)
        {
            is_ClickRestart = false;
            Debug.LogError("广告播放失败");
            ADSLoadingPanle.SetActive(false);
            ADSLoadingDelayPanle.SetActive(true);
            Invoke("CloseADSDelayPanle",ADSLoadingDelayPanle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
            return;
        }else if (code == 3)
        {
            is_ClickRestart = false;
            Debug.LogError("广告播放失败");
            ADSLoadingPanle.SetActive(false);
        }
    }

    void OnValueChanged(float value)
    {
        mask.GetComponent<Image>().material.SetFloat("_MaskValue", value);
    }
    void OnITWeenOver()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        UI_Main.Instance.ClearName();
        DataManger.InitBureauData();
        GameManager._GameManager.PlayerState = EPlayerState.EPS_Gaming;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }



    /// <summary>
    /// 双倍金币显示
    /// </summary>
    public void DoubleCoinUI()
    {
        string digits = string.Empty;

        if (Coin_Length >= 6)
        {
            Coin_Length = 6;
        }

        for (int i = 0; i < Coin_Length; i++)
        {
            digits += Random.Range(0, 10);
        }
        DoubleCointext.text = digits;

    }



    /// <summary>
    /// 关闭金币动画
    /// </summary>
    /// <returns></returns>
    IEnumerator CloseDoubleCoinUI()
    {
        yield return new WaitForSeconds(1.5f);
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
        this.GetComponent<AudioSource>().Stop();
        this.CancelInvoke();
        this.DoubleCointext.text = DataManger.UnitConversion(DataManger.NowCoin);
    }


    IEnumerator ADSCompleteCallBackTest(int code,string attritube)
    {
        yield return new WaitForSeconds(3);

        UpAttributeInterface(code,attritube);
    }


    /// <summary>
    /// 广告回调--升级属性
    /// </summary>
    /// <param name="Callback"></param>
    /// <param name="name"></param>
    public void UpAttributeInterface(int Callback, string name)
    {
        ADSLoadingPanle.SetActive(false);
        if (Callback == 2)
        {
            if (name.Equals("Aggressivity"))
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
                Player_Image.SetActive(false);
                GetComponent<Animator>().Play("Update", 0, 0f);
                Defeated_Plane.transform.Find("等级提升表现").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("等级提升表现/文字").GetComponent<Text>().text = LTLocalization.GetText("1115");
                Defeated_Plane.transform.Find("底图").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("底图").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/攻击");
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity++;
                Defeated_Plane.transform.Find("广告随机按钮/Mask").gameObject.SetActive(true);
                //测试
                Dictionary<string, string> k_Dictionary = new();
                k_Dictionary.Add("AttackUpgrade", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity.ToString());
                k_Dictionary.Add("Type", "Aggressivity");
                SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);

            }
            if (name.Equals("Defenses"))
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
                Player_Image.SetActive(false);
                GetComponent<Animator>().Play("Update", 0, 0f);
                Defeated_Plane.transform.Find("等级提升表现").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("等级提升表现/文字").GetComponent<Text>().text = LTLocalization.GetText("1115");
                Defeated_Plane.transform.Find("底图").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("底图").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/防御");
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense++;
                Defeated_Plane.transform.Find("广告随机按钮/Mask").gameObject.SetActive(true);
                //测试
                Dictionary<string, string> k_Dictionary = new();
                k_Dictionary.Add("DefenseUpgrade", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense.ToString());
                k_Dictionary.Add("Type", "Defenses");
                SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);

            }
            if (name.Equals("Speed"))
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
                Player_Image.SetActive(false);
                GetComponent<Animator>().Play("Update", 0, 0f);
                Defeated_Plane.transform.Find("等级提升表现").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("等级提升表现/文字").GetComponent<Text>().text = LTLocalization.GetText("1115");
                Defeated_Plane.transform.Find("底图").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("底图").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/速度");
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed++;
                Defeated_Plane.transform.Find("广告随机按钮/Mask").gameObject.SetActive(true);
                //测试
                Dictionary<string, string> k_Dictionary = new();
                k_Dictionary.Add("SpeedUpgrade", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed.ToString());
                k_Dictionary.Add("Type", "Speed");
                SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);

            }
            if (name.Equals("Coin"))
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
                Player_Image.SetActive(false);
                GetComponent<Animator>().Play("Update", 0, 0f);
                Defeated_Plane.transform.Find("等级提升表现").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("等级提升表现/文字").GetComponent<Text>().text = LTLocalization.GetText("1115");
                Defeated_Plane.transform.Find("底图").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("底图").GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/金币");
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin++;
                Defeated_Plane.transform.Find("广告随机按钮/Mask").gameObject.SetActive(true);
                //测试
                Dictionary<string, string> k_Dictionary = new();
                k_Dictionary.Add("CoinDropRate", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin.ToString());
                k_Dictionary.Add("Type", "Coin");
                SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);

            }
            if (name.Equals("FailedCoin"))
            {
                EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);
                Player_Image.SetActive(false);
                Defeated_Plane.transform.Find("等级提升表现").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("等级提升表现/文字").GetComponent<Text>().text = LTLocalization.GetText("1116");
                Defeated_Plane.transform.Find("礼包").gameObject.SetActive(true);
                GetComponent<Animator>().Play("Gift", 0, 0f);
                Defeated_Plane.transform.Find("广告随机按钮/Mask").gameObject.SetActive(true);
                Defeated_Plane.transform.Find("礼包/失败金币礼包得到后特果").GetComponent<Text>().text = DataManger.UnitConversion(DataManger.GrowUpCoin(5) * FailGiftsTimes);
                DataManger.CalculationCoinData(DataManger.GrowUpCoin(5) * FailGiftsTimes, true);
                //测试
                Dictionary<string, string> k_Dictionary = new();
                k_Dictionary.Add("DefeatedCoin", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin.ToString());
                k_Dictionary.Add("Type", "FailedCoin");
                SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);
                Debug.Log("失败金币礼包");
            }
            if (name.Equals("DoubleCoin"))
            {
                TripleCoin = true;
                this.GetComponent<AudioSource>().volume = DataManger.EffectVolume;
                this.GetComponent<AudioSource>().clip = this.GetComponent<AnimtionEevent>().Dobule;
                this.GetComponent<AudioSource>().loop = true;
                this.GetComponent<AudioSource>().Play();
                GetComponent<Animator>().Play("Double", 0, 0f);
                ColorUtility.TryParseHtmlString("#FFA400FF", out Color color);
                DoubleCointext.color = color;
                DoubleCointext.transform.GetComponent<Outline>().enabled = true;
                DataManger.NowCoin = DataManger.NowCoin * 3;
                Coin_Length = DataManger.NowCoin.ToString().Length;
                this.InvokeRepeating("DoubleCoinUI", 0f, 0.04f);
                StartCoroutine(CloseDoubleCoinUI());
                Victory_Plane.transform.Find("金币数量显示/双倍金币UI").gameObject.SetActive(true);
                Victory_Plane.transform.Find("广告按钮/Mask").gameObject.SetActive(true);
                //测试
                Dictionary<string, string> k_Dictionary = new();
                k_Dictionary.Add("VictoryCoin", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin.ToString());
                k_Dictionary.Add("Type", "DoubleCoin");
                SDKobj.instance.LogEvent("VideoAdsComplete", k_Dictionary);
                Debug.Log("失败金币礼包");
            }
            is_FristClick = false;
        }else if (Callback == 1)
        {
            is_FristClick = true;
            Debug.LogError("展示广告失败");
            ADSLoadingDelayPanle.SetActive(true);
            Invoke("CloseADSDelayPanle",ADSLoadingDelayPanle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        }else if (Callback == 3)
        {
            is_FristClick = true;
        }

        ReadPlayerAttributes._ReadPlayerAttributes.SavePuzzleData();
    }


    public void CloseADSDelayPanle()
    {
        ADSLoadingDelayPanle.SetActive(false);
    }



    #region 失败按钮规则

    /// <summary>
    /// 升降序排列失败奖励
    /// </summary>
    /// <returns></returns>
    public int RandomButtonRules()
    {

        if (Random.Range(0f, 1f) > 0.6f)
        {
            return 4;
        }

        Player_Level.Add(new SortLevel(0, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity));
        Player_Level.Add(new SortLevel(1, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense));
        Player_Level.Add(new SortLevel(2, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed));
        Player_Level.Add(new SortLevel(3, ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin));
        Player_Level = Player_Level.OrderBy(s => s.Level).ToList();

        float temp = UnityEngine.Random.Range(0f, 1f);


        if (temp > 0.6f)
        {
            return Player_Level[0].index;
        }
        else if (temp <= 0.6f && temp > 0.3f)
        {
            return Player_Level[1].index;
        }
        else if (temp <= 0.3f && temp > 0.1f)
        {
            return Player_Level[2].index;
        }
        else
        {
            return Player_Level[3].index;
        }

    }

    #endregion

}
