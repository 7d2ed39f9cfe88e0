/*
 * Loads achievement levels from Json/Achievement.json into the static gAchievementData in Start,
 * once for all instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementData
{
    public List<AchievementDataGrade> gAchievementData; 
}
[System.Serializable]
public class AchievementDataGrade
{
    public int Level_ID; //成就等级
    public int Level_Count; //成就数量
    public int Level_Condition; //达成条件,//磨刀数目
}
public class ReadAchievementData : MonoBehaviour
{
    public static AchievementData gAchievementData = null;
    void Start()
    {
        ReadAchievementDataFile();
    }
    private void ReadAchievementDataFile()
    {
        // Loads only while nothing is cached. An empty file leaves it null, so a later Start tries
        // again.
        if (gAchievementData == null)
        {
            // Android reads the streaming asset through WWW in a coroutine, so the data arrives
            // some frames after Start.
            if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(ReadAchievementData_Android());
            }
            else
            {
                // An empty string means no data was read, and nothing is stored.
                string FileContent = Json.ReadFile("Json/Achievement.json", string.Empty);
                if (FileContent.Length > 0)
                {
                    gAchievementData = JsonUtility.FromJson<AchievementData>(FileContent);
                }
            }
        }
    }
    IEnumerator ReadAchievementData_Android()
    {
        string path = Application.streamingAssetsPath + "/Json/Achievement.json";
        WWW www = new WWW(path);
        yield return www;
        string FileContent = www.text;
        if (FileContent.Length > 0)
        {
            gAchievementData = JsonUtility.FromJson<AchievementData>(FileContent);
        }
    }
}
