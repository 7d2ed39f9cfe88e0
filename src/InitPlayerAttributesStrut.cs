using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 角色属性初始化给予角色的信息体，静态数据表改变角色属性
/// 说明：体积仅限制角色大小变换，无其他效果
/// </summary>
public class InitPlayerAttributesStrut : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static InitPlayerAttributesStrut _InitPlayerAttributesStrut; 
    /// <summary>
    /// 加载界面
    /// </summary>
    public bool is_AnimEnd;
    /// <summary>
    /// 加载数据
    /// </summary>
    public bool is_DataEnd;
    /// <summary>
    /// 玩家体积
    /// </summary>
    public int PlayerVolume = 1;
    /// <summary>
    /// 体积权重  百分比——————游戏中计算：已吸取的物品累积总额/此值  超过自身布丁大小时，自身大小变化物理意义是借助
    /// </summary>
    public int PlayerVolumeWeight = 1;
    /// <summary>
    /// 基础攻击力
    /// </summary>
    public int PlayerAggressivity = 20;
    /// <summary>
    /// 攻击权重 百分比——————游戏中计算：当前体积/此值     攻击
    /// </summary>
    public int PlayerAggressivityWeight = 2;
    /// <summary>
    ///基础防御力
    /// </summary>
    public int PlayerDefenses = 20;
    /// <summary>
    /// 防御权重  百分比——————游戏中计算：布丁时间/此值
    /// </summary>
    public int PlayerDefensesWeight =1;
    /// <summary>
    /// 基础速度
    /// </summary>
    public int PlayerSpeed = 14;
    /// <summary>
    /// 速度权重   百分比——————游戏中计算：布丁时间/此值
    /// </summary>
    public int PlayerSpeedWeight = 1;
    /// <summary>
    /// 受力距离  物理系统————给游戏物体设置刚体的参数，作用力可用距离，射线检测范围
    /// </summary>
    public int RepelDistance = 800;
    /// <summary>
    /// 受力距离权重  
    /// </summary>
    public int RepelDistanceWeight = 2;
    /// <summary>
    /// 侧边距离  物理系统——————给游戏物体设置刚体的参数，作用力可用距离，射线检测范围
    /// </summary>
    public int SideDistance = 400;
    /// <summary>
    /// 侧边距离权重    百分比 相关侧边布丁吸取操作
    /// </summary>
    public int SideDistanceWeight = 2;
    /// <summary>
    /// 弱点距离    物理系统——————给游戏物体设置刚体的参数，作用力可用距离，射线检测范围
    /// </summary>
    public int WeaknessDistance = 1200;
    /// <summary>
    /// 弱点距离权重
    /// </summary>
    public int WeaknessDistanceWeight = 1;
    public int Leve_Aggressivity = 1;//攻击等级
    public int Leve_Defense = 1;//防御等级
    public int Leve_Speed = 1;//速度等级
    public int Leve_Coin = 1;//金币等级


    //加载界面要跳转的场景
    public string scene = "Loading";
    void Awake()
    {
        _InitPlayerAttributesStrut = this;
    }
    // Update is called once per frame
    void Update()
    {
        if (is_AnimEnd == true && is_DataEnd == true)
        {
            SceneManager.LoadScene(scene);
            is_AnimEnd = false;
            is_DataEnd = false;
        }
    }
}
