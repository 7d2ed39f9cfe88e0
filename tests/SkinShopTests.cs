// Tests of the skin shop jobs (13-17) and the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens the lobby after the tables are loaded, calls panel methods directly, then checks
/// models, marks, texts and prefs.
/// </summary>
public class SkinShopTests : World
{
    // 读表，搭大厅，点自定义按钮
    static SkinShopScene Open()
    {
        // Tables come first because SkinShopScene needs them. The click then opens the panel and
        // wakes its components.
        LoadTables();
        SkinShopScene s = new SkinShopScene();
        s.UI.CustomColorButton_O.onClick.Invoke();
        return s;
    }

    /// <summary>
    /// This reads back the owned skin save that the unlock code writes.
    /// </summary>
    static string Saved() { return LoadPlayerModelAttribute._instace.LoadJsonFromFile("AchievedSkinData.json"); }

    [Fact]
    public void Job13_OpenCustomPanel()
    {
        SkinShopScene s = Open();
        Assert.True(s.Panel.activeSelf);
        // colorTips1, Botton_Useing and Button_Confirm exist only because Fill made them from
        // field names.
        Assert.Equal("CustomColor", s.Canvas.GetComponent<Animator>().LastPlayed);
        Assert.False(UI_RoleControl._UI_RoleControl.IsAutomaticRotate);
        Assert.Equal("Player_1,", PlayerPrefs.GetString("HintsNewSkin"));
        // The table gives Player_5 an unlock count of 10000.
        Assert.Equal(10000, s.Skin("Player_5").StaticTablePlayerUnlockCount);
        Assert.Equal(1, s.Skin("Player_1").CurrentIsUnlock);
        Assert.True(s.On("Skins/Player_1/底图") && s.On("Skins/Player_1/使用中") && s.On("Botton_Useing"));
        Assert.False(s.On("Skins/Player_2/底图") || s.On("Skins/Player_2/使用中"));
        Assert.Equal("Rookie", s.UI.RoleName.text);
        Assert.True(s.UI.UnLocked.activeSelf);
        Assert.Equal("Choose a skin", s.Panel.transform.Find("colorTips1").GetComponent<Text>().text);
    }

    [Fact]
    public void Job14_SelectSkin()
    {
        // Frag 20 meets Player_3's requirement of 20 fragments (see Rule_RoleTypeTips), so
        // Player_3 counts as owned.
        DataManger.Frag = 20;
        DataManger.CurrentSelectColorID = "Color5";
        SkinShopScene s = Open();
        // Player_2 isn't owned, so it previews in Color1 rather than the current Color5. It offers
        // the gold unlock at 2000 coins, shown as 2K.
        s.Skin("Player_2").OnBeOnclick();
        Assert.True(s.Models.Find("Player_2").gameObject.activeSelf);
        Assert.False(s.Models.Find("Player_1").gameObject.activeSelf);
        Assert.Equal(SkinShopScene.Hex("Player_2", "Color1"), s.Tint("Player_2"));
        Assert.True(s.On("Skins/Player_2/底图") && s.On("Botton_Unlock_gold"));
        Assert.False(s.On("Skins/Player_1/底图"));
        Assert.Equal("2K", s.Panel.transform.Find("Botton_Unlock_gold/花费").GetComponent<Text>().text);
        // Player_3 is owned, so it takes the current Color5, becomes the role control's Player and
        // offers Botton_Use.
        s.Skin("Player_3").OnBeOnclick();
        Assert.Equal(SkinShopScene.Hex("Player_3", "Color5"), s.Tint("Player_3"));
        Assert.Same(s.Models.Find("Player_3"), UI_RoleControl._UI_RoleControl.Player);
        Assert.True(s.On("Botton_Use"));
        Assert.False(s.On("Botton_Unlock_gold") || s.On("Skins/Player_2/底图"));
    }

