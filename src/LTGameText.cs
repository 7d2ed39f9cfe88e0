/*
 * Loads localized strings by numeric key into per-screen holder objects, then copies them into the
 * UI Text fields wired in the Inspector. Start registers the static instance, creates the six
 * holders and runs UpdateLocData once. UpdateLocData fills every holder first and only then pushes
 * them to the labels. Each push method checks a single guard label and returns if it is null, so a
 * scene without that screen skips it. The other labels of that screen are assumed to be assigned.
 * The holders exist only after Start, so calling any Init or Update method earlier fails on a null
 * holder.
 */
using UnityEngine;
using UnityEngine.UI;

public class LTGameText : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so other scripts reading it before this object's first
    /// Start see null.
    /// </summary>
    public static LTGameText LTGameTextInstance;

    //全局字符串
    public GameLanguage gGameLanguage;

    //自定义界面
    public CustomColorPanel gCustomColorPanel;

    //设置界面
    public SetUpPlane gSetUpPlane;

    //对话界面
    public BeginPanel gBeginPanel;
    //游戏结束界面
    public GameOverPanel gGameOverPanel;

    //广告界面文本
    public GameAd gGameAd;

    //字体
    public Font font;

    //全局字符串
    public Text ConfirmText;

    //自定义界面
    public Text ColorText;
    public Text HueText_FI;
    public Text SaturationText_FI;
    public Text BrightnessStr_FI;
    public Text HueText_FO;
    public Text SaturationText_FO;
    public Text BrightnessStr_FO;
    public Text HueText_B;
    public Text SaturationText_B;
    public Text BrightnessStr_B;
    public Text AttributeText;
    public Text UnlockText;
    public Text UnlockBText;
    public Text UseText;
    public Text UsedText;

    //设置界面
    public Text Music;
    public Text Sound;
    public Text NoAdsText;
    public Text NoAdsNotesText;
    public Text RestoreText;
    public Text GlodTimesText;
    public Text CommentText;
    public Text ExplainText1;
    public Text ExplainText2;
    public Text CommentsText;
    public Text CommentsButtonText;

    //对话界面
    public Text PlayText;
    public Text KillText;
    public Text UpText;

    //游戏结束界面
    public Text KillText_G_V;
    public Text KillText_G_F;
    public Text BonusText_V;
    public Text BonusText_F;
    public Text ContinueText_V;
    public Text ContinueText_F;
    public Text DobuleBonusText;
    public Text DobuleText;
    public Text RestartText_F;
    public Text RestartText_V;
    public Text FreeEnhance1Text;
    public Text FreeEnhance2Text;
    public Text FreeEnhanceButtonText;
    public Text MoveTipsText;

    //获取奖励文字
    public Text AdLoadTipText1;
    public Text AdLoadTipText2;

    public Text FreeText;
    public Text PayUpText;

    // Start is called before the first frame update
    void Start()
    {
        // Register the instance before building the holders so later code finds it as soon as
        // Start has run.
        LTGameTextInstance = this;

        //实例化文字数据
        gGameLanguage = new GameLanguage();
        gCustomColorPanel = new CustomColorPanel();
        gSetUpPlane = new SetUpPlane();
        gBeginPanel = new BeginPanel();
        gGameOverPanel = new GameOverPanel();
        gGameAd = new GameAd();

        // Fills the labels once at startup; after a language change UpdateLocData must be called
        // again, because the holders keep the strings read here.
        UpdateLocData();
    }

    //更新本地文本信息
    public void UpdateLocData()
    {
        //初始化文本
        InitCustomColorPanel();
        // All Init calls re-read their keys through LTLocalization.GetText; none touches a Text
        // component.
        InitSetUpPlane();
        InitBeginPanel();
        InitGameOverPanel();
        initgGameAd();

        //刷新文本
        UPdateCustomColorPanel();
        // Pushing happens only after every holder has been filled, so each label gets a string
        // from this same pass.
        UpdateSetUpPlane();
        UpDateBeginPanel();
        UpdateGameOverPanel();
        UpdategGameAd();
    }

    //自定义界面
    public void InitCustomColorPanel()
    {
        // Keys are fixed numeric strings, and each holder field maps to exactly one key.
        gCustomColorPanel.FaceColorStr = LTLocalization.GetText("1108");
        gCustomColorPanel.BodyColorStr = LTLocalization.GetText("1107");
        gCustomColorPanel.ConfirmStr = LTLocalization.GetText("1106");
        gCustomColorPanel.ColorTipStr = LTLocalization.GetText("1148");
        gCustomColorPanel.HueStr = LTLocalization.GetText("1149");
        gCustomColorPanel.BrightnessStr = LTLocalization.GetText("1151");
        gCustomColorPanel.SaturationStr = LTLocalization.GetText("1150");
        gCustomColorPanel.AttributeStr = LTLocalization.GetText("1157");
        gCustomColorPanel.UnlockTipStr = LTLocalization.GetText("1158");
        gCustomColorPanel.UnlockBStr = LTLocalization.GetText("1161");
        gCustomColorPanel.UseStr = LTLocalization.GetText("1162");
        gCustomColorPanel.UsedStr = LTLocalization.GetText("1164");
    }

    public void UPdateCustomColorPanel()
    {
        // UnlockText is the guard for this whole screen; when it is present, the other five labels
        // below must be assigned too.
        if (UnlockText == null)
            return;
        UnlockText.text = gCustomColorPanel.UnlockTipStr;
        AttributeText.text = gCustomColorPanel.AttributeStr;
        // The global ConfirmText label takes its string from the custom-color holder, so it is
        // refreshed only when this screen's guard passes.
        ConfirmText.text = gCustomColorPanel.ConfirmStr;
        UnlockBText.text = gCustomColorPanel.UnlockBStr;
        UseText.text = gCustomColorPanel.UseStr;
        UsedText.text = gCustomColorPanel.UsedStr;
    }
    
    //设置界面
    public void InitSetUpPlane()
    {
        gSetUpPlane.MusicStr = LTLocalization.GetText("1109");
        gSetUpPlane.SoundStr = LTLocalization.GetText("1110");
        gSetUpPlane.NoAdsStr = LTLocalization.GetText("1121");
        gSetUpPlane.NoAdsNotesStr = LTLocalization.GetText("1122");
        gSetUpPlane.RestoreStr = LTLocalization.GetText("1120");
        gSetUpPlane.GlodTimesStr = LTLocalization.GetText("1119");
        gSetUpPlane.CommentStr = LTLocalization.GetText("1134");
        gSetUpPlane.CommentButtonStr = LTLocalization.GetText("1135");
        gSetUpPlane.ExplainStr1 = LTLocalization.GetText("1139");
        gSetUpPlane.ExplainStr2 = LTLocalization.GetText("1140");
    }

    public void UpdateSetUpPlane()
    {
        // Music guards the settings screen; every label after it is dereferenced unchecked.
        if (Music == null)
            return;

        Music.text = gSetUpPlane.MusicStr;
        Sound.text = gSetUpPlane.SoundStr;
        NoAdsText.text = gSetUpPlane.NoAdsStr;
        NoAdsNotesText.text = gSetUpPlane.NoAdsNotesStr;
        RestoreText.text = gSetUpPlane.RestoreStr;
        GlodTimesText.text = gSetUpPlane.GlodTimesStr;
        CommentText.text = gSetUpPlane.CommentStr;
        ExplainText1.text = gSetUpPlane.ExplainStr1;
        ExplainText2.text = gSetUpPlane.ExplainStr2;

        // CommentsText receives the same CommentStr as CommentText, and the button gets
        // CommentButtonStr (key "1135").
        CommentsText.text = gSetUpPlane.CommentStr;
        CommentsButtonText.text = gSetUpPlane.CommentButtonStr;
    }

    //开始界面
    public void InitBeginPanel()
    {
        gBeginPanel.PlayStr = LTLocalization.GetText("1117");
        // Key "1129" is also read into the game-over holder's KillStr, so both screens show the
        // same kill text.
        gBeginPanel.KillStr = LTLocalization.GetText("1129");
        gBeginPanel.UpStr = LTLocalization.GetText("1118");
        gBeginPanel.FreeStr = LTLocalization.GetText("1153");
        gBeginPanel.PayUpStr = LTLocalization.GetText("1154");
    }

    public void UpDateBeginPanel()
    {
        // PlayText guards the start screen, including FreeText and PayUpText, which are declared
        // separately below.
        if (PlayText == null)
            return;
        PlayText.text = gBeginPanel.PlayStr;
        KillText.text = gBeginPanel.KillStr;
        UpText.text = gBeginPanel.UpStr;
        FreeText.text = gBeginPanel.FreeStr;
        PayUpText.text = gBeginPanel.PayUpStr;
    }

    //游戏结束界面
    public void InitGameOverPanel()
    {
        gGameOverPanel.BonusStr = LTLocalization.GetText("1130");
        gGameOverPanel.ContinueStr = LTLocalization.GetText("1133");
        gGameOverPanel.DobuleBonusStr = LTLocalization.GetText("1131");
        gGameOverPanel.DobuleStr = LTLocalization.GetText("1124");
        gGameOverPanel.FreeUpStr = LTLocalization.GetText("1132");
        gGameOverPanel.KillStr = LTLocalization.GetText("1129");
        gGameOverPanel.RestartStr = LTLocalization.GetText("1141");
        gGameOverPanel.FreeEnhance1Str = LTLocalization.GetText("1142");
        gGameOverPanel.FreeEnhance2Str = LTLocalization.GetText("1143");
        gGameOverPanel.FreeEnhanceButStr = LTLocalization.GetText("1144");
        gGameOverPanel.MoveTipsStr = LTLocalization.GetText("1145");
        gGameOverPanel.FreeGetStr = LTLocalization.GetText("1152");
    }

    public void UpdateGameOverPanel()
    {
        // DobuleText guards the game-over screen. The _V and _F label pairs each get the same
        // string, and only DobuleBonusText and the restart pair are optional.
        if (DobuleText == null)
            return;
        DobuleText.text = gGameOverPanel.DobuleStr;
        KillText_G_V.text = gGameOverPanel.KillStr;
        KillText_G_F.text = gGameOverPanel.KillStr;
        BonusText_F.text = gGameOverPanel.BonusStr;
        BonusText_V.text = gGameOverPanel.BonusStr;
        ContinueText_V.text = gGameOverPanel.ContinueStr;
        ContinueText_F.text = gGameOverPanel.ContinueStr;
        FreeEnhance1Text.text = gGameOverPanel.FreeEnhance1Str;
        FreeEnhance2Text.text =  gGameOverPanel.FreeEnhance2Str;
        FreeEnhanceButtonText.text = gGameOverPanel.FreeEnhanceButStr;
        MoveTipsText.text = gGameOverPanel.MoveTipsStr;
        // Unlike the labels above, this one may be absent without stopping the rest of the update.
        if (DobuleBonusText!=null)
            DobuleBonusText.text = gGameOverPanel.DobuleBonusStr;

        // Only RestartText_F is checked, so RestartText_V must be assigned whenever RestartText_F
        // is.
        if (RestartText_F!=null)
        {
            RestartText_F.text = gGameOverPanel.RestartStr;
            RestartText_V.text = gGameOverPanel.RestartStr;
        }
    }

    //广告界面
    void initgGameAd()
    {
        // Two ad-loading tip strings, keys "1146" and "1147".
        gGameAd.AdLoadTipStr1 = LTLocalization.GetText("1146");
        gGameAd.AdLoadTipStr2 = LTLocalization.GetText("1147");
    }

    public void UpdategGameAd()
    {
        // AdLoadTipText1 guards the pair; AdLoadTipText2 is assumed present with it.
        if (AdLoadTipText1 == null)
            return;
        AdLoadTipText1.text = gGameAd.AdLoadTipStr1;
        AdLoadTipText2.text = gGameAd.AdLoadTipStr2;
    }

}
