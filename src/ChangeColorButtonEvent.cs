/*
 * Handles one color button, whose GameObject name is its color ID. A click recolors the selected
 * skin's model, sends the ID upward to be recorded and moves the highlight to this button.
 * ChangeColorController's broadcasts call CloseUsedTag and OpenUsedTag to place the in-use tag.
 */
using UnityEngine;

public class ChangeColorButtonEvent : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 点击当前按钮
    /// </summary>
    public void OnColorButtonBeenClick()
    {
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);
        //点击按钮不改变，改成底部状态
        if (ChangeColorController._instance.IsPreViewSkin) return;
        // Reached only when the skin is not being previewed; the button name is compared with the
        // applied DataManger color.
        if (this.gameObject.name == DataManger.CurrentSelectColorID)
        {
            BottomButtonController._Instance.ChangeUsingButton();
        }
        else
        {
            BottomButtonController._Instance.ChangeColorButtonStateConfirm();
        }
        // SendMessageUpwards uses the default options, so a receiver for RecordCurrentClickColorID
        // must exist on this object or one of its parents, or Unity logs an error.
        SendMessageUpwards("RecordCurrentClickColorID", this.gameObject.name);
        ///修改人物颜色
        PlayerModelShowLogic._instance.ChangeSkinColor(InitSkinButtonStruct._Instance.SelectSkinButtonData().StaticTablePlayerModelID, this.gameObject.name);
        // CloseColorButtonTag turns off every button's 底图 before this button's own 底图 is turned
        // on, leaving one highlighted.
        SendMessageUpwards("CloseColorButtonTag");
        transform.Find("底图").gameObject.SetActive(true);
    }

    void CloseUsedTag()
    {
        transform.Find("使用中").gameObject.SetActive(false);
    }

    void OpenUsedTag(string ButtonName)
    {
        if (this.gameObject.name == ButtonName)
        {
            transform.Find("使用中").gameObject.SetActive(true);
            // The matching button shows in use; every other button calls ChangeColorButtonState,
            // which decides the bottom buttons from the lock and color state.
            BottomButtonController._Instance.ChangeUsingButton();
        }
            
        else
            BottomButtonController._Instance.ChangeColorButtonState();
    }
}
