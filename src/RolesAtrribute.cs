/*
 * Holds a character's combat stats and their weights, and changes them as the character reacts or
 * grows. SwitchingExpression passes the enum value as a face index to ReplacementSkin.
 * CalculationVolume scales the object and raises attack and defence in proportion to the new
 * volume.
 */
using UnityEngine;

/// <summary>
/// 角色属性（玩家和敌人都挂），表情切换与体积成长
/// </summary>
public class RolesAtrribute : MonoBehaviour
{
    /// <summary>
    /// The values are not consecutive: Victory jumps to 10, because each value must match its
    /// face's index.
    /// </summary>
    public enum eFaceState
    {
        //值为FaceExpression_P中的表情索引
        EFS_Idle1 = 0,
        EFS_Idle2 = 1,
        EFS_Idle3 = 2,
        EFS_SmallCollision = 3,
        EFS_BigCollision = 4,
        EFS_Victory = 10
    }

    //默认值同InitPlayerAttributesStrut的基础值（敌人保留默认值）
    public float Aggressivity = 20;     //攻击力
    public int AggressivityWeight;      //攻击权重（百分比）
    public float Defenses = 20;         //防御力
    public int DefensesWeight;          //防御权重（百分比）
    public float Speed = 14;            //速度
    public int SpeedWeight;             //速度权重
    public int Volume;                  //体积
    public int VolumeWeight;            //体积权重
    public int TempRepelDistance;       //受力距离
    public int RepelDistanceWeight;
    public int TempSideDistance;        //侧边距离
    public int SideDistanceWeight;
    public int WeaknessDistance;        //弱点距离
    public int WeaknessDistanceWeight;
    public int TempAttr;                //皮肤加成
    public int TempDef;
    public int TempSpeed;
    public int Enemy_Level;             //敌人等级

    /// <summary>
    /// 切换表情，只有Player_1模型（mesh上的MeshRenderer）带面部材质
    /// </summary>
    public void SwitchingExpression(eFaceState state)
    {
        // The object must have a child at MeshAnimController/mesh; otherwise Find returns null and
        // the next line throws.
        Transform mesh = transform.Find("MeshAnimController/mesh");
        if (mesh.GetComponent<MeshRenderer>() != null)
        {
            ReplacementSkin._ReplacementSkin.ReplacementFace(mesh.gameObject, 3, (int)state);
        }
    }

    /// <summary>
    /// 体积增加n，大小随之变化；攻击、防御增加 当前体积/权重 的百分比
    /// </summary>
    public void CalculationVolume(int n)
    {
        Volume += n;
        // The scale is multiplied by new volume over old: going from 10 to 12 makes the object 1.2
        // times larger. The volume before the call must not be 0.
        transform.localScale = transform.localScale * Volume / (Volume - n);
        // The gain is a percentage of the current value, so it compounds. Attack 20, volume 12 and
        // weight 50 give 20 x 12 / 50 / 100 = 0.048, making 20.048. The weight must not be 0.
        Aggressivity += Aggressivity * Volume / AggressivityWeight / 100f;
        Defenses += Defenses * Volume / DefensesWeight / 100f;
    }
}
