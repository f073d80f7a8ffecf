/*
 * Assembles each scene's object graph in code for the tests. The helper extensions create named
 * objects at fixed positions, add components and fill serialized fields by name through
 * UnityHost.Set. They return either the object or the component, so calls chain. Every scene
 * builder starts with Common and then adds its own objects. Objects the tests touch by coordinate
 * sit near the origin, while the rest are parked at x 90 and beyond. The assembly attribute turns
 * off parallel test runs, because every test drives the same static UnityHost.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds each scene's objects as its scene file would: the project's scripts with their serialized
/// fields filled, blank sprites and clips for the art, objects placed apart on a grid.
/// </summary>
static class Scenes
{
    /// <summary>
    /// These are the scene names the host knows. HostTest's constructor adds them to
    /// UnityHost.Scenes before each test.
    /// </summary>
    public static readonly string[] BuildList = { "Loading", "Home", "Cashier", "MainGame", "MakeCake", "Products", "ToysBooth", "Competition" };

    /// <summary>
    /// Parents first and then sets the position, so x and y are the final coordinates for children
    /// as well as roots. A null parent leaves a root object, and a null tag leaves the tag
    /// untouched.
    /// </summary>
    public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = null)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform);
        obj.transform.position = new Vector3(x, y, 0);
        if (tag != null) obj.tag = tag;
        return obj;
    }

    /// <summary>
    /// Adds the component but returns the object, so With, Box and Off can chain in any order.
    /// </summary>
    public static GameObject With<T>(this GameObject obj) where T : Component, new()
    {
        obj.AddComponent<T>();
        return obj;
    }

    public static GameObject Box(this GameObject obj) => obj.With<BoxCollider2D>();

    public static GameObject Off(this GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// Fills the listed fields by name, in order, on the new component and returns the component.
    /// It therefore ends a chain, so callers that need the object afterwards keep their own
    /// reference, as Tool and Spills do.
    /// </summary>
    public static T Add<T>(this GameObject obj, params (string field, object value)[] fields) where T : Component, new()
    {
        T script = obj.AddComponent<T>();
        foreach ((string field, object value) in fields) UnityHost.Set(script, field, value);
        return script;
    }

    /// <summary>
    /// Makes blank sprites named sprite0 up to count minus one. Only the count matters: Sprites(6)
    /// gives indices 0 to 5.
    /// </summary>
    public static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite("sprite" + i)).ToArray();

    public static GameObject[] Objs(int count, Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();

    /// <summary>
    /// Reads the arguments as x, y pairs, so Points(-5, -3, 5, -3) gives two root transforms at
    /// (-5, -3) and (5, -3). An odd trailing value is dropped by the integer division.
    /// </summary>
    public static Transform[] Points(params float[] xy) =>
        Enumerable.Range(0, xy.Length / 2).Select(i => Obj("point", xy[2 * i], xy[2 * i + 1]).transform).ToArray();

    /// <summary>
    /// One effect prefab is made per scene and shared by the scripts there that take effectFinish.
    /// </summary>
    public static GameObject Effect() => UnityHost.Prefab(new GameObject("effect"));

    /// <summary>
    /// Starts inactive. MainGame calls this twice, which gives two objects named loading.
    /// </summary>
    public static GameObject Loading() => Obj("loading", 90, 90).Off();

    /// <summary>What every scene holds: the camera, the sound and the two ad objects.</summary>
    public static void Common()
    {
        Obj("Main Camera", 100, 100, tag: "MainCamera").With<Camera>();
        GameObject sound = Obj("sound", 100, 110);
        var controller = sound.AddComponent<ControllerSound>();
        // Six sources, handed to audio0 through audio5 in creation order.
        AudioSource[] sources = Enumerable.Range(0, 6).Select(i => sound.AddComponent<AudioSource>()).ToArray();
        (controller.audio0, controller.audio1, controller.audio2, controller.audio3, controller.audio4, controller.audio5) =
            (sources[0], sources[1], sources[2], sources[3], sources[4], sources[5]);
        controller.listSound = Enumerable.Range(0, 20).Select(i => new AudioClip("sound" + i)).ToArray();
        controller.listSoundCharacterNu = new[] { new AudioClip("nu0") };
        controller.listSoundCharacterNam = new[] { new AudioClip("nam0") };
        Obj("ads", 100, 120).With<GoogleMobileAdsDemoScript>().With<UnityAds>();
    }

    /// <summary>
    /// The coin manager and its Text, used by MainGame, Products and MakeCake.
    /// </summary>
    public static CoinManager Coins() => Obj("coins", 100, 130).Add<CoinManager>(("txtCoin", Obj("txtCoin", 100, 131).AddComponent<Text>()));

    public static void Home()
    {
        Common();
        GameObject music = Obj("btnMusic", 100, 140).With<Image>();
        // The music button starts with its own sprite, not one of the two in listSpriteMusic.
        music.GetComponent<Image>().sprite = new Sprite("scene");
        // The motor starts on the first of its two points, (-5, -3).
        Obj("home").Add<HomeManager>(("loading", Loading()), ("btnMusic", music), ("listSpriteMusic", Sprites(2)),
            ("listEffect", Objs(2, i => Obj("effect" + i, 100, 150))), ("motor", Obj("motor", -5, -3)), ("listPosMotor", Points(-5, -3, 5, -3)));
    }

    public static void Competition()
    {
        Common();
        Obj("competition").Add<Competition>(("loading", Loading()));
    }

    public static void Cashier()
    {
        Common();
        // Three locks for each of the five lock lists, alongside five type objects.
        GameObject[] Locks(string type) => Objs(3, i => Obj("lock" + type + i, 100, 160));
        Obj("cashier").Add<Cashier>(("loading", Loading()), ("listType", Objs(5, i => Obj("type" + i, 100, 170))),
            ("listLockHat", Locks("Hat")), ("listLockTShirt", Locks("TShirt")), ("listLockShortDress", Locks("ShortDress")),
            ("listLockLongDress", Locks("LongDress")), ("listLockFruit", Locks("Fruit")));
    }

    /// <summary>The shop hub: check-in, cleaning, the destinations, the order popup and three customers.</summary>
    public static void MainGame()
    {
        Common();
        Coins();
        GameObject shelf = Obj("shelf", 16, 4);
        // The tagged, clickable products object is a child of the shelf at the same spot, and its
        // Animator starts disabled. CheckInManager's products field gets the parent shelf, while
        // the test reads the collider on this child.
        GameObject products = Obj("products", 16, 4, shelf, "products").Box().With<Animator>();
        products.GetComponent<Animator>().enabled = false;
        // The check-in object sits at (-8, 8), where the tests start their swipe. Its popup,
        // shadow and both arrows start inactive.
        Obj("checkIn", -8, 8).Box().Add<CheckInManager>(("popup", Obj("popup", 100, 200).With<Animator>().Off()), ("shadow", Obj("shadow", 100, 201).Off()),
            ("noteTime", Obj("noteTime", 100, 202)), ("txtTime", Obj("txtTime", 100, 203).AddComponent<Text>()),
            ("posNoteShow", Obj("noteShow", 100, 204).transform), ("posNoteHide", Obj("noteHide", 100, 205).transform),
            ("products", shelf), ("arrow0", Obj("arrow0", 100, 206).Off()), ("arrow1", Obj("arrow1", 100, 207).Off()));
        // The time text starts disabled. After check-in the tests expect it to read as two numbers
        // separated by a colon.
        UnityHost.Find("txtTime").GetComponent<Text>().enabled = false;

        // Both tools sit at x -6 and are tagged broom. Each has an inactive effect child and a
        // mouth child 0.3 to its right.
        GameObject Tool(string name, int id, float y)
        {
            GameObject tool = Obj(name, -6, y, tag: "broom").Box();
            Obj(name + "Effect", -6, y, tool).Off();
            Obj(name + "Mouth", -5.7f, y, tool);
            tool.Add<Broom>(("id", id), ("arrow", Obj(name + "Arrow", 100, 210)));
            return tool;
        }
        GameObject broom = Tool("broom", 0, -6), vacuum = Tool("vacuum", 1, -8);
        // Indexed by group: 0 holds the waters and 1 the trashes, the same numbering the tests use
        // for CleanManager's idClean.
        GameObject[] listClean = { Obj("waters", 0, 0).Off(), Obj("trashes", 0, 0).Off() };
        GameObject[] Spills(int group, float y) => Objs(3, i =>
        {
            // Spills land at x -2, 0 and 2 on their tool's row and are named by group, then index,
            // so spill12 is the third trash. Each Water knows its group and the tool that wipes
            // it.
            GameObject spill = Obj("spill" + group + i, -2 + 2 * i, y, listClean[group]).Box().With<SpriteRenderer>().With<Animator>();
            spill.GetComponent<Animator>().enabled = false;
            spill.Add<Water>(("id", group), ("broom", group == 0 ? broom : vacuum));
            return spill;
        });
        // Each spill list has four sprites for three spills, and the tests expect the three spills
        // to show three different ones.
        Obj("clean", 100, 220).Add<CleanManager>(("broom", broom), ("vacuum", vacuum), ("listClean", listClean),
            ("listWater", Spills(0, -6)), ("listTrash", Spills(1, -8)), ("listSpriteWater", Sprites(4)), ("listSpriteTrash", Sprites(4)),
            ("shadownUI", Obj("shadowUI", 100, 221).Off()), ("popupDone", Obj("popupDone", 100, 222).Off()), ("errorToys", Obj("errorToys", 100, 223)));

        // Each place is tagged with its own name and sits at y 4 with its Animator off, and the
        // tests check whether it gets switched on. toysBooth, cashier and competition end up at x
        // 4, 8 and 12.
        GameObject Place(string tag, float x) { GameObject place = Obj(tag, x, 4, tag: tag).Box().With<Animator>(); place.GetComponent<Animator>().enabled = false; return place; }
        // Five step arrows, all inactive at first.
        Obj("mainGame", 100, 230).Add<MainGame>(("toysBooth", Place("toysBooth", 4)), ("cashier", Place("cashier", 8)),
            ("competition", Place("competition", 12)), ("products", products), ("tableCake", Obj("tableCake", 100, 231)),
            ("loading", Loading()), ("listArrow", Objs(5, i => Obj("stepArrow" + i, 100, 232).Off())));

        // Each customer starts at x -12, with its start point there and its end point at -4 + 4i,
        // which gives -4, 0 and 4. Its speech bubble is an inactive child.
        GameObject[] customers = Objs(3, i =>
        {
            GameObject customer = Obj("customer" + i, -12, 0, tag: "customer").Box().With<SkeletonAnimation>();
            Obj("bubble" + i, -12, 1, customer).Off();
            customer.Add<Customer>(("idCustomer", i), ("timeSpeed", 2), ("posStart", Obj("start" + i, -12, 0).transform),
                ("posEnd", Obj("end" + i, -4 + 4 * i, 0).transform));
            return customer;
        });
        // The four sprite lists hold 6, 5, 6 and 6 entries, and these bound the order indices the
        // hub tests accept.
        Obj("order", 100, 240).Add<Order>(("shadow", Obj("orderShadow", 100, 241).Off()), ("popup", Obj("orderPopup", 100, 242).Off()),
            ("loading", Loading()), ("listItem", Objs(4, i => Obj("orderItem" + i, 100, 243).With<Image>())),
            ("listSpriteMeat", Sprites(6)), ("listSpriteSeasoning", Sprites(5)), ("listSpriteSnack", Sprites(6)), ("listSpriteDrink", Sprites(6)),
            ("listCustomer", customers));
    }

    /// <summary>The toy booth: the robot, the teddy and the panda, each with its tray of tools.</summary>
    public static void ToysBooth()
    {
        // This scene has no coin manager, unlike the hub, the shelf and the kitchen.
        Common();
        GameObject effect = Effect();
        // A toy: body, the spot(s) the tools work on, a hint hidden when it comes forward, and a last
        // child that the sorting loops skip.
        GameObject Toy(string name, float x, params (string tag, float x, float y)[] spots)
        {
            GameObject toy = Obj(name, x, 4).Box();
            toy.transform.localScale = new Vector3(0.435f, 0.435f, 0.435f);
            Obj(name + "Body", x, 4, toy).With<SpriteRenderer>();
            foreach ((string tag, float sx, float sy) in spots)
            {
                // Each spot is tagged with its own name. Only the robot's spots start half
                // transparent and inactive; the teddy's and panda's stay visible.
                GameObject spot = Obj(tag, x + sx, 4 + sy, toy, tag).Box().With<SpriteRenderer>().With<Animator>();
                if (name != "robot") continue;
                spot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                spot.Off();
            }
            Obj(name + "Hint", x, 5, toy).With<SpriteRenderer>();
            Obj(name + "Last", x, 5, toy);
            return toy;
        }
        // A dish with the given number of inactive children, all at its own spot on y -6.
        GameObject Dish(string name, float x, int children)
        {
            GameObject dish = Obj(name, x, -6);
            for (int i = 0; i < children; i++) Obj(name + i, x, -6, dish).Off();
            return dish;
        }
        // The robot gets three spots and a two-child dish, the teddy one spot and three children,
        // and the panda one spot and four children.
        GameObject robot = Toy("robot", -6, ("Foot", 0, -2), ("ArmRight", 2, 0), ("ArmLeft", -2, 0));
        GameObject teddy = Toy("teddy", 0, ("Hurt", 0, -2));
        GameObject panda = Toy("panda", 6, ("Dirty", 0, -2));
        // Each toy gets two dish points, at y -6 and y -4, under its own x.
        robot.Add<Robot>(("dish", Dish("robotDish", -6, 2)), ("listPosDish", Points(-6, -6, -6, -4)), ("shadow", Obj("robotShadow", 100, 300).Off()));
        teddy.Add<Teddy>(("dish", Dish("teddyDish", 0, 3)), ("listPosDish", Points(0, -6, 0, -4)), ("shadow", Obj("teddyShadow", 100, 301).Off()),
            ("listSpriteHurt", Sprites(4)), ("effectFinish", effect));
        panda.Add<Panda>(("dish", Dish("pandaDish", 6, 4)), ("listPosDish", Points(6, -6, 6, -4)), ("shadow", Obj("pandaShadow", 100, 302).Off()),
            ("effectFinish", effect));
        // Robot tools go at x -10, -8 and -6 on y -9, and teddy tools at 2, 4 and 6 on y -11. The
        // teddy's tools use polygon colliders and carry only their index.
        for (int i = 0; i < 3; i++)
        {
            Obj("robotItem" + i, -10 + 2 * i, -9).Box().Add<RobotItems>(("idItem", i), ("robot", robot), ("effectFinish", effect));
            Obj("teddyItem" + i, 2 + 2 * i, -11).With<PolygonCollider2D>().With<Animator>().Add<TeddyItems>(("idItem", i));
        }
        Obj("cloth", 10, -11).Box().Add<PandaItems>(("effectFinish", effect));
        Obj("toysBooth", 100, 310).Add<ToysBothManager>(("robot", robot), ("teddy", teddy), ("panda", panda),
            ("shadowUI", Obj("shadowUI", 100, 311).Off()), ("popupDone", Obj("popupDone", 100, 312).Off()), ("loading", Loading()));
    }

    /// <summary>The shelf: three spots, the product to drag, the title, the locks and both popups.</summary>
    public static void Products()
    {
        Common();
        Coins();
        GameObject effect = Effect();
        // Three spots at x -4, 0 and 4. Each holds an inactive ProductItems display and an
        // inactive hint, and knows its own index.
        GameObject[] spots = Objs(3, i =>
        {
            GameObject spot = Obj("spot" + i, -4 + 4 * i, 2).Box();
            Obj("shown" + i, -4 + 4 * i, 2, spot).With<SpriteRenderer>().Off().AddComponent<ProductItems>();
            Obj("hint" + i, -4 + 4 * i, 2, spot).Off();
            spot.Add<PosItems>(("idPos", i), ("effectFinish", effect));
            return spot;
        });
        // The draggable item has an inactive trigger child tagged items. ProductItems is added
        // while the item is active, and the item is switched off only afterwards.
        GameObject item = Obj("item", 0, -6).Box().With<SpriteRenderer>();
        Obj("itemTrigger", 0, -6, item, "items").Box().Off();
        item.Add<ProductItems>(("isMove", true));
        item.Off();
        // Thirteen item sprites with thirteen locks, and eight title sprites with eight locks, so
        // each sprite index has a lock at the same index.
        Obj("shelf", 100, 400).Add<Products>(("isProducts", true), ("loading", Loading()), ("listBtnType", Objs(3, i => Obj("type" + i, 100, 401))),
            ("tittle", Obj("tittle", 100, 402).With<SpriteRenderer>()), ("items", item), ("Dia", Obj("dia", 100, 403).transform),
            ("listSpriteItems", Sprites(13)), ("listSpriteTittle", Sprites(8)), ("listItemShow", spots),
            ("popupAds", Obj("popupAds", 100, 404).Off()), ("popupBuy", Obj("popupBuy", 100, 405).Off()),
            ("listLockItems", Objs(13, i => Obj("lockItem" + i, 100, 406))), ("listLockTittle", Objs(8, i => Obj("lockTittle" + i, 100, 407))));
    }

    /// <summary>The burger kitchen with its nine steps; the scene starts on the given step.</summary>
    public static void MakeCake(int step)
    {
        Common();
        Coins();
        GameObject effect = Effect();
        GameObject kitchen = Obj("makeCake", 100, 500);
        var makeCake = kitchen.AddComponent<MakeCake>();
        // The start step is set straight after the component is added, before any of the fields
        // that are set by name below.
        makeCake.idStep = step;
        // Nine step roots and nine UI roots, indexed by step.
        GameObject[] steps = Objs(9, i => Obj("step" + i));
        GameObject[] ui = Objs(9, i => Obj("ui" + i, 100, 510));
        // A fill image at 0, under a bar in the first UI root.
        Obj("fill", 100, 510, Obj("bar", 100, 510, ui[0])).AddComponent<Image>().fillAmount = 0;
        // Sprite and Marked park their parts at (100, 590) unless given a place. Marked also adds
        // an Image and an inactive Mark child.
        GameObject Sprite(string name, float x = 100, float y = 590, GameObject parent = null) => Obj(name, x, y, parent).With<SpriteRenderer>();
        GameObject Marked(string name) { GameObject obj = Sprite(name).With<Image>(); Obj(name + "Mark", 100, 590, obj).Off(); return obj; }

        // Step 0: the fridge and five ingredients for five slots.
        GameObject fridge = Obj("fridge", -8, 6, steps[0], "fridge").Box();
        // Three fridge doors; the third starts inactive.
        GameObject[] doors = Objs(3, i => Obj("door" + i, 100, 591, steps[0]));
        doors[2].SetActive(false);
        // Ingredients and slots share x -6, -3, 0, 3 and 6, with ingredients on y -6 and slots on
        // y 0. Ingredient i therefore lies straight below the slot with the same index.
        GameObject[] ingredients = Objs(5, i => Obj("ingredient" + i, -6 + 3 * i, -6, steps[0], "items").Box());
        for (int i = 0; i < 5; i++)
        {
            ingredients[i].Add<Step0Item>(("idItem", i));
            Obj("slot" + i, -6 + 3 * i, 0, steps[0]).Box().Add<Step0PosItems>(("idPos", i), ("effectFinish", effect));
        }
        // These fields are set by name, while btnNext, cusor and listPosCusor below are assigned
        // directly.
        UnityHost.Set(makeCake, "listUI", ui);
        UnityHost.Set(makeCake, "listStep", steps);
        UnityHost.Set(makeCake, "loading", Loading());
        UnityHost.Set(makeCake, "effectFinish", effect);
        UnityHost.Set(makeCake, "fridge", fridge);
        UnityHost.Set(makeCake, "listDoorFridge", doors);
        UnityHost.Set(makeCake, "listItemsStep0", ingredients);
        makeCake.btnNext = Obj("btnNext", 100, 511).Off();
        makeCake.cusor = Obj("cusor", 100, 512);
        // Nineteen cursor points at x 200 to 218 on y 0.
        makeCake.listPosCusor = Points(Enumerable.Range(0, 19).SelectMany(i => new float[] { 200 + i, 0 }).ToArray());

        // Step 1: the bowl and its five items.
        GameObject bowl = Obj("bowl", 0, 0, steps[1]).Box();
        GameObject[] inBowl = Objs(5, i => Obj("inBowl" + i, 0, 0, bowl).Off());
        // Five bowl items tagged items, on the same row and columns as the step-0 ingredients,
        // with five inactive copies inside the bowl.
        GameObject[] bowlItems = Objs(5, i => Obj("bowlItem" + i, -6 + 3 * i, -6, steps[1], "items").Box());
        for (int i = 0; i < 5; i++) bowlItems[i].Add<Step1Item>(("idItem", i));
        // Five pour objects and five ticks, all inactive, one for each bowl item.
        bowl.Add<Step1Bowl>(("posStop", Obj("stop", 100, 592).transform), ("listAnim", Objs(5, i => Obj("pour" + i, 100, 593, steps[1]).Off())),
            ("listItems", bowlItems), ("listItemsInBowl", inBowl), ("effectFinish", effect), ("listTick", Objs(5, i => Obj("tick" + i, 100, 594, steps[1]).Off())));

        // Step 2: the oven, its door, its switch and the salt.
        GameObject ovenBurger = Sprite("ovenBurger", 0, 0, steps[2]).Box();
        // Sprite takes no tag, so the oven burger's tag is set here; the ovenSwitch gets its tag
        // below, by lookup.
        ovenBurger.tag = "ovenburger";
        Obj("fire", 100, 595, ovenBurger).Off();
        GameObject uIOven = Obj("uIOven", 100, 596, steps[2]).With<Animator>();
        Obj("timer", 100, 596, uIOven).With<Image>();
        // The open door is active and the shut one inactive. Both share the ovendoor tag and the
        // spot (0, 4).
        GameObject[] ovenDoor = { Obj("doorOpen", 0, 4, steps[2], "ovendoor").Box(), Obj("doorShut", 0, 4, steps[2], "ovendoor").Box().Off() };
        Obj("oven", 100, 597, steps[2]).Add<Step2>(("light", Obj("light", 100, 598, steps[2]).Off()),
            ("salt", Obj("salt", -6, -6, steps[2]).Box().With<Animator>().With<Step2Salt>()), ("uIOven", uIOven),
            ("ovenSwitch", Sprite("ovenSwitch", 6, 0, steps[2]).Box()), ("ovenBurger", ovenBurger), ("listOvenDoor", ovenDoor),
            ("listSpriteSwitch", Sprites(2)), ("listSpriteBurger", Sprites(3)), ("effectFinish", effect));
        UnityHost.Find("ovenSwitch").tag = "ovenswitch";

        // Step 3: the knife and the bun.
        GameObject bun = Obj("bun", 0, 0, steps[3], "ovenburger").Box();
        // The bun reuses the ovenburger tag of the oven's burger in step 2. The knife's cut start
        // sits 0.5 above the bun, and the two bun points are at x 0 and 4.
        Obj("knife", -6, -6, steps[3]).Box().With<Animator>().Add<Step3Knife>(("posStartAnim", Obj("cut", 0, 0.5f).transform),
            ("burger", bun), ("posBurger0", Obj("bun0", 0, 0).transform), ("posBurger1", Obj("bun1", 4, 0).transform));

        // Step 4: the pan, its switch, the oil and salt bottles and the patties.
        GameObject oil = Obj("oil", 100, 599).Off();
        Obj("pan", 0, 0, steps[4], "pan").Box().With<Step4Pan>();
        // The oil is made before the pan exists, so it is moved under the pan here.
        oil.transform.SetParent(UnityHost.Find("pan").transform);
        // The meat is a prefab. Each of the four meat sprite lists, like the order-meat list, has
        // six entries.
        Obj("fry", 100, 600, steps[4]).Add<Step4>(("orderMeat", Marked("orderMeat")), ("listSpriteOrderMeat", Sprites(6)),
            ("bin", Obj("bin", 100, 601, steps[4])), ("meat", UnityHost.Prefab(Sprite("meat"))),
            ("listSpriteMeat0", Sprites(6)), ("listSpriteMeat1", Sprites(6)), ("listSpriteMeat2", Sprites(6)), ("listSpriteMeat3", Sprites(6)),
            ("listPosMeat", Points(0, 0, 4, -4)), ("btnSwitch", Sprite("fireSwitch", 6, 0, steps[4]).Box()), ("listSpriteBtnSwitch", Sprites(2)),
            ("arrow", Obj("arrow", 100, 602)), ("listPosArrow", Points(100, 602, 101, 602, 102, 602)), ("oil", oil),
            ("oilBottle", Obj("oilBottle", -6, -6, steps[4], "items").Box().With<Animator>()),
            ("saltBottle", Obj("saltBottle", -3, -6, steps[4], "items").Box().With<Animator>()),
            ("listItemMeat", Obj("meatList", 100, 603)), ("poslistItemMeat", Points(100, 603, 101, 603)),
            ("effectCooking", Obj("cooking", 100, 604).Off()), ("btnNext", Obj("meatNext", 100, 605).Off()), ("btnPrevious", Obj("meatPrevious", 100, 606)));
        // The pan's fire switch shares the oven switch's tag.
        UnityHost.Find("fireSwitch").tag = "ovenswitch";
        // The oil and salt bottles also get Step1Item, with indices 0 and 1.
        UnityHost.Find("oilBottle").Add<Step1Item>(("idItem", 0));
        UnityHost.Find("saltBottle").Add<Step1Item>(("idItem", 1));

        // Step 5: the build, with the order, the stock, the layers and the locks.
        Obj("build", 100, 610, steps[5]).Add<Step5>(("txtNumberItem0", Obj("stock0", 100, 611).AddComponent<Text>()),
            ("txtNumberItem1", Obj("stock1", 100, 611).AddComponent<Text>()), ("txtNumberItem2", Obj("stock2", 100, 611).AddComponent<Text>()),
            ("txtNumberItem3", Obj("stock3", 100, 611).AddComponent<Text>()), ("txtNumberItem4", Obj("stock4", 100, 611).AddComponent<Text>()),
            ("txtNumberItem5", Obj("stock5", 100, 611).AddComponent<Text>()), ("iconOrder", Objs(3, i => Marked("icon" + i))),
            ("listIconOrderMeat", Sprites(6)), ("listIconOrderSeasoning", Sprites(5)), ("listIconOrderSnack", Sprites(6)),
            ("listIconItems", Objs(3, i => Obj("list" + i, 100, 612))), ("listBurger", Objs(5, i => Sprite("layer" + i).Off())),
            ("listSpriteMeat", Sprites(6)), ("listSpriteSeasoning", Sprites(5)), ("listSpriteSnack", Sprites(6)), ("effectFinish", effect),
            ("popupAds", Obj("popupAds5", 100, 613).Off()), ("listLockSeasoning", Objs(5, i => Obj("lockSeasoning" + i, 100, 614))),
            ("listLockSnack", Objs(6, i => Obj("lockSnack" + i, 100, 615))));

        // Step 6: three boxes.
        GameObject[] boxes = Objs(3, i => Sprite("box" + i, -4 + 4 * i, -4, steps[6]).Box());
        // Three boxes at x -4, 0 and 4 on y -4, each with its own show point at (0, 2).
        for (int i = 0; i < 3; i++) boxes[i].Add<Step6Box>(("idBox", i), ("posShow", Obj("show", 0, 2).transform));
        Obj("boxes", 100, 620, steps[6]).Add<Step6>(("idBox", 5), ("box", Obj("box", 100, 621)), ("listBox", boxes));

        // Step 7: the drinks.
        Obj("drink", 100, 630, steps[7]).Add<Step7>(("box", Sprite("boxShown")), ("listSpriteBox", Sprites(3)), ("iconOrder", Sprite("drinkOrder")),
            ("listOrder", Sprites(6)), ("listItem", Obj("drinkList", 100, 631)), ("poslistItem", Points(100, 631, 101, 631)),
            ("item", Sprite("drinkItem").Off()), ("listSpriteItem", Sprites(6)), ("effectFinish", effect),
            ("btnNext", Obj("drinkNext", 100, 632).Off()), ("btnPrevious", Obj("drinkPrevious", 100, 633)));

        // Step 8: six coin slots and seven coins.
        for (int i = 0; i < 6; i++) Obj("moneySlot" + i, -10 + 4 * i, 4, steps[8], "money").Box().Add<Step8Machine>(("idMoney", i));
        // Seven coins at x -12 to 12 in steps of 4 on y -6, each with six sprites. They face six
        // money-tagged slots at x -10 to 10, indexed 0 to 5.
        for (int i = 0; i < 7; i++) Sprite("coin" + i, -12 + 4 * i, -6, steps[8]).Box().Add<Step8Money>(("listSpriteMoney", Sprites(6)), ("effectFinish", effect));
    }
}
