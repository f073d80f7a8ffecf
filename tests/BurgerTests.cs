using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The MakeCake scene: the flow between the nine steps, then each step.</summary>
public class BurgerTests : HostTest
{
    static MakeCake Kitchen => MakeCake.Instance;

    /// <summary>
    /// True while the step's Next button is shown.
    /// </summary>
    static bool Next => Kitchen.btnNext.activeSelf;

    /// <summary>
    /// The saves are written before the scene is built, which starts on the given step and then
    /// runs 0.6 s.
    /// </summary>
    static void StartOn(int step, params (string key, int value)[] saves)
    {
        foreach ((string key, int value) in saves) PlayerPrefs.SetInt(key, value);
        Load("MakeCake", () => Scenes.MakeCake(step));
        Run(0.6f);
    }

    [Fact]
    public void J14_Next_shows_the_next_step_and_Back_resets_the_step_before_or_leaves_from_step_0()
    {
        StartOn(0, ("OrderidOrder", 1));
        // The cursor points sit at x = 200 + i, so an x of 200 means the cursor is on the first
        // point.
        Assert.Equal((true, true, false, 1, 200f), (Find("step0").activeSelf, Find("ui0").activeSelf, Find("step1").activeSelf,
            Kitchen.idTutorial, Kitchen.cusor.transform.position.x));
        Tap(-8, 6);
        Kitchen.BtnNext();
        Run(2.1f);
        Assert.Equal((false, true, true, false, 3), (Find("step0").activeSelf, Find("step1").activeSelf, Find("ui1").activeSelf,
            Find("loading").activeSelf, Kitchen.idTutorial));
        Kitchen.BtnBack();
        Run(2.1f);
        // Back from step 1 resets step 0: its counter goes to 0, the fridge collider is back on
        // and door 2 is hidden.
        Assert.Equal((true, 0, true, false, 1), (Find("step0").activeSelf, Kitchen.idStep0, Find("fridge").GetComponent<BoxCollider2D>().enabled,
            Find("door2").activeSelf, Kitchen.idTutorial));
        Kitchen.BtnBack();
        Run(2.1f);
        // Back from step 0 leaves the kitchen and saves customer 1 (order 1) as status 2 with no
        // cake finished.
        Assert.Equal(("MainGame", 2, 0), (UnityHost.Scene, Saved("CustomeridStatus1"), Saved("MakeCakeisFinishCake1")));
    }

    [Fact]
    public void J14_Next_after_step_8_finishes_the_cake_moves_step_3_to_4_and_applies_the_Step4b_counts()
    {
        StartOn(8, ("OrderidOrder", 2), ("MainGameidFinishStep", 3), ("Step4b0", 2), ("Step4b5", 1), ("Step40", 7));
        // The cake for order 2 is not finished before the last Next.
        Assert.Equal(0, Saved("MakeCakeisFinishCake2"));
        Kitchen.BtnNext();
        Run(2.1f);
        Assert.Equal(("MainGame", 1, 4), (UnityHost.Scene, Saved("MakeCakeisFinishCake2"), Saved("MainGameidFinishStep")));
        // Each Step4 count is replaced by its Step4b count, and a missing Step4b reads as 0. Here
        // Step40 goes from 7 to 2, Step43 reads 0 and Step45 reads 1.
        Assert.Equal((2, 0, 1), (Saved("Step40"), Saved("Step43"), Saved("Step45")));
    }

