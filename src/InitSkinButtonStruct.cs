/*
 * Builds the skin selection panel: each child button is renamed and filled from the loaded player
 * model table, buttons for owned skins are marked unlocked, and on every enable the selected and
 * in-use markers and the fragment and ad unlock checks are refreshed. Buttons reach this parent
 * through SendMessageUpwards, and it answers with BroadcastMessage to all of them. After Awake the
 * button GameObject names equal model IDs, and those names are the keys that tie selection, use
 * and lookup together. CurrentSelectPlayerButtonName holds the button last reported as clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 皮肤界面信息初始化类
/// </summary>
public class InitSkinButtonStruct : MonoBehaviour {
    /// <summary>
    /// 皮肤选择界面 单例
    /// </summary>
    public static InitSkinButtonStruct _Instance;
    /// <summary>
    ///当前已选择的角色的按钮名称
    /// </summary>
    public string CurrentSelectPlayerButtonName=string.Empty;
    private void Awake()
    {
        _Instance = this;
        CurrentSelectPlayerButtonName=GetLastData._instance.LastSkinID;
        // Child i is paired with table entry i, so the children must be in table order and there
        // must be at least as many children as entries, or GetChild throws.
        for (int i=0;i< LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count;i++)
        {
            SkinButtonAttributeData skinButtonData= transform.GetChild(i).GetComponent<SkinButtonAttributeData>();
            // Renaming here is what lets later transform.Find calls and the name checks inside the
            // buttons locate a skin by its model ID.
            transform.GetChild(i).gameObject.name= LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID;
            skinButtonData.StaticTablePlayerModelID = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID;
            skinButtonData.StaticTablePlayerUnlockModelType = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockModelType;
            skinButtonData.StaticTablePlayerUnlockCount = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerUnlockCount;
            skinButtonData.StaticTableplayerModelEffects = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects;
            skinButtonData.StaticTableReplenish = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].Replenish;
        }
        // Runs after the renaming loop because matching is by child name; an owned ID with no
        // matching child is simply skipped.
        for (int i=0;i<LoadPlayerModelAttribute._instace.achievedSkinDataStructs.Count;i++)
        {
            for (int j=0;j<transform.childCount;j++)
            {
                if (transform.GetChild(j).name==LoadPlayerModelAttribute._instace.achievedSkinDataStructs[i].PlayerModelID)
                {
                    SkinButtonAttributeData skinButtonData = transform.GetChild(j).GetComponent<SkinButtonAttributeData>();
                    skinButtonData.CurrentIsUnlock = 1;
                    skinButtonData.OnBeUnlockChangeSpriteState();
                    // Every child receives this data, and they redraw the tips panel only when it
                    // belongs to the currently selected skin.
                    BroadcastMessage("CheckIsUnlock",skinButtonData);
                    break;
                }
            }
        }
    }
    private void OnEnable()
    {
        // Markers are cleared on all buttons before the current ones are switched on, so only the
        // current skins keep them.
        BrocastCloseSelectedTag();
        BrocastCloseUsedTag();
        transform.Find(PlayerModelShowLogic._instance.SelectCurrentActiveSkinName()).Find("底图").gameObject.SetActive(true);
        transform.Find(DataManger.CurrentSelectSkinID).Find("使用中").gameObject.SetActive(true);
        BottomButtonController._Instance.ChangeUsingButton();
        // Fragment and ad counts may have grown while the panel was hidden, so each button
        // re-checks its own threshold.
        BroadcastMessage("CheckFragUnlockConditions", DataManger.Frag);
        BroadcastMessage("CheckADSCountUnlockConditions", DataManger.ADSTotalCount);
    }
    // Use this for initialization
    void Start () {
      
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 广播接收通知点击此按钮后，通知其他按钮关闭已选中的TAg
    /// </summary>
    private void BrocastCloseSelectedTag()
    {
        BroadcastMessage("CloseSelectedTag", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 之前使用中按钮UsingTag
    /// </summary>
    private void BrocastCloseUsedTag()
    {
        BroadcastMessage("CloseUsededTag", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 改变使用中的皮肤按钮
    /// </summary>
    /// <param name="SkinName">皮肤名称</param>
    public void ChangeUsedState(string SkinName)
    {
        BroadcastMessage("CloseUsededTag", SendMessageOptions.DontRequireReceiver);
        // Closing on all buttons first, then opening only on the one whose name equals SkinName,
        // moves the in-use marker.
        BroadcastMessage("OpenUsededTag", SkinName, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 接收当前选中 角色的按钮名称
    /// </summary>
    private void ReceiveCurrentSelectPlayerButtonName(string ButtonName)
    {
        // Called by a clicked button through SendMessageUpwards with its own GameObject name.
        CurrentSelectPlayerButtonName = ButtonName;
    }
    /// <summary>
    ///解锁皮肤
    /// </summary>
    public void UnluckSkin() {
        // Looks the button up by the name recorded at the last click; the unlock changes only the
        // component's state and its sprite.
        transform.Find(CurrentSelectPlayerButtonName).GetComponent< SkinButtonAttributeData>().CurrentIsUnlock = 1;
        transform.Find(CurrentSelectPlayerButtonName).GetComponent<SkinButtonAttributeData>().OnBeUnlockChangeSpriteState();
    }
    /// <summary>
    /// 获得当前选择皮肤的信息
    /// </summary>
    public SkinButtonAttributeData SelectSkinButtonData()
    {
        return transform.Find(CurrentSelectPlayerButtonName).GetComponent<SkinButtonAttributeData>();
    }
}
