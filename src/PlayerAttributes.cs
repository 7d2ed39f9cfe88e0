/*
 * Persists the player's attribute set as one encrypted JSON file in
 * Application.persistentDataPath. On Start the file is either created from the current values held
 * by InitPlayerAttributesStrut or read back into the static gPlayerAttributes. On reading,
 * RSAEncryption.Decipher is tried first, and the raw text is parsed as plain JSON when that
 * throws. PlayerAttributesDataSave snapshots the in-scene values into gPlayerAttributes, and
 * SavePuzzleData writes that snapshot out, so saving the current values means calling them in that
 * order. PlayerAttributes wraps a list because JsonUtility cannot serialize a bare list at the top
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
[System.Serializable]
public class PlayerAttributes
{
    /// <summary>
    /// PlayerAttributesDataSave builds this list with a single entry.
    /// </summary>
    public List<PlayerAttributesData> gPlayerAttributes;
}
/// <summary>
/// Mirrors the fields of InitPlayerAttributesStrut; JsonUtility matches fields by name, so a field
/// renamed here loads as its default from files saved before the rename.
/// </summary>
[System.Serializable]
public class PlayerAttributesData
{
    /// <summary>
    /// 玩家体积
    /// </summary>
    public int PlayerVolume;
    /// <summary>
    /// 体积权重  百分比——————游戏中计算：已吸取的物品累积总额/此值  超过自身布丁大小时，自身大小变化物理意义是借助
    /// </summary>
    public int PlayerVolumeWeight;
    /// <summary>
    /// 基础攻击力
    /// </summary>
    public float PlayerAggressivity;
    /// <summary>
    /// 攻击权重 百分比——————游戏中计算：当前体积/此值     攻击
    /// </summary>
    public int PlayerAggressivityWeight;
    /// <summary>
    ///基础防御力
    /// </summary>
    public float PlayerDefenses;
    /// <summary>
    /// 防御权重  百分比——————游戏中计算：布丁时间/此值
    /// </summary>
    public int PlayerDefensesWeight;
    /// <summary>
    /// 基础速度
    /// </summary>
    public float PlayerSpeed;
    /// <summary>
    /// 速度权重   百分比——————游戏中计算：布丁时间/此值
    /// </summary>
    public int PlayerSpeedWeight;
    /// <summary>
    /// 受力距离  物理系统————给游戏物体设置刚体的参数，作用力可用距离，射线检测范围
    /// </summary>
    public int RepelDistance;
    /// <summary>
    /// 受力距离权重  
    /// </summary>
    public int RepelDistanceWeight;
    /// <summary>
    /// 侧边距离  物理系统——————给游戏物体设置刚体的参数，作用力可用距离，射线检测范围
    /// </summary>
    public int SideDistance;
    /// <summary>
    /// 侧边距离权重    百分比 相关侧边布丁吸取操作
    /// </summary>
    public int SideDistanceWeight;
    /// <summary>
    /// 弱点距离    物理系统——————给游戏物体设置刚体的参数，作用力可用距离，射线检测范围
    /// </summary>
    public int WeaknessDistance;
    /// <summary>
    /// 弱点距离权重
    /// </summary>
    public int WeaknessDistanceWeight;
    public int Leve_Aggressivity;//攻击等级
    public int Leve_Defense;//防御等级
    public int Leve_Speed;//速度等级
    public int Leve_Coin;//金币等级

}
/// <summary>
/// 玩家属性设置
/// 与lua交互
/// 权重 倍率
/// </summary>
public class ReadPlayerAttributes : MonoBehaviour
{
    public static ReadPlayerAttributes _ReadPlayerAttributes = null;
    /// <summary>
    /// Static, so loaded data is shared by all users; it stays null until a read or a save snapshot
    /// fills it.
    /// </summary>
    public static PlayerAttributes gPlayerAttributes;
    // Use this for initialization
    void Start()
    {
        _ReadPlayerAttributes = this;
        DontDestroyOnLoad(this.gameObject);
        // Creating a missing file calls PlayerAttributesDataSave, which reads
        // InitPlayerAttributesStrut._InitPlayerAttributesStrut; that singleton is set in Awake,
        // which Unity runs before Start for objects loaded with the scene.
        WriteFileByLine(Application.persistentDataPath, "/PlayerAttributesData.json");//文件加密处理过
    }
    /// <summary>
    /// 读取玩家属性
    /// </summary>
    private void ReadPlayerAttributesDta()
    {
        // Reads only when nothing is loaded yet, so data already in memory is kept.
        if (gPlayerAttributes == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the file is fetched through WWW in a coroutine, so gPlayerAttributes
                // is filled later, not before this method returns.
                StartCoroutine(ReadPlayerAttributes_Android());
            }
            else
            {
                //json包含 解密
                string json = Json.ReadFile("PlayerAttributesData.json", Application.persistentDataPath); // 获得文件数据
                // An empty file leaves gPlayerAttributes null.
                if (json.Length > 0)
                {
                    // If deciphering or parsing the deciphered text throws, the text is treated as
                    // unencrypted JSON and parsed as it is.
                    try
                    {
                        //解密
                        string d_json = RSAEncryption.Decipher(json);
                        gPlayerAttributes = JsonUtility.FromJson<PlayerAttributes>(d_json);
                    }
                    catch
                    {
                        gPlayerAttributes = JsonUtility.FromJson<PlayerAttributes>(json);
                    }
                }
            }
        }
      
    }
    /// <summary>
    /// 安卓平台读取玩家属性
    /// </summary>
    private IEnumerator ReadPlayerAttributes_Android()
    {
        string path = "file://" + Application.persistentDataPath + "/PlayerAttributesData.json";
        Debug.Log("主角读取path:" + path);
        WWW www = new WWW(path);
        yield return www;
        // On error only a log line is written, and gPlayerAttributes keeps its previous value.
        if (www.error != null)
        {
            Debug.Log("WWWError:" + www.error);
        }
        else
        {
            string json = www.text;
            Debug.Log("FileContent：" + json);
            if (json.Length > 0)
            {
                if (gPlayerAttributes != null)
                {
                    gPlayerAttributes.gPlayerAttributes.Clear();
                }
                try
                {
                    //解密
                    string d_json = RSAEncryption.Decipher(json);
                    gPlayerAttributes = JsonUtility.FromJson<PlayerAttributes>(d_json);
                }
                catch
                {
                    gPlayerAttributes = JsonUtility.FromJson<PlayerAttributes>(json);
                }
            }
        }
    }
    /// <summary>
    /// 玩家属性保存
    /// </summary>
    public void PlayerAttributesDataSave()
    {
        // Builds a fresh wrapper rather than editing the loaded one, so any further entries in a
        // loaded list are dropped.
        PlayerAttributes playerAttributes = new PlayerAttributes();
        playerAttributes.gPlayerAttributes = new List<PlayerAttributesData>();
        PlayerAttributesData playerAttributesData = new PlayerAttributesData();
        playerAttributesData.PlayerAggressivity = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerAggressivity;
        playerAttributesData.PlayerAggressivityWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerAggressivityWeight;
        playerAttributesData.PlayerDefenses = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerDefenses;
        playerAttributesData.PlayerDefensesWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerDefensesWeight;
        playerAttributesData.PlayerSpeed = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerSpeed;
        playerAttributesData.PlayerSpeedWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerSpeedWeight;
        playerAttributesData.PlayerVolume = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerVolume;
        playerAttributesData.PlayerVolumeWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.PlayerVolumeWeight;
        playerAttributesData.RepelDistance = InitPlayerAttributesStrut._InitPlayerAttributesStrut.RepelDistance;
        playerAttributesData.RepelDistanceWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.RepelDistanceWeight;
        playerAttributesData.SideDistance = InitPlayerAttributesStrut._InitPlayerAttributesStrut.SideDistance;
        playerAttributesData.SideDistanceWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.SideDistanceWeight;
        playerAttributesData.WeaknessDistance = InitPlayerAttributesStrut._InitPlayerAttributesStrut.WeaknessDistance;
        playerAttributesData.WeaknessDistanceWeight = InitPlayerAttributesStrut._InitPlayerAttributesStrut.WeaknessDistanceWeight;
        //==========
        playerAttributesData.Leve_Aggressivity = InitPlayerAttributesStrut._InitPlayerAttributesStrut.Leve_Aggressivity;
        playerAttributesData.Leve_Defense = InitPlayerAttributesStrut._InitPlayerAttributesStrut.Leve_Defense;
        playerAttributesData.Leve_Speed = InitPlayerAttributesStrut._InitPlayerAttributesStrut.Leve_Speed;
        playerAttributesData.Leve_Coin = InitPlayerAttributesStrut._InitPlayerAttributesStrut.Leve_Coin;

        //==========
        playerAttributes.gPlayerAttributes.Add(playerAttributesData);
        // Only replaces the in-memory copy; nothing reaches disk until SavePuzzleData runs.
        gPlayerAttributes = playerAttributes;
    }
    /// <summary>
    /// 保存对象集
    /// </summary>
    public void SavePuzzleData()
    {
        // Same path as the readers use, so the next read returns what is written here.
        string path = Application.persistentDataPath + "/PlayerAttributesData.json";
        FileInfo file = new FileInfo(path);
        // CreateText truncates an existing file, so each save fully replaces the previous
        // contents.
        StreamWriter sw = file.CreateText();
        string json = JsonUtility.ToJson(gPlayerAttributes); // 转换成json格式
                                                               //转成可见的字符串
        string en_json = RSAEncryption.Encrypt(json);
        // Only the encrypted text is written, so files saved here go through the Decipher path
        // when read.
        sw.Write(en_json); // 写入文件中
        sw.Close();
        sw.Dispose();
    }

    public void WriteFileByLine(string file_path, string file_name)
    {
        // 若文件不存在就创建一个， 使用File.CreateText得到 StreamWriter 对象， 之后需要将其关闭
        if (!File.Exists(file_path + file_name))
        {
			// First launch: the new file is seeded with the values currently set on
			// InitPlayerAttributesStrut, and the snapshot also fills gPlayerAttributes, so no read
			// is needed.
			StreamWriter writeIn = File.CreateText(file_path + file_name); // 返回内容为空的一个新文件
            Debug.Log("path" + file_path + file_name);
            PlayerAttributesDataSave();
            string data = JsonUtility.ToJson(gPlayerAttributes);
            string en_data = RSAEncryption.Encrypt(data);
            
            writeIn.Write(en_data);
            writeIn.Close();
            writeIn.Dispose();
            Debug.Log("文件创建成功！");
        }
        else
        {
            // Existing file: it is loaded into gPlayerAttributes instead of being overwritten.
            ReadPlayerAttributesDta();
        }

    }
   
}
