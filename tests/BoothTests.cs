using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The toy booth, the wardrobe, the character, the competition, the shelf, ads and effects.</summary>
public class BoothTests : HostTest
{
    [Fact]
    public void J10_robot_teddy_and_panda_repaired_open_the_popup_and_OK_moves_step_1_to_2()
    {
        // The finish step is saved before Load so the booth starts as step 1 of the main game.
        PlayerPrefs.SetInt("MainGameidFinishStep", 1);
        Load("ToysBooth", Scenes.ToysBooth);
        // Taps at x -6, 0 and 6 on y 4 hit the robot, the teddy and the panda, which
        // Scenes.ToysBooth places there.
        Tap(-6, 4);
        Run(1.1f);
        UnityHost.Press(-10, -9);
        UnityHost.Step();
        // Pressing robot item 0 shows the hidden spots it can be fitted to, here Foot and ArmLeft.
        Assert.True(Find("Foot").activeSelf && Find("ArmLeft").activeSelf);
        UnityHost.Move(0, -2);
        Run(0.04f);
        UnityHost.Release();
        UnityHost.Step();
        Drag(-8, -9, 2, 0);
        Drag(-6, -9, -2, 0);
        // All three robot parts now count as fitted, and the Foot spot stays shown.
        Assert.Equal((3, true), (Find("robot").GetComponent<Robot>().numberFinishItems, Find("Foot").activeSelf));
        Run(2);
        Tap(0, 4);
        Run(1.1f);
        // The three teddy tools sit at x 2, 4 and 6 on y -11, and each is dragged up by 2.
        for (int i = 0; i < 3; i++) Drag(2 + 2 * i, -11, 0, -2);
        Run(3);
        Assert.True(Find("teddy").GetComponent<Teddy>().isFinish);
        Tap(6, 4);
        Run(1.1f);
        // The cloth is held over the panda for 6 s before release.
        Drag(10, -11, 0, -2, hold: true);
        Run(6);
        UnityHost.Release();
        // The done popup is still hidden on release and only appears 3 s later.
        Assert.False(Find("popupDone").activeSelf);
        Run(3);
        Assert.True(Find("popupDone").activeSelf);
        Find("toysBooth").GetComponent<ToysBothManager>().BtnOK();
        Run(2.1f);
        // OK advances the saved step from 1 to 2 and returns to MainGame behind the 2 s loading
        // screen.
        Assert.Equal(("MainGame", 2), (UnityHost.Scene, Saved("MainGameidFinishStep")));
    }

    [Fact]
    public void J10_a_robot_part_on_the_wrong_broken_part_is_not_fitted_and_Back_leaves()
    {
        PlayerPrefs.SetInt("MainGameidFinishStep", 1);
        Load("ToysBooth", Scenes.ToysBooth);
        Tap(-6, 4);
        Run(1.1f);
        Drag(-8, -9, 0, -2);
        // Robot item 1 dropped on the wrong part is not fitted: the count stays 0, the item stays
        // out and Foot stays hidden.
        Assert.Equal((0, true, false), (Find("robot").GetComponent<Robot>().numberFinishItems, Find("robotItem1").activeSelf, Find("Foot").activeSelf));
        Find("toysBooth").GetComponent<ToysBothManager>().BtnBack();
        Run(2.1f);
        // Back leaves the booth without advancing the step.
        Assert.Equal(("MainGame", 1), (UnityHost.Scene, Saved("MainGameidFinishStep")));
    }

