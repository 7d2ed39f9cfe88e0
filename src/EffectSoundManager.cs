using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity serializes enum fields by number. Inserting or reordering entries shifts the types already
/// assigned in the inspector list.
/// </summary>
public enum EffectSoundType
{
   
    EffectSound_CashExtract,//提现按钮面板关闭
    EffectSound_ButtonClick,//按钮点击
    EffectSound_CofingClick,//通用按钮
    EffectSound_SuccessedExtract,//提现成功
    EffectSound_ADSClick,//广告按钮
    EffectSound_PVEButtonClick,//关卡的按下移动
    EffectSound_BossCut,//对BOSS的攻击（砍）
    EffectSound_BossWeller,//对BOSS的攻击（马）
    EffectSound_BossPanda,//对BOSS的攻击（熊猫）
    EffectSound_BossCow,//对BOSS的攻击（牛）
    EffectSound_PVEFail,//关卡结束的音效（通关失败）
    EffectSound_PVESuccessed,//通关成功音效在这。
    EffectSound_LeveBar,//斩刀数量不够提示
    EffectSound_CloseMask,//关闭特殊了关卡面罩
    EffectSound_BossMusicTips,//boss来临时候的提示音效
    EffectSound_ExchangeSucceed,//兑换成功音效
    EffectSound_OpenClothEquipPenel,//打开衣服装备界面
    EffectSound_CloseClothPenelOpenNecklac,//关闭衣服栏打开项链栏
    EffectSound_ClosNecklacPenelOpenHand,//关闭项链栏打开手栏
    EffectSound_ClsoeHandPenelOpenWeapon,//关闭手栏打开武器
    EffectSound_EquipOK,//装备OK
    EffectSound_OpenFragmentPenel,//碎片界面打开
    EffectSound_Cowcry,
    EffectSound_PiglandBoss,
    EffectSound_WeigongLive,
    EffectSound_BELLSTARTING,

    EffectSound_OpenMask,//特殊关卡专用五音符面罩打开音效
    EffectSound_BossCow2,//特殊关卡盾击牛时候的音效
    EffectSound_RabbitCry,//特殊关卡盾击兔子音效
    EffectSound_RabbtiBomb,//特殊关卡兔子爆炸音效
    EffectSound_Surprised,//惊喜降临音效
    EffectSound_CashExtract_GiveUp,
    EffectSound_CashExtract_Giving,
    EffectSound_CashExtract_ShowResult,
    EffectSound_CoinUsed, //通过金币购买物品的音效
    EffectSound_GeneralOpenPanle,//通用打开面板音效
    EffectSound_GeneralClosePanle,//通用关闭面板音效

    EffectSound_WeaponAndClothShow01,//主页面轮换左右轮换武器衣服外形的出现音效
    EffectSound_WeaponAndClothShow02,//主页面轮换左右轮换武器衣服外形的开始轮换音效
    EffectSound_WeaponAndClothShow04,//主页面轮换左右轮换武器衣服外形的中间音效
    EffectSound_WeaponAndClothShow03,//主页面轮换左右轮换武器衣服外形的隐藏音效
    EffectSound_Close_SignEvera,//关闭签到界面
    EffectSound_Fight,//摩拳擦掌格斗介绍
    EffectSound_Equip,//切换武器的伸手拔刀音效
    EffectSound_Win,//战斗结束摩拳擦掌
    EffectSound_GeneralOpenLockPanle,//打开解锁界面

    EffectSound_GetItem,//获取电池和配件的音效
    EffectSound_Result,//结算界面的话筒主持人采访音效
    EffectSound_CasHExtract_Direct,//立即领取动态字体音效
    EffectSound_Three_idle,//小兵idle的叫声
    EffectSound_GeneralButton,//通用按钮
    EffectSound_GameFailed,//游戏失败
    EffectSound_GameVictory,//游戏胜利
    EffectSound_levelUp,//升级
    EffectSound_LevelUpHumanSound1,//升级人声1
    EffectSound_LevelUpHumanSound2,//升级人声2
    EffectSound_SmallGold,//小金币
    EffectSound_CollisionHumanSound1,//碰撞人声1
    EffectSound_CollisionHumanSound2,//碰撞人声2
    EffectSound_SmallCollision,//小碰撞
    EffectSound_BigCollision,//大碰撞
    EffectSound_WaterSpot,//落水水花
    EffectSound_PlayerDropInWater//玩家落水
}
/// <summary>
/// Plays effect clips by EffectSoundType. Each call uses an AudioSource added to this object,
/// short-lived unless the sound loops.
/// </summary>
public class EffectSoundManager : MonoBehaviour {
    //特效音频组件  第一组特效音乐控制专用
    public static EffectSoundManager _EffectSoundManager;
    /// <summary>
    /// 声音存储项 特殊声音项 
    /// 需要在 unity窗口的 gameObject 插入音乐剪辑 各个音效 
    /// 建议用doc被名字 关联名字：插入场景 并修改该游戏物体的 相关名字后 使用工具拖放 关联音效对象
    /// </summary>
    public  List<EffectAudioStuct> effectAudioStuct;
    /// <summary>
    /// 音效缓存池
    /// </summary>
    public Dictionary<EffectSoundType, EffectAudioStuct> EffectSoundDic;
    void Awake()
    {
        _EffectSoundManager = this;
        EffectSoundDic = new Dictionary<EffectSoundType, EffectAudioStuct>();
        for(int i=0; i< effectAudioStuct.Count;i++)
        {
            // Dictionary.Add throws on a repeated ClipType, so each type may appear only once in
            // the list.
            EffectSoundDic.Add(effectAudioStuct[i].ClipType, effectAudioStuct[i]);
        }
	}
	
	// Update is called once per frame
	void Update () {

    }
    /// <summary>
    /// 播放一个音效
    /// </summary>
    /// <param name="SoundType">音效类型</param>
    /// <param name="is_Loop">是否开启循环</param>
    public void PlayOneEffectSound(EffectSoundType SoundType,bool is_Loop=false)
    {
        // A fresh source per call lets clips overlap instead of cutting each other off.
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.loop = is_Loop;
        audioSource.volume = DataManger.EffectVolume;
        // A type with no entry in the list throws KeyNotFoundException here.
        if (is_Loop)
        {
            //循环的音效一直播放，不移除
            audioSource.clip = EffectSoundDic[SoundType].audioClip;
            audioSource.Play();
            return;
        }
        audioSource.PlayOneShot(EffectSoundDic[SoundType].audioClip);
        // Removes the source once the clip's length in seconds has passed.
        Destroy(audioSource, EffectSoundDic[SoundType].audioClip.length);
    }
    /// <summary>
    /// 停止一个音效
    /// </summary>
    public void StopSound(EffectSoundType SoundType)
    {

    }
}
