/*
 * Switches which bottom button of the skin and color customization screen is visible: confirm,
 * use, in use, unlock with gold, or unlock by other means. The state methods read the selected
 * skin from InitSkinButtonStruct, the last clicked color from GetLastData, and the applied skin
 * and color from DataManger. Each one turns on one button and turns off the others it handles. The
 * action methods commit the choice (UseCurrentSkin, UseCurrentColor, UnlockSkin) or roll it back
 * (CloseCustomRolesPanle), write PlayerPrefs and refresh the level UI. _Instance is set in Awake,
 * so other scripts can only call in after this object has awoken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BottomButtonController : MonoBehaviour
{
    /// <summary>
    /// Instance assigned by the last Awake; ChangeColorButtonEvent reaches this controller through
    /// it.
    /// </summary>
    public static BottomButtonController _Instance;
    //需管理的两个按钮,使用/解锁/使用中
    [SerializeField] GameObject Button_Confirm;
    [SerializeField] GameObject Botton_Use;
    [SerializeField] GameObject Botton_Unlock_gold;
    [SerializeField] GameObject Botton_Unlock_other;
    [SerializeField] Sprite GoldNotEnoughButtonImage;
    /// <summary>  botton_lock
    /// 解锁美术重写--目前使用美术方案底部提示是灰色按钮+当前解锁内容画面直接显示在模型上
    /// </summary>
    [SerializeField] GameObject Botton_Useing;
    //金币足够时解锁按钮的原图
    Sprite GoldEnoughButtonImage;
    void Awake()
    {
        _Instance = this;
        // Caches the gold button's starting sprite so ChangeBottomButton can switch back to it
        // after showing GoldNotEnoughButtonImage. This has to run before any state change swaps
        // the sprite.
        GoldEnoughButtonImage = Botton_Unlock_gold.GetComponent<Button>().image.sprite;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChangeColorButtonState()
    {
        // CurrentIsUnlock 0 means the selected skin is locked, so only the other-unlock button
        // shows, whatever color is clicked.
        if (InitSkinButtonStruct._Instance.SelectSkinButtonData().CurrentIsUnlock == 0)
        {
            Button_Confirm.SetActive(false);
            Botton_Use.SetActive(false);
            Botton_Unlock_gold.SetActive(false);
            Botton_Useing.SetActive(false);
            Botton_Unlock_other.SetActive(true);
        }
        else
        {
            //当前点击的与已使用的一致时
            if (GetLastData._instance.LastColorID == DataManger.CurrentSelectColorID)
            {
                // The clicked color (GetLastData.LastColorID) equals the applied DataManger color,
                // so the in-use button shows; any other clicked color gets the confirm button
                // below.
                Button_Confirm.SetActive(false);
                Botton_Use.SetActive(false);
                Botton_Useing.SetActive(true);
                Botton_Unlock_gold.SetActive(false);
                Botton_Unlock_other.SetActive(false);
            }
            else
            {
                Button_Confirm.SetActive(true);
                Botton_Use.SetActive(false);
                Botton_Useing.SetActive(false);
                Botton_Unlock_gold.SetActive(false);
                Botton_Unlock_other.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows only the confirm button without checking lock state; ChangeColorButtonEvent calls it
    /// when a color other than the applied one is clicked.
    /// </summary>
    public void ChangeColorButtonStateConfirm()
    {
        Button_Confirm.SetActive(true);
        Botton_Use.SetActive(false);
        Botton_Useing.SetActive(false);
        Botton_Unlock_gold.SetActive(false);
        Botton_Unlock_other.SetActive(false);
    }

    public void ChangeSkinButtonState()
    {
        // Confirm is hidden here because ChangeBottomButton does not touch it.
        Button_Confirm.SetActive(false);
        // Reads the unlock type, unlock flag and model ID of the selected skin button and hands
        // them to ChangeBottomButton.
        int ulockType = InitSkinButtonStruct._Instance.SelectSkinButtonData().StaticTablePlayerUnlockModelType;
        int isunlock = InitSkinButtonStruct._Instance.SelectSkinButtonData().CurrentIsUnlock;
        string skinID = InitSkinButtonStruct._Instance.SelectSkinButtonData().StaticTablePlayerModelID;
        ChangeBottomButton(ulockType, isunlock, skinID);
    }
    /// <summary>
    /// Shows only the in-use button; used when the clicked color is the one already applied.
    /// </summary>
    public void ChangeUsingButton()
    {
        Button_Confirm.SetActive(false);
        Botton_Use.SetActive(false);
        Botton_Unlock_gold.SetActive(false);
        Botton_Useing.SetActive(true);
        Botton_Unlock_other.SetActive(false);
    }
    /// <summary>
    /// 皮肤-底部按钮改变状态
    /// </summary>
    public void ChangeBottomButton(int UlockType, int IsUnlock, string SkinID)
    {
        // IsUnlock 1 counts as unlocked; any other value takes the locked branch.
        if (IsUnlock == 1)
        {
            // An unlocked skin that equals the applied DataManger skin shows in use; any other
            // unlocked skin shows the use button.
            if (SkinID == DataManger.CurrentSelectSkinID)
            {
                Botton_Use.SetActive(false);
                Botton_Unlock_gold.SetActive(false);
                Botton_Unlock_other.SetActive(false);
                Botton_Useing.SetActive(true);
            }
            else
            {
                Botton_Use.SetActive(true);
                Botton_Unlock_gold.SetActive(false);
                Botton_Unlock_other.SetActive(false);
                Botton_Useing.SetActive(false);
            }
        }
        else
        {
            // A locked skin priced in coins shows the gold button with its price; every other
            // unlock type shows the other-unlock button.
            if (UlockType == EUNLOCK_TYPE.EUP_COIN)
            {
                Botton_Use.SetActive(false);
                Botton_Unlock_gold.SetActive(true);
                Botton_Unlock_other.SetActive(false);
                Botton_Useing.SetActive(false);
                // Looks for the static row whose PlayerModelID matches the selected button name
                // and stops at the first match. If nothing matches, the price text and sprite keep
                // their previous values.
                for (int i = 0; i < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; i++)
                {
                    if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID == InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName)
                    {
                        // UnitConversion formats the price for the child named 花费.
                        string Price = DataManger.UnitConversion(LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount);
                        Botton_Unlock_gold.transform.Find("花费").GetComponent<Text>().text = Price;
                        // Only a price strictly above the coins swaps in the not-enough sprite.
                        // Equal counts as enough: a price of 500 with 500 coins keeps the original
                        // sprite.
                        if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount > DataManger.coin)
                        {
                            Botton_Unlock_gold.GetComponent<Button>().image.sprite = GoldNotEnoughButtonImage;
                        }
                        else
                        {
                            Botton_Unlock_gold.GetComponent<Button>().image.sprite = GoldEnoughButtonImage;
                        }
                        break;
                    }
                }

            }
            else
            {
                Botton_Use.SetActive(false);
                Botton_Unlock_gold.SetActive(false);
                Botton_Useing.SetActive(false);
                Botton_Unlock_other.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 自动旋转开启
    /// </summary>
    public void ReStartRotate()
    {
        // Sets the flag on UI_RoleControl so the model turns by itself again.
        UI_RoleControl._UI_RoleControl.IsAutomaticRotate = true;
    }

    /// <summary>
    /// 使用当前皮肤
    /// </summary>
    public void UseCurrentSkin()
    {
        // Commits the selected skin. It saves the skin and the last clicked color in PlayerPrefs,
        // copies them into DataManger, marks the skin used, logs the change and refreshes the
        // level UI.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);
        /// <summary>
        ///  持久化记录的上次选中角色
        /// </summary>
        PlayerPrefs.SetString("LastSelectPlayerID", InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName);
        // The color saved is GetLastData.LastColorID, the last one clicked on the color panel.
        PlayerPrefs.SetString("LastSelectPlayerColorID", GetLastData._instance.LastColorID);
        DataManger.CurrentSelectColorID = GetLastData._instance.LastColorID;
        DataManger.CurrentSelectSkinID = InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName;
        // ChangeUsedState receives the new DataManger ID, so DataManger has to be updated first.
        InitSkinButtonStruct._Instance.ChangeUsedState(DataManger.CurrentSelectSkinID);

        ///方案三:调用自己的换肤逻辑完成SOCEAREA中的外界操作将选定的皮肤放在数据类中开始执行
        ///前方案由于无法在ToLevel时进行换肤，而换肤过程中与游戏场景出现场景耦合，所以目前方案
        ///选择时，切换运行页面中关于皮肤选择皮肤的部分，换肤代码与游戏场景解耦(在选择点击保存时才调用接口)


        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("SkinID", DataManger.CurrentSelectSkinID);
        // Logs a ChangeSkin event carrying the skin ID under the key SkinID.
        SDKobj.instance.LogEvent("ChangeSkin", dictionary);
        UIManager._UIManager.TempLevelUI();
    }
    /// <summary>
    /// 当前皮肤解锁
    /// </summary>
    public void UnlockSkin()
    {
        // Charges the selected skin's price, marks the skin unlocked, shows it in the last clicked
        // color, swaps the gold button for the use button, and saves the unlock list and the coin
        // count.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);
        for (int i = 0; i < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; i++)
        {
            if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID == InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName)
            {
                // CalculationCoinData receives the price and false. On failure the method returns
                // before anything is unlocked or saved, so the skin stays locked.
                bool Success =  DataManger.CalculationCoinData(LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount, false);
                if (!Success) return;
                // The coin label is refreshed from DataManger.coin after the charge.
                UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
            }
        }
        /// <summary>
        /// 标记成已解锁
        /// </summary>
        InitSkinButtonStruct._Instance.UnluckSkin();
        /// <summary>
        /// 切换解锁成功的皮肤的颜色
        /// </summary>
        PlayerModelShowLogic._instance.ChangePlayerModelAndColor(InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName);
        /// <summary>
        ///  切换底部按钮
        /// </summary>
        Botton_Unlock_gold.SetActive(false);
        // Only the gold and use buttons are switched here; the other buttons keep their state.
        Botton_Use.SetActive(true);
        // Appends the skin with an empty color ID to the saved unlock file.
        LoadPlayerModelAttribute._instace.UpdateAchievedSkinData(InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName, string.Empty);
        DataManger.SaveCoinData();
    }
    /// <summary>
    /// 使用当前颜色
    /// </summary>
    public void UseCurrentColor()
    {
        // Commits the last clicked color for the selected skin. It updates DataManger, recolors
        // the model, stores the skin and color in PlayerPrefs, moves the in-use tag and refreshes
        // the level UI.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);
        /// <summary>
        ///  持久化记录的上次选中角色颜色
        /// </summary>
        PlayerPrefs.SetString("LastSelectPlayerID", InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName);
        DataManger.CurrentSelectColorID = GetLastData._instance.LastColorID;

        // The selected skin button also becomes the applied skin in DataManger.
        DataManger.CurrentSelectSkinID = InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName;
        //这种切换的是颜色而不是model
        PlayerModelShowLogic._instance.ChangeSkinColor(DataManger.CurrentSelectSkinID, DataManger.CurrentSelectColorID);
        PlayerPrefs.SetString("LastSelectPlayerColorID", DataManger.CurrentSelectColorID);
        // ChangeUsedButtonState broadcasts to the color buttons, and their OpenUsedTag calls back
        // into this controller to set the bottom buttons.
        ChangeColorController._instance.ChangeUsedButtonState(DataManger.CurrentSelectColorID);
        UIManager._UIManager.TempLevelUI();
    }
    /// <summary>
    /// 关闭自定义皮肤界面
    /// </summary>
    public void CloseCustomRolesPanle()
    {
        // Leaves the screen without keeping a preview. It restores the applied skin and color,
        // replays the reverse animation, resets GetLastData and the selected button name to the
        // applied values, hides every bottom button and asks ButtonControl to refresh.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);
        PlayerModelShowLogic._instance.RestoreSkinAndColor(DataManger.CurrentSelectSkinID, DataManger.CurrentSelectColorID);
        // Plays CustomColorReverse on layer 0 from normalized time 0, so it restarts even if it is
        // already playing.
        FindObjectOfType<UI_RoleControl>().GetComponent<Animator>().Play("CustomColorReverse", 0, 0);
        //出界面，重新恢复自动旋转
        ReStartRotate();
        // Resetting GetLastData means later ChangePlayerModelAndColor calls and color comparisons
        // no longer see a color clicked during the abandoned preview.
        GetLastData._instance.LastSkinID = DataManger.CurrentSelectSkinID;
        GetLastData._instance.LastColorID = DataManger.CurrentSelectColorID;
        InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName = DataManger.CurrentSelectSkinID;
        //将所有底部按钮隐藏
        Botton_Unlock_other.SetActive(false);
        Button_Confirm.SetActive(false);
        Botton_Useing.SetActive(false);
        Botton_Use.SetActive(false);
        Botton_Unlock_gold.SetActive(false);

        //刷新TempLevel界面
        UIManager._UIManager.TempLevelUI();
        //调用皮肤更新按钮状态
        ButtonControl._ButtonControl.ReceiveButtonControlMessage(ButtonControl._ButtonControl.NowClickUpAttributeButtonName);
    }
}
