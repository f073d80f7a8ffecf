/*
 * Drives the game's scenes inside a test host: each test builds a scene with Load, advances
 * simulated time with Run and then checks the active scene, object state found by name, values
 * read back through Saved, and ad calls recorded in MobileAds.Calls. The tests cover the loading
 * bar, the home screen, sound muting, the settings menu, the exit popup and the coin balance.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopTests : HostTest
{
    /// <summary>
    /// Counts recorded ad calls with exactly this name, so a test can tell one interstitial or
    /// banner request from repeated ones.
    /// </summary>
    static int Count(string call) => MobileAds.Calls.Count(c => c == call);

    [Fact]
    public void J1_loading_bar_fills_then_loads_Home_once_with_an_interstitial()
    {
        int homeBuilds = 0;
        // Counting builds of Home shows the scene is loaded once, not again on each frame after
        // the bar is full.
        UnityHost.Builders["Home"] = () => homeBuilds++;
        Load("Loading", () =>
        {
            Scenes.Common();
            Scenes.Obj("loadding").Add<Loadding>(("loaddingTime", 2f), ("NameLoadLevel", "Home"),
                ("loaddingBar", Scenes.Obj("bar").AddComponent<Image>()));
        });
        Run(1);
        // With loaddingTime 2, one second in the bar should be about 1/2 = 0.5 full; the range
        // leaves room for frame steps.
        Assert.InRange(Find("bar").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        Assert.Equal("Loading", UnityHost.Scene);
        // At 2.5 seconds in total the 2 second load has finished.
        Run(1.5f);
        Assert.Equal(("Home", 1, 1), (UnityHost.Scene, homeBuilds, Count("InterstitialAd.Show")));
    }

    [Fact]
    public void J2_home_keeps_only_coins_shows_the_banner_plays_and_moves_the_motor()
    {
        PlayerPrefs.SetInt("numberCoin", 250);
        PlayerPrefs.SetInt("MainGameidFinishStep", 4);
        Load("Home", Scenes.Home);
        // Coins keep their saved 250, while the step key no longer reads the 4 set above.
        Assert.Equal((250, -99), (Saved("numberCoin"), Saved("MainGameidFinishStep")));
        Run(0.4f);
        // No banner request at 0.4 seconds but one by 0.6 seconds, so the banner waits after the
        // scene starts.
        Assert.Equal(0, Count("BannerView.LoadAd"));
        Run(0.2f);
        Assert.Equal(1, Count("BannerView.LoadAd"));
        HomeManager.Instance.MoreGame();
        Assert.Equal("market://search?q=pub:Example_Games", UnityHost.OpenedUrl);
        Run(7.5f);
        Transform motor = Find("motor").transform;
        // At 7.5 seconds the motor faces 180 near x 5; after 8 more seconds it faces 0 near x -5,
        // so it travels back and forth.
        Assert.Equal(180f, motor.localEulerAngles.y);
        Assert.InRange(motor.position.x, 4.5f, 5f);
        Run(8);
        Assert.Equal(0f, motor.localEulerAngles.y);
        Assert.InRange(motor.position.x, -5f, -4.5f);

        HomeManager.Instance.BtnPlay();
        // Play hides both effects and shows the loading object; 2.1 seconds later MainGame is
        // active after one interstitial.
        Assert.False(Find("effect0").activeSelf || Find("effect1").activeSelf);
        Assert.True(Find("loading").activeSelf);
        Run(2.1f);
        Assert.Equal("MainGame", UnityHost.Scene);
        Assert.Equal(1, Count("InterstitialAd.Show"));
    }

    [Fact]
    public void J2_music_button_shows_the_current_state_and_mutes_or_unmutes_all()
    {
        PlayerPrefs.SetInt("isMuteAll", 1);
        Load("Home", Scenes.Home);
        Image button = Find("btnMusic").GetComponent<Image>();
        // With no coins saved, the home screen expects 100.
        Assert.Equal(100, Saved("numberCoin"));
        // A saved isMuteAll of 1 shows sprite1 and turns off the music source audio0.
        Assert.Equal("sprite1", button.sprite.name);
        Assert.False(ControllerSound.Instance.audio0.enabled);
        HomeManager.Instance.BtnMusic();
        Assert.Equal(("sprite0", 0, true), (button.sprite.name, Saved("isMuteAll"), ControllerSound.Instance.audio3.enabled));
        HomeManager.Instance.BtnMusic();
        Assert.Equal(("sprite1", 1, false), (button.sprite.name, Saved("isMuteAll"), ControllerSound.Instance.audio3.enabled));
    }

    [Fact]
    public void J3_sound_reads_its_flags_and_muted_sources_are_not_heard()
    {
        PlayerPrefs.SetInt("isMuteMusic", 1);
        Load("Home", Scenes.Common);
        ControllerSound sound = ControllerSound.Instance;
        Assert.Equal((false, true), (sound.audio0.enabled, sound.audio1.enabled));
        sound.Sound2(4);
        // heardClip holds the clip a source actually played, here entry 4 of listSound on audio2.
        Assert.Same(sound.listSound[4], sound.audio2.heardClip);
        sound.MuteSound();
        Assert.Equal(1, Saved("isMuteSound"));
        // Muting sound turns off sources 1 to 5 but leaves the music source alone.
        Assert.DoesNotContain(new[] { sound.audio1, sound.audio2, sound.audio3, sound.audio4, sound.audio5 }, s => s.enabled);
        sound.Sound3(5);
        // A disabled source plays nothing, so no clip is heard.
        Assert.Null(sound.audio3.heardClip);
        sound.MuteMusic();
        Assert.Equal((true, 0), (sound.audio0.enabled, Saved("isMuteMusic")));
        sound.MuteAll();
        Assert.Equal((false, 1), (sound.audio0.enabled, Saved("isMuteAll")));
        sound.MuteAll();
        // A second MuteAll turns music and sound sources back on and saves 0.
        Assert.Equal((true, true, 0), (sound.audio0.enabled, sound.audio5.enabled, Saved("isMuteAll")));
    }

    [Fact]
    public void J4_settings_buttons_fly_out_and_back_show_the_saved_state_and_go_home()
    {
        PlayerPrefs.SetInt("isMuteSound", 1);
        Load("Products", () =>
        {
            Scenes.Common();
            // The show points pair up as x and y, so button2 moves to x 3; all hide points are at
            // 0.
            Scenes.Obj("settings").Add<SettingManager>(("loading", Scenes.Loading()),
                ("listBtn", Scenes.Objs(3, i => Scenes.Obj("button" + i, 0, 0).With<Image>().Off())),
                ("listPosShow", Scenes.Points(1, 1, 2, 2, 3, 3)), ("listPosHide", Scenes.Points(0, 0, 0, 0, 0, 0)),
                ("listSpriteSound", Scenes.Sprites(4)));
        });
        Run(0.2f);
        Image sound = Find("button2").GetComponent<Image>(), music = Find("button1").GetComponent<Image>();
        // Sound is saved muted, so it shows sprite1, while music shows sprite2; sprites 0 and 1
        // belong to sound, 2 and 3 to music.
        Assert.Equal(("sprite1", "sprite2"), (sound.sprite.name, music.sprite.name));
        var settings = Find("settings").GetComponent<SettingManager>();
        settings.BtnSetting();
        Run(0.8f);
        Assert.Equal((true, 3f), (Find("button2").activeSelf, Find("button2").transform.position.x));
        settings.BtnSetting();
        Run(0.2f);
        // While closing, the button stays active for 0.2 seconds and is hidden back at x 0 by 0.4
        // seconds.
        Assert.True(Find("button2").activeSelf);
        Run(0.2f);
        Assert.Equal((false, 0f), (Find("button2").activeSelf, Find("button2").transform.position.x));
        settings.BtnSound();
        Assert.Equal(("sprite0", 0), (sound.sprite.name, Saved("isMuteSound")));
        settings.BtnMusic();
        Assert.Equal(("sprite3", 1), (music.sprite.name, Saved("isMuteMusic")));

        settings.BtnHome();
        Run(1.1f);
        Assert.Equal("Home", UnityHost.Scene);
    }

    [Fact]
    public void J5_exit_popup_opens_on_Android_back_key_closes_on_No_and_quits_on_Yes()
    {
        Load("Home", () =>
        {
            Scenes.Common();
            GameObject popup = Scenes.Obj("popupExit").Off();
            popup.transform.localScale = new Vector3(0, 0, 0);
            Scenes.Obj("camera").With<Camera>().Add<CameraManager>(("popupExit", popup));
        });
        var camera = Find("camera").GetComponent<CameraManager>();
        // The camera's aspect comes from the host screen, here 5 by 3.
        Assert.Equal(5f / 3f, Find("camera").GetComponent<Camera>().aspect);
        UnityHost.HoldKey(KeyCode.Escape, true);
        Run(0.1f);
        // Escape does nothing off Android.
        Assert.False(Find("popupExit").activeSelf);
        UnityHost.Platform = RuntimePlatform.Android;
        // One step on Android with Escape held registers the press before the key is released.
        UnityHost.Step();
        UnityHost.HoldKey(KeyCode.Escape, false);
        Run(1.1f);
        // The popup grows from scale 0 to 1 within 1.1 seconds.
        Assert.Equal((true, 1f), (Find("popupExit").activeSelf, Find("popupExit").transform.localScale.x));
        camera.BtnNo();
        Run(0.1f);
        Assert.Equal((false, 0f), (Find("popupExit").activeSelf, Find("popupExit").transform.localScale.x));
        camera.BtnYes();
        Assert.True(UnityHost.QuitCalled);
    }

    [Fact]
    public void J6_coins_show_the_saved_balance_and_save_each_change()
    {
        Load("MainGame", () => { Scenes.Common(); Scenes.Coins(); });
        Text text = Find("txtCoin").GetComponent<Text>();
        // The text shows the default balance of 100, and each add or subtract updates both the
        // text and the saved value.
        Assert.Equal("100", text.text);
        CoinManager.Instance.AddCoin(50);
        Assert.Equal(("150", 150), (text.text, Saved("numberCoin")));
        CoinManager.Instance.MinusCoin(30);
        Assert.Equal(("120", 120), (text.text, Saved("numberCoin")));
    }
}
