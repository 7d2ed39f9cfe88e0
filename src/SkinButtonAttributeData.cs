/*
 * Holds one skin button's data copied from the player model table together with its unlock state,
 * and drives the shared description panel in UIManager. The parent panel broadcasts to every
 * button to re-check fragment and ad thresholds, to clear or set the 底图 and 使用中 markers, and to
 * refresh the tips. A click sends the button's name up to the parent, marks the button as
 * selected, updates the bottom buttons and either applies or previews the model. RoleTypeTips
 * hides every panel element, then shows the role name, each effect of 1 or more, and either the
 * unlocked text or the unlock condition with its progress.
 */
using UnityEngine;
/// <summary>
/// 皮肤按钮属性类   参照静态数据表
/// </summary>
public class SkinButtonAttributeData : MonoBehaviour
{
    /// <summary>
    /// 静态数据表 角色ID
    /// </summary>
    public string StaticTablePlayerModelID;
    /// <summary>
    /// 静态数据表 解锁方式（0 金币，1 碎片，2广告）
    /// </summary>
    public int StaticTablePlayerUnlockModelType;
    /// <summary>
    /// 静态数据表解锁需要的金币类型数量
    /// </summary>
    public int StaticTablePlayerUnlockCount;
    /// <summary>
    /// 静态数据表解锁状态
    /// </summary>
    public int StaticTableIsUnlock;
    /// <summary>
    /// 静态数据表   数据效果列表
    /// 参数说明  主角角色：攻击效果  防御效果速度效果 金币财富效果
    /// </summary>
    public int[] StaticTableplayerModelEffects = new int[4];
    /// <summary>
    /// 静态数据表   数据效果列表
    /// 参数说明  主角角色：初始 盾牌 无敌盔甲
    /// </summary>
    public int[] StaticTableReplenish = new int[2];
    /// <summary>
    /// 当前解锁状态
    /// 0未解锁，1已解锁
    /// </summary>
    public int CurrentIsUnlock;
    /// <summary>
    /// 解锁状态精灵图
    /// </summary>
    [SerializeField]
    private Sprite OnBeenUnlockButtonStateSprite;
    /// <summary>
    /// Start and OnEnable both run on first activation, OnEnable first, so the last used skin's
    /// tips are drawn twice then; later re-openings go through OnEnable alone.
    /// </summary>
    void Start()
    {
        if (GetLastData._instance != null && gameObject.name == GetLastData._instance.LastSkinID)
        {
             RoleTypeTips(CurrentIsUnlock, StaticTableplayerModelEffects, StaticTablePlayerUnlockModelType, StaticTablePlayerUnlockCount, StaticTablePlayerModelID);
        }
    }
    void OnEnable()
    {
        if (GetLastData._instance != null && gameObject.name== GetLastData._instance.LastSkinID)
        {
            RoleTypeTips(CurrentIsUnlock, StaticTableplayerModelEffects, StaticTablePlayerUnlockModelType, StaticTablePlayerUnlockCount, StaticTablePlayerModelID);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 检查碎片消耗解锁条件
    /// </summary>
    /// <param name="Frag"></param>
    void CheckFragUnlockConditions(int Frag)
    {
        // Unlocks once the owned fragments reach the threshold; for example, a need of 30 with
        // Frag at 30 unlocks, while a lower count leaves the state as it was and never resets it
        // to 0.
        if (StaticTablePlayerUnlockModelType == EUNLOCK_TYPE.EUP_DEBRIS)
        {
            if (StaticTablePlayerUnlockCount <= Frag)
            {
                CurrentIsUnlock = 1;
                OnBeUnlockChangeSpriteState();
            }
        }
    }
    /// <summary>
    /// 检查观看广告次数解锁条件
    /// </summary>
    /// <param name="ADSCount">观看广告次数</param>
    void CheckADSCountUnlockConditions(int ADSCount)
    {
        // The ad unlock type is compared as the literal 2 here, the same value the ad branch in
        // RoleTypeTips tests.
        if (StaticTablePlayerUnlockModelType == 2)
        {
            if (StaticTablePlayerUnlockCount <= ADSCount)
            {
                CurrentIsUnlock = 1;
                OnBeUnlockChangeSpriteState();
            }
        }
    }
    /// <summary>
    /// Every button receives this broadcast with the same data, and the check uses data's name, not
    /// this button's, so each receiver redraws the same tips when data is the selected skin.
    /// </summary>
    void CheckIsUnlock(SkinButtonAttributeData data)
    {
        if (data.name == DataManger.CurrentSelectSkinID)
        {
            RoleTypeTips(data.CurrentIsUnlock, data.StaticTableplayerModelEffects, data.StaticTablePlayerUnlockModelType, data.StaticTablePlayerUnlockCount, data.StaticTablePlayerModelID);
        }
    }
    /// <summary>
    ///改变解锁后按钮的状态
    /// </summary>
    public void OnBeUnlockChangeSpriteState()
    {
        // Only the button image changes; the sprite set in the inspector replaces the locked look
        // and is never switched back here.
        GetComponent<UnityEngine.UI.Button>().image.sprite = OnBeenUnlockButtonStateSprite;
    }
    public void OnBeOnclick()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton, false);
        // The parent broadcasts CloseSelectedTag to every button, this one included, so this
        // button's own 底图 has to be switched on afterwards, as below.
        SendMessageUpwards("BrocastCloseSelectedTag");
        // Records this button as the parent's current selection, which UnluckSkin and
        // SelectSkinButtonData then use.
        SendMessageUpwards("ReceiveCurrentSelectPlayerButtonName", gameObject.name);
        transform.Find("底图").gameObject.SetActive(true);
        BottomButtonController._Instance.ChangeBottomButton(StaticTablePlayerUnlockModelType, CurrentIsUnlock, StaticTablePlayerModelID);
        // An unlocked skin is applied to the model, and a locked one is only previewed.
        if (CurrentIsUnlock == 1)
        {
             PlayerModelShowLogic._instance.ChangePlayerModelAndColor(gameObject.name);
        }
        else
        {
             PlayerModelShowLogic._instance.PreviewSkin(gameObject.name);
        }
        RoleTypeTips(CurrentIsUnlock, StaticTableplayerModelEffects, StaticTablePlayerUnlockModelType, StaticTablePlayerUnlockCount, StaticTablePlayerModelID);
    }
    /// <summary>
    /// 关闭已选择的底图标记
    /// </summary>
    void CloseSelectedTag()
    {
        transform.Find("底图").gameObject.SetActive(false);
    }

