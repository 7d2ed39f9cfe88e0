/*
 * Loads LevelLoadData.json once into a static field, then marks InitPlayerAttributesStrut's data
 * as ready. Android loads through a WWW coroutine; other platforms load synchronously through
 * Json.ReadFile. SelectNowScene maps DataManger.Scene_Index to a scene name through this data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReadLevelLoadData : MonoBehaviour
{
    public static LevelLoadData gLevelData = null;
    // Use this for initialization
    void Start ()
    {
        ReadLevelLoadDataFile();
    }

    /// <summary>
    /// 读取关卡加载数据
    /// </summary>
    private void ReadLevelLoadDataFile()
    {
        if (gLevelData == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(ReadLevelLoadData_Android());
            }
            else
            {
                string strContent = Json.ReadFile("Json/LevelLoadData.json", string.Empty);
                if (strContent.Length > 0)
                {
                    gLevelData = JsonUtility.FromJson<LevelLoadData>(strContent);
                    // Set only after a non-empty parse, so an empty file leaves the flag false.
                    InitPlayerAttributesStrut._InitPlayerAttributesStrut.is_DataEnd = true;
                }
            }
        }
    }

    /// <summary>
    /// 安卓获取关卡加载数据
    /// </summary>
    /// <returns></returns>
    IEnumerator ReadLevelLoadData_Android()
    {
        string path = Application.streamingAssetsPath + "/Json/LevelLoadData.json";
        WWW www = new WWW(path);
        yield return www;
        string FileContent = www.text;
        if (FileContent.Length > 0)
        {
            gLevelData = JsonUtility.FromJson<LevelLoadData>(FileContent);
            InitPlayerAttributesStrut._InitPlayerAttributesStrut.is_DataEnd = true;
        }
    }

    /// <summary>
    /// Returns the first Level_Name whose index matches. It returns null when the data is not
    /// loaded yet or no index matches.
    /// </summary>
    public static string SelectNowScene()
    {
        if (gLevelData == null)
        {
            return null;
        }

        for (int i = 0; i < gLevelData.gLevelData.Count; i++)
        {
            if (gLevelData.gLevelData[i].Level_Index == DataManger.Scene_Index)
            {
                return gLevelData.gLevelData[i].Level_Name;
            }
        }
        return null;
    }
}
