/*
 * Drives the lobby's attribute upgrade panel. For each attribute it shows the level and the next
 * upgrade's cost on a child object named after that attribute, and it hands the selected attribute
 * to the upgrade button. Awake publishes the instance in a static field. Start asks UIManager for
 * the skin bonuses, then draws all four rows. A click stores the new selection, tells the upgrade
 * button, and redraws that row. Levels always come from the player's record at index 0 of
 * ReadPlayerAttributes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅属性升级：选中的属性、升级消耗与等级显示
/// </summary>
public class ButtonControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static ButtonControl _ButtonControl;
    //升级按钮
    public UpgradeTrigger upgradeTrigger;
    //当前选中的升级属性
    public string NowClickUpAttributeButtonName = "Aggressivity";

    void Awake()
    {
        _ButtonControl = this;
    }

    /// <summary>
    /// 大厅打开：显示四个属性的等级（先算皮肤加成）和消耗，选中的属性交给升级按钮
    /// </summary>
    void Start()
    {
        // This runs before any row is drawn, because Gradedisplay reads UIManager's TempAttr,
        // TempDef, TempSpeed and TempCoin.
        UIManager._UIManager.TempLevelUI();
        foreach (string attribute in new[] { "Aggressivity", "Defenses", "Speed", "DropCoin" })
        {
            Gradedisplay(attribute);
        }
        upgradeTrigger.ReceiveMessenge(NowClickUpAttributeButtonName);
    }

    /// <summary>
    /// 从该等级升级需要的金币
    /// </summary>
    public int ConsumptionCoins(int level)
    {
        // The cost grows with the square of the level: level 3 costs 100 x 3 x 3 = 900 coins, and
        // level 1 costs 100.
        return 100 * level * level;
    }

    /// <summary>
    /// 在同名子物体上显示属性等级（含皮肤加成）和下次升级消耗
    /// </summary>
    public void Gradedisplay(string attribute)
    {
        PlayerAttributesData data = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0];
        int level = 0;
        int temp = 0;
        // Any name other than the four cases leaves both the level and the bonus at 0.
        switch (attribute)
        {
            case "Aggressivity":
                level = data.Leve_Aggressivity;
                temp = UIManager._UIManager.TempAttr;
                break;
            case "Defenses":
                level = data.Leve_Defense;
                temp = UIManager._UIManager.TempDef;
                break;
            case "Speed":
                level = data.Leve_Speed;
                temp = UIManager._UIManager.TempSpeed;
                break;
            case "DropCoin":
                level = data.Leve_Coin;
                temp = UIManager._UIManager.TempCoin;
                break;
        }
        Transform item = transform.Find(attribute);
        // The shown level includes the skin bonus, but the cost on the next line uses the base
        // level only: base 3 with bonus 2 shows "Lv.5" and costs 900.
        item.Find("Level_Text").GetComponent<Text>().text = "Lv." + (level + temp);
        item.Find("Coin_Text").GetComponent<Text>().text = DataManger.UnitConversion(ConsumptionCoins(level));
    }

    /// <summary>
    /// 点击属性按钮：记下并交给升级按钮，刷新显示
    /// </summary>
    public void ReceiveButtonControlMessage(string attribute)
    {
        NowClickUpAttributeButtonName = attribute;
        upgradeTrigger.ReceiveMessenge(attribute);
        Gradedisplay(attribute);
    }
}
