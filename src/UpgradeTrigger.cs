/*
 * Upgrades one of four player attributes, chosen by the name string. There are two paths. Upgrade
 * charges coins through ButtonControl and DataManger. Pay_Upgrade_Button instead plays a rewarded
 * video through SDKobj, or skips it when bRemoveAD is set, and calls Pay_Upgrade once the reward
 * code arrives. Both paths raise the level in entry 0 of ReadPlayerAttributes, spawn a tinted
 * effect, log an analytics event, refresh the grade display, play level-up sounds and restart a
 * 4-second delayed save.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UpgradeTrigger : MonoBehaviour {

    /// <summary>
    /// Must equal "Aggressivity", "Defenses", "Speed" or "DropCoin". Any other value upgrades
    /// nothing, but the sounds still play and the save is still scheduled.
    /// </summary>
    public string name;

    /// <summary>
    /// Set on the copied effect material's "_Texture" property, one texture per attribute.
    /// </summary>
    public Texture2D AggressivityTexture;
    public Texture2D DefensesTexture;
    public Texture2D SpeedTexture;
    public Texture2D DropCoinTexture;

    /// <summary>
    /// Set while a video request is pending, so repeated taps do not start another ad. Only
    /// callback codes 1, 2 and 3 clear it; any other code leaves later taps ignored.
    /// </summary>
    bool is_Clicking = false;

    /// <summary>
    /// Sets which attribute the next upgrade call acts on.
    /// </summary>
    public void ReceiveMessenge(string m_name) {
        name = m_name;
    }

    public void Pay_Upgrade_Button() {
        // Players with bRemoveAD get the reward at once, without a video and without touching
        // is_Clicking.
        if (DataManger.bRemoveAD) {
            Pay_Upgrade();
            return;
        }
        if (is_Clicking) {
            return;
        }
        is_Clicking = true;
        // The loading panel stays up until VideoAdsCallback hides it for code 1, 2 or 3.
        UIManager._UIManager.ADSLoadingPanle.SetActive(true);
        SDKobj.instance.PlayVideoAds(name, VideoAdsCallback);
        // The "VideoAds" event is logged when the request is made, before any result.
        Dictionary<string, string> eventKey = new Dictionary<string, string>();
        eventKey.Add("Type", name);
        SDKobj.instance.LogEvent("VideoAds", eventKey);
    }

    void VideoAdsCallback(int code, string attri) {
        // Code 2 grants the upgrade, then clears the guard and the panel and logs
        // "VideoAdsComplete".
        if (code == 2) {
            Pay_Upgrade();
            is_Clicking = false;
            UIManager._UIManager.ADSLoadingPanle.SetActive(false);
            Dictionary<string, string> eventKey = new Dictionary<string, string>();
            eventKey.Add("Type", name);
            SDKobj.instance.LogEvent("VideoAdsComplete", eventKey);
        } else if (code == 1) {
            is_Clicking = false;
            UIManager._UIManager.ADSLoadingPanle.SetActive(false);
            UIManager._UIManager.ADSLoadingDelayPanle.SetActive(true);
            Invoke("CloseADSDelayPanle", UIManager._UIManager.ADSLoadingDelayPanle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        } else if (code == 3) {
            // Code 3 only clears the guard and hides the loading panel, with no upgrade.
            is_Clicking = false;
            UIManager._UIManager.ADSLoadingPanle.SetActive(false);
        }
    }
    public void CloseADSDelayPanle() {
        UIManager._UIManager.ADSLoadingDelayPanle.SetActive(false);
    }


    /// <summary>
    /// Grants the upgrade without any coin check. The coin text is refreshed from the current
    /// DataManger.coin, which this method does not change.
    /// </summary>
    public void Pay_Upgrade() {
        int level = 0;
        if (name.Equals("Aggressivity")) {
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity;
            GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
            UI_effect.SetActive(true);
            UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
            UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
            UI_effect.transform.localScale = new Vector3(4, 4, 4);
            // A new Material is made per effect, so SetTexture tints only this instance and not
            // the prefab's shared material or other live effects.
            UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
            UI_effect.GetComponent<Image>().material.SetTexture("_Texture", AggressivityTexture);
            // In this branch the level is raised after the effect is set up; the other branches
            // raise it first. The logged value is the same in both cases.
            UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
            ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity++;

            Dictionary<string, string> eventKey = new Dictionary<string, string>();
            // The logged value is the level after the increment: a level of 3 before the tap is
            // logged as "4".
            eventKey.Add("Attack", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity.ToString());
            eventKey.Add("AttackCount", "0");
            SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);

            ButtonControl._ButtonControl.Gradedisplay("Aggressivity");
        } else if (name.Equals("Defenses")) {

            // Same steps as the Aggressivity branch, with the defense level, texture, event keys
            // and grade key.
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense;

            UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
            ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense++;
            GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
            UI_effect.SetActive(true);
            UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
            UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
            UI_effect.transform.localScale = new Vector3(4, 4, 4);
            UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
            UI_effect.GetComponent<Image>().material.SetTexture("_Texture", DefensesTexture);

            Dictionary<string, string> eventKey = new Dictionary<string, string>();
            eventKey.Add("Defense", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense.ToString());
            eventKey.Add("DefenseCount", "0");
            SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);

            ButtonControl._ButtonControl.Gradedisplay("Defenses");
        } else if (name.Equals("Speed")) {

            // Same steps as the Aggressivity branch, for speed.
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed;

            UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
            ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed++;
            GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
            UI_effect.SetActive(true);
            UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
            UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
            UI_effect.transform.localScale = new Vector3(4, 4, 4);
            UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
            UI_effect.GetComponent<Image>().material.SetTexture("_Texture", SpeedTexture);

            Dictionary<string, string> eventKey = new Dictionary<string, string>();
            eventKey.Add("MoveSpeed", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed.ToString());
            eventKey.Add("MoveSpeedCount", "0");
            SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);

            ButtonControl._ButtonControl.Gradedisplay("Speed");
        } else if (name.Equals("DropCoin")) {

            // Same steps as the Aggressivity branch, for coin drop.
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin;

            UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
            ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin++;
            GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
            UI_effect.SetActive(true);
            UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
            UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
            UI_effect.transform.localScale = new Vector3(4, 4, 4);
            UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
            UI_effect.GetComponent<Image>().material.SetTexture("_Texture", DropCoinTexture);

            Dictionary<string, string> eventKey = new Dictionary<string, string>();
            eventKey.Add("CoinDropRate", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin.ToString());
            eventKey.Add("CoinDropRateCount", "0");

            SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);
            ButtonControl._ButtonControl.Gradedisplay("DropCoin");
        }


        // The common level-up sound plays after any branch, even when name matched none.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);

        // Random.Range with int bounds excludes the maximum, so this returns 0 or 1 and each voice
        // line plays half the time.
        if (Random.Range(0, 2) == 0) {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_LevelUpHumanSound1, false);
        } else {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_LevelUpHumanSound2, false);
        }
        // Stopping by name before restarting means only the latest call saves. Upgrades at 0 s and
        // 2 s lead to a single save at about 6 s.
        StopCoroutine("AsynSaveData");
        StartCoroutine("AsynSaveData");
    }


    /// <summary>
    /// Paid upgrade. The price comes from ButtonControl.ConsumptionCoins for the current level,
    /// before it is raised. If DataManger.CalculationCoinData returns false, the method logs and
    /// returns early, so no sound plays and no save is scheduled.
    /// </summary>
    public void Upgrade() {
        int level = 0;
        if (name.Equals("Aggressivity")) {

            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity;

            int currencyValue = ButtonControl._ButtonControl.ConsumptionCoins(level);
            // The level, effect, event and sounds below run only when this call returns true.
            if (!DataManger.CalculationCoinData(currencyValue, false)) {
                Debug.Log("金币不足");
                return;
            } else {
                GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
                UI_effect.SetActive(true);
                UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
                UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
                UI_effect.transform.localScale = new Vector3(4, 4, 4);
                UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
                UI_effect.GetComponent<Image>().material.SetTexture("_Texture", AggressivityTexture);
                // The coin text is read after CalculationCoinData has run, so it shows the balance
                // that call left.
                UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity++;

                Dictionary<string, string> eventKey = new Dictionary<string, string>();
                eventKey.Add("Attack", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Aggressivity.ToString());
                eventKey.Add("AttackCount", "0");
                SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);

                ButtonControl._ButtonControl.Gradedisplay("Aggressivity");
            }
        } else if (name.Equals("Defenses")) {

            // Same steps as the Aggressivity branch, with the defense level, texture and event
            // keys.
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense;

            int currencyValue = ButtonControl._ButtonControl.ConsumptionCoins(level);
            if (!DataManger.CalculationCoinData(currencyValue, false)) {
                Debug.Log("金币不足");
                return;
            } else {
                UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense++;
                GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
                UI_effect.SetActive(true);
                UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
                UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
                UI_effect.transform.localScale = new Vector3(4, 4, 4);
                UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
                UI_effect.GetComponent<Image>().material.SetTexture("_Texture", DefensesTexture);

                Dictionary<string, string> eventKey = new Dictionary<string, string>();
                eventKey.Add("Defense", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Defense.ToString());
                eventKey.Add("DefenseCount", "0");
                SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);

                ButtonControl._ButtonControl.Gradedisplay("Defenses");
            }
        } else if (name.Equals("Speed")) {

            // Same steps as the Aggressivity branch, for speed.
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed;

            int currencyValue = ButtonControl._ButtonControl.ConsumptionCoins(level);
            if (!DataManger.CalculationCoinData(currencyValue, false)) {
                Debug.Log("金币不足");
                return;
            } else {
                UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed++;
                GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
                UI_effect.SetActive(true);
                UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
                UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
                UI_effect.transform.localScale = new Vector3(4, 4, 4);
                UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
                UI_effect.GetComponent<Image>().material.SetTexture("_Texture", SpeedTexture);

                Dictionary<string, string> eventKey = new Dictionary<string, string>();
                eventKey.Add("MoveSpeed", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Speed.ToString());
                eventKey.Add("MoveSpeedCount", "0");
                SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);

                ButtonControl._ButtonControl.Gradedisplay("Speed");
            }
        } else if (name.Equals("DropCoin")) {

            // Same steps as the Aggressivity branch, for coin drop.
            level = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin;

            int currencyValue = ButtonControl._ButtonControl.ConsumptionCoins(level);
            if (!DataManger.CalculationCoinData(currencyValue, false)) {
                Debug.Log("金币不足");
                return;
            } else {
                UIManager._UIManager.CoinText.text = DataManger.UnitConversion(DataManger.coin);
                ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin++;
                GameObject UI_effect = Instantiate(UIManager._UIManager.UPEffect);
                UI_effect.SetActive(true);
                UI_effect.transform.SetParent(UIManager._UIManager.UPEffect_Parent);
                UI_effect.transform.localPosition = new Vector3(-15, 0, 0);
                UI_effect.transform.localScale = new Vector3(4, 4, 4);
                UI_effect.GetComponent<Image>().material = new Material(UI_effect.GetComponent<Image>().material);
                UI_effect.GetComponent<Image>().material.SetTexture("_Texture", DropCoinTexture);

                Dictionary<string, string> eventKey = new Dictionary<string, string>();
                eventKey.Add("CoinDropRate", ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].Leve_Coin.ToString());
                eventKey.Add("CoinDropRateCount", "0");

                SDKobj.instance.LogEvent("AttributeLevelUp", eventKey);
                ButtonControl._ButtonControl.Gradedisplay("DropCoin");
            }
        }


        // Reached after a successful payment, or when name matched no branch.
        EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_levelUp, false);

        if (Random.Range(0, 2) == 0) {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_LevelUpHumanSound1, false);
        } else {
            EffectSoundManager._EffectSoundManager.PlayOneEffectSound(EffectSoundType.EffectSound_LevelUpHumanSound2, false);
        }
        // Restarting by name delays the save until 4 s after the last upgrade, as in Pay_Upgrade.
        StopCoroutine("AsynSaveData");
        StartCoroutine("AsynSaveData");
    }

    IEnumerator AsynSaveData() {
        // The 4-second wait batches rapid upgrades into one save; stopping the coroutine during
        // the wait cancels that save.
        yield return new WaitForSeconds(4);
        Debug.Log("升级数据保存成功");
        // The attribute levels are saved first, then the coin balance.
        ReadPlayerAttributes._ReadPlayerAttributes.SavePuzzleData();
        DataManger.SaveCoinData();
    }
}
