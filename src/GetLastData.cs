using UnityEngine;

public class GetLastData : MonoBehaviour
{
    public static GetLastData _instance;
    /// <summary>
    /// 获得当前使用皮肤
    /// </summary>
    public string LastSkinID = string.Empty;
    /// <summary>
    /// 获得当前使用颜色
    /// </summary>
    public string LastColorID = string.Empty;
    void Awake()
    {
        _instance = this;
        LastSkinID = DataManger.CurrentSelectSkinID;
        LastColorID = DataManger.CurrentSelectColorID;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    #region get
    void RecordCurrentClickColorID(string colorid)
    {
        LastColorID = colorid;
    }
    #endregion
}
