/*
 * Keeps the order of the level scenes as a rotating list built from the level load table, along
 * with the name of the scene running now.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 场景行为：当前场景与关卡场景轮换顺序
/// </summary>
public static class SceneController
{
    public static string CurrentRunScene;
    private static List<string> m_SceneName;

    //关卡加载表中的场景，按表中顺序（首次使用时读取）
    public static List<string> SceneName
    {
        get
        {
            if (m_SceneName == null)
            {
                // Read from the table on first access, so the table must be loaded before then;
                // later changes to the table are not seen.
                m_SceneName = ReadLevelLoadData.gLevelData.gLevelData.Select(l => l.Level_Name).ToList();
            }
            return m_SceneName;
        }
    }

    /// <summary>
    /// 把第一个场景移到最后
    /// </summary>
    public static void ChangeSceneName()
    {
        // A, B, C becomes A, B, C, A and then B, C, A. An empty list throws here.
        SceneName.Add(SceneName[0]);
        SceneName.RemoveAt(0);
    }
}
