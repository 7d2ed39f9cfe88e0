/*
 * Activates the role and preview model whose object names match the selected skin, tints their
 * materials with the selected color set, and publishes them to the scene UI. Awake does the
 * selection and coloring; Start, which runs after it, hands the chosen objects to ScenceUIControl
 * and reads the skin's four effect values from static data.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class PlayerRoleManager : MonoBehaviour
{
    /// <summary>
    /// Static instance assigned in Awake; the last instance to wake wins.
    /// </summary>
    public static PlayerRoleManager _PlayerRoleManager;
    public ETCJoystick etc;
    public List<GameObject> AllRole;
    public GameObject NowRole;

    public List<GameObject> AllRole_Models;
    public GameObject NowRoleModels;

    public int TempAttr = 0;
    public int TempDef = 0;
    public int TempSpeed = 0;
    public int TempCoin = 0;
    void Awake()
    {
        _PlayerRoleManager = this;
        // Every matching entry is activated; if several share the skin name, the last becomes
        // NowRole and the camera target. With no match NowRole keeps whatever it already held.
        for (int i = 0; i < AllRole.Count; i++)
        {
            if (AllRole[i].name == DataManger.CurrentSelectSkinID)
            {
                AllRole[i].SetActive(true);
                ChangePlayerColor(DataManger.CurrentSelectColorID, AllRole[i]);
                // The camera follows the child named CameraOffsets, which each role must have.
                etc.cameraLookAt = AllRole[i].transform.Find("CameraOffsets").transform;
                NowRole = AllRole[i];
            }
        }
        for (int i = 0; i < AllRole_Models.Count; i++)
        {
            if (AllRole_Models[i].name == DataManger.CurrentSelectSkinID)
            {
                AllRole_Models[i].SetActive(true);
                ChangePlayerModelsColor(DataManger.CurrentSelectColorID, AllRole_Models[i]);
                NowRoleModels = AllRole_Models[i];
            }
        }
    }
    private void Start()
    {
        ScenceUIControl._ScenceUIControl.Player = NowRole;
        ScenceUIControl._ScenceUIControl.Player_Model=NowRoleModels;
        // Stops at the first record whose ID equals the role's name; effect slots 0 to 3 fill
        // TempAttr, TempDef, TempSpeed and TempCoin in that order.
        for (int i = 0; i < LoadPlayerModelAttribute._instace.PlayerModelStaticDataList.Count; i++)
        {
            if (LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].PlayerModelID==NowRole.name)
            {
                TempAttr = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[0];
                TempDef = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[1];
                TempSpeed = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[2];
                TempCoin = LoadPlayerModelAttribute._instace.PlayerModelStaticDataList[i].playerModelEffects[3];
                break;
            }
        }

    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 改变角色的 颜色
    /// </summary>
    public void ChangePlayerColor(string ColorID,GameObject Player)
    {
        // The branch depends on the selected skin, not on the Player argument: Player_1 uses a
        // MeshRenderer on MeshAnimController/mesh, other skins a SkinnedMeshRenderer on a child of
        // that mesh named after the skin. Renderer.materials gives this renderer's own material
        // instances, so only this object is tinted.
        if (DataManger.CurrentSelectSkinID=="Player_1")
        {
            Material[] Color_Mat = Player.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;

            for (int i = 0; i < Color_Mat.Length; i++)
            {
                // Color i tints material slot i, so the color list for this skin and color ID
                // needs at least as many entries as the renderer has materials.
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[DataManger.CurrentSelectSkinID][ColorID][i];
                Color_Mat[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
        else
        {
            Material[] Color_Mat = Player.transform.Find("MeshAnimController").Find("mesh").Find(DataManger.CurrentSelectSkinID).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < Color_Mat.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[DataManger.CurrentSelectSkinID][ColorID][i];
                Color_Mat[i].SetColor("_Color", HexToColor(colorHex));
            }
        }

    }
    /// <summary>
    /// Same as ChangePlayerColor, except that for skins other than Player_1 the skinned mesh is a
    /// direct child of the model named after the skin.
    /// </summary>
    public void ChangePlayerModelsColor(string ColorID, GameObject Player)
    {
        if (DataManger.CurrentSelectSkinID == "Player_1")
        {
            Material[] Color_Mat = Player.transform.Find("MeshAnimController").Find("mesh").GetComponent<MeshRenderer>().materials;

            for (int i = 0; i < Color_Mat.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[DataManger.CurrentSelectSkinID][ColorID][i];
                Color_Mat[i].SetColor("_Color", HexToColor(colorHex));
            }
        }
        else
        {
            Material[] Color_Mat = Player.transform.Find(DataManger.CurrentSelectSkinID).GetComponent<SkinnedMeshRenderer>().materials;
            for (int i = 0; i < Color_Mat.Length; i++)
            {
                string colorHex = LoadPlayerModelAttribute._instace.ModelColorsDic[DataManger.CurrentSelectSkinID][ColorID][i];
                Color_Mat[i].SetColor("_Color", HexToColor(colorHex));
            }
        }

    }

    /// <summary>
    /// Expects eight hex digits in RRGGBBAA order with no leading #, e.g. "FF800080" gives (1,
    /// 0.502, 0, 0.502). Shorter strings throw from Substring and non-hex digits throw a
    /// FormatException.
    /// </summary>
    public Color HexToColor(string hex)
    {
        byte br = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        byte ba = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
        float r = br / 255f;
        float g = bg / 255f;
        float b = bb / 255f;
        float a = ba / 255f;
        return new Color(r, g, b, a);
    }
}
