// Test helper: a level scene ("Level_003" ...) built in code as the scene file holds it: the objects
// the level scripts' fields point at, the children they Find, and the prefabs they instantiate.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class LevelScene
{
    /// <summary>
    /// Handles that the tests read or drive. Names is the same HeadInfo transform that UI_Main uses
    /// as both its head info root and its coin number root.
    /// </summary>
    public GameObject Player, GrowthPanel;
    public Transform Map, Names;
    public LevelConfigures Config;
    public EnemyManager Enemies;
    public ScenceUIControl Ui;
    public PlayerRoleManager Roles;
    public ETCJoystick Joystick;
    public EffectSoundManager Sound;

    // Everything under one root, woken in scene order when it is switched on.
    public LevelScene()
    {
        Transform root = new GameObject("Level").transform;
        // Kept inactive until every field below is set. Objects created with a null parent, such
        // as the prefab templates, do not sit under this root.
        root.gameObject.SetActive(false);
        Sound = Add<EffectSoundManager>(root, "EffectSoundManager");
        // One entry per EffectSoundType, with a clip named after the enum value; Played matches
        // against these names, e.g. EffectSound_OpenMask.
        Sound.effectAudioStuct = Enum.GetValues<EffectSoundType>().Select(t => new EffectAudioStuct { ClipType = t, audioClip = new AudioClip { name = t.ToString() } }).ToList();
        Add<GameManager>(root, "GameManager");
        Joystick = Add<ETCJoystick>(root, "New Joystick");

        Ui = Add<ScenceUIControl>(root, "Canvas");
        Transform ui = Ui.transform;
        Ui.gameObject.AddComponent<Animator>();
        UI_Main main = Ui.gameObject.AddComponent<UI_Main>();
        main.uiCanvas = Ui.gameObject.AddComponent<Canvas>();
        main.HeadInfoRoot = Add<RectTransform>(ui, "HeadInfo");
        // Coin numbers and enemy name labels share this root, which is why Job21 finds the +5
        // popup under Names.
        main.CoinNumberRoot = Names = main.HeadInfoRoot;
        // Empty objects at the paths the UI scripts look up. SurpriseLevel expects one of the two
        // special level children to be hidden, chosen by language.
        Make(ui, "转场紫色遮罩");
        Make(ui, "游戏界面/特殊关卡/惊喜降临");
        Make(ui, "游戏界面/特殊关卡/SurperiseComing");
        Ui.AllCoin = Add<Text>(ui, "AllCoin");
        Ui.NowFrag = Add<Text>(ui, "NowFrag");
        Ui.Victory_Plane = Make(ui, "Victory").gameObject;
        Ui.Defeated_Plane = Make(ui, "Defeated").gameObject;
        Ui.ADSLoadingPanle = Make(ui, "ADSLoading").gameObject;
        GrowthPanel = Ui.StartGrowthPanel = Make(ui, "StartGrowth").gameObject;
        // Hidden at the start. GrowthPanelAfterThreeDefeats expects the level scripts to show it,
        // while Job18 expects it to stay hidden.
        GrowthPanel.SetActive(false);
        Ui.StartGrowthButton_T = Add<Button>(GrowthPanel.transform, "T");
        Ui.StartGrowthButton_C = Add<Button>(GrowthPanel.transform, "C");

        Roles = Add<PlayerRoleManager>(root, "Players");
        Roles.etc = Joystick;
        // Eight bodies, Player_1 to Player_8, go under Players, tagged Player. The display models
        // go under root/Models with the skinned renderer directly under the model root, where
        // Job20 looks for it.
        Roles.AllRole = Skins(i => Body(i, "Player", Roles.transform));
        Roles.AllRole_Models = Skins(i => Model(Make(root, "Models/" + i).gameObject, i, true));
        foreach (GameObject p in Roles.AllRole)
        {
            p.SetActive(false);
            PlayerControll pc = p.AddComponent<PlayerControll>();
            // joystick is a non-public instance field, so it is set through reflection. If the
            // field is renamed, GetField returns null and this line throws.
            typeof(PlayerControll).GetField("joystick", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pc, Joystick);
            pc.Kill_Parent = ui;
            // BoomRotate moves the body's first child, whose lean Job21 measures after a hit.
            p.AddComponent<BoomRotate>();
        }
        foreach (GameObject m in Roles.AllRole_Models) m.SetActive(false);

        // Templates registered with Host under the paths the level scripts load. They have no
        // parent, so they sit outside the level root.
        Goldcoin coin = Add<Goldcoin>(null, "GoldCoin");
        coin.gameObject.AddComponent<Rigidbody>();
        Host.RegisterPrefab("Preafab/GoldCoin", coin.gameObject);
        Host.RegisterPrefab("Preafab/GetCoinNumber", Add<Text>(null, "GetCoinNumber").gameObject);
        Transform kill = Make(null, "连杀弹窗");
        Add<Text>(kill, "背景图/CountContent_Text");
        Add<Text>(kill, "背景图/KillContent_Text");
        Host.RegisterPrefab("Preafab/连杀弹窗", kill.gameObject);
        Transform label = Make(null, "EnemyName");
        Add<SpriteRenderer>(label, "国旗");
        Add<TextMesh>(label, "EnemyNameText");
        // The name label template is registered while inactive.
        label.gameObject.SetActive(false);
        Host.RegisterPrefab("UI/EnemyName", label.gameObject);

        Enemies = Add<EnemyManager>(root, "EnemyManager");
        Enemies.Parent = Enemies.transform;
        Enemies.EnemySpawnParent = Make(root, "SpawnPoints");
        // 21 spawn points, p0 to p20, three units apart along x at z = 10.
        for (int i = 0; i < 21; i++) Make(Enemies.EnemySpawnParent, "p" + i).position = new Vector3(i * 3, 0, 10);
        Enemies.Map = Map = Make(root, "Map");
        // 敌人模型预制体（默认未激活）
        Enemies.AllEnemyType = Skins(i =>
        {
            // Enemy templates reuse the body build. They are tagged Enemy, have no parent, and are
            // registered inactive as Enemy/Player_1 to Enemy/Player_8.
            GameObject e = Body(i, "Enemy", null);
            e.AddComponent<EnemyController>();
            e.AddComponent<UnityEngine.AI.NavMeshAgent>();
            e.AddComponent<EnemyAI>();
            CloneEnemyName n = e.AddComponent<CloneEnemyName>();
            // CloneEnemyName gets the EnemyName template, the HeadInfo root for the labels, and
            // the body's Target child as Trage.
            n.name = label.gameObject;
            n.name_parent = Names;
            n.Trage = e.transform.Find("Target");
            e.SetActive(false);
            Host.RegisterPrefab("Enemy/" + i, e);
            return e;
        });

        Config = Add<LevelConfigures>(root, "LevelConfigures");
        Config.StartPlayMask = Add<Image>(ui, "StartPlayMask");
        Config.CanvasAnimator = Ui.GetComponent<Animator>();
        root.gameObject.SetActive(true);
        // Player is read only after activation, since NowRole must already be set once the roles
        // manager has woken; Job20 checks that it is the selected skin.
        Player = Roles.NowRole;
    }

    static System.Collections.Generic.List<GameObject> Skins(Func<string, GameObject> make)
    {
        // Range(1, 8) yields 1 to 8, so index k in the list holds Player_(k+1).
        return Enumerable.Range(1, 8).Select(i => make("Player_" + i)).ToList();
    }

    // 角色：MeshAnimController（第一个孩子）/mesh，Player_1 的 MeshRenderer 或 mesh/皮肤名 的 SkinnedMeshRenderer，四个材质
    static GameObject Model(GameObject g, string skin, bool display)
    {
        Transform mesh = Make(g.transform, "MeshAnimController/mesh");
        // display decides where the skinned renderer goes: under mesh for a body, directly under
        // the model root for a display model.
        Renderer r = skin == "Player_1" ? mesh.gameObject.AddComponent<MeshRenderer>() : Add<SkinnedMeshRenderer>(display ? g.transform : mesh, skin);
        // Four new materials, one per colour slot, so tests can compare slots 0 to 3 against a
        // colour set.
        r.sharedMaterials = new Material[] { new(), new(), new(), new() };
        return g;
    }

    static GameObject Body(string skin, string tag, Transform parent)
    {
        // Adds the parts the scripts look up: BehanidRayPos and an inactive Winner under mesh, and
        // Target and CameraOffsets under the root. Job22 expects Winner to be shown on victory.
        GameObject g = Model(Make(parent, skin).gameObject, skin, false);
        g.tag = tag;
        Transform mesh = g.transform.Find("MeshAnimController/mesh");
        Make(mesh, "pigu/BehanidRayPos");
        Make(mesh, "Winner").gameObject.SetActive(false);
        Make(g.transform, "Target");
        Make(g.transform, "CameraOffsets");
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        // The Animator sits on MeshAnimController, the parent of mesh; RepelTable reads the
        // collision clip it last played.
        g.AddComponent<EnemyDotBoom>().this_Animator = mesh.parent.gameObject.AddComponent<Animator>();
        g.AddComponent<DropDetection>();
        return g;
    }

    // 按路径找孩子，没有就建
    public static Transform Make(Transform parent, string path)
    {
        foreach (string n in path.Split('/'))
        {
            // With a null parent nothing is looked up, so every call with a null parent creates a
            // new root object. Existing children are reused, so repeated paths share their
            // parents.
            Transform t = parent == null ? null : parent.Find(n);
            if (t == null)
            {
                t = new GameObject(n).transform;
                // worldPositionStays false keeps the new object's default local position, rotation
                // and scale under its parent.
                t.SetParent(parent, false);
            }
            parent = t;
        }
        return parent;
    }

    public static T Add<T>(Transform parent, string name) where T : Component
    {
        return Make(parent, name).gameObject.AddComponent<T>();
    }

    public bool Played(string clip)
    {
        // True if any AudioSource on the sound manager's object last played a clip with this name;
        // only the most recent clip of each source counts.
        return Sound.gameObject.GetComponents<AudioSource>().Any(a => a.LastPlayed?.name == clip);
    }

    public static Collision Col(GameObject g)
    {
        // Builds a Collision with one default contact point and the collider of g, which is null
        // if g has none.
        return new Collision { collider = g.GetComponent<Collider>(), contacts = new ContactPoint[1] };
    }

    // 两个角色相撞：双方各收到 OnCollisionEnter
    public static void Hit(GameObject a, GameObject b)
    {
        // a's handler runs first, then b's, each seeing the other as the collider.
        a.SendMessage("OnCollisionEnter", Col(b));
        b.SendMessage("OnCollisionEnter", Col(a));
    }
}
