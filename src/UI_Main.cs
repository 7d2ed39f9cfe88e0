/*
 * Gives the level UI's canvas, camera, and the parents of the head labels and coin numbers one
 * static access point, set in Awake.
 */
using UnityEngine;

/// <summary>
/// 关卡UI根节点：画布、UI相机、头顶信息和金币数字的父节点
/// </summary>
public class UI_Main : MonoBehaviour
{
    public static UI_Main Instance;
    public Canvas uiCanvas;
    public Camera UICamera;
    public RectTransform HeadInfoRoot;
    public Transform CoinNumberRoot;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 清除头顶的名字
    /// </summary>
    public void ClearName()
    {
        // Counts down from the last child, so each index still refers to an existing child while
        // the loop runs.
        for (int i = HeadInfoRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(HeadInfoRoot.GetChild(i).gameObject);
        }
    }
}
