/*
 * Loads AI level weights from Json/AILevel.json into a static AILevel shared by every instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AILevel
{
    public List<AILevelData> gAILevel;

}
[System.Serializable]
public class AILevelData
{
    public int Level_ID;//ID
    public int OutCome;//操作状态编号

    public int strongstate2;//强势状态2权重
    public int strongstate1;//强势状态1权重
    public int strongstate0;//强势状态0权重
    public int weakstate1;//弱势状态1权重
    public int weakstate2;//弱势状态2权重
}
public class ReadAILevel : MonoBehaviour
{

    /// <summary>
    /// The null check means the file is loaded only once. An empty file leaves this null, so it is
    /// tried again next time.
    /// </summary>
    public static AILevel gAILevel = null;

    void Awake()
    {
        ReadgAILevel();
    }
    void ReadgAILevel()
    {
        //从数据文件中读数据
        if (gAILevel == null)
        {
            // On Android the streaming assets path is read through WWW in a coroutine. Until that
            // finishes, gAILevel stays null after Awake.
            if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(ReadAILevel_Android());
            }
            else
            {
                // An empty result leaves gAILevel null.
                string FileContent = Json.ReadFile("Json/AILevel.json", string.Empty);
                if (FileContent.Length > 0)
                {
                    gAILevel = JsonUtility.FromJson<AILevel>(FileContent);
                }
            }
        }
    }
    IEnumerator ReadAILevel_Android()
    {
        string path = Application.streamingAssetsPath + "/Json/AILevel.json";
        WWW www = new WWW(path);
        yield return www;
        string FileContent = www.text;
        if (FileContent.Length > 0)
        {
            gAILevel = JsonUtility.FromJson<AILevel>(FileContent);
        }
    }
}
