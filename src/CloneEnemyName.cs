/*
 * Spawns a floating name tag for this object. Start clones the template under name_parent and
 * gives it a random flag, plus a name built from the same number. When a RolesAtrribute is
 * present, the text is coloured from player and enemy stats. LateUpdate then eases the tag toward
 * Trage until DestroysEnemyName removes it.
 */
using UnityEngine;
using UnityEngine.UI;
using GenerateChineseWords;

/// <summary>
/// 克隆出敌人的名字
/// </summary>
public class CloneEnemyName : MonoBehaviour
{
    /// <summary>
    /// 摆放名字的位置
    /// </summary>
    public Transform name_parent;

    public GameObject name;
    //目标物体的位置
    public Transform Trage;

    private GameObject M_Name;

    void Start()
    {
        CreateUI();
    }

    protected void CreateUI()
    {
        if (name == null)
        {
            return;
        }

        M_Name = GameObject.Instantiate(name);
        M_Name.SetActive(true);
        M_Name.transform.SetParent(name_parent);
        // The target's world coordinates are written as local coordinates under name_parent, here
        // and in LateUpdate.
        M_Name.transform.localPosition = new Vector3(Trage.position.x, Trage.position.y, Trage.position.z);
        M_Name.transform.localScale = Vector3.one;
        int code;
        // The template needs children named exactly 国旗 and EnemyNameText.
        M_Name.transform.Find("国旗").GetComponent<SpriteRenderer>().sprite = RandomNationalFlag(out code);//国旗
        M_Name.transform.Find("EnemyNameText").GetComponent<TextMesh>().text = CreatEnemyName.GetNameBy(code);

        if (this.GetComponent<RolesAtrribute>())
        {
            int PlayerStarAttribute = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity + PlayerRoleManager._PlayerRoleManager.TempAttr;
            int PlayerStarDefense = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense + PlayerRoleManager._PlayerRoleManager.TempDef;
            int PlayerStarSpeed = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed + PlayerRoleManager._PlayerRoleManager.TempSpeed;
            int PlayerStarCoin = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin + PlayerRoleManager._PlayerRoleManager.TempCoin;

            // The enemy value is the rounded-up mean of the three temp stats plus Enemy_Level, and
            // the *1f forces float division. For example, 4, 5 and 5 give 4.67, which rounds up to
            // 5, and Enemy_Level 2 makes 7.
            int EnemyStarAttribute = Mathf.CeilToInt((this.GetComponent<RolesAtrribute>().TempAttr + this.GetComponent<RolesAtrribute>().TempDef + this.GetComponent<RolesAtrribute>().TempSpeed) * 1f / 3) + this.GetComponent<RolesAtrribute>().Enemy_Level;
            M_Name.transform.Find("EnemyNameText").GetComponent<TextMesh>().color=DataManger.CalculationStrength(PlayerStarAttribute,PlayerStarDefense, PlayerStarSpeed, PlayerStarCoin, EnemyStarAttribute);
        }
    }

    protected void LateUpdate()
    {
        if (M_Name == null)
        {
            return;
        }
        // Each frame covers 60% of the remaining gap, so a gap of 10 units shrinks to 4, then 1.6.
        M_Name.transform.localPosition = Vector3.Lerp(M_Name.transform.localPosition, new Vector3(Trage.position.x, Trage.position.y, Trage.position.z), 0.6f);
    }

    /// <summary>
    /// 随机国旗
    /// </summary>
    public UnityEngine.Sprite RandomNationalFlag(out int code)
    {
        // The int overload excludes the upper bound, so num is 1 to 10.
        int num = Random.Range(1, 11);
        code = num;
        var flag = Resources.Load<Sprite>("NationalFlagUI/" + num);
        if (flag)
        {
            return flag;
        }
        return null;
    }
    /// <summary>
    /// 摧毁敌人名字
    /// </summary>
    public void DestroysEnemyName(float DestoryDelayTime)
    {
        GameObject.Destroy(M_Name, DestoryDelayTime);
    }
}
