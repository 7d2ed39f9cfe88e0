using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using LitJson;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GenerateChineseWords;

public class UIManager : MonoBehaviour {

    public Button CustomColorButton_O;
    public GameObject CustomColorPlane;

    public Button BeginButton;

    public Button Setup_O;
    public Button Setup_C;
    public GameObject SetUpPlane;

    public Button RankButton_O;

    public Button CoinDoubleButton_O;
    public Button CoinDoubleButton_C;
    public Button CoinDoubleButton;
    public GameObject CoinDoublePanel;
    public Text CoinText;
    public Text FragText;
    public Text LevelText;

    public InputField InputName;

    public GameObject UPEffect;

    public Transform UPEffect_Parent;

    public Button CommentButton;

    public GameObject Face_In;
    public GameObject Face_Out;

    public GameObject Body;
    public GameObject Attack;
    public GameObject defense;
    public GameObject Speed;
    public GameObject Coin;

    public GameObject UnlockTips;
    public Text UnlockType;
    public GameObject FragCondition;
    public GameObject AdCondition;
    public GameObject CoinCondition;

    public GameObject UnLocked;

    public Text RoleName;

    public static UIManager _UIManager = null;

    public GameObject ADSLoadingPanle;

    public GameObject ADSLoadingDelayPanle;

    public Transform Start_Parent;
    public GameObject Start1;
    
    List<GameObject> StartList = new List<GameObject>();

    public Image StartPlayMask;

    public int TempAttr;
    public int TempDef;
    public int TempSpeed;
    public int TempCoin;

    private List<string> FullUnlockCondition;

    public static bool is_Clicking;
    
    public void Awake()
    {
        _UIManager = this;
    }

    #region 按钮注册事件
    // Use this for initialization
    public void Start()
    {
        CustomColorButton_O.GetComponent<Button>().
          onClick.AddListener(OpenCustomColor);

        Setup_O.GetComponent<Button>().
            onClick.AddListener(OpenSetUp);

        Setup_C.GetComponent<Button>().
            onClick.AddListener(CloseSetUp);

        RankButton_O.GetComponent<Button>().
            onClick.AddListener(OpenRank);

        CoinDoubleButton.GetComponent<Button>().
           onClick.AddListener(CoinDouble);

        CoinDoubleButton_O.GetComponent<Button>().
           onClick.AddListener(OpenCoinDoublePanel);

        CommentButton.GetComponent<Button>().
            onClick.AddListener(Comment);

        BeginButton.GetComponent<Button>().
           onClick.AddListener(Begin);

        CoinDoubleButton_C.GetComponent<Button>().
           onClick.AddListener(CloseCoinDoublePanel);

        InputName.onValueChanged.AddListener(GetName);

        InitName();
        AppraisalAchiveMentLevel();

        //初始化金币UI
        CoinText.text = DataManger.UnitConversion(DataManger.coin);
        TempLevelUI();
        if (PlayerPrefs.GetInt("IsFirstOpen") == 1 && !DataManger.is_Opened && !is_Clicking)
        {
            OpenCoinDoublePanel();
        }
        else
        {
            PlayerPrefs.SetInt("IsFirstOpen", 1);
        }

        DataManger.is_Opened = true;
        DetectionIsHadNewUnlockSkin();

    }
    #endregion

    private void Update()
    {
#if UNITY_EDITOR
        //编辑器内调试：A 键增加看广告次数
        if (Input.GetKeyDown(KeyCode.A))
        {
            DataManger.UpdateADSTotalCount();
        }
#endif
    }

