/*
 * Loads LevelConfigure.json once into a static field shared across scenes, which LevelConfigures
 * reads. Android reads streaming assets through a WWW coroutine; other platforms read
 * synchronously through Json.ReadFile. Empty content leaves the field null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReaLevelConfigure : MonoBehaviour
{
    public static LevelConfigure gLevelConfigure = null;

    // Use this for initialization
    void Start ()
    {
        ReadLevelConfigureData();
    }
    
    /// <summary>
    /// 读取关卡配置表数据
    /// </summary>
    private void ReadLevelConfigureData()
    {
        // Skips reloading when an earlier scene already filled the static field.
        if (gLevelConfigure == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(ReadLevelConfigure_Android());
            }
            else
            {
                string strContent = Json.ReadFile("Json/LevelConfigure.json", string.Empty);
                if (strContent.Length > 0)
                {
                    gLevelConfigure = JsonUtility.FromJson<LevelConfigure>(strContent);
                }
            }
        }
    }

    /// <summary>
    /// 安卓获取关卡配置表
    /// </summary>
    /// <returns></returns>
    IEnumerator ReadLevelConfigure_Android()
    {
        string path = Application.streamingAssetsPath + "/Json/LevelConfigure.json";
        WWW www = new WWW(path);
        yield return www;
        string FileContent = www.text;
        if (FileContent.Length > 0)
        {
            if (gLevelConfigure != null)
            {
                // Empties the old list before replacing the reference, so any holder of the old
                // object sees no levels.
                gLevelConfigure.gLevelConfigure.Clear();
            }

            Debug.Log("FileContent" + FileContent);
            gLevelConfigure = JsonUtility.FromJson<LevelConfigure>(FileContent);
        }
    }
}