    [Fact]
    public void Job15_UnlockAndUseSkin()
    {
        // 2500 coins less the 2000 price leave 500.
        DataManger.coin = 2500;
        SkinShopScene s = Open();
        s.Skin("Player_2").OnBeOnclick();
        s.Bottom.UnlockSkin();
        Assert.Equal(500, DataManger.coin);
        Assert.Equal("500", s.UI.CoinText.text);
        Assert.Equal(1, s.Skin("Player_2").CurrentIsUnlock);
        Assert.True(s.On("Botton_Use"));
        Assert.False(s.On("Botton_Unlock_gold"));
        Assert.Contains("\"Player_2\"", Saved());
        // 重启后读回：付出的金币与皮肤一起保存
        DataManger.Load();
        Assert.Equal(500, DataManger.coin);
        // 先在颜色页选 Color3 再使用皮肤：存下的是使用的颜色
        s.Tabs.OnclickChangeColorButton();
        s.Col("Color3").OnColorButtonBeenClick();
        s.Tabs.OnclickChangeSkinButton();
        s.Bottom.UseCurrentSkin();
        Assert.Equal("Color3", DataManger.CurrentSelectColorID);
        Assert.Equal("Color3", PlayerPrefs.GetString("LastSelectPlayerColorID"));
        Assert.Equal("Player_2", PlayerPrefs.GetString("LastSelectPlayerID"));
        Assert.Equal("Player_2", DataManger.CurrentSelectSkinID);
        Assert.True(s.On("Skins/Player_2/使用中") && s.On("Botton_Useing"));
        Assert.False(s.On("Skins/Player_1/使用中"));
        Assert.Equal(1, s.UI.TempAttr);
    }

    [Fact]
    public void Job16_PickAndUseColour()
    {
        SkinShopScene s = Open();
        // When the colour tab first opens, Color1 is both selected and in use.
        s.Tabs.OnclickChangeColorButton();
        Assert.True(s.On("Colors") && s.On("Colors/Color1/底图") && s.On("Colors/Color1/使用中") && s.On("Botton_Useing"));
        Assert.False(s.On("Skins") || s.On("Colors/Color2/使用中"));
        Assert.Equal("Choose a color", s.Panel.transform.Find("colorTips1").GetComponent<Text>().text);
        Assert.Equal("ColorButtonCheckdSprite", s.Panel.transform.Find("ChangeColorButton").GetComponent<Image>().sprite.name);
        // Clicking Color3 only previews it, in LastColorID and in the tint, and asks for
        // confirmation. UseCurrentColor then saves it.
        s.Col("Color3").OnColorButtonBeenClick();
        Assert.Equal("Color3", GetLastData._instance.LastColorID);
        Assert.Equal(SkinShopScene.Hex("Player_1", "Color3"), s.Tint("Player_1"));
        Assert.True(s.On("Button_Confirm") && s.On("Colors/Color3/底图"));
        Assert.False(s.On("Colors/Color1/底图"));
        s.Bottom.UseCurrentColor();
        Assert.Equal("Color3", PlayerPrefs.GetString("LastSelectPlayerColorID"));
        Assert.Equal("Color3", DataManger.CurrentSelectColorID);
        Assert.True(s.On("Colors/Color3/使用中") && s.On("Botton_Useing"));
        Assert.False(s.On("Colors/Color1/使用中") || s.On("Button_Confirm"));
        // 点别的颜色要确认，点使用中的颜色显示使用中
        s.Col("Color1").OnColorButtonBeenClick();
        Assert.True(s.On("Button_Confirm"));
        s.Col("Color3").OnColorButtonBeenClick();
        Assert.True(s.On("Botton_Useing"));
        Assert.False(s.On("Button_Confirm"));
    }