    [Fact]
    public void J11_wardrobe_dresses_with_open_items_unlocks_locked_ones_by_ad_and_Back_moves_step_2_to_3()
    {
        // A saved 1 under a lock key opens that item, so lockHat1 hides and lockHat2 stays.
        PlayerPrefs.SetInt("MainCharacteridLockHat1", 1);
        PlayerPrefs.SetInt("MainGameidFinishStep", 2);
        Load("Cashier", Scenes.Cashier);
        Cashier cashier = Cashier.Instance;
        Assert.Equal((false, true), (Find("lockHat1").activeSelf, Find("lockHat2").activeSelf));
        cashier.BtnType(0);
        cashier.BtnItem(1);
        Assert.Equal(1, Saved("MainCharacteridHat"));
        cashier.BtnType(2);
        Assert.Equal((true, false), (Find("type2").activeSelf, Find("type0").activeSelf));
        cashier.BtnItem(0);
        // Wearing short dress 0 also saves -1 for the long dress.
        Assert.Equal((0, -1), (Saved("MainCharacteridShortDress"), Saved("MainCharacteridLongDress")));
        cashier.BtnItem(2);
        // The first tap on locked dress 2 unlocks it through the ad but keeps dress 0 worn. The
        // second tap wears it.
        Assert.Equal((1, false, 0), (Saved("MainCharacteridLockShortDress2"), Find("lockShortDress2").activeSelf, Saved("MainCharacteridShortDress")));
        cashier.BtnItem(2);
        Assert.Equal(2, Saved("MainCharacteridShortDress"));
        Run(0.6f);
        cashier.BtnBack();
        Run(2.1f);
        // Back from the wardrobe moves the saved step from 2 to 3.
        Assert.Equal(("MainGame", 3), (UnityHost.Scene, Saved("MainGameidFinishStep")));
    }

    [Fact]
    public void J12_character_wears_the_saved_items_and_a_long_dress_replaces_shirt_and_short_dress()
    {
        static void Build()
        {
            Scenes.Common();
            // The five layers are hat, T-shirt, short dress, long dress and fruit, in the order
            // the asserts read them.
            Scenes.Obj("character").Add<MainCharacter>(("listCharacter", Scenes.Objs(5, i => Scenes.Obj("layer" + i).With<SpriteRenderer>())),
                ("listSpriteHat", Scenes.Sprites(3)), ("listSpriteTShirt", Scenes.Sprites(3)), ("listSpriteShortDress", Scenes.Sprites(3)),
                ("listSpriteLongDress", Scenes.Sprites(3)), ("listSpriteFruit", Scenes.Sprites(3)));
        }
        // A hidden layer reads "-". A shown one reads its sprite name, which is "sprite" plus the
        // saved index.
        string[] Shown() => Enumerable.Range(0, 5).Select(i => Find("layer" + i))
            .Select(layer => layer.activeSelf ? layer.GetComponent<SpriteRenderer>().sprite.name : "-").ToArray();
        PlayerPrefs.SetInt("MainCharacteridHat", 2);
        PlayerPrefs.SetInt("MainCharacteridTShirt", 1);
        PlayerPrefs.SetInt("MainCharacteridFruit", 1);
        Load("MainGame", Build);
        // No short dress is saved, yet layer 2 shows sprite 0.
        Assert.Equal(new[] { "sprite2", "sprite1", "sprite0", "-", "sprite1" }, Shown());
        PlayerPrefs.SetInt("MainCharacteridLongDress", 2);
        Load("MainGame", Build);
        // A saved long dress hides both the T-shirt and the short dress layers, while the hat and
        // fruit stay.
        Assert.Equal(new[] { "sprite2", "-", "-", "sprite2", "sprite1" }, Shown());
    }

    [Fact]
    public void J24_leaving_the_competition_moves_step_4_to_5()
    {
        PlayerPrefs.SetInt("MainGameidFinishStep", 4);
        Load("Competition", Scenes.Competition);
        Run(0.6f);
        Find("competition").GetComponent<Competition>().BtnBack();
        // Back shows the loading screen at once, and the scene changes only after it.
        Assert.True(Find("loading").activeSelf);
        Run(2.1f);
        Assert.Equal(("MainGame", 5), (UnityHost.Scene, Saved("MainGameidFinishStep")));
    }

