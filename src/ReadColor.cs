/*
 * Loads the role color table from Json/RoleColor.json into a static cache shared by every
 * instance, and picks a random face index at startup. The file is read only while the cache is
 * empty; RoleColorStruct and its nested classes give the shape JsonUtility fills.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using UnityEngine;

public class ReadColor : MonoBehaviour
{
    public static int RandomFaceIndex=0;
    public static RoleColorStruct gRoleColor = null;
    // Start is called before the first frame update
    void Start()
    {
        //面部表情随机
        if (Random.Range(0,2)==0)
        {
            // The int range excludes 2, so each branch has even odds; RandomFaceIndex ends as 0 or
            // 2, never 1.
            RandomFaceIndex = 0;
        }
        else
        {
            RandomFaceIndex = 2;
        }
        ReadRoleColorData();
    }

    //读取模型颜色文件
    private void ReadRoleColorData()
    {
        if (gRoleColor == null)
        {
            // On Android streaming assets sit inside the package and are fetched with WWW rather
            // than a file read, so the cache fills only after the coroutine finishes.
            if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(ReadRoleColor_Android());
            }
            else
            {
                string FileContent = Json.ReadFile("Json/RoleColor.json", string.Empty);
                // Empty content leaves the cache null, so a later Start tries again.
                if (FileContent.Length > 0)
                {
                    gRoleColor = JsonUtility.FromJson<RoleColorStruct>(FileContent);
                }
            }
        }
    }
    //安卓读取文件
    IEnumerator ReadRoleColor_Android()
    {
        string path = Application.streamingAssetsPath + "/Json/RoleColor.json";
        WWW www = new WWW(path);
        yield return www;
        string FileContent = www.text;
        if (FileContent.Length > 0)
        {
            if (gRoleColor != null)
            {
                gRoleColor.gRoleColor.Clear();
            }
            Debug.Log("FileContent"+ FileContent);
            gRoleColor = JsonUtility.FromJson<RoleColorStruct>(FileContent);
        }
    }

}
//schema
[System.Serializable()]
public class RoleColorStruct
{
    /// <summary>
    /// JsonUtility matches public field names to JSON keys, so renaming these fields changes the
    /// expected file format.
    /// </summary>
    public List<RoleColors> gRoleColor;
}

[System.Serializable()]
public class RoleColors
{
    public List<FaceColors> gFaceColor;
    public List<BodyColors> gBodyColor;
}
[System.Serializable()]
public class BodyColors
{
    public int Color_ID;//身体颜色 - ID
    public string Color;//值
}

[System.Serializable()]
public class FaceColors
{
    public int Color_ID;//脸部颜色 - ID
    public int FaceMaterial_ID;//脸部材质     //1普通表情，2微笑，3哭泣，4生气
    public string Color;//值
}