    [Fact]
    public void Job17_CloseAndRotate()
    {
        SkinShopScene s = Open();
        // A colour preview and a skin selection are made before the panel closes.
        s.Tabs.OnclickChangeColorButton();
        s.Col("Color3").OnColorButtonBeenClick();
        s.Tabs.OnclickChangeSkinButton();
        s.Skin("Player_2").OnBeOnclick();
        s.Bottom.CloseCustomRolesPanle();
        // Closing drops both choices: Player_1 in Color1 is back, and the selected button returns
        // to Player_1.
        Assert.True(s.Models.Find("Player_1").gameObject.activeSelf);
        Assert.False(s.Models.Find("Player_2").gameObject.activeSelf);
        Assert.Equal(SkinShopScene.Hex("Player_1", "Color1"), s.Tint("Player_1"));
        Assert.Equal("Color1", GetLastData._instance.LastColorID);
        Assert.Equal("Player_1", InitSkinButtonStruct._Instance.CurrentSelectPlayerButtonName);
        Assert.False(s.On("Botton_Unlock_gold"));
        Assert.Equal("CustomColorReverse", s.Canvas.GetComponent<Animator>().LastPlayed);
        // The close animation's event, sent by name, should hide the panel and restart automatic
        // rotation.
        s.Canvas.SendMessage("CustomColorReverse");
        Assert.False(s.Panel.activeSelf);
        UI_RoleControl role = UI_RoleControl._UI_RoleControl;
        Assert.True(role.IsAutomaticRotate);
        role.PointerEnter();
        // y is taken after PointerEnter so the drag can be measured from it.
        float y = role.Player.localEulerAngles.y;
        // 引擎每帧以宿主的事件调 OnGUI
        foreach (float x in new[] { 100f, 60f })
        {
            // Two drag events at x 100 and then 60, 40 px apart, are expected to turn the model by
            // 20 degrees.
            Host.SetEvent(new Event { type = EventType.MouseDrag, mousePosition = new Vector2(x, 0) });
            Frames(1);
        }
        Assert.Equal(y + 20f, role.Player.localEulerAngles.y, 2);
        role.PointerExit();
        // After PointerExit, two frames of automatic rotation should add 1 more degree.
        Frames(2);
        Assert.Equal(y + 21f, role.Player.localEulerAngles.y, 2);
    }

    [Fact]
    public void Rule_UnlockTypesAndOwnedFromSave()
    {
        // Frag 20 and 3 ads meet Player_3's 20 fragments and Player_4's 3 ads.
        DataManger.Frag = 20;
        DataManger.ADSTotalCount = 3;
        LoadTables();
        // An empty second argument keeps Player_8 out of the save file.
        LoadPlayerModelAttribute._instace.UpdateAchievedSkinData("Player_8", string.Empty);
        Assert.DoesNotContain("Player_8", File.ReadAllText(Application.persistentDataPath + "/AchievedSkinData.json"));
        Host.Reset();
        SkinShopScene s = Open();
        int[] owned = Enumerable.Range(1, 8).Select(i => s.Skin("Player_" + i).CurrentIsUnlock).ToArray();
        // The owned skins are 1, 3, 4 and 8. Player_8 counts as owned even though the file doesn't
        // name it. Its button gets the unlocked sprite, while Player_7's stays without one.
        Assert.Equal(new[] { 1, 0, 1, 1, 0, 0, 0, 1 }, owned);
        Assert.Equal("OnBeenUnlockButtonStateSprite", s.Skin("Player_8").GetComponent<Image>().sprite.name);
        Assert.Null(s.Skin("Player_7").GetComponent<Image>().sprite);
    }