    void CloseUsededTag()
    {
        transform.Find("使用中").gameObject.SetActive(false);
    }
    /// <summary>
    /// 开启使用中的标记
    /// </summary>
    void OpenUsededTag(string SkinName)
    {
        // Every button gets this broadcast; only the one named SkinName shows the marker and
        // refreshes the bottom button.
        if (gameObject.name == SkinName)
        {
            transform.Find("使用中").gameObject.SetActive(true);
             BottomButtonController._Instance.ChangeUsingButton();
        }
    }
	/// <summary>
    /// 属性说明
    /// </summary>
	/// <param name="CurrentIsUnlock">是否解锁</param>
    /// <param name="Attributes">效果数组(攻击，防御，速度，金币)</param>
    /// <param name="type">0金币，1碎片，2广告</param>
    /// <param name="unlocknumber">解锁所需数量</param>
    /// <param name="ID">id号</param>
    public void RoleTypeTips(int CurrentIsUnlock,int[] Attributes,int type,long  unlocknumber,string ID)
    {
        // Everything is hidden first so entries from the previously shown skin do not linger when
        // this one has fewer effects or another unlock type.
        UIManager._UIManager.Attack.SetActive(false);
        UIManager._UIManager.defense.SetActive(false);
        UIManager._UIManager.Speed.SetActive(false);
        UIManager._UIManager.Coin.SetActive(false);
        UIManager._UIManager.CoinCondition.SetActive(false);
        UIManager._UIManager.FragCondition.SetActive(false);
        UIManager._UIManager.AdCondition.SetActive(false);
        UIManager._UIManager.UnlockTips.SetActive(false);
        UIManager._UIManager.UnlockType.gameObject.SetActive(false);
        UIManager._UIManager.UnLocked.SetActive(false);
        // Maps a model ID to a localization key; an unknown ID leaves the previous name text in
        // place.
        switch (ID)
        {
            case "Player_1":
                UIManager._UIManager.RoleName.text = LTLocalization.GetText("23");
                break;
            case "Player_2":
                UIManager._UIManager.RoleName.text= LTLocalization.GetText("25");
                break;
            case "Player_3":
                UIManager._UIManager.RoleName.text = LTLocalization.GetText("28");
                break;
            case "Player_4":
                UIManager._UIManager.RoleName.text = LTLocalization.GetText("21");
                break;
            case "Player_5":
                UIManager._UIManager.RoleName.text= LTLocalization.GetText("26");
                break;
            case "Player_6":
                UIManager._UIManager.RoleName.text = LTLocalization.GetText("22");
                break;
            case "Player_7":
                UIManager._UIManager.RoleName.text = LTLocalization.GetText("27");
                break;
            case "Player_8":
                UIManager._UIManager.RoleName.text = LTLocalization.GetText("24");
                break;
            default:
                break;
        }
        // With no effect array the panel keeps only the name, since every other part was hidden
        // above.
        if (Attributes == null)
        {
            return;
        }
        // Attributes is indexed up to 3, so it needs four entries; an effect below 1 keeps its
        // item hidden, so {5,0,0,2} shows attack 5 and coin 2.
        if (Attributes[0]>=1)
        {
            UIManager._UIManager.Attack.SetActive(true);
            UIManager._UIManager.Attack.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Attributes[0].ToString();
        }
        if (Attributes[1] >= 1)
        {
            UIManager._UIManager.defense.SetActive(true);
            UIManager._UIManager.defense.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Attributes[1].ToString();
        }
        if (Attributes[2] >= 1)
        {
            UIManager._UIManager.Speed.SetActive(true);
            UIManager._UIManager.Speed.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Attributes[2].ToString();
        }
        if (Attributes[3] >= 1)
        {
            UIManager._UIManager.Coin.SetActive(true);
            UIManager._UIManager.Coin.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = Attributes[3].ToString();
        }
        // An unlocked skin shows only the unlocked text; otherwise the tip, the type label and the
        // block for the matching condition appear.
        if (CurrentIsUnlock == 1)
        {
            UIManager._UIManager.UnLocked.SetActive(true);
            UIManager._UIManager.UnLocked.GetComponent<UnityEngine.UI.Text>().text = LTLocalization.GetText("1161");
        }
        else {
            UIManager._UIManager.UnlockTips.SetActive(true);
            UIManager._UIManager.UnlockType.gameObject.SetActive(true);
            if (type==EUNLOCK_TYPE.EUP_COIN)
            {
                UIManager._UIManager.CoinCondition.SetActive(true);
                // The coin cost is formatted by DataManger.UnitConversion instead of being shown
                // as the raw number.
                UIManager._UIManager.CoinCondition.transform.Find("消耗金币数").GetComponent<UnityEngine.UI.Text>().text = DataManger.UnitConversion(unlocknumber);
                UIManager._UIManager.UnlockType.text = LTLocalization.GetText("1159");
            }else if(type==2)
            {
                UIManager._UIManager.AdCondition.SetActive(true);
                // Shows progress as watched over required, so 3 of 5 ads gives "3/5" and a fill of
                // 0.6 through UnlockProgress.
                UIManager._UIManager.AdCondition.transform.Find("文字提示").GetComponent<UnityEngine.UI.Text>().text = DataManger.ADSTotalCount + "/" + unlocknumber;
                UIManager._UIManager.AdCondition.transform.Find("填充图").GetComponent<UnityEngine.UI.Image>().fillAmount = UnlockProgress(DataManger.ADSTotalCount, unlocknumber);
                UIManager._UIManager.UnlockType.text = LTLocalization.GetText("1160");
            }
            else if (type == EUNLOCK_TYPE.EUP_DEBRIS)
            {
                UIManager._UIManager.FragCondition.SetActive(true);
                UIManager._UIManager.FragCondition.transform.Find("文字提示").GetComponent<UnityEngine.UI.Text>().text = DataManger.Frag + "/" + unlocknumber;
                UIManager._UIManager.FragCondition.transform.Find("填充图").GetComponent<UnityEngine.UI.Image>().fillAmount = UnlockProgress(DataManger.Frag, unlocknumber);
                UIManager._UIManager.UnlockType.text = LTLocalization.GetText("1163");
            }
        }
      
    }
    /// <summary>
    /// Ratio clamped at the top only: 7 of 5 gives 1.4, which is returned as 1, and a positive
    /// count over a requirement of 0 gives infinity, which is also returned as 1; values below 1
    /// pass through unchanged.
    /// </summary>
    public float UnlockProgress(float nowNumber,float allNumber)
    {
        float progress = nowNumber / allNumber;
        if (progress>=1)
        {
            progress = 1;
        }
        return progress;
    }
}
