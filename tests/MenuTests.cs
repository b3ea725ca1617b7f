/*
 * Exercises the menu scenes from the start of the example, typing commands through Play.Do and
 * reading console output through Said. The tests cover loading, the Home buttons and quit popup,
 * sound toggling, level select with stars, a timed popup, ad calls, dragging and command parsing.
 * Said drains the captured output, so each Contains check sees only what was printed since the
 * previous call.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LoadingFillsTheBarThenOpensHome()
    {
        Do("wait 1");
        // Halfway through the two-second load the bar is about half full; the tolerance is one
        // decimal place.
        Assert.Equal(0.5f, Find("fill_bar").GetComponent<Image>().fillAmount, 1);
        Do("wait 1");
        Assert.Equal(("Loading", "100 %"), (Engine.Scene, Text("txt_percent")));
        // The scene switches only after AllowSceneActive is sent, so Loading stays current at 100
        // %.
        Do("wait 0.02", "send GM_Loading AllowSceneActive");
        Assert.Equal("Home", Engine.Scene);
    }

    [Fact]
    public void HomeOpensEachSceneTheStoreAndTheQuitPopup()
    {
        // Each pass reloads Home, so every button is clicked from the same starting scene.
        foreach (var (button, scene) in new[] { ("bt_play", "Select"), ("bt_shop", "Shop"), ("bt_item", "Item") })
        {
            Do("load Home", "click " + button);
            Assert.Equal(scene, Engine.Scene);
        }
        Do("load Home", "click bt_rate");
        Assert.Contains("open URL: market://details?id=YOUR_APP_ID", Said());
        // The popup appears at once, but its backdrop only once the scale animation finishes. At
        // 0.5 s the scale is 1 and bg_popup is shown.
        Do("press Escape", "wait 0.2");
        Assert.True(Shown("popup_quit") && !Shown("bg_popup"));
        Do("wait 0.3");
        Assert.Equal(1f, Find("popup_quit").transform.localScale.x, 3);
        Assert.True(Shown("bg_popup"));
        Do("click bt_no", "wait 0.3");
        Assert.False(Shown("popup_quit") || Shown("bg_popup"));
        // Escape reopens the popup, and after 0.5 s bt_quit sets Engine.Quit.
        Do("press Escape", "wait 0.5", "click bt_quit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void SoundTurnsOffAndOnAndButtonsClick()
    {
        Do("load Home", "click bt_sound");
        // Turning sound off saves 0, swaps the sprite and mutes all three sources; effects still
        // play, at volume 0.
        Assert.Equal((0, "sound_off", "0 0 0"), (Pref("sound"), Sprite("bt_sound"), Volumes()));
        Do("click bt_play");
        Assert.Contains("sound: effect_1 at volume 0", Said());
        Do("load Home", "click bt_sound");
        // Turning sound back on restores 0.6 for music and 1 for the two effect sources.
        Assert.Equal((1, "sound_on", "0.6 1 1"), (Pref("sound"), Sprite("bt_sound"), Volumes()));
        Do("click bt_shop");
        Assert.Contains("sound: effect_0 at volume 1", Said());
    }

    [Fact]
    public void SelectShowsUnlockedLevelsWithStarsAndPlaysThePickedOne()
    {
        // With lv 3, levels up to 3 are open and level 3 starts selected; lv_0 of 4 shows as four
        // stars on level 1.
        PlayerPrefs.SetInt("lv", 3);
        PlayerPrefs.SetInt("lv_0", 4);
        Do("load Select");
        Assert.Equal(("1", 4, 1), (Text("txt_level_1"), Stars(1), Stars(2)));
        Assert.Equal(("level_open", "level_selected", "level_locked"), (Sprite("bt_level_2"), Sprite("bt_level_3"), Sprite("bt_level_4")));
        Assert.False(Shown("txt_level_4"));
        // Clicking a locked level changes nothing, and clicking level 2 moves the selection.
        // cur_level is then saved as 1, one below the level number.
        Do("click bt_level_4", "click bt_level_2");
        Assert.Equal(("level_selected", "level_open", "level_locked"), (Sprite("bt_level_2"), Sprite("bt_level_3"), Sprite("bt_level_4")));
        Do("click bt_play");
        Assert.Equal(("Game", 1), (Engine.Scene, Pref("cur_level")));
        Do("load Select", "click bt_back");
        Assert.Equal("Home", Engine.Scene);
    }

    /// <summary>
    /// Joins the three GM_Sound volumes into one string, so a single tuple assertion covers them.
    /// </summary>
    static string Volumes() => $"{GM_Sound.ins.bg_music.volume} {GM_Sound.ins.sound_eff.volume} {GM_Sound.ins.sound_loop.volume}";

    /// <summary>
    /// Counts only the active children of a level label whose Image sprite is named star.
    /// </summary>
    static int Stars(int level)
    {
        var label = Find("txt_level_" + level).transform;
        int shown = 0;
        for (int i = 0; i < label.childCount; i++)
            if (label.GetChild(i).gameObject.activeSelf && label.GetChild(i).GetComponent<Image>().sprite.name == "star") shown++;
        return shown;
    }

    [Fact]
    public void BShowsAComingSoonPopupUntilItsClipEnds()
    {
        Do("load Game", "press B");
        var popup = Find("floating_text(Clone)");
        Assert.Equal("coming soon", popup.GetComponent<Text>().text);
        Assert.Contains("sound: effect_6", Said());
        // The popup lasts as long as its clip: it is still active at 0.9 s and gone by 1.1 s.
        Do("wait 0.9");
        Assert.True(popup.activeSelf);
        Do("wait 0.2");
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void AdsShowHideAndReload()
    {
        // One regex checks the order: a banner load-and-show line, a later shown line, then
        // hidden, then destroyed.
        Do("send AdsManager ShowBanner", "send AdsManager ShowBanner", "send AdsManager HideBanner", "send AdsManager DestroyBanner");
        var banner = Said();
        Assert.True(System.Text.RegularExpressions.Regex.IsMatch(banner, "banner .* loaded and shown(.|\n)*banner .* shown(.|\n)*hidden(.|\n)*destroyed"), banner);
        Do("send AdsManager ShowInterstitialAd", "wait 0.5");
        Assert.Matches("interstitial .* shown(.|\n)*interstitial .* loaded", Said());
        Do("send AdsManager showVideo", "send AdsManager showVideo");
        var said = Said();
        // Each of the two showVideo calls must print its own rewarded-video line.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(said, "rewarded video shown").Count);
    }

    [Fact]
    public void DraggingMovesTheObjectWithThePointer()
    {
        // A drag of 72, -36 puts the box at exactly (2, 0.5, 0).
        Do("load Drag", "drag box 72 -36");
        Assert.Equal(new Vector3(2f, 0.5f, 0f), Find("box").transform.position);
    }

    [Fact]
    public void CommandsHandOnWholeNumbersAndATypoPrintsTheUsage()
    {
        // AddCoin 50 on the starting 10 counts up to 60 within 2 s.
        Do("load Shop", "send GM_Coin AddCoin 50", "wait 2");
        Assert.Equal("60", Text("txt_coin"));
        // Press Q, drag with a single number and loading an unknown scene each print the usage
        // once, making three. The valid drag and show still work between them.
        Do("load Drag", "press Q", "drag box 5", "load Nowhere", "drag box 72 -36", "show");
        var said = Said();
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(said, "commands: ").Count);
        Assert.Contains("Main Camera x=0.00", said);
        Assert.Contains("box x=2.00 y=0.50", said);
    }
}