    [Theory]
    [InlineData("Player_2", "Attack", "CoinCondition", "消耗金币数", "2K", "1159")]
    [InlineData("Player_3", "defense", "FragCondition", "文字提示", "5/20", "1163")]
    [InlineData("Player_4", "Speed", "AdCondition", "文字提示", "1/3", "1160")]
    public void Rule_RoleTypeTips(string id, string stat, string condition, string label, string text, string key)
    {
        // With 5 fragments and 1 ad, the targets show as 5/20 and 1/3, and Player_2 shows its coin
        // price of 2K.
        DataManger.Frag = 5;
        DataManger.ADSTotalCount = 1;
        SkinShopScene s = Open();
        s.Skin(id).OnBeOnclick();
        // Field looks up the row's condition object on UIManager by name, and the label child is
        // read from that object.
        Assert.True(s.Field(condition).activeSelf && s.UI.UnlockTips.activeSelf);
        Assert.Equal(text, s.Field(condition).transform.Find(label).GetComponent<Text>().text);
        Assert.Equal(LTLocalization.GetText(key), s.UI.UnlockType.text);
        // Each stat's value Text is expected to read 1.
        Assert.Equal("1", s.Field(stat).transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(s.UI.UnLocked.activeSelf || s.UI.Coin.activeSelf);
    }

    [Fact]
    public void Rule_UnlockRefusedWhenCoinsShort()
    {
        DataManger.coin = 1999;
        LoadTables();
        // The scene is built without Open so a known sprite can be put on the gold button before
        // the panel opens.
        SkinShopScene s = new SkinShopScene();
        Image gold = s.Panel.transform.Find("Botton_Unlock_gold").GetComponent<Image>();
        gold.sprite = new Sprite { name = "UnlockGold" };
        s.UI.CustomColorButton_O.onClick.Invoke();
        s.Skin("Player_2").OnBeOnclick();
        // 1999 is one short of the 2000 price, so the button turns to the not-enough image and
        // UnlockSkin changes nothing.
        Assert.Equal("GoldNotEnoughButtonImage", gold.sprite.name);
        s.Bottom.UnlockSkin();
        Assert.Equal(1999, DataManger.coin);
        Assert.Equal(0, s.Skin("Player_2").CurrentIsUnlock);
        Assert.True(s.On("Botton_Unlock_gold"));
        Assert.DoesNotContain("Player_2", Saved());
        // 金币够了：按钮换回原图
        DataManger.coin = 2000;
        // Reselecting with exactly 2000 coins restores the sprite set earlier.
        s.Skin("Player_2").OnBeOnclick();
        Assert.Equal("UnlockGold", gold.sprite.name);
    }

    [Fact]
    public void Rule_ColourPreviewForLockedSkin()
    {
        // For locked Player_2, the colour tab opens in preview mode: Color1 is selected instead of
        // the current Color5, and clicks change neither LastColorID nor the tint.
        DataManger.CurrentSelectColorID = "Color5";
        SkinShopScene s = Open();
        s.Skin("Player_2").OnBeOnclick();
        s.Tabs.OnclickChangeColorButton();
        Assert.True(ChangeColorController._instance.IsPreViewSkin);
        Assert.True(s.On("Colors/Color1/底图") && s.On("Botton_Unlock_other"));
        Assert.False(s.On("Colors/Color5/底图"));
        s.Col("Color3").OnColorButtonBeenClick();
        Assert.Equal("Color5", GetLastData._instance.LastColorID);
        Assert.Equal(SkinShopScene.Hex("Player_2", "Color1"), s.Tint("Player_2"));
        Assert.False(s.On("Colors/Color3/底图"));
    }

    [Fact]
    public void Rule_PersistedChoiceRestored()
    {
        // Prefs are written, then loaded, then the lobby opens, so it starts with Player_4 in
        // Color7.
        PlayerPrefs.SetString("LastSelectPlayerID", "Player_4");
        PlayerPrefs.SetString("LastSelectPlayerColorID", "Color7");
        DataManger.Load();
        SkinShopScene s = Open();
        Assert.True(s.Models.Find("Player_4").gameObject.activeSelf);
        Assert.False(s.Models.Find("Player_1").gameObject.activeSelf);
        Assert.Equal(SkinShopScene.Hex("Player_4", "Color7"), s.Tint("Player_4"));
        Assert.True(s.On("Skins/Player_4/使用中") && s.On("Skins/Player_4/底图"));
        Assert.Equal("Brawler", s.UI.RoleName.text);
    }
}