    [Fact]
    public void J25_shelf_restores_title_locks_and_spots_and_an_open_product_goes_onto_an_empty_spot()
    {
        // Title 2 is chosen and unlocked, product 3 is unlocked, and spot 2 already holds product
        // 3.
        foreach ((string key, int value) in new[] { ("ProductsidTittle", 2), ("ProductsidLockTittle2", 1), ("ProductsidItems3", 1),
            ("PosItems2idItems", 3), ("MainGameidFinishStep", 5) }) PlayerPrefs.SetInt(key, value);
        Load("Products", Scenes.Products);
        Products shelf = Products.Instance;
        Assert.Equal("sprite2", Find("tittle").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((false, true, false), (Find("lockTittle2").activeSelf, Find("lockTittle1").activeSelf, Find("lockTittle4").activeSelf));
        Assert.Equal((false, true), (Find("lockItem3").activeSelf, Find("lockItem1").activeSelf));
        Assert.Equal((true, "sprite3"), (Find("shown2").activeSelf, Find("shown2").GetComponent<SpriteRenderer>().sprite.name));
        shelf.BtnTittle(1);
        Assert.True(Find("popupAds").activeSelf);
        shelf.BtnNoAds();
        shelf.BtnTittle(0);
        Assert.Equal(0, Saved("ProductsidTittle"));

        shelf.BtnItems(3);
        // Choosing product 3 while it sits on spot 2 takes it off: the spot saves 100 and hides
        // its sprite.
        Assert.Equal((100, false), (Saved("PosItems2idItems"), Find("shown2").activeSelf));
        UnityHost.Step();
        // The product is dragged from its start at (0, -6) onto spot 0 at (-4, 2).
        Drag(0, -6, -4, 2);
        Run(0.2f);
        // The drop saves product 3 on spot 0, shows it there and hides the dragged item.
        Assert.Equal((3, true, false), (Saved("PosItems0idItems"), Find("shown0").activeSelf, Find("item").activeSelf));

        shelf.BtnItems(0);
        UnityHost.Step();
        Drag(0, -6, -4, 2);
        Run(1.2f);
        // Dropping onto the full spot 0 keeps product 3 there, and the item goes back to its start
        // y of -6.
        Assert.Equal((3, true, -6f), (Saved("PosItems0idItems"), Find("item").activeSelf, Find("item").transform.position.y));

        shelf.BtnBack();
        Run(2.1f);
        Assert.Equal(("MainGame", 6), (UnityHost.Scene, Saved("MainGameidFinishStep")));
    }

    [Fact]
    public void J25_buying_costs_100_coins_and_unlocks_a_title_or_an_item_but_not_with_fewer_coins()
    {
        Load("Products", Scenes.Products);
        Products shelf = Products.Instance;
        shelf.BtnType(2);
        shelf.BtnTittle(5);
        Assert.True(Find("popupBuy").activeSelf);
        shelf.BtnOkBuy();
        UnityHost.Step();
        // The title costs 100, which takes the coins to 0, unlocks lock 5 and closes the popup.
        Assert.Equal((0, 1, false, false), (Saved("numberCoin"), Saved("ProductsidLockTittle5"), Find("lockTittle5").activeSelf, Find("popupBuy").activeSelf));
        shelf.BtnTittle(5);
        Assert.Equal(5, Saved("ProductsidTittle"));

        // With 150 coins, item 9 costs 100 and leaves 50, which is too few for item 10.
        CoinManager.Instance.AddCoin(150);
        shelf.BtnType(0);
        shelf.BtnItems(9);
        shelf.BtnOkBuy();
        Assert.Equal((50, 1, false), (Saved("numberCoin"), Saved("ProductsidItems9"), Find("lockItem9").activeSelf));
        UnityHost.Step();
        shelf.BtnItems(10);
        shelf.BtnOkBuy();
        UnityHost.Step();
        // Item 10 reads -99, so it was never unlocked, and the buy popup stays open.
        Assert.Equal((50, -99, true), (Saved("numberCoin"), Saved("ProductsidItems10"), Find("popupBuy").activeSelf));
    }

    [Fact]
    public void J26_a_finished_rewarded_ad_unlocks_the_chosen_item_even_when_not_ready_and_runs_the_callback()
    {
        Load("Products", Scenes.Products);
        Products shelf = Products.Instance;
        shelf.BtnType(0);
        shelf.BtnItems(1);
        Assert.True(Find("popupAds").activeSelf);
        shelf.BtnOkAds();
        UnityHost.Step();
        Assert.Equal((1, false, false), (Saved("ProductsidItems1"), Find("lockItem1").activeSelf, Find("popupAds").activeSelf));
        // With the ad not ready, OK still unlocks title 2.
        Advertisement.Ready = false;
        shelf.BtnType(2);
        shelf.BtnTittle(2);
        shelf.BtnOkAds();
        Assert.Equal((1, false), (Saved("ProductsidLockTittle2"), Find("lockTittle2").activeSelf));
        Advertisement.Ready = true;
        bool called = false;
        // The callback runs after the title is already saved, so it sees ProductsidLockTittle2 as
        // 1.
        UnityAds.unityAds.showRewardedAd(() => called = Saved("ProductsidLockTittle2") == 1);
        Assert.True(called);
        called = false;
        shelf.BtnOkAds();
        // A callback given to an earlier showRewardedAd call does not run again from a later OK.
        Assert.False(called);
    }

    [Fact]
    public void J26_a_skipped_or_failed_ad_gives_nothing()
    {
        Load("Products", Scenes.Products);
        Products.Instance.BtnType(0);
        Products.Instance.BtnItems(1);
        bool called = false;
        // A skipped ad called directly does not run its callback. A failed ad through OK leaves
        // item 1 locked.
        Advertisement.Result = ShowResult.Skipped;
        UnityAds.unityAds.showRewardedAd(() => called = true);
        Advertisement.Result = ShowResult.Failed;
        Products.Instance.BtnOkAds();
        Assert.Equal((-99, true, false), (Saved("ProductsidItems1"), Find("lockItem1").activeSelf, called));
    }

    [Fact]
    public void J27_a_scene_change_hides_the_banner_shows_the_loaded_interstitial_and_asks_for_the_next()
    {
        Load("Home", Scenes.Home);
        Run(0.6f);
        HomeManager.Instance.BtnPlay();
        Run(2.1f);
        // On a scene change the banner is hidden, the loaded interstitial is shown then destroyed,
        // a new one is requested, and the banner is rebuilt.
        Assert.Equal(new[] { "Initialize", "InterstitialAd.LoadAd", "BannerView.LoadAd", "BannerView.Hide", "InterstitialAd.Show",
            "InterstitialAd.Destroy", "InterstitialAd.LoadAd", "BannerView.Destroy", "BannerView.LoadAd" }, MobileAds.Calls);
        Assert.Contains("HandleInterstitialOpened event received", UnityHost.Log);
    }

    [Fact]
    public void J27_an_ad_that_failed_to_load_is_not_shown_and_native_and_rewarded_ads_log_their_events()
    {
        // Every ad load fails, so the interstitial is never ready to show.
        MobileAds.FailLoads = true;
        Load("Home", Scenes.Common);
        GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.Instance;
        ads.ShowInterstitial1();
        Assert.DoesNotContain("InterstitialAd.Show", MobileAds.Calls);
        Assert.Contains("HandleInterstitialFailedToLoad event received with message: No fill", UnityHost.Log);
        Assert.Contains("Interstitial is not ready yet", UnityHost.Log);
        MobileAds.FailLoads = false;
        ads.RequestNativeExpressAdView1();
        ads.RequestRewardBasedVideo1();
        ads.ShowRewardBasedVideo1();
        Assert.Contains("HandleNativeExpressAdAdLoaded event received", UnityHost.Log);
        Assert.Contains("HandleRewardBasedVideoRewarded event received for 1 coins", UnityHost.Log);
    }

    [Fact]
    public void J28_effects_are_destroyed_despawned_for_reuse_or_hidden_after_their_time()
    {
        Load("MakeCake", Scenes.Common);
        GameObject Prefab(string flag)
        {
            // Each prefab sets one bool named by flag, plus a one-second timeDestroy.
            GameObject prefab = UnityHost.Prefab(new GameObject(flag));
            prefab.Add<AutoDestroy>((flag, true), ("timeDestroy", 1));
            return prefab;
        }
        GameObject despawnPrefab = Prefab("isDespawn");
        GameObject destroyed = SmartPool.Spawn(Prefab("isDestroy"), new Vector3(2, 3, 0), Quaternion.identity);
        GameObject despawned = SmartPool.Spawn(despawnPrefab, new Vector3(2, 3, 0), Quaternion.identity);
        GameObject hidden = SmartPool.Spawn(Prefab("isHide"), new Vector3(2, 3, 0), Quaternion.identity);
        Assert.Equal((true, 3f), (destroyed.activeSelf, destroyed.transform.position.y));
        Run(0.9f);
        // At 0.9 s all three are still alive.
        Assert.True(destroyed != null && despawned.activeSelf && hidden.activeSelf);
        Run(0.2f);
        // Past 1 s, the isDestroy object is gone, the isDespawn one is inactive and the isHide one
        // is hidden.
        Assert.Equal((true, false, false), (destroyed == null, despawned.activeSelf, hidden.activeSelf));
        // The pool hands the despawned instance back on the next spawn of its prefab.
        Assert.Same(despawned, SmartPool.Spawn(despawnPrefab, new Vector3(0, 0, 0), Quaternion.identity));
    }
}