    [Fact]
    public void J15_the_fridge_opens_once_and_each_ingredient_lands_only_on_its_own_slot()
    {
        StartOn(0);
        Tap(-8, 6);
        Tap(-8, 6);
        // A second tap on the fridge changes nothing, and the count stays 1.
        Assert.Equal((1, false, true), (Kitchen.idStep0, Find("door0").activeSelf, Find("door2").activeSelf));
        // Ingredient 0 dropped on slot 1 at x -3 is refused and stops moving.
        Drag(-6, -6, -3, 0);
        Assert.Equal((1, false), (Kitchen.idStep0, Find("ingredient0").GetComponent<Step0Item>().isMove));
        Run(0.8f);
        // Ingredient i starts at x -6 + 3i and goes straight up to its own slot at y 0.
        for (int i = 0; i < 5; i++) Drag(-6 + 3 * i, -6, -6 + 3 * i, 0);
        Run(0.6f);
        // One fridge tap plus five ingredients makes idStep0 equal 6, fills the bar and leaves
        // ingredient 3 on slot x 3.
        Assert.Equal((6, true, 1f, 3f), (Kitchen.idStep0, Next, Find("fill").GetComponent<Image>().fillAmount, Find("ingredient3").transform.position.x));
    }

    [Fact]
    public void J16_eight_drops_into_the_bowl_items_0_1_and_4_twice_tick_everything_and_show_Next()
    {
        StartOn(1);
        for (int i = 0; i < 5; i++) Drag(-6 + 3 * i, -6, 0, 0);
        Run(3.2f);
        // Items 2 and 3 finish in one pour. Items 0, 1 and 4 need a second pour, so they stay out
        // and unticked.
        Assert.Equal((5, true, false), (Kitchen.idStep1, Find("tick2").activeSelf, Find("tick0").activeSelf));
        Assert.Equal((true, false, true), (Find("bowlItem0").activeSelf, Find("bowlItem2").activeSelf, Find("bowlItem4").activeSelf));
        foreach (int i in new[] { 0, 1, 4 }) Drag(-6 + 3 * i, -6, 0, 0);
        Run(3.2f);
        // Five pours plus three more makes 8, which ticks all five items and shows Next.
        Assert.Equal((8, true), (Kitchen.idStep1, Next));
        Assert.All(Enumerable.Range(0, 5), i => Assert.True(Find("tick" + i).activeSelf && Find("inBowl" + i).activeSelf));
    }

    [Fact]
    public void J17_the_oven_bakes_only_with_the_door_shut_and_the_salt_lands_only_on_a_baked_bun()
    {
        StartOn(2);
        Step2 oven = Step2.Instance;
        Tap(6, 0);
        Drag(-6, -6, 0, 0);
        // The switch and the salt do nothing while the door is open.
        Assert.Equal((false, false, 0), (oven.isTurnOn, Find("light").activeSelf, Kitchen.idStep2));
        Run(0.8f);
        Tap(0, 4);
        Assert.Equal((true, false, true), (oven.isCloseDoor, Find("doorOpen").activeSelf, Find("doorShut").activeSelf));
        Tap(6, 0);
        Tap(0, 4);
        Assert.Equal((true, true, true), (oven.isTurnOn, oven.isCloseDoor, Find("light").activeSelf));
        Run(5.1f);
        // A 5.1 s bake turns the oven off, marks it finished and shows burger sprite 1.
        Assert.Equal((false, true, "sprite1"), (oven.isTurnOn, oven.isFinish, Find("ovenBurger").GetComponent<SpriteRenderer>().sprite.name));
        Tap(0, 4);
        Drag(-6, -6, 0, 0);
        Run(2.1f);
        // Salt on the baked bun after the door opens shows sprite 2 and Next, and hides the salt.
        Assert.Equal(("sprite2", 1, true, false), (Find("ovenBurger").GetComponent<SpriteRenderer>().sprite.name, Kitchen.idStep2, Next, Find("salt").activeSelf));
    }

    [Fact]
    public void J17_Back_from_step_3_resets_the_oven()
    {
        StartOn(2);
        Tap(0, 4);
        Tap(6, 0);
        Run(5.1f);
        Kitchen.BtnNext();
        Run(2.1f);
        Kitchen.BtnBack();
        Run(2.1f);
        // Back resets the door, the finish flag, the burger sprite, the timer and the salt for a
        // fresh bake.
        Assert.Equal((2, false, false, true), (Kitchen.idStep, Step2.Instance.isCloseDoor, Step2.Instance.isFinish, Find("salt").activeSelf));
        Assert.Equal(("sprite0", 0f), (Find("ovenBurger").GetComponent<SpriteRenderer>().sprite.name, Find("timer").GetComponent<Image>().fillAmount));
    }

