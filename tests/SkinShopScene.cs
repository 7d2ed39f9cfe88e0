// Test helper: the lobby objects the skin shop jobs (13-17) touch, as the "Loading" scene holds them:
// the canvas (UIManager, its Animator, UI_RoleControl, GetLastData, AnimtionEevent), the custom panel
// (bottom buttons, tabs, skin buttons, colour buttons), the models, ButtonControl, sounds and SDKobj.
// Build it after the tables are in; it steps one frame (Start).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields are the handles the tests drive. The readers below look objects up by path under
/// Panel and Models.
/// </summary>
public class SkinShopScene
{
    public GameObject Canvas, Panel;
    public Transform Models;
    public UIManager UI;
    public BottomButtonController Bottom;
    public ChangePanleEvent Tabs;

    public SkinShopScene()
    {
        World.Sounds();
        new GameObject("SDKobj").AddComponent<SDKobj>();

        // 模型：Player_1 的 mesh 上是 MeshRenderer，其余在 mesh/Player_n 上是 SkinnedMeshRenderer
        Models = new GameObject("Models") { tag = "Player" }.transform;
        for (int i = 1; i <= 8; i++)
        {
            string id = "Player_" + i;
            GameObject mesh = Go("mesh", Go("MeshAnimController", Go(id, Models).transform).transform);
            Renderer r = i == 1 ? mesh.AddComponent<MeshRenderer>() : Go(id, mesh.transform, typeof(SkinnedMeshRenderer)).GetComponent<Renderer>();
            r.materials = new[] { new Material() };
        }
        // PlayerModelShowLogic is added only after all eight models exist, so they are in place
        // when its Awake runs.
        Models.gameObject.AddComponent<PlayerModelShowLogic>();

        // Go passes a null parent to SetParent, which leaves Canvas at the scene root.
        Canvas = Go("Canvas", null, typeof(Animator), typeof(UI_RoleControl), typeof(GetLastData), typeof(AnimtionEevent));
        Transform c = Canvas.transform;
        UI = Canvas.AddComponent<UIManager>();

        // 自定义面板（未打开）
        Panel = Go("CustomColorPlane", c);
        // Panel stays inactive, so Awake on BottomButtonController, ChangePanleEvent and the
        // controllers below waits until the custom button opens it. By then Fill has given them
        // their fields.
        Panel.SetActive(false);
        Transform p = Panel.transform;
        Bottom = Panel.AddComponent<BottomButtonController>();
        Tabs = Panel.AddComponent<ChangePanleEvent>();
        GameObject skins = Go("Skins", p, typeof(InitSkinButtonStruct));
        GameObject colors = Go("Colors", p, typeof(ChangeColorController));
        // The buttons are made as Skin0 to Skin7, but tests find them as Skins/Player_n, so the
        // running panel is expected to rename them. Each is filled with Panel as parent, so
        // objects made for its fields land under Panel.
        for (int i = 0; i < 8; i++)
        {
            Fill(Tags(Go("Skin" + i, skins.transform, typeof(Image), typeof(Button), typeof(SkinButtonAttributeData))).GetComponent<SkinButtonAttributeData>(), p);
        }
        for (int i = 1; i <= 12; i++)
        {
            Tags(Go("Color" + i, colors.transform, typeof(ChangeColorButtonEvent)));
        }
        // Botton_Unlock_gold is set before Fill and already holds a button with its 花费 text, so
        // Fill leaves it alone instead of making a bare object.
        Set(Bottom, "Botton_Unlock_gold", With(Go("Botton_Unlock_gold", p, typeof(Image), typeof(Button)), "花费", typeof(Text)));
        Fill(Bottom, p);
        foreach (string n in new[] { "ChangeSkinButton", "ChangeColorButton" })
        {
            // Each tab field takes the Button on an object that also has an icon child.
            Set(Tabs, n, With(Go(n, p, typeof(Image), typeof(Button)), "icon", typeof(Image)).GetComponent<Button>());
        }
        Set(Tabs, "ChangeSkinPanle", skins);
        Set(Tabs, "ChangeColorPanle", colors);
        Fill(Tabs, p);

        // 角色说明与大厅其余控件
        UI.CustomColorPlane = Panel;
        UI.CustomColorButton_O = Go("CustomColorButton_O", c, typeof(Button), typeof(Animator)).GetComponent<Button>();
        foreach (string n in new[] { "Attack", "defense", "Speed", "Coin" })
        {
            // Stat fields are set by name. Each holds a value Text as child 0, which
            // Rule_RoleTypeTips reads.
            Set(UI, n, With(Go(n, c), "value", typeof(Text)));
        }
        foreach (string n in new[] { "FragCondition", "AdCondition" })
        {
            Set(UI, n, With(With(Go(n, c), "文字提示", typeof(Text)), "填充图", typeof(Image)));
        }
        UI.CoinCondition = With(Go("CoinCondition", c), "消耗金币数", typeof(Text));
        UI.UnLocked = Go("UnLocked", c, typeof(Text));
        UI.Start1 = With(Go("Start1", c, typeof(Image)), "icon", typeof(Image));
        // Fill runs last, so only the UIManager fields still null get objects, placed under
        // Canvas.
        Fill(UI, c);

        GameObject control = Go("ButtonControl", c, typeof(ButtonControl));
        // With returns its first argument, so chained calls give Aggressivity both Level_Text and
        // Coin_Text.
        With(With(Go("Aggressivity", control.transform), "Level_Text", typeof(Text)), "Coin_Text", typeof(Text));
        Fill(control.GetComponent<ButtonControl>(), control.transform);
        Host.Step();
    }

