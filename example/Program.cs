// The start: plays Unity's part for the scripts in src/. It builds the objects a scene would hold,
// runs frames with Engine.Frame, gives the input that a player or the rest of the game would give,
// and prints what each job gave back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Settings and music: a second run loads what the first one saved.
Console.WriteLine("== Settings");
// Checked before ConfigManager is placed, so the answer reflects only what an earlier run left in
// the data folder.
Console.WriteLine("Save file there: " + File.Exists(Path.Combine(Application.persistentDataPath, "6.xml")));
// Place runs this lambda before Awake, so the defaults, music source and clips are all set when
// the manager wakes.
ConfigManager config = Scene.Place<ConfigManager>(c =>
{
	c.defaultData = new Config { playerName = "Player", backgroundMusic = 0.5f, soundEffect = 0.5f, notification = true };
	c.BGMSource = c.gameObject.AddComponent<AudioSource>();
	// Every public AudioClip field gets a clip named after the field, so the sound players print
	// those field names.
	foreach (FieldInfo clip in typeof(ConfigManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		clip.SetValue(c, new AudioClip { name = clip.Name });
});
Console.WriteLine($"After Awake: BGM {config.getBGMValue()}, SE {config.getSEValue()}, notification {config.getNotification()}, BGMSource volume {config.BGMSource.volume}");
config.ChangeBGM(0.8f);
config.ChangeSE(0.6f);
GameObject indicator = new GameObject("NotificationOn");
// The indicator starts matching the flag, and the tests expect each ChangeNotification call to
// flip both, so two calls leave them where they began.
indicator.SetActive(config.getNotification());
config.ChangeNotification(indicator);
Console.WriteLine($"Notification off: {config.getNotification()}, indicator active {indicator.activeSelf}");
config.ChangeNotification(indicator);
Console.WriteLine($"Changed: BGM {config.getBGMValue()}, SE {config.getSEValue()}, notification {config.getNotification()}, indicator active {indicator.activeSelf}");
Engine.Frame(Scene.frame);
// Stopping the source by hand shows whether the next frame's Update starts the music again.
config.BGMSource.Stop();
Console.WriteLine("BGMSource stopped, playing: " + config.BGMSource.isPlaying);
Engine.Frame(Scene.frame);
Console.WriteLine("After the next frame, playing: " + config.BGMSource.isPlaying);

Console.WriteLine("== Sound effects");
// The tests expect a repeated Fire_Sound to be dropped while one plays, and Fire_Sound_Stop to
// remove it.
foreach (string sound in new[] { "Click_Sound", "Fry_Sound", "Windup_Sound", "Fire_Sound", "Fire_Sound", "Fire_Sound_Stop", "Fire_Sound" })
{
	Console.WriteLine("Broadcast " + sound);
	Messenger.Broadcast(sound);
}
Scene.Run(1.25f);
// GetComponent gives the first UIPlaySound still in the list; Destroy takes a finished player out
// of it, so with none left ?. gives null and an empty name prints.
Console.WriteLine("After 1.25 s still playing: " + config.GetComponent<UIPlaySound>()?.audioClip.name);
Scene.Run(0.5f);
Console.WriteLine("After 1.75 s a player left: " + (config.GetComponent<UIPlaySound>() != null));

Console.WriteLine("== Loading screen");
GameObject background = new GameObject("Background");
background.SetActive(false);
LoadingComponent loading = Scene.Place<LoadingComponent>(l => { l.levelToLoad = "Main"; l.background = background; });
Console.WriteLine("Multi-touch: " + Input.multiTouchEnabled);
int frames = 0;
// AsyncOperation.Next adds 0.01 a frame up to 0.9 and loads only once allowSceneActivation is
// true; the cap of 200 ends the loop if that never happens.
while (Application.loadedLevelName != "Main" && frames < 200)
{
	Engine.Frame(Scene.frame);
	frames++;
}
Console.WriteLine($"Background shown: {background.activeSelf}; \"{Application.loadedLevelName}\" loaded after {frames} frames; loading object there: {loading != null}");
Scene.Run(0.5f);
Console.WriteLine("0.5 s later, loading object there: " + (loading != null));

Console.WriteLine("== Chestnuts");
GameObject nut = new GameObject("Nut");
nut.SetActive(false);
Scene.Place<ChestnutManager>(m =>
{
	m.nut = nut;
	m.border = new Vector3(2, 1, 0.5f);
	m.interval = 0.5f;
	m.maxNut = 3;
	m.transform.position = new Vector3(10, 0, 0);
});
for (int i = 0; i < 4; i++)
{
	// Engine.objects holds every GameObject made and not yet destroyed; counting the name
	// Nut(Clone) leaves out the inactive template.
	Console.WriteLine($"At {i * 0.5f} s: {Engine.objects.Count(o => o.name == "Nut(Clone)")} nuts");
	Scene.Run(0.5f);
}
// The tests expect each clone within position plus or minus border on each axis: here x 8 to 12, y
// -1 to 1, z -0.5 to 0.5.
foreach (GameObject clone in Engine.objects.Where(o => o.name == "Nut(Clone)"))
	Console.WriteLine("Nut at " + clone.transform.position);

Console.WriteLine("== Diamond");
GameObject wallet = new GameObject("Wallet") { tag = "DiamonWalletTarget" };
wallet.transform.localPosition = new Vector3(-3, 5, 0);
DiamondObject diamond = Scene.Place<DiamondObject>(d =>
{
	d.DiamondTargetPosition = wallet;
	d.gameObject.AddComponent<TweenPosition>();
	d.curDiamond = d.gameObject.AddComponent<UILabel>();
	d.onCashChange = () => Console.WriteLine("onCashChange: the wallet takes the diamond");
});
// After this first frame the tests expect the diamond parked at y 1000.
Engine.Frame(Scene.frame);
Console.WriteLine("Parked at " + diamond.transform.position);
diamond.MoveToWallet();
Console.WriteLine("MoveToWallet, tween to " + diamond.GetComponent<TweenPosition>().to);
Console.WriteLine("Trigger from an untagged collider");
// SendMessage calls OnTriggerEnter by reflection on each component that has it.
diamond.gameObject.SendMessage("OnTriggerEnter", new GameObject("Floor").AddComponent<Collider>());
Console.WriteLine("Trigger from the wallet");
diamond.gameObject.SendMessage("OnTriggerEnter", wallet.AddComponent<Collider>());
Scene.Run(0.25f);
Console.WriteLine("After 0.25 s diamond there: " + (diamond != null));
Scene.Run(0.125f);
Console.WriteLine("After 0.375 s diamond there: " + (diamond != null));

Console.WriteLine("== Fire");
FireObject fire = Scene.Place<FireObject>(f => { f.minScale = 0.9f; f.maxScale = 1.3f; f.minTime = 0.25f; f.maxTime = 0.5f; });
for (int i = 0; i < 4; i++)
{
	Scene.Run(0.25f);
	Console.WriteLine("Flicker scale " + fire.transform.localScale);
}
Messenger.Broadcast("OnFry");
Scene.Run(0.125f);
Messenger.Broadcast("OnFry");
Scene.Run(0.125f);
Console.WriteLine("OnFry, twice: burst scale " + fire.transform.localScale);
Scene.Run(1f);
Console.WriteLine("1 s later: scale " + fire.transform.localScale);

Console.WriteLine("== Mouse follower");
// ScreenToWorldPoint returns its input, so the follower's x should equal the mouse's x, with y
// jittering near the mouse's y.
FollowMouse follower = Scene.Place<FollowMouse>(f => f.FollowCam = new GameObject("Camera").AddComponent<Camera>());
foreach (Vector3 mouse in new[] { new Vector3(100, 200, 10), new Vector3(300, 50, 10) })
{
	Input.mousePosition = mouse;
	Engine.Frame(Scene.frame);
	Console.WriteLine($"Mouse {mouse}: follower at {follower.transform.position}");
}

Console.WriteLine("== Taps table");
Scene.Place<TapsDatabase>(t =>
{
	// With level 2 twice in data and level 1 twice in tapsData, the tests expect the first match,
	// entries 1 and 0; IndexOf compares references, so it finds that exact entry.
	t.data = new List<TapsLevel> { new TapsLevel { level = 1 }, new TapsLevel { level = 2 }, new TapsLevel { level = 2 } };
	t.tapsData = new List<TapsNumLevel> { new TapsNumLevel { level = 1 }, new TapsNumLevel { level = 1 }, new TapsNumLevel { level = 3 } };
});
TapsDatabase taps = TapsDatabase.GetInstance();
Console.WriteLine("FindTapsLevelByLevel(2): entry " + taps.data.IndexOf(taps.FindTapsLevelByLevel(2)));
Console.WriteLine("FindTapsNumLevelByLevel(1): entry " + taps.tapsData.IndexOf(taps.FindTapsNumLevelByLevel(1)));
Console.WriteLine("FindTapsLevelByLevel(5): " + (taps.FindTapsLevelByLevel(5)?.ToString() ?? "nothing found"));
Console.WriteLine("FindTapsNumLevelByLevel(2): " + (taps.FindTapsNumLevelByLevel(2)?.ToString() ?? "nothing found"));

Console.WriteLine("== Buffs and default data");
Scene.Place<BuffManager>(b => { });
DefaultData defaults = Scene.Place<DefaultData>(d =>
{
	d.playerDefaultData = new Player();
	d.upgradeItemDefaultData = new List<UpgradeItem> { new UpgradeItem(), new UpgradeItem() };
	d.newsDefaultData = new NewsData();
});
Engine.Frame(Scene.frame);
Console.WriteLine($"DefaultData placed: a player, {defaults.upgradeItemDefaultData.Count} upgrade items, news {defaults.newsDefaultData != null}");

/// <summary>
/// What a loaded scene does for each object, and the frames that Unity would run.
/// </summary>
public static class Scene
{
	/// <summary>
	/// 1/16 s is exact in binary, so summed Time.time stays exact and 0.25 s is exactly 4 frames.
	/// </summary>
	public const float frame = 0.0625f;

	/// <summary>
	/// Builds an inactive object with the script, sets its inspector values, then activates it.
	/// </summary>
	public static T Place<T>(Action<T> inspector) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(typeof(T).Name);
		// While inactive, AddComponent does not wake the script; SetActive(true) then calls Awake
		// after the inspector values are set, not before.
		go.SetActive(false);
		T script = go.AddComponent<T>();
		inspector(script);
		go.SetActive(true);
		return script;
	}

	public static void Run(float seconds)
	{
		// Rounds to whole frames: 1.25 s gives 20, 0.1 s gives 1.6 and so 2; zero or less runs
		// none.
		for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
			Engine.Frame(frame);
	}
}