    public void DetectionIsHadNewUnlockSkin()
    {
        FullUnlockCondition = new List<string>();
        string[] hintedSkins = DataManger.HintsOfNewSkinField.Split(',');
        for (int i = 0; i < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; i++)
        {
            if (!hintedSkins.Contains(LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID))
            {
                if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockModelType == EUNLOCK_TYPE.EUP_COIN)
                {
                    if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount <= DataManger.coin)
                    {
                        if (CustomColorButton_O.GetComponent<Animator>()!= null)
                        {
                            CustomColorButton_O.GetComponent<Animator>().enabled = true;
                        }

                        FullUnlockCondition.Add(LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID);
                        continue;
                    }

                }
                else if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockModelType == EUNLOCK_TYPE.EUP_DEBRIS)
                {
                    if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount <= DataManger.Frag)
                    {
                        if (CustomColorButton_O.GetComponent<Animator>() != null)
                        {
                            CustomColorButton_O.GetComponent<Animator>().enabled = true;
                        }

                        FullUnlockCondition.Add(LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID);
                        continue;
                    }

                }
                else
                {
                    if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount <= DataManger.ADSTotalCount)
                    {
                        if (CustomColorButton_O.GetComponent<Animator>() != null)
                        {
                            CustomColorButton_O.GetComponent<Animator>().enabled = true;
                        }

                        FullUnlockCondition.Add(LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID);
                        continue;
                    }
                }

              
            }
        }
            Debug.Log(FullUnlockCondition.Count);
    }

    /// <summary>
    /// 点击按钮打开自定义皮肤颜色面板
    /// </summary>
    public void OpenCustomColor()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        CustomColorPlane.SetActive(true);
        GetComponent<Animator>().Play("CustomColor", 0, 0);
        UI_RoleControl._UI_RoleControl.IsAutomaticRotate = false;
        //rote
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0, 215, 0));
        ht.Add("time", 0.5f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("ignoretimescale", true);
        iTween.RotateTo(GameObject.FindGameObjectWithTag("Player").gameObject, ht);
        if (FullUnlockCondition.Count > 0)
        {
            string hints = DataManger.HintsOfNewSkinField;
            for (int i = 0; i < FullUnlockCondition.Count; i++)
            {
                hints = hints + FullUnlockCondition[i] + ",";
            }
            PlayerPrefs.SetString("HintsNewSkin", hints);
            DataManger.HintsOfNewSkinField = hints;
            FullUnlockCondition.Clear();
            CustomColorButton_O.GetComponent<Animator>().enabled = false;
        }


    }

    public void Begin()
    {
        //开始游戏
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        GameManager._GameManager.PlayerState = EPlayerState.EPS_Gaming;
        ReadPlayerAttributes._ReadPlayerAttributes.SavePuzzleData();
        DataManger.SaveCoinData();
        StartPlayMask.gameObject.SetActive(true);
        StartPlayMask.GetComponent<Image>().raycastTarget = true;
        float maskValue = this.StartPlayMask.material.GetFloat("_MaskValue");
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_CloseMask, false);
        Hashtable ht = new Hashtable();
        ht.Add("from", maskValue);
        ht.Add("to", 0);
        ht.Add("time", 0.65f);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("onupdate", "OnValueChanged");
        ht.Add("onupdatetarget", this.gameObject);
        ht.Add("onupdateparams", maskValue);
        ht.Add("oncomplete", "OnITWeenOver");
        ht.Add("ignoretimescale", true);
        iTween.ValueTo(this.gameObject, ht);
        GetComponent<UI_RoleControl>().IsAllowRotate = false;
        Hashtable hashtable = new Hashtable();
        hashtable.Add("rotation", new Vector3(0, 180, 0));
        hashtable.Add("time", 0.3f);
        hashtable.Add("islocal", false);
        hashtable.Add("easetype", iTween.EaseType.linear);
        hashtable.Add("ignoretimescale", true);
        iTween.RotateTo(GameObject.FindGameObjectWithTag("Player").gameObject, hashtable);
        CreatEnemyName.ResetName();
    }

    void OnValueChanged(float value)
    {
        this.StartPlayMask.material.SetFloat("_MaskValue", value);
    }

    void OnITWeenOver()
    {
        if (DataManger.PlayCount >= 4)
        {
            float TempFloat = Random.Range(0.0f, 1.0f);
            if ((DataManger.PlayCount - 3) / 10f > TempFloat)
            {
                int patternIndex = Random.Range(0, 2);
                if (patternIndex == 0)
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters.Add("GrindPattern", "1");
                    SDKobj.instance.LogEvent("SpecialPattern", parameters);
                }
                else
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    parameters.Add("BeenGrindPattern", "1");
                    SDKobj.instance.LogEvent("SpecialPattern", parameters);
                }
                SceneManager.LoadScene(ReaLevelConfigure.gLevelConfigure.gLevelConfigure[0].Levels[patternIndex].Level_ID);
                DataManger.PlayCount = 0;
            }
            else
            {

                string LevelZeroString = (DataManger.VictoryTimes + 1).ToString();
                if (LevelZeroString.Length == 1)
                {
                    LevelZeroString = "Level_00" + LevelZeroString;
                }
                else if (LevelZeroString.Length == 2)
                {
                    LevelZeroString = "Level_0" + LevelZeroString;
                }
                else
                {
                    LevelZeroString = "Level_" + LevelZeroString;
                }
                Debug.Log(" curlevel =  " + LevelZeroString);
                SDKobj.instance.StartLevel(LevelZeroString);
                SceneManager.LoadScene(ReadLevelLoadData.SelectNowScene());
            }
        }
        else
        {
            string LevelZeroString = (DataManger.VictoryTimes + 1).ToString();
            if (LevelZeroString.Length == 1)
            {
                LevelZeroString = "Level_00" + LevelZeroString;
            }
            else if (LevelZeroString.Length == 2)
            {
                LevelZeroString = "Level_0" + LevelZeroString;
            }
            else
            {
                LevelZeroString = "Level_" + LevelZeroString;
            }

            Debug.Log(" curlevel =  " + LevelZeroString);
            SDKobj.instance.StartLevel(LevelZeroString);
            SceneManager.LoadScene(ReadLevelLoadData.SelectNowScene());
        }
    }

    /// <summary>
    /// 点击按钮打开设置面板
    /// </summary>
    public void OpenSetUp()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        this.SetUpPlane.SetActive(true);
        GetComponent<Animator>().Play("Setting", 0, 0);
    }
    /// <summary>
    /// 点击按钮关闭设置面板
    /// </summary>
    public void CloseSetUp()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        GetComponent<Animator>().Play("SettingReverse", 0, 0);
    }
    /// <summary>
    /// 点击打开排行榜
    /// </summary>
    public void OpenRank()
    {

        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        SDKobj.instance.ShowLeaderboard();
        Debug.Log("打开排行榜");
    }
    public void OpenCoinDoublePanel()
    {
        CoinDoublePanel.SetActive(true);
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        GetComponent<Animator>().Play("5GoldCoin", 0, 0f);
    }


    public void CloseCoinDoublePanel()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        GetComponent<Animator>().Play("5GoldCoinReverse", 0, 0f);
    }

    public void CoinDouble()
    {
        if (!is_Clicking)
        {
            is_Clicking = true;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Type", "ContinuedGains");
            SDKobj.instance.LogEvent("VideoAds", parameters);

            if (DataManger.bRemoveAD)
            {
                OnCoinDoubleComplete(2, "none");
                return;
            }
            ADSLoadingPanle.SetActive(true);
            SDKobj.instance.PlayVideoAds("ContinuedGains", OnCoinDoubleComplete);
        }

    }

    IEnumerator CallBackTest(int code, string Attribute)
    {
        yield return new WaitForSeconds(5f);
        OnCoinDoubleComplete(code, Attribute);
    }

    public void OnCoinDoubleComplete(int code, string attribute)
    {
        if (code == 1)//失败
        {
            is_Clicking = false;
            ADSLoadingPanle.SetActive(false);
            ADSLoadingDelayPanle.SetActive(true);
            Invoke("CloseADSDelayPanle", ADSLoadingDelayPanle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
            Debug.LogError("视频SDK播放失败");
        }
        else if (code == 2)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Type", "ContinuedGains");
            SDKobj.instance.LogEvent("VideoAdsComplete", parameters);
            if (ADSCountDown._ADSCountDown.is_CutDowning)
            {
                return;
            }
            DataManger.CoinMultiples = 2;
            ADSCountDown._ADSCountDown.AddFiveTimesTime(System.DateTime.Now.AddMinutes(15));
            Debug.Log("金币加倍接口");
            ADSLoadingPanle.SetActive(false);

        }
        else if (code == 3)
        {
            is_Clicking = false;
            ADSLoadingPanle.SetActive(false);
        }

    }

    public void CloseADSDelayPanle()
    {
        ADSLoadingDelayPanle.SetActive(false);
    }

    public void Comment()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arenagame");
    }


    public void FaceBookGood()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        Application.OpenURL("https://business.facebook.com/example-page/?business_id=0000000000000000");
    }

    public void GetName(string value)
    {
        //限制中文和英文共7个字符(最后一个字符有可能出现空位），以下假设每个汉字字符占2个英文字母的字符
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        int nameWidth = 0;
        string keptName = string.Empty;
        foreach (char c in InputName.text.ToCharArray())
        {
            if (c >= 0x4e00 && c <= 0x9fa5)
            {
                if (nameWidth <= 5)
                {
                    nameWidth += 2;
                    keptName += c;
                }
                else
                {
                    InputName.text = keptName;
                }
            }
            else if (c >= 0 && c <= 255)
            {
                if (nameWidth <= 6)
                {
                    nameWidth += 1;
                    keptName += c;
                }
                else
                {
                    InputName.text = keptName;
                }
            }
        }

        //保存名字
        DataManger.PlayerName = InputName.text;
        DataManger.SavaName();
    }

    public void InitName()
    {
        InputName.text = PlayerPrefs.GetString("Name");
    }

    public void AchievementUI(int Level_ID, int Number = 1)
    {
        for (int i = 0; i < StartList.Count; i++)
        {
            Destroy(StartList[i]);
        }
        StartList.Clear();
        LevelText.text = LTLocalization.GetText(Level_ID.ToString());
        for (int i = 0; i < Number; i++)
        {

            GameObject RoleObjStart = Instantiate(Start1);
            RoleObjStart.transform.SetParent(Start_Parent);
            RoleObjStart.transform.localScale = Vector3.one;
            RoleObjStart.transform.localPosition = new Vector3(0, 0, 0);
            RoleObjStart.SetActive(true);
            RoleObjStart.name = "aa" + i;

            RoleObjStart.GetComponent<Image>().sprite = Resources.Load<Sprite>("AchievementUI/666");
            RoleObjStart.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("AchievementUI/" + Level_ID);
            StartList.Add(RoleObjStart);

        }
    }

    public void AppraisalAchiveMentLevel()
    {
        int curFrag = DataManger.Frag;
        int curLevel = 0;
        if (ReadAchievementData.gAchievementData == null)
        {
            return;
        }
        if (curFrag >= ReadAchievementData.gAchievementData.gAchievementData[ReadAchievementData.gAchievementData.gAchievementData.Count - 1].Level_Condition)
        {
            curLevel = ReadAchievementData.gAchievementData.gAchievementData.Count -1;
            FragText.text = DataManger.Frag.ToString();
            AchievementUI(ReadAchievementData.gAchievementData.gAchievementData[curLevel].Level_ID, ReadAchievementData.gAchievementData.gAchievementData[curLevel].Level_Count);
            return;
        }
        for (int i = 0; i < ReadAchievementData.gAchievementData.gAchievementData.Count; i++)
        {
            if (ReadAchievementData.gAchievementData.gAchievementData[i].Level_Condition > curFrag)
            {
                if (i<= 0)
                {
                    return;
                }
                curLevel = i-1;
                break;
            }
        }
        FragText.text = DataManger.Frag + "/" + ReadAchievementData.gAchievementData.gAchievementData[curLevel+1].Level_Condition;
        AchievementUI(ReadAchievementData.gAchievementData.gAchievementData[curLevel].Level_ID, ReadAchievementData.gAchievementData.gAchievementData[curLevel].Level_Count);
    }

    public void TempLevelUI()
    {
        for (int i = 0; i < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; i++)
        {
            if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID == DataManger.CurrentSelectSkinID)
            {
                TempAttr = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[0];
                TempDef = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[1];
                TempSpeed = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[2];
                TempCoin = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[3];
                break;
            }
        }

    }
}
