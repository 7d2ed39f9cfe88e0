using UnityEngine;
using System.IO;
public class CreatTextDataFile : MonoBehaviour
{
    //当前的角色等级
    int level = 1;
    //成长系数
    float attackWeight = 0.022f;
    float defendWeight = 0.01f;
    //攻击力
    float attack = 20;
    //防御值
    float defend = 10;
    #region Title:主角能够进入排斥力的移动速度和排斥区域大小计算
    //移动速度（每秒，与当前属性关联）
    float speed = 4f;
    /// <summary> 
    /// 主角能够进入排斥力的最大排斥距离（约数，由当前自身的状态确定）
    /// </summary>  
    float RepelDistance = 800f;
    /// <summary>
    /// 主角能够自动被吸引近距离（当距离这个范围，被侦测到，即被瞬间吸引到内部）
    /// </summary>
    float WeaknessDistance = 450;
    //攻击力的武力值字符串
    string attackStr = string.Empty;
    //防御力的武力值字符串
    string defendStr = string.Empty;
    //移动速度的武力值字符串
    string speedStr = string.Empty;
    /// <summary>
    /// 排斥距离的武力值字符串
    /// </summary>
    string RepelDistanceStr = string.Empty;
    /// <summary>
    /// 主角能够自动被吸引近距离的武力值字符串
    /// </summary>
    string WeaknessDistanceStr = string.Empty;
    #endregion
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 创建一个新的带有角色资料的文本 （有：攻击力，防御力，移动速度，排斥距离）
    /// </summary>
    void CreatText(string attack, string defend, string speed, string Repelstr)
    {
        FileStream fs = new FileStream(Application.dataPath + "/StreamingAssets/test.txt", FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        //开始写入
        sw.Write(attack + "-");
        //换行
        sw.WriteLine();
        sw.Write(defend + "-");
        sw.WriteLine();
        sw.Write(speed + "-");
        sw.WriteLine();
        sw.Write(Repelstr + "-");
        //关闭流
        sw.Close();
        sw.Dispose();
    }
    //创建一个决定排斥力地图行为的文本  攻击力 15级  防御 15 级 r = 800 + 2（攻击力-防御力）
    void CreatnewText()
    {
        FileStream fs = new FileStream(Application.dataPath + "/StreamingAssets/distance.txt", FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        //计算全部排斥域
        for (int attackgrade = 2; attackgrade < 17; attackgrade++)
        {
            //方程功能递推
            attack = attack + attackWeight * attackgrade * attack;
            //防御力
            for (int defend_grade = 2; defend_grade < 17; defend_grade++)
            {
                defend = defend + defendWeight * defend_grade * defend;
                //基础强化值
                RepelDistance = 800 + 2 * (attack - defend);
                //转为字符串
                RepelDistanceStr = RepelDistanceStr + RepelDistance + "—";
            }
            //检查数据差值
            Debug.Log(attack - defend);
            //防御值清空
            defend = 10;
            //文件流写入战斗力数据 当前行数据
            sw.Write(RepelDistanceStr);
            sw.WriteLine();
            // 清空被排斥域强化值
            RepelDistanceStr = string.Empty;

        }
        //关闭流
        sw.Close();
        sw.Dispose();
    }
}