    /// <summary>
    /// This reads activeSelf, so a child can read active even while Panel is hidden.
    /// </summary>
    public bool On(string path) { return Panel.transform.Find(path).gameObject.activeSelf; }
    /// <summary>
    /// GetField(name) finds only public fields, and the cast throws if the field doesn't hold a
    /// GameObject.
    /// </summary>
    public GameObject Field(string name) { return (GameObject)typeof(UIManager).GetField(name).GetValue(UI); }
    public SkinButtonAttributeData Skin(string id) { return Panel.transform.Find("Skins/" + id).GetComponent<SkinButtonAttributeData>(); }
    public ChangeColorButtonEvent Col(string id) { return Panel.transform.Find("Colors/" + id).GetComponent<ChangeColorButtonEvent>(); }

    // 模型第一个材质的颜色
    public Color Tint(string id)
    {
        Transform mesh = Models.Find(id + "/MeshAnimController/mesh");
        // Player_1's renderer sits on mesh itself; the other models' renderers sit on mesh/<id>.
        return (id == "Player_1" ? mesh : mesh.Find(id)).GetComponent<Renderer>().materials[0].color;
    }

    // ColorConfig 中该模型该颜色的第一个颜色
    public static Color Hex(string id, string color)
    {
        // The dictionary lookups throw KeyNotFoundException on an unknown model or colour.
        return PlayerModelShowLogic._instance.HexToColor(LoadPlayerModelAttribute._instace.ModelColorsDic[id][color][0]);
    }

    static GameObject Go(string name, Transform parent, params Type[] types)
    {
        GameObject g = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale.
        g.transform.SetParent(parent, false);
        foreach (Type t in types)
        {
            g.AddComponent(t);
        }
        return g;
    }

    static GameObject With(GameObject g, string child, Type type)
    {
        Go(child, g.transform, type);
        return g;
    }

    // 选中底图与使用中标记
    static GameObject Tags(GameObject button)
    {
        Go("底图", button.transform);
        Go("使用中", button.transform);
        return button;
    }

    static void Set(object o, string field, object value)
    {
        // NonPublic reaches private fields declared on the object's own type, not those of a base
        // class. An unknown name makes GetField return null, and SetValue then throws a
        // NullReferenceException.
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    }

    // 还空着的序列化物体、组件、精灵字段：各给一个以字段命名的物体（放在 parent 下）或精灵
    static void Fill(Component m, Transform parent)
    {
        // DeclaredOnly skips inherited fields. A field is skipped if already set, or if private
        // without [SerializeField]. A Sprite field gets a new Sprite named after the field. A
        // GameObject or Component field gets a child of parent named after the field, and receives
        // that object, its existing Transform, or a newly added component of the field's type.
        // Fields of other types stay untouched.
        foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            Type t = f.FieldType;
            if (f.GetValue(m) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))
            {
                continue;
            }
            if (t == typeof(Sprite))
            {
                f.SetValue(m, new Sprite { name = f.Name });
            }
            else if (t == typeof(GameObject) || t.IsSubclassOf(typeof(Component)))
            {
                GameObject g = Go(f.Name, parent);
                f.SetValue(m, t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : g.AddComponent(t));
            }
        }
    }
}
