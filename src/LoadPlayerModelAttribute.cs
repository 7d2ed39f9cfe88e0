/*
 * Loads the player model table and the color table from StreamingAssets JSON in Start. It also
 * keeps the list of unlocked skins in an encrypted file under persistentDataPath. Both tables load
 * in coroutines, so PlayerModelStaticDataList and ModelColorsDic are only set once each coroutine
 * resumes after its yield. The unlock file is read once in Start and created with a default entry
 * if absent. UpdateAchievedSkinData appends a skin and rewrites the whole file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System;

public class LoadPlayerModelAttribute : MonoBehaviour
{
    public static LoadPlayerModelAttribute _instace;
    //从static表读取到的原始数据存储
    public List<PlayerAttributeDataStruct> PlayerModelStaticDataList;
    //颜色表读取的数据存储
    public Dictionary<string, Dictionary<string, List<string>>> ModelColorsDic;
    /// <summary>
    /// 已解锁皮肤数据
    /// </summary>
    public List<AchievedSkinDataStruct> achievedSkinDataStructs;
    void Awake()
    {
        _instace = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
        // The table coroutines are started first; the unlock file is then read synchronously.
        LoadStaticPlayerModelJson();
        string AchievedPlayerSkinData = LoadJsonFromFile("AchievedSkinData.json");
        // A null or empty result keeps the list already held; on a first run that is the default
        // list FirstCreateAchievedSkinData just made.
        if (AchievedPlayerSkinData != null && AchievedPlayerSkinData != string.Empty)
        {
            achievedSkinDataStructs = JsonConvert.DeserializeObject<List<AchievedSkinDataStruct>>(AchievedPlayerSkinData);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 加载static表格
    /// </summary>
    void LoadStaticPlayerModelJson()
    {
        string path = Application.streamingAssetsPath + "/Json/PlayerModelAttribute.json";
        string pathColor = Application.streamingAssetsPath + "/Json/ColorConfig.json";

        StartCoroutine(StartReadStaticPlayerModelDataJsonFile(path));
        StartCoroutine(StartReadStaticPlayerModelColorJsonFile(pathColor));
    }
    IEnumerator StartReadStaticPlayerModelDataJsonFile(string path)
    {
        WWW www = new WWW(path);
        while (!www.isDone)
        {
            
        }

        // Yields once, then reads the text on resume.
        yield return www.text;
        //check the file
        if (www.error == null)
        {
            //read file and print it
            string data = www.text;
            // An empty file is only logged, and the list stays as it was.
            if (data == null || data == string.Empty)
            {
                Debug.LogError("PlayerModelAttribute.json文件为空");
            }
            else
            {
                PlayerModelStaticDataList = JsonConvert.DeserializeObject<List<PlayerAttributeDataStruct>>(data);
                Debug.Log("PlayerModelStaticDataList表中初始读取到" + PlayerModelStaticDataList.Count + "条数据。");
            }
        }
        else
        {
            Debug.LogError("PlayerModelAttribute.json文件加载出错");
            Debug.Log(www.error);
        }
    }

    IEnumerator StartReadStaticPlayerModelColorJsonFile(string path)
    {
        WWW www = new WWW(path);
        while (!www.isDone)
        {

        }

        yield return www.text;
        //check the file
        if (www.error == null)
        {
            //read file and print it
            string data = www.text;
            if (data == null || data == string.Empty)
            {
                Debug.LogError("ColorConfig.json文件为空");
            }
            else
            {
                // Expects an object of model IDs, each holding an object of color IDs that map to
                // arrays of hex strings.
                ModelColorsDic = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, List<string>>>>(data);
                Debug.Log("ColorConfig表中初始读取到" + ModelColorsDic.Count + "条数据。");
            }
        }
        else
        {
            Debug.LogError("ColorConfig.json文件加载出错");
            Debug.Log(www.error);
        }
    }
    /// <summary>
    /// Returns the output of RSAEncryption.Decipher when it is non-empty. If Decipher throws, the
    /// raw file text is returned instead, so an unencrypted file still loads. A missing file
    /// creates the default unlock file and returns null, and an empty result also returns null.
    /// </summary>
    public string LoadJsonFromFile(string filename)
    {
        if (!System.IO.File.Exists(Application.persistentDataPath + "/" + filename))
        {
            Debug.Log("文件不存在");
            FirstCreateAchievedSkinData();
            return null;
        }
        Debug.Log(" LoadJsonFromFile pathfile : " + Application.persistentDataPath + "/" + filename);
        System.IO.StreamReader reader = new System.IO.StreamReader(Application.persistentDataPath + "/" + filename);
        //所读取到的数据
        String fileText = reader.ReadToEnd();
        try
        {
            //读出来并解密
            string decrypted = RSAEncryption.Decipher(fileText);
            if (decrypted.Length > 0)
            {
                reader.Dispose();
                reader.Close();
                Debug.Log("皮肤数据读取成功");
                return decrypted;
            }
            else
            {
                Debug.Log("皮肤数据文件内无数据");
                reader.Close();
                return null;
            }
        }
        catch
        {
            if (fileText.Length > 0)
            {
                reader.Dispose();
                reader.Close();
                Debug.Log("皮肤数据读取成功");
                return fileText;
            }
            else
            {
                Debug.Log("皮肤数据文件内无数据");
                reader.Close();
                return null;
            }
        }
    }
    /// <summary>
    /// 第一次创建，创建AchievedSkinDataStruct数据
    /// </summary>
    public void FirstCreateAchievedSkinData()
    {
        // Seeds the list with Player_1 and Color1, serializes it with Json.NET, encrypts it and
        // overwrites AchievedSkinData.json.
        AchievedSkinDataStruct achievedSkinDataStruct = new AchievedSkinDataStruct();
        achievedSkinDataStruct.PlayerModelID = "Player_1";
        achievedSkinDataStruct.PlayerColorID = "Color1";
        achievedSkinDataStructs = new List<AchievedSkinDataStruct>();
        achievedSkinDataStructs.Add(achievedSkinDataStruct);
        string json = JsonConvert.SerializeObject(achievedSkinDataStructs);
        string en_json = RSAEncryption.Encrypt(json);
        string FilePath = Application.persistentDataPath + "/AchievedSkinData.json";
        System.IO.File.WriteAllText(FilePath, en_json, System.Text.Encoding.Default);
        Debug.Log("AchievedSkinData.json第一次创建成功:" + FilePath);
    }
    /// <summary>
    /// 修改存储在本地的皮肤解锁数据
    /// </summary>
    public void UpdateAchievedSkinData(string SkinID,string ColorID)
    {
        // Appends without checking for an existing entry, so storing the same skin twice keeps two
        // entries. The whole list is re-encrypted and replaces the file, which needs
        // achievedSkinDataStructs to be non-null.
        AchievedSkinDataStruct achievedSkinDataStruct = new AchievedSkinDataStruct();
        achievedSkinDataStruct.PlayerModelID = SkinID;
        achievedSkinDataStruct.PlayerColorID = ColorID;
        achievedSkinDataStructs.Add(achievedSkinDataStruct);
        string json = JsonConvert.SerializeObject(achievedSkinDataStructs);
        string en_json = RSAEncryption.Encrypt(json);
        string FilePath = Application.persistentDataPath + "/AchievedSkinData.json";
        System.IO.File.WriteAllText(FilePath, en_json, System.Text.Encoding.Default);
        Debug.Log("AchievedSkinData.json皮肤数据更新成功:" + FilePath);
    }
}
