// The start: does the engine's part through the stand-in host. It loads the Loading scene, builds
// the Home scene when the loading bar sends the player there, presses Play a second later and runs
// until MainGame loads. Art and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

UnityHost.EchoLog = true;
UnityHost.Scenes.AddRange(new[] { "Loading", "Home", "Cashier", "MainGame", "MakeCake", "Products", "ToysBooth", "Competition" });
// Every scene first gets a builder that only prints its name. The Loading and Home builders below
// replace two of them with builders that also set up their objects.
foreach (string scene in UnityHost.Scenes) UnityHost.Builders[scene] = Announce;
UnityHost.Builders["Loading"] = () =>
{
    Announce();
    SoundAndAds();
    Loadding loadding = new GameObject("loadding").AddComponent<Loadding>();
    loadding.loaddingTime = 2;
    loadding.NameLoadLevel = "Home";
    loadding.loaddingBar = new GameObject("loaddingBar").AddComponent<Image>();
};
UnityHost.Builders["Home"] = () =>
{
    Announce();
    SoundAndAds();
    GameObject btnMusic = new GameObject("btnMusic");
    btnMusic.AddComponent<Image>();
    HomeManager home = new GameObject("home").AddComponent<HomeManager>();
    UnityHost.Set(home, "loading", Inactive(new GameObject("loading")));
    UnityHost.Set(home, "btnMusic", btnMusic);
    UnityHost.Set(home, "listSpriteMusic", new[] { new Sprite("musicOn"), new Sprite("musicOff") });
    UnityHost.Set(home, "listEffect", new[] { new GameObject("effect0"), new GameObject("effect1") });
    UnityHost.Set(home, "motor", new GameObject("motor"));
    // These are two motor positions, five units left and right of the centre and three units below
    // it.
    UnityHost.Set(home, "listPosMotor", new[] { Point(-5, -3), Point(5, -3) });
};

UnityHost.LoadScene("Loading");
// Each wait steps the host in 0.02 s frames, so ten seconds is about 500 frames before RunUntil
// gives up.
RunUntil("Home", 10);
UnityHost.Run(1);
Console.WriteLine("Pressing Play");
HomeManager.Instance.BtnPlay();
RunUntil("MainGame", 10);
// This prints 100 when no coin count has been saved.
Console.WriteLine("Saved coins: " + PlayerPrefs.GetInt("numberCoin", 100));
return 0;

static void Announce() => Console.WriteLine($"Scene loaded: {UnityHost.Scene} (build index {UnityHost.SceneIndex})");

static void RunUntil(string scene, float seconds)
{
    for (float t = 0; t < seconds && UnityHost.Scene != scene; t += 0.02f) UnityHost.Step(0.02f);
    // The loop also stops when time runs out, so the scene is checked again here. A miss ends the
    // run with an exception instead of going on in the wrong scene.
    if (UnityHost.Scene != scene) throw new Exception(scene + " did not load");
}

static GameObject Inactive(GameObject obj)
{
    obj.SetActive(false);
    return obj;
}

// Point makes a throwaway object only to carry a world position, and hands back its transform.
static Transform Point(float x, float y)
{
    var point = new GameObject("point");
    point.transform.position = new Vector3(x, y, 0);
    return point.transform;
}

// Sets up one sound object with six sources and twenty numbered clips, and one object that carries
// both ad components. Both scene builders call it.
static void SoundAndAds()
{
    GameObject soundObject = new GameObject("sound");
    ControllerSound sound = soundObject.AddComponent<ControllerSound>();
    // All six sources sit on the one sound object, so they are active or inactive together.
    AudioSource[] sources = Enumerable.Range(0, 6).Select(i => soundObject.AddComponent<AudioSource>()).ToArray();
    (sound.audio0, sound.audio1, sound.audio2, sound.audio3, sound.audio4, sound.audio5) = (sources[0], sources[1], sources[2], sources[3], sources[4], sources[5]);
    sound.listSound = Enumerable.Range(0, 20).Select(i => new AudioClip("sound" + i)).ToArray();
    sound.listSoundCharacterNu = new[] { new AudioClip("voice0") };
    sound.listSoundCharacterNam = new[] { new AudioClip("voice0") };
    GameObject ads = new GameObject("ads");
    ads.AddComponent<GoogleMobileAdsDemoScript>();
    ads.AddComponent<UnityAds>();
}
