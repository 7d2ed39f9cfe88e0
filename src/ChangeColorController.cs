/*
 * Keeps the color buttons in step with the selected skin each time the panel is enabled; the
 * buttons are its children, named by color ID. It clears every highlight, broadcasts the applied
 * color so the matching button shows its in-use tag, and highlights one button. A locked skin sets
 * IsPreViewSkin, which makes color clicks only play a sound, and the first child is highlighted.
 * An unlocked skin highlights and applies GetLastData.LastColorID instead.
 */
using UnityEngine;
/// <summary>
/// 皮肤ID切换ColorButton颜色按钮组
/// </summary>
public class ChangeColorController : MonoBehaviour
{
    public static ChangeColorController _instance;
    /// <summary>
    /// Read by ChangeColorButtonEvent to ignore clicks; set on every OnEnable.
    /// </summary>
    public bool IsPreViewSkin;
    void Awake()
    {
        _instance = this;
    }
    void OnEnable()
    {
        
        // CurrentIsUnlock 0 means the selected skin is locked.
        if (InitSkinButtonStruct._Instance.SelectSkinButtonData().CurrentIsUnlock == 0)
        {
            /// <summary>
            /// 没解锁选中标记为预览状态---显示1默认节点GetLastData._instance.LastColorID(标记显示):标记应为第一个选项，
            /// 因为第三方其他接口，其他色系如镜面、扳手、渐变颜色按钮为是否使用中的标记
            /// </summary>
            IsPreViewSkin = true;
            CloseColorButtonTag();
            ChangeUsedButtonState(DataManger.CurrentSelectColorID);
            transform.GetChild(0).Find("底图").gameObject.SetActive(true);
        }
        else
        {
            IsPreViewSkin = false;
            CloseColorButtonTag();
            ChangeUsedButtonState(DataManger.CurrentSelectColorID);
            /// <summary>
            ///解锁成功，则底色不应为第一个颜色按钮，读取解锁数据
            /// </summary>
            transform.Find(GetLastData._instance.LastColorID).Find("底图").gameObject.SetActive(true);
            /// <summary>
            ///解锁成功播放的是est解锁数据的颜色---默认是第一个选项，但应避免解锁1皮肤不解锁模型和颜色，就播放了
            /// </summary>
            PlayerModelShowLogic._instance.ChangeSkinColor(InitSkinButtonStruct._Instance.SelectSkinButtonData().StaticTablePlayerModelID, GetLastData._instance.LastColorID); 
        }

    }
    // Start is called before the first frame update
    void Start()
    {

    }

    private void Update()
    {
    }
    void CloseColorButtonTag()
    {
        // Every child needs a child named 底图; otherwise Find returns null and the call throws.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).Find("底图").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 切换使用的颜色按钮的显示状态
    /// </summary>
    /// <param name="buttonName"></param>
    public void ChangeUsedButtonState(string buttonName)
    {
        //调用所有按钮中的CloseUsedTag方法
        BroadcastMessage("CloseUsedTag");
        //找到当前颜色按钮的OpenUsedTag方法调用并放入参数
        BroadcastMessage("OpenUsedTag", buttonName,SendMessageOptions.DontRequireReceiver);
    }

}
