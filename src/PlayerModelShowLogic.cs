/*
 * Shows one player model among this object's children, each named by model ID, and colors its
 * materials from LoadPlayerModelAttribute.ModelColorsDic. The switch methods hide all children,
 * show the named one and register it with UI_RoleControl; Start does the same for the applied
 * DataManger skin. Player_1 keeps its materials on a MeshRenderer at MeshAnimController/mesh, and
 * other models use a SkinnedMeshRenderer on a child of mesh named like the model. Material i gets
 * the i-th hex string of the chosen color, so each list needs as many entries as the model has
 * materials.
 */
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;

public class PlayerModelShowLogic : MonoBehaviour
{
    public static PlayerModelShowLogic _instance;
    /// <summary>
    /// The model last switched to or recolored; the color loops read its materials.
    /// </summary>
    public GameObject CurrentSelectSkinModel;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        
        for (int i = 0; i < transform.childCount; i++)
        {
            // The child named after the applied skin is shown and colored with the applied color;
            // every other child is hidden.
            if (transform.GetChild(i).gameObject.name == DataManger.CurrentSelectSkinID)
            {
                CurrentSelectSkinModel = transform.GetChild(i).gameObject;
                transform.GetChild(i).gameObject.SetActive(true);
                ///修改到对应的颜色
                if (DataManger.CurrentSelectSkinID == "Player_1")
                {
                    Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;
                    for (int j = 0; j < materials.Length; j++)
                    {
                        // Index j walks the material slots: with 3 materials, entries 0, 1 and 2
                        // of the color's list are used and any extra entries are ignored.
                        string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[DataManger.CurrentSelectSkinID][DataManger.CurrentSelectColorID][j];
                        materials[j].SetColor("_Color", HexToColor(colorHex));
                    }
                }
                else
                {
                    Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").Find(DataManger.CurrentSelectSkinID).GetComponent<SkinnedMeshRenderer>().materials;
                    for (int j = 0; j < materials.Length; j++)
                    {
                        string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[DataManger.CurrentSelectSkinID][DataManger.CurrentSelectColorID][j];
                        materials[j].SetColor("_Color", HexToColor(colorHex));
                    }
                }
               
                // UI_RoleControl receives the shown model's transform and object.
                UI_RoleControl._UI_RoleControl.Player = transform.GetChild(i);
                UI_RoleControl._UI_RoleControl.Player_ColorObj = transform.GetChild(i).gameObject;
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 切换人物模型
    /// </summary>
    public void ChangePlayerModelAndColor(string ModelID)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        // transform.Find looks only at direct children, so ModelID must exactly match a child name
        // or this throws.
        transform.Find(ModelID).gameObject.SetActive(true);
        UI_RoleControl._UI_RoleControl.Player = transform.Find(ModelID);
        UI_RoleControl._UI_RoleControl.Player_ColorObj = transform.Find(ModelID).gameObject;
        DataManger.CurrentSelectPlayer = transform.Find(ModelID).gameObject;
        CurrentSelectSkinModel = transform.Find(ModelID).gameObject;
        ///修改到对应的颜色
        if (ModelID == "Player_1")
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;
            for (int i = 0;i < materials.Length;i ++)
            {
                // The color comes from GetLastData.LastColorID, the last clicked color, so
                // UnlockSkin shows the new skin in that color.
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID][GetLastData._instance.LastColorID][i];
                materials[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
        else
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").Find(ModelID).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID][GetLastData._instance.LastColorID][i];
                materials[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
    }
    /// <summary>
    /// 预览模型--以默认颜色1刷新模型
    /// </summary>
    /// <param name="ModelID"></param>
    public void PreviewSkin(string ModelID)
    {
        // Works like ChangePlayerModelAndColor but always uses Color1, so every model's color
        // table needs a Color1 entry.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.Find(ModelID).gameObject.SetActive(true);
        UI_RoleControl._UI_RoleControl.Player = transform.Find(ModelID);
        UI_RoleControl._UI_RoleControl.Player_ColorObj = transform.Find(ModelID).gameObject;
        DataManger.CurrentSelectPlayer = transform.Find(ModelID).gameObject;
        CurrentSelectSkinModel = transform.Find(ModelID).gameObject;
        ///修改到对应的颜色
        if (ModelID == "Player_1")
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID]["Color1"][i];
                materials[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
        else
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").Find(ModelID).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID]["Color1"][i];
                materials[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
    }
    /// <summary>
    /// 切换颜色--不切换Model
    /// </summary>
    /// <param name="ModelID"></param>
    /// <param name="ColorID"></param>
    public void ChangeSkinColor(string ModelID, string ColorID)
    {
        // Recolors without changing which child is active; the model is found by name even while
        // it is hidden.
        CurrentSelectSkinModel = transform.Find(ModelID).gameObject;
        ///修改到对应的颜色
        if (ModelID == "Player_1")
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID][ColorID][i];
                materials[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
        else
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").Find(ModelID).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID][ColorID][i];
                materials[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
    }
    /// <summary>
    /// 恢复上次选中Model模型和颜色
    /// </summary>
    /// <param name="ModelID"></param>
    /// <param name="ColorID"></param>
    public void RestoreSkinAndColor(string ModelID, string ColorID)
    {
        // Called when the screen closes to rebuild the applied skin and color from DataManger.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.Find(ModelID).gameObject.SetActive(true);
        UI_RoleControl._UI_RoleControl.Player = transform.Find(ModelID);
        UI_RoleControl._UI_RoleControl.Player_ColorObj = transform.Find(ModelID).gameObject;
        DataManger.CurrentSelectPlayer = transform.Find(ModelID).gameObject;
        CurrentSelectSkinModel = transform.Find(ModelID).gameObject;
        ///修改到对应的颜色
        if (ModelID == "Player_1")
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID][ColorID][i];
                // Sets Material.color, the material's main color, where the other methods set
                // _Color by name.
                materials[i].color = HexToColor(colorHex);
            }
        }
        else
        {
            Material[] materials = CurrentSelectSkinModel.transform.Find("MeshAnimController").Find("mesh").Find(ModelID).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < materials.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[ModelID][ColorID][i];
                materials[i].color = HexToColor(colorHex);
            }
        }
    }


    /// <summary>
    /// 将16进制颜色值类型转换为 Unity 中的颜色类型（范围为0到1："ff7d7dff"）
    /// </summary>
    /// <param name="hex"></param>
    /// <returns></returns>
    public Color HexToColor(string hex)
    {
        // Expects at least eight hex digits, RRGGBBAA, with no leading #. A shorter string makes
        // Substring throw, and non-hex digits make Parse throw. For ff7d7dff: r = 255 gives 1, g =
        // b = 125 give about 0.49, and a = 255 gives 1.
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

        float rFloat = r / 255f;
        float gFloat = g / 255f;
        float bFloat = b / 255f;
        float aFloat = a / 255f;

        return new Color(rFloat, gFloat, bFloat, aFloat);
    }

    /// <summary>
    /// Returns the name of the first active child, or an empty string if no child is active.
    /// </summary>
    public string SelectCurrentActiveSkinName()
    {
        string skinName = string.Empty;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                skinName = transform.GetChild(i).gameObject.name; 
                break;
            }
        }
        return skinName;
    }
}
