/*
 * Switches a two-tab customization screen between a skin panel and a color panel. Each activation
 * resets the screen to the skin tab. A click on either tab plays the general button sound and sets
 * the tip text from a localization key. It then gives the chosen button and its first child their
 * selected sprites and the other button its default sprites. Finally it shows one panel, hides the
 * other, and tells BottomButtonController which tab is active. The three code paths repeat the
 * same sprite and panel steps, so a change to one should be matched in the others.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 处理面板切换事件
/// </summary>
public class ChangePanleEvent : MonoBehaviour
{
    //处理选中与不选中状态
    [HeaderAttribute("皮肤按钮默认图片")]
    [SerializeField]
    private Sprite SkinButtonDefaultSprite;
    [HeaderAttribute("皮肤按钮选中图片")]
    [SerializeField]
    private Sprite SkinButtonCheckdSprite;
    [HeaderAttribute("皮肤按钮子节点默认图片")]
    [SerializeField]
    private Sprite SkinButtonChildDefaultSprite;
    [HeaderAttribute("皮肤按钮子节点选中图片")]
    [SerializeField]
    private Sprite SkinButtonChildCheckdSprite;

    [HeaderAttribute("颜色按钮默认图片")]
    [SerializeField]
    private Sprite ColorButtonDefaultSprite;
    [HeaderAttribute("颜色按钮选中图片")]
    [SerializeField]
    private Sprite ColorButtonCheckdSprite;
    [HeaderAttribute("颜色按钮子节点默认图片")]
    [SerializeField]
    private Sprite ColorButtonChildDefaultSprite;
    [HeaderAttribute("颜色按钮子节点选中图片")]
    [SerializeField]

    private Sprite ColorButtonChildCheckdSprite;

    //两个按钮
    [HeaderAttribute("换皮肤按钮")]
    [SerializeField]
    private Button ChangeSkinButton;
    [HeaderAttribute("换颜色按钮")]
    [SerializeField]
    private Button ChangeColorButton;

    //换皮肤面板
    [HeaderAttribute("换皮肤面板")]
    [SerializeField]
    private GameObject ChangeSkinPanle;

    //换颜色面板
    [HeaderAttribute("换颜色面板")]
    [SerializeField]
    private GameObject ChangeColorPanle;

    /// <summary>
    /// Tip label under the tabs; it shows key "1155" while the skin tab is active and "1156" while
    /// the color tab is active.
    /// </summary>
    [HeaderAttribute("面板提示")]
    [SerializeField]
    private Text colorTips1;



    // Start is called before the first frame update
    void Start()
    {

    }


    /// <summary>
    /// OnEnable runs on every activation, not only the first, so reopening the screen always lands
    /// on the skin tab whatever was chosen last.
    /// </summary>
    private void OnEnable()
    {

        InitShowSkinButton();
    }

    // Update is called once per frame
    void Update()
    {

    }



    //初始化默认显示换皮肤按钮的效果
    void InitShowSkinButton()
    {
        // Unlike the click handler, this reset plays no sound and does not notify
        // BottomButtonController.
        colorTips1.text = LTLocalization.GetText("1155");
        //默认情况下换皮肤按钮图片改变　
        ChangeSkinButton.GetComponent<Image>().sprite = SkinButtonCheckdSprite;
        // GetChild(0) requires each tab button to have at least one child, and that first child
        // must carry an Image, or this throws.
        ChangeSkinButton.transform.GetChild(0).GetComponent<Image>().sprite = SkinButtonChildCheckdSprite;

        //换颜色按钮相反
        ChangeColorButton.GetComponent<Image>().sprite = ColorButtonDefaultSprite;
        ChangeColorButton.transform.GetChild(0).GetComponent<Image>().sprite = ColorButtonChildDefaultSprite;

        // Exactly one panel stays active: skin shown, color hidden.
        ChangeSkinPanle.SetActive(true);
        ChangeColorPanle.SetActive(false);

    }

    /// <summary>
    /// 单击回换皮肤按钮让换皮肤面板显示出来
    /// </summary>
    public void OnclickChangeSkinButton()
    {
        //播放按钮点击音效

        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);

        // From here to the panel toggle, this repeats InitShowSkinButton step for step.
        colorTips1.text = LTLocalization.GetText("1155");
        //换皮肤按钮图片改变　
        ChangeSkinButton.GetComponent<Image>().sprite = SkinButtonCheckdSprite;
        ChangeSkinButton.transform.GetChild(0).GetComponent<Image>().sprite = SkinButtonChildCheckdSprite;

        //换颜色按钮相反
        ChangeColorButton.GetComponent<Image>().sprite = ColorButtonDefaultSprite;
        ChangeColorButton.transform.GetChild(0).GetComponent<Image>().sprite = ColorButtonChildDefaultSprite;

        ChangeSkinPanle.SetActive(true);
        ChangeColorPanle.SetActive(false);

        //调用按钮状态改变
        BottomButtonController._Instance.ChangeSkinButtonState();

    }

    /// <summary>
    /// 单击回换颜色按钮让换颜色面板显示出来
    /// </summary>
    public void OnclickChangeColorButton()
    {
        //播放按钮点击音效

        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_GeneralButton);


        // Color tab mirrors the skin tab: key "1156", selected sprites on the color button,
        // default sprites on the skin button.
        colorTips1.text = LTLocalization.GetText("1156");
        //换颜色按钮图片改变　
        ChangeColorButton.GetComponent<Image>().sprite = ColorButtonCheckdSprite;
        ChangeColorButton.transform.GetChild(0).GetComponent<Image>().sprite = ColorButtonChildCheckdSprite;

        //换皮肤按钮相反
        ChangeSkinButton.GetComponent<Image>().sprite = SkinButtonDefaultSprite;
        ChangeSkinButton.transform.GetChild(0).GetComponent<Image>().sprite = SkinButtonChildDefaultSprite;


        // Toggle order does not matter; both calls run before the frame renders, so only the color
        // panel is visible afterwards.
        ChangeSkinPanle.SetActive(false);
        ChangeColorPanle.SetActive(true);

        //调用按钮状态改变
        BottomButtonController._Instance.ChangeColorButtonState();
    }


}