    [Fact]
    public void J18_the_knife_on_the_bun_cuts_three_times_and_slides_the_burger_over()
    {
        StartOn(3);
        Drag(-6, -6, 0, 0);
        Run(2);
        Assert.False(Next);
        // The cut plays sound 17 on the third audio source.
        Assert.Same(ControllerSound.Instance.listSound[17], ControllerSound.Instance.audio2.heardClip);
        Run(0.7f);
        // About 2.7 s after the drop, the knife is hidden and the bun sits at posBurger1, x 4.
        Assert.Equal((true, false, 4f), (Next, Find("knife").activeSelf, Find("bun").transform.position.x));
        // Going back and redoing step 2 shows the knife works again on a second visit.
        Kitchen.BtnBack();
        Run(2.1f);
        Tap(0, 4);
        Tap(6, 0);
        Run(5.1f);
        Tap(0, 4);
        Drag(-6, -6, 0, 0);
        Run(2.1f);
        Kitchen.BtnNext();
        Run(2.1f);
        Drag(-6, -6, 0, 0);
        Run(2.7f);
        Assert.Equal((3, true, 4f), (Kitchen.idStep, Next, Find("bun").transform.position.x));
    }

    [Fact]
    public void J19_frying_counts_only_the_ordered_patty_toward_Next_and_saves_the_counts()
    {
        StartOn(4, ("OrderidMeat", 2));
        void Round(int meat)
        {
            Drag(-6, -6, 0, 0);
            Run(2.1f);
            Step4.Instance.BtnMeat(meat);
            foreach (float seconds in new[] { 5.1f, 0 })
            {
                Tap(6, 0);
                Run(seconds);
            }
            Tap(6, 0);
            Drag(-3, -6, 0, 0);
            Run(2.1f);
            foreach (float seconds in new[] { 5.1f, 0 })
            {
                Tap(6, 0);
                Run(seconds);
            }
            Tap(6, 0);
            Tap(0, 0);
            Tap(0, 0);
            Run(0.6f);
        }
        Round(1);
        // An unordered patty is still counted in Step41, but Next stays hidden and the step
        // resets, bringing the oil bottle back.
        Assert.Equal((1, false, 0, true), (Saved("Step41"), Next, Kitchen.idStep4, Find("oilBottle").activeSelf));
        Round(2);
        // The ordered patty 2 is counted and shows Next.
        Assert.Equal((1, true), (Saved("Step42"), Next));
    }

    [Fact]
    public void J20_the_burger_is_built_from_stock_and_unlocked_picks_as_ordered()
    {
        StartOn(5, ("OrderidMeat", 2), ("OrderidSeasoning", 1), ("OrderidSnack", 0), ("Step42", 1), ("Step40", 3));
        Step5 build = Step5.Instance;
        // Each stock text shows its saved Step4 count: Step42 = 1, Step40 = 3.
        Assert.Equal(("1", "3"), (Find("stock2").GetComponent<Text>().text, Find("stock0").GetComponent<Text>().text));
        build.BtnMeat(3);
        build.BtnSeasoning(1);
        // Meat 3 has no stock and adds no layer. Locked seasoning 1 opens the ad popup instead of
        // a layer.
        Assert.Equal((false, false, true), (Find("layer1").activeSelf, Find("layer2").activeSelf, Find("popupAds5").activeSelf));
        build.BtnOkAds();
        UnityHost.Step();
        Assert.Equal((1, false, false), (Saved("MakeCakeidLockSeasoning1"), Find("lockSeasoning1").activeSelf, Find("popupAds5").activeSelf));
        build.BtnMeat(2);
        build.BtnSeasoning(1);
        Assert.False(Next);
        build.BtnSnack(0);
        // Next needs the ordered meat, seasoning and snack. Using meat 2 spends its one stock
        // (Step4b2 goes to 0), while the unused meat 0 keeps 3.
        Assert.Equal((true, true, 0, 3), (Next, Find("layer4").activeSelf, Saved("Step4b2"), Saved("Step4b0")));
        build.BtnMeat(0);
        // Swapping to an unordered meat hides Next again.
        Assert.False(Next);
    }

