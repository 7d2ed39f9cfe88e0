/*
 * Per-scene level setup and opening transition. Awake registers the singleton and tweens the mask
 * shader's _MaskValue from its current value to 1 over 1.45 seconds. iTween calls OnValueChanged
 * on each step and OnITWeenOver at the end. Start copies the setup whose Level_ID equals the
 * active scene name from ReaLevelConfigure's static data, then sets LevelDataInitEnd. If that data
 * is not loaded yet, Start returns early and the flag stays false. When the tween ends, the mask
 * is hidden. The canvas animation then starts, unless a normal level has three or more repeated
 * defeats; in that case movement is frozen and the growth panel opens.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelConfigures : MonoBehaviour
{
    public static LevelConfigures _LevelConfigures;
    //特殊模式类型
    public int SpecialMode;
    //阶段判定类型
    public int CheckpointType;
    //敌人初始等级
    public int EnemyInitGrade;
    //玩家初始等级
    public int PlyerInitGrade;
    //是否处于生长期
    public int WhetherGrow;
    //是否处于成长期
    public int WhetherScale;

    //敌人控制器是否可运动
    public bool EnemyMoveControl;
    //玩家归控制器是否可运动
    public bool PlayerMoveControl;
    //是否播放开始动画
    public bool is_MaskPlay;

    private LevelConfigure m_Levels;

    public Image StartPlayMask;

    public Animator CanvasAnimator;

    public bool LevelDataInitEnd = false;

    void Awake()
    {
        _LevelConfigures = this;
        float maskValue = StartPlayMask.material.GetFloat("_MaskValue");
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_OpenMask);
        Hashtable tempHashtable = new Hashtable();
        tempHashtable.Add("from", maskValue);
        tempHashtable.Add("to", 1);
        tempHashtable.Add("time", 1.45f);
        tempHashtable.Add("easetype", iTween.EaseType.linear);
        tempHashtable.Add("onupdate", "OnValueChanged");
        tempHashtable.Add("onupdatetarget", gameObject);
        tempHashtable.Add("onupdateparams", maskValue);
        tempHashtable.Add("oncomplete", "OnITWeenOver");
        // Lets the mask animate even while the time scale is zero.
        tempHashtable.Add("ignoretimescale", true);
        iTween.ValueTo(gameObject, tempHashtable);
    }

    // Use this for initialization
    void Start ()
    {
        // Kept off until the mask tween completes in OnITWeenOver.
        CanvasAnimator.enabled = false;
        m_Levels = ReaLevelConfigure.gLevelConfigure;
        if (m_Levels == null)
        {
            Debug.Log("场景配置为空");
            return;
        }

        // Only the first LevelStruct is searched. With no match, the inspector values stay; with
        // several, the last match wins.
        for (int i = 0; i < m_Levels.gLevelConfigure[0].Levels.Count; i++)
        {
            if (m_Levels.gLevelConfigure[0].Levels[i].Level_ID.Equals(SceneManager.GetActiveScene().name))
            {
                // Only the first entry of Level_SetUp is used.
                SpecialMode = m_Levels.gLevelConfigure[0].Levels[i].Level_SetUp[0].SpecialMode;
                CheckpointType = m_Levels.gLevelConfigure[0].Levels[i].Level_SetUp[0].CheckpointType;
                EnemyInitGrade = m_Levels.gLevelConfigure[0].Levels[i].Level_SetUp[0].EnemyInitGrade;
                PlyerInitGrade = m_Levels.gLevelConfigure[0].Levels[i].Level_SetUp[0].PlyerInitGrade;
                WhetherGrow = m_Levels.gLevelConfigure[0].Levels[i].Level_SetUp[0].WhetherGrow;
                WhetherScale = m_Levels.gLevelConfigure[0].Levels[i].Level_SetUp[0].WhetherScale;
            }
        }

        //惊喜关卡
        if (SpecialMode == 1)
        {
            ScenceUIControl._ScenceUIControl.GetComponent<Animator>().Play("suprise",0,0);
            // Index 0 is English, so the Chinese caption is hidden; any other index hides the
            // English one.
            if (PlayerPrefs.GetInt("LanguageIndex") == 0)
            {
                ScenceUIControl._ScenceUIControl.transform.Find("游戏界面/特殊关卡/惊喜降临").gameObject.SetActive(false);
            }
            else
            {
                ScenceUIControl._ScenceUIControl.transform.Find("游戏界面/特殊关卡/SurperiseComing").gameObject.SetActive(false);
            }
        }
        LevelDataInitEnd = true;


    }

    void OnValueChanged(float value)
    {
        // Called by iTween on each tween step with the interpolated value.
        StartPlayMask.material.SetFloat("_MaskValue", value);
    }

    void OnITWeenOver()
    {
        is_MaskPlay = true;
        StartPlayMask.gameObject.SetActive(false);

        if (SpecialMode == 1)
        {
            CanvasAnimator.enabled = true;
        }
        else
        {
            // In a normal level, three or more repeated defeats hold both controllers still.
            if (DataManger.Repeated_defeats >= 3)
            {
                _LevelConfigures.EnemyMoveControl = false;
                _LevelConfigures.PlayerMoveControl = false;
                ScenceUIControl._ScenceUIControl.StartGrowthPanel.SetActive(true);
            }
            else
            {
                CanvasAnimator.enabled = true;
            }
        }
    }
    
    
    // Update is called once per frame
    void Update ()
    {

    }

    
}
