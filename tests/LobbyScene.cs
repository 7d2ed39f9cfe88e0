// Test helper: the lobby scene "Loading" as jobs 6-12 use it: the UIManager canvas with the fields and
// children its Start and handlers use, the attribute buttons, the countdown, the Player model, the
// kept SDK object, the sound manager and the GameManager.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

class LobbyScene
{
    public UIManager UI;
    public ButtonControl Buttons;
    public UpgradeTrigger Upgrade;
    public ADSCountDown Countdown;
    Transform canvas;

    public LobbyScene()
    {
        // UIManager.is_Clicking is static, so it is cleared here; otherwise a value left by an
        // earlier lobby would carry into this one.
        UIManager.is_Clicking = false;
        World.Sounds();
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject sdk = new GameObject("SDKobj");
        sdk.AddComponent<SDKobj>();
        sdk.AddComponent<UAdmobAds>();
        sdk.AddComponent<UFacebookAds>();
        new GameObject("Player").tag = "Player";

        // 画布先失活，字段都连好再唤醒
        GameObject go = new GameObject("Canvas");
        go.SetActive(false);
        canvas = go.transform;
        UI = go.AddComponent<UIManager>();
        go.AddComponent<Animator>();
        go.AddComponent<UI_RoleControl>();
        go.AddComponent<AnimtionEevent>();
        UI.CustomColorButton_O = Make<Button>("CustomColorButton");
        // The Animator starts disabled so a lobby can show whether UIManager's start turns it on;
        // NewSkinHint expects it to stay off when no skin hint applies.
        UI.CustomColorButton_O.gameObject.AddComponent<Animator>().enabled = false;
        UI.BeginButton = Make<Button>("BeginButton");
        UI.Setup_O = Make<Button>("Setup_O");
        UI.Setup_C = Make<Button>("Setup_C");
        UI.SetUpPlane = Panel("SetUpPlane");
        UI.RankButton_O = Make<Button>("RankButton");
        UI.CoinDoubleButton_O = Make<Button>("CoinDoubleButton_O");
        UI.CoinDoubleButton_C = Make<Button>("CoinDoubleButton_C");
        UI.CoinDoubleButton = Make<Button>("CoinDoubleButton");
        // The Image lets callers read the double-coin button's sprite name as it switches between
        // the ad sprites.
        UI.CoinDoubleButton.gameObject.AddComponent<Image>();
        UI.CoinDoublePanel = Panel("CoinDoublePanel");
        UI.CoinText = Make<Text>("CoinText");
        UI.FragText = Make<Text>("FragText");
        UI.LevelText = Make<Text>("LevelText");
        UI.InputName = Make<InputField>("InputName");
        UI.UPEffect = Panel("UPEffect");
        UI.UPEffect.AddComponent<Image>();
        UI.UPEffect_Parent = Make<Transform>("UPEffect_Parent");
        UI.CommentButton = Make<Button>("CommentButton");
        UI.ADSLoadingPanle = Panel("ADSLoadingPanle");
        UI.ADSLoadingDelayPanle = Panel("ADSLoadingDelayPanle");
        UI.ADSLoadingDelayPanle.AddComponent<Animator>();
        UI.Start_Parent = Make<Transform>("Start_Parent");
        UI.Start1 = Panel("Start1");
        UI.Start1.AddComponent<Image>();
        // Job06 reads the Image on the first child of a star under Start_Parent, which matches
        // this Icon under Start1.
        Make<Image>("Icon", UI.Start1.transform);
        UI.StartPlayMask = Panel("StartPlayMask").AddComponent<Image>();
        // The mask value starts at 1; Job12 checks that beginning a game brings it down to 0.
        UI.StartPlayMask.material.SetFloat("_MaskValue", 1);

        Buttons = Make<ButtonControl>("ButtonControl");
        // Each attribute gets a child holding Level_Text and Coin_Text; Labels finds them by these
        // exact names.
        foreach (string attribute in new[] { "Aggressivity", "Defenses", "Speed", "DropCoin" })
        {
            Transform item = Make<Transform>(attribute, Buttons.transform);
            Make<Text>("Level_Text", item);
            Make<Text>("Coin_Text", item);
        }
        Upgrade = Make<UpgradeTrigger>("UpgradeButton");
        Buttons.upgradeTrigger = Upgrade;
        // Built while the canvas is still inactive, so the countdown wakes with UIManager on the
        // next line; a later NewCountdown call wakes at once under the active canvas.
        Countdown = NewCountdown();
        go.SetActive(true);
    }

    /// <summary>
    /// The parent defaults to the canvas. GetComponent runs first because every GameObject already
    /// has a Transform, so Make&lt;Transform&gt; returns that one instead of adding a second.
    /// </summary>
    T Make<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent ?? canvas);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Panels start inactive so a check can tell that a handler, not this setup, turned them on.
    /// </summary>
    GameObject Panel(string name)
    {
        GameObject go = Make<Transform>(name).gameObject;
        go.SetActive(false);
        return go;
    }

    /// <summary>The double-coin countdown, woken with its labels set, as a restart brings it.</summary>
    public ADSCountDown NewCountdown()
    {
        GameObject go = new GameObject("ADSCountDown");
        // The object is held inactive until hour, min and sec are set, because the countdown
        // writes its labels when it wakes; CountdownResumesAndEnds reads "00:00:00" right after
        // this returns.
        go.SetActive(false);
        go.transform.SetParent(canvas);
        ADSCountDown countdown = go.AddComponent<ADSCountDown>();
        countdown.hour = Make<Text>("hour", go.transform);
        countdown.min = Make<Text>("min", go.transform);
        countdown.sec = Make<Text>("sec", go.transform);
        go.SetActive(true);
        return countdown;
    }

    /// <summary>
    /// Returns the level label and then the cost label, e.g. {"Lv.6", "1.6K"}; for a name other
    /// than the four attributes the first Find gives null and the next Find throws.
    /// </summary>
    public string[] Labels(string attribute)
    {
        Transform item = Buttons.transform.Find(attribute);
        return new[] { item.Find("Level_Text").GetComponent<Text>().text, item.Find("Coin_Text").GetComponent<Text>().text };
    }
}
