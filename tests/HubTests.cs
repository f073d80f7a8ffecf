/*
 * Drives the MainGame scene along the player's path and checks the results in scene objects,
 * component fields and PlayerPrefs. Each test seeds saved progress with Saves before Load, because
 * the scene reads those keys when it is built. It then acts through HostTest's Drag, Tap and Run
 * and asserts on the names that Scenes.MainGame creates. Saved returns -99 for a key that was
 * never written, so a test can tell an unwritten key from a zero.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The MainGame scene: check-in, cleaning, the hub's taps, customers and orders.</summary>
public class HubTests : HostTest
{
    /// <summary>
    /// Writes each pair in order, so a repeated key keeps its last value.
    /// </summary>
    static void Saves(params (string key, int value)[] saves)
    {
        foreach ((string key, int value) in saves) PlayerPrefs.SetInt(key, value);
    }

    [Fact]
    public void J7_a_downward_swipe_over_50_px_checks_in_and_frees_the_shelf()
    {
        Load("MainGame", Scenes.MainGame);
        BoxCollider2D shelf = Find("products").GetComponent<BoxCollider2D>();
        Assert.Equal((true, false), (Find("popup").activeSelf, shelf.enabled));
        // The first swipe covers exactly 50 units (8 to -42) and must not check in. The second
        // covers 51 (8 to -43) and must, so the threshold is strictly greater than 50.
        Drag(-8, 8, -8, -42);
        Run(4);
        Assert.Equal((false, -99), (CheckInManager.Instance.isCheckIn, Saved("isCheckIn")));
        Drag(-8, 8, -8, -43);
        Run(4);
        Assert.Equal((false, true, 1), (Find("popup").activeSelf, shelf.enabled, Saved("isCheckIn")));
        Assert.True(Find("arrow0").activeSelf && Find("arrow1").activeSelf);
        Assert.Matches(@"^\d{1,2}:\d{1,2}$", Find("txtTime").GetComponent<Text>().text);
    }

    [Fact]
    public void J8_each_spill_wiped_counts_once_and_Done_moves_step_0_to_1()
    {
        Saves(("isCheckIn", 1));
        Load("MainGame", Scenes.MainGame);
        CleanManager clean = CleanManager.Instance;
        int id = clean.idClean;
        // idClean picks the group: 0 means the waters and the broom at y -6, and 1 means the
        // trashes and the vacuum at y -8. Both tools sit at x -6, so a press at (-6, y) grabs the
        // matching one.
        float y = id == 0 ? -6 : -8;
        Assert.True(Find(id == 0 ? "waters" : "trashes").activeSelf);
        Assert.Equal(3, Enumerable.Range(0, 3).Select(i => Find("spill" + id + i).GetComponent<SpriteRenderer>().sprite).Distinct().Count());
        UnityHost.Press(-6, y);
        UnityHost.Step();
        // The path crosses the spills at x -2, 0 and 2, then comes back over -2 and 0. numberStep
        // must still end at 3, so a spill that is crossed again is not counted again.
        foreach (float x in new float[] { -2, 0, 2, -2, 0 })
        {
            UnityHost.Move(x, y);
            UnityHost.Step();
            UnityHost.Step();
        }
        UnityHost.Release();
        Run(1.2f);
        Assert.Equal((3, true, 1), (clean.numberStep, Find("popupDone").activeSelf, Saved("isClean")));
        clean.BtnDone();
        Assert.Equal((1, true, false), (Saved("MainGameidFinishStep"), Find("stepArrow0").activeSelf, Find("popupDone").activeSelf));
    }

    [Fact]
    public void J8_the_broom_does_not_move_before_check_in()
    {
        Load("MainGame", Scenes.MainGame);
        // The drag is held, so the broom's position is read while it is still pressed.
        Drag(-6, -6, -2, -6, hold: true);
        Assert.Equal(-6f, Find("broom").transform.position.x);
    }

    [Fact]
    public void J9_a_tap_on_the_step_destination_loads_its_scene_behind_the_loading_screen()
    {
        Saves(("isCheckIn", 1), ("isClean", 1), ("MainGameidFinishStep", 1));
        Load("MainGame", Scenes.MainGame);
        Assert.True(Find("stepArrow0").activeSelf);
        Run(0.6f);
        // (8, 4) is the cashier place, and with step 1 saved it must not open. (4, 4), the toys
        // booth, must.
        Tap(8, 4);
        Run(3.1f);
        Assert.Equal(("MainGame", false), (UnityHost.Scene, Find("cashier").GetComponent<Animator>().enabled));
        Tap(4, 4);
        Assert.True(Find("toysBooth").GetComponent<Animator>().enabled);
        Run(1.05f);
        Assert.True(Find("loading").activeSelf);
        Run(2);
        // Exactly one interstitial show is expected for the scene change.
        Assert.Equal(("ToysBooth", 1), (UnityHost.Scene, MobileAds.Calls.Count(c => c == "InterstitialAd.Show")));
    }

    [Fact]
    public void J9_no_tap_counts_before_check_in_or_before_cleaning()
    {
        foreach (string done in new[] { "isClean", "isCheckIn" })
        {
            // Clears the keys from the previous pass, so each pass has only one of the two flags
            // set.
            PlayerPrefs.DeleteAll();
            Saves((done, 1), ("MainGameidFinishStep", 1));
            Load("MainGame", Scenes.MainGame);
            Run(0.6f);
            Tap(4, 4);
            Run(3.1f);
            Assert.Equal(("MainGame", false), (UnityHost.Scene, Find("toysBooth").GetComponent<Animator>().enabled));
        }
    }

    [Fact]
    public void J13_customers_walk_in_and_wait_and_a_tapped_one_orders_a_burger()
    {
        Saves(("isCheckIn", 1), ("isClean", 1), ("MainGameidFinishStep", 3), ("CustomeridStatus1", 1),
            ("CustomeridStatus2", 2), ("MakeCakeisFinishCake2", 1));
        Load("MainGame", Scenes.MainGame);
        Run(0.2f);
        Customer Customer(int i) => Find("customer" + i).GetComponent<Customer>();
        // The customers' end points are -4, 0 and 4. After 0.2 s, customer1 (saved at status 1) is
        // expected to be waiting at its end already. Customer2's saved status and finished cake
        // are reset, and it turns around.
        Assert.Equal((2, 0f, true), (Customer(1).idStatus, Customer(1).transform.position.x, Find("bubble1").activeSelf));
        Assert.Equal((0, 0, 180f), (Saved("CustomeridStatus2"), Saved("MakeCakeisFinishCake2"), Customer(2).transform.localEulerAngles.y));
        Assert.Equal((1, false), (Saved("CustomeridStatus0"), Find("bubble0").activeSelf));
        Run(2);
        Assert.Equal((2, 2, true, -4f), (Customer(0).idStatus, Saved("CustomeridStatus0"), Find("bubble0").activeSelf, Customer(0).transform.position.x));
        Assert.Equal(-12f, Customer(2).transform.position.x);
        // (0, 0) is customer1's end point, so this taps the waiting customer.
        Tap(0, 0);
        Assert.True(Find("orderPopup").activeSelf);
        Order.Instance.BtnExit();
        Assert.False(Find("orderPopup").activeSelf);
        Tap(0, 0);
        // Each range runs from zero to one less than the length of the matching sprite list in
        // Scenes.MainGame, which holds 6, 5, 6 and 6 entries.
        Assert.InRange(Saved("OrderidMeat"), 0, 5);
        Assert.InRange(Saved("OrderidSeasoning"), 0, 4);
        Assert.InRange(Saved("OrderidSnack"), 0, 5);
        Assert.InRange(Saved("OrderidDrink"), 0, 5);
        Order.Instance.BtnOK();
        Run(3.1f);
        Assert.Equal(("MakeCake", 1), (UnityHost.Scene, Saved("OrderidOrder")));
    }
}