    [Fact]
    public void J21_the_first_box_ends_the_step_a_second_swaps_them_and_Back_from_step_7_lets_it_end_again()
    {
        StartOn(6);
        Tap(-4, -4);
        Run(1.1f);
        // Box 0 sits at (-4, -4) and moves to the show spot at y 2.
        Assert.Equal((true, 0, 2f), (Next, Saved("Step6BoxidBox"), Find("box0").transform.position.y));
        Tap(0, -4);
        Run(1.1f);
        // A second box swaps places: box 0 goes back to -4 and box 1 is shown.
        Assert.Equal((1, 1, -4f, 2f), (Kitchen.idStep6, Saved("Step6BoxidBox"), Find("box0").transform.position.y, Find("box1").transform.position.y));
        Kitchen.BtnNext();
        Run(2.1f);
        Kitchen.BtnBack();
        Run(2.1f);
        // After Back from step 7, Next stays hidden until a box is tapped again.
        Assert.Equal((6, false, -4f), (Kitchen.idStep, Next, Find("box1").transform.position.y));
        Tap(0, -4);
        Assert.True(Next);
    }

    [Fact]
    public void J22_the_ordered_drink_ends_the_step_another_hides_Next_and_the_list_slides()
    {
        StartOn(7, ("OrderidDrink", 3), ("Step6BoxidBox", 2));
        Step7 drink = Step7.Instance;
        Assert.Equal(("sprite2", "sprite3"), (Find("boxShown").GetComponent<SpriteRenderer>().sprite.name, Find("drinkOrder").GetComponent<SpriteRenderer>().sprite.name));
        drink.BtnItem(3);
        Assert.True(Next);
        drink.BtnItem(1);
        Assert.Equal((false, "sprite1"), (Next, Find("drinkItem").GetComponent<SpriteRenderer>().sprite.name));
        drink.BtnPrevious();
        Run(1.1f);
        // Previous slides the list to the second point at x 101 and hides itself. Next slides it
        // back to 100.
        Assert.Equal((101f, false, true), (Find("drinkList").transform.position.x, Find("drinkPrevious").activeSelf, Find("drinkNext").activeSelf));
        drink.BtnNext();
        Run(1.1f);
        Assert.Equal(100f, Find("drinkList").transform.position.x);
    }

    [Fact]
    public void J23_each_coin_goes_only_into_its_own_slot_adds_its_value_and_the_seventh_ends_the_step()
    {
        StartOn(8);
        // The value of each coin type, by idItem.
        int[] values = { 100, 10, 50, 2, 5, 1 };
        int[] types = Enumerable.Range(0, 7).Select(i => Find("coin" + i).GetComponent<Step8Money>().idItem).ToArray();
        // Coin 0 goes to the slot after its own, (types[0] + 1) % 6. Slot s lies at x -10 + 4s, so
        // with type 2 it drops at x 2 instead of -2.
        Drag(-12, -6, -10 + 4 * ((types[0] + 1) % 6), 4);
        Assert.Equal((100, false), (CoinManager.Instance.numberCoin, Find("coin0").GetComponent<Step8Money>().isMove));
        Run(0.8f);
        for (int i = 0; i < 7; i++)
        {
            Drag(-12 + 4 * i, -6, -10 + 4 * types[i], 4);
            Assert.Equal(i == 6, Next);
        }
        // Starting from 100, each coin adds its value once. For example, one of each of the six
        // types plus a second 100 adds 268.
        Assert.Equal(100 + types.Sum(t => values[t]), CoinManager.Instance.numberCoin);
        Assert.Equal(CoinManager.Instance.numberCoin, Saved("numberCoin"));
    }
}
