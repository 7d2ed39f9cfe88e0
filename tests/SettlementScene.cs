// Test helper: a level scene's settlement canvas (ScenceUIControl) and the objects its handlers reach.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Base for the settlement tests. Build puts together a level scene holding the objects that
/// ScenceUIControl and its handlers look up, and keeps handles to them in the protected fields. The
/// static helpers read text and active flags back by path.
/// </summary>
public abstract class SettlementScene : World
{
    /// <summary>
    /// Ui is the ScenceUIControl on Canvas. Victory and Defeated are the panels made by Plane. Face
    /// is the SkinnedMeshRenderer under Player_1/MeshAnimController/mesh that FaceName reads.
    /// </summary>
    protected ScenceUIControl Ui;
    protected GameObject Canvas, Victory, Defeated;
    protected Renderer Face;

    // 路径上缺的节点逐个建出
    protected static GameObject Node(GameObject root, string path)
    {
        // Existing children are found with Transform.Find and reused, so a second call with the
        // same path returns the same object. Add relies on this to stack several components on one
        // node, as with the Text and Outline on 双倍金币UI/数值.
        Transform t = root.transform;
        foreach (string part in path.Split('/'))
        {
            Transform c = t.Find(part);
            if (c == null)
            {
                c = new GameObject(part).transform;
                c.SetParent(t);
            }
            t = c;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Canvas is null until Build sets it, so Add and Off only work from Build onward.
    /// </summary>
    protected T Add<T>(string path) where T : Component { return Node(Canvas, path).AddComponent<T>(); }

    protected GameObject Off(string path)
    {
        GameObject g = Node(Canvas, path);
        g.SetActive(false);
        return g;
    }

    // 结算面板：0 杀人数，1 金币数，2 底图，3 按钮组
    GameObject Plane(string name, string group, int buttons)
    {
        // Children are created in the order the comment above numbers them, so sibling indices 0
        // to 3 follow from the order of these calls. The buttons are named 0 up to buttons-1, and
        // each starts inactive with four text children.
        Add<Text>(name + "/杀人数显示/杀人数量显示_Text");
        Add<Text>(name + "/金币数量显示/金币数量显示_Text");
        Add<Text>(name + "/金币数量显示/倍数显示").gameObject.SetActive(false);
        Add<Image>(name + "/底图").gameObject.SetActive(false);
        for (int i = 0; i < buttons; i++)
        {
            Add<Button>(name + "/" + group + "/" + i).gameObject.SetActive(false);
            foreach (string text in new[] { "按钮描述_Text", "功能描述_Text", "免费礼包", "获得金币数" })
            {
                Add<Text>(name + "/" + group + "/" + i + "/" + text);
            }
        }
        // Mask is made after the buttons, so it ends up as the group's last child.
        Off(name + "/" + group + "/Mask");
        return Node(Canvas, name);
    }

    /// <summary>Loads the scene, reads the boot tables, then builds the level's settlement objects.</summary>
    protected void Build(string scene)
    {
        // Unity finishes LoadScene on the next frame, so this step lets the scene change first.
        // Objects made before it would belong to the scene being replaced.
        SceneManager.LoadScene(scene);
        Host.Step();
        LoadTables();
        Sounds();
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject sdk = new GameObject("SDKobj");
        sdk.AddComponent<SDKobj>();
        sdk.AddComponent<UAdmobAds>();
        sdk.AddComponent<UFacebookAds>();
        GameObject main = new GameObject("UI_Main");
        // HeadInfoRoot is a RectTransform on HeadInfo. The next line gives it a single child,
        // Name, which Job26_Continue expects to be gone after continuing.
        main.AddComponent<UI_Main>().HeadInfoRoot = Node(main, "HeadInfo").AddComponent<RectTransform>();
        Node(main, "HeadInfo/Name");

        // Canvas stays inactive while its components and fields are set. Unity defers Awake for
        // components on an inactive object until it is activated, so ScenceUIControl first wakes
        // with every field below already assigned.
        Canvas = new GameObject("Canvas");
        Canvas.SetActive(false);
        Ui = Canvas.AddComponent<ScenceUIControl>();
        Canvas.AddComponent<AudioSource>();
        // The clips are named so tests can tell which cue played; for example, the coin video is
        // expected to play Dobule.
        AnimtionEevent cues = Canvas.AddComponent<AnimtionEevent>();
        cues.Read = new AudioClip { name = "Read" };
        cues.Go = new AudioClip { name = "Go" };
        cues.Dobule = new AudioClip { name = "Dobule" };
        Add<Image>("转场紫色遮罩").gameObject.SetActive(false);
        Add<Image>("云纹").gameObject.SetActive(false);
        Add<Image>("胜利失败界面");
        Add<Animator>("继续按钮").gameObject.SetActive(false);
        Node(Canvas, "游戏界面/特殊关卡/惊喜降临");
        Node(Canvas, "游戏界面/特殊关卡/SurperiseComing");
        // Victory gets one ad button and Defeated five, numbered 0 to 4, which the random button
        // rules index into.
        Ui.Victory_Plane = Victory = Plane("胜利", "广告按钮", 1);
        Ui.Defeated_Plane = Defeated = Plane("失败", "广告随机按钮", 5);
        Off("胜利/金币数量显示/双倍金币UI");
        Add<Text>("失败/等级提升表现/文字").transform.parent.gameObject.SetActive(false);
        Add<Text>("失败/礼包/失败金币礼包得到后特果").transform.parent.gameObject.SetActive(false);
        // Node reuses the object the line above created, so this Text and the Outline below sit on
        // the same 数值 object.
        Ui.DoubleCointext = Add<Text>("胜利/金币数量显示/双倍金币UI/数值");
        Add<Outline>("胜利/金币数量显示/双倍金币UI/数值").enabled = false;
        Ui.AllCoin = Add<Text>("金币面板/Text");
        Ui.NowFrag = Add<Text>("碎片面板/Text");
        Ui.CoinPlane = Node(Canvas, "金币面板");
        Ui.FragPlane = Node(Canvas, "碎片面板");
        Ui.Player_Image = Off("玩家Image");
        Ui.JumpMask = Off("JumpMask");
        Ui.JumpMask.AddComponent<AnimtionEevent>();
        Ui.GameOverMask = Off("GameOverMask");
        Ui.UpEffect = Off("UpEffect");
        Ui.StartGrowthPanel = Off("成长面板");
        Ui.StartGrowthButton_T = Add<Button>("成长面板/确定");
        Ui.StartGrowthButton_C = Add<Button>("成长面板/取消");
        Ui.Rocker = Node(Canvas, "摇杆");
        Ui.ADSLoadingPanle = Off("广告等待");
        Ui.ADSLoadingDelayPanle = Off("广告失败");
        Ui.ADSLoadingDelayPanle.AddComponent<Animator>();
        Ui.Player = new GameObject("Player");
        Ui.Camera = new GameObject("Camera");
        Ui.Camera.SetActive(false);
        Ui.Player_Model = new GameObject("Player_1");
        Ui.Player_Model.SetActive(false);
        // Only three material slots are set here. FaceName reads index 3, which exists only once
        // the round's code has put a longer array on this renderer.
        Face = Node(Ui.Player_Model, "MeshAnimController/mesh").AddComponent<SkinnedMeshRenderer>();
        Face.sharedMaterials = new[] { new Material(), new Material(), new Material() };

        // LevelConfigures is also built inactive. Its CanvasAnimator is the same Animator that
        // Played reads.
        GameObject level = new GameObject("LevelConfigures");
        level.SetActive(false);
        LevelConfigures configures = level.AddComponent<LevelConfigures>();
        configures.StartPlayMask = Node(level, "Mask").AddComponent<Image>();
        configures.CanvasAnimator = Canvas.AddComponent<Animator>();
        Canvas.SetActive(true);
        level.SetActive(true);
        // This step runs Start on everything just activated.
        Host.Step();
    }

    /// <summary>Ends the round as EnemyManager / DropDetection do and runs the settlement.</summary>
    protected void End(EPlayerState state, int frames = 80)
    {
        // Setting PlayerState is all that ends the round; the settlement then runs over the given
        // frames. The default is 80, and the defeat tests pass 40.
        GameManager._GameManager.PlayerState = state;
        Frames(frames);
    }

    /// <summary>
    /// Paths are relative to root. A missing path makes Find return null, and the chained call then
    /// throws.
    /// </summary>
    protected static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// activeSelf is the object's own flag, so a child of a hidden panel can still read true.
    /// </summary>
    protected static bool On(GameObject root, string path) { return root.transform.Find(path).gameObject.activeSelf; }
    /// <summary>
    /// GetComponent returns the Animator that Build added to Canvas, the only Animator on that
    /// object.
    /// </summary>
    protected string Played { get { return Canvas.GetComponent<Animator>().LastPlayed; } }
    protected string FaceName { get { return Face.sharedMaterials[3].name; } }
    /// <summary>
    /// This is the first entry of the player attribute table read by LoadTables.
    /// </summary>
    protected static PlayerAttributesData Attributes { get { return ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0]; } }
}
