/*
 * Runs a countdown for a coin-doubling reward and keeps it across sessions by saving the end time
 * as a string in PlayerPrefs under "FiveTimesTargetTime". Awake reads that saved time. If it has
 * passed, it resets the button sprite, the text and the multiplier to 1. Otherwise it resumes the
 * countdown through AddFiveTimesTime and sets the multiplier to 2. A coroutine redraws the hour,
 * minute and second text once per second. When the countdown ends, it restores the button and sets
 * the multiplier back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ADSCountDown : MonoBehaviour {
    /// <summary>
    /// Set in Awake so AddFiveTimesTime can reach this instance through the static field.
    /// </summary>
    public static ADSCountDown _ADSCountDown;
    public   Text hour;
    public  Text min;
    public  Text sec;
    public  bool is_CutDowning;
    bool IsTimeOut=false;
    System.DateTime TargetTime;
    private void Awake()
    {
        _ADSCountDown = this;
        // With no saved time, nothing changes, so the multiplier and button keep whatever state
        // they start with.
        if(!string.IsNullOrEmpty(PlayerPrefs.GetString("FiveTimesTargetTime")))
        { 
            // Compare returns 0 or less when the saved end time is now or earlier, which means the
            // reward has expired.
            if (System.DateTime.Compare(System.Convert.ToDateTime(PlayerPrefs.GetString("FiveTimesTargetTime")), System.DateTime.Now) <= 0)
            {
                is_CutDowning = false;
                UIManager._UIManager.CoinDoubleButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/06广告按钮");
                hour.text = "00:"; min.text = "00:"; sec.text = "00";
                Debug.Log("时间已经到了");
                UIManager.is_Clicking = false;
                DataManger.CoinMultiples = 1;
            }
            else { 
                UIManager.is_Clicking = true;
                is_CutDowning = true;
                Debug.Log(PlayerPrefs.GetString("FiveTimesCountDown"));
                // Resuming writes the same end time back to PlayerPrefs and starts a new coroutine
                // toward it.
                AddFiveTimesTime(System.Convert.ToDateTime(PlayerPrefs.GetString("FiveTimesTargetTime")));
                DataManger.CoinMultiples = 2;
            }
        }
    }
    void Update()
    {

    }
    /// <summary>
    /// Turns the button to its active sprite, saves endtime so a restart can resume, clears
    /// IsTimeOut so the loop runs, and starts the display coroutine.
    /// </summary>
    public void AddFiveTimesTime(System.DateTime endtime)
    {
        _ADSCountDown.is_CutDowning = true;
        UIManager._UIManager.CoinDoubleButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/07广告");
        PlayerPrefs.SetString("FiveTimesTargetTime", endtime.ToString());
        IsTimeOut = false;
        TargetTime = endtime;
        StartCoroutine(StartCountTime());
    }
    IEnumerator StartCountTime()
    {
        while (IsTimeOut == false)//开始循环
        {
            // Each part is padded to two digits. For example, 1h 5m 9s left shows "01:" "05:"
            // "09".
            System.TimeSpan remaining = TargetTime - System.DateTime.Now;//计算当前时间和目标之间时间差
            //判断是否有10小时以内
            if (remaining.Hours < 10)
                hour.text = "0" + remaining.Hours.ToString() + ":";
            else
                hour.text = remaining.Hours.ToString() + ":";
            //判断分钟
            if (remaining.Minutes < 10)//如果小于10
                min.text = "0" + remaining.Minutes.ToString() + ":";
            else
                min.text = remaining.Minutes.ToString() + ":";
            //判断秒钟
            if (remaining.Seconds < 10)
                sec.text = "0" + remaining.Seconds.ToString();
            else
                sec.text = remaining.Seconds.ToString();
            // The end check below uses the remaining time measured before this wait, so the text
            // shows 00:00:00 for about a second before the timer ends.
            yield return new WaitForSeconds(1);//如果 = 1 表示每1秒判断一次 ....order = 2，每2秒判断一次
            //倒数时间判断，如果 < = 0 表示时间到！
            if (remaining.Hours <= 0 && remaining.Minutes <= 0 && remaining.Seconds <= 0)
            {
                is_CutDowning = false;
                //停止当前计时
                UIManager._UIManager.CoinDoubleButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("SettlementUI/06广告按钮");
                Debug.Log("时间到了");
                // Ends the while loop, so the coroutine stops after this pass.
                IsTimeOut = true;
                UIManager.is_Clicking = false;
                DataManger.CoinMultiples = 1;
            }
        }
    }
}
