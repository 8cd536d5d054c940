/*
 * Settings tests run one at a time, each against a fresh temporary persistentDataPath that is
 * deleted afterwards. PlaceConfig builds a manager with 0.5 volumes, notification on, named clips
 * and a disabled music source. Placing a second manager in the same test reads back what the first
 * saved, which is how saving is checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SettingsTests : System.IDisposable
{
	public SettingsTests()
	{
		// xUnit builds a new instance per test, so each test starts without a save file.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	public void Dispose()
	{
		Directory.Delete(Application.persistentDataPath, true);
	}

	static ConfigManager PlaceConfig()
	{
		return Scene.Place<ConfigManager>(c =>
		{
			c.defaultData = new Config { backgroundMusic = 0.5f, soundEffect = 0.5f, notification = true };
			c.BGMSource = c.gameObject.AddComponent<AudioSource>();
			// Disabled here so the music test can see Start enable it.
			c.BGMSource.enabled = false;
			c.click = new AudioClip { name = "click" };
			c.Fry = new AudioClip { name = "Fry" };
			c.windup = new AudioClip { name = "windup" };
			c.fire = new AudioClip { name = "fire" };
		});
	}

	[Fact]
	public void ChangedSettingsAreLoadedByTheNextManager()
	{
		ConfigManager first = PlaceConfig();
		// With no save file the manager uses the default object itself, not a copy.
		Assert.Same(first.defaultData, first.data);
		first.ChangeBGM(0.25f);
		first.ChangeSE(0.75f);
		bool fontChanged = false;
		// Messenger is static, so this listener stays registered for later tests too.
		Messenger.AddListener("FontChange", () => fontChanged = true);

		ConfigManager second = PlaceConfig();

		Assert.Equal(0.25f, second.getBGMValue());
		Assert.Equal(0.75f, second.getSEValue());
		Assert.Equal(0.25f, second.BGMSource.volume);
		Assert.True(fontChanged);
	}

	[Fact]
	public void ChangeNotificationFlipsFlagAndObjectAndSavesIt()
	{
		ConfigManager config = PlaceConfig();
		GameObject indicator = new GameObject("NotificationOn");

		config.ChangeNotification(indicator);
		Assert.False(config.getNotification());
		Assert.False(indicator.activeSelf);
		// A new manager reads the file, so the off setting must already be saved.
		Assert.False(PlaceConfig().getNotification());

		config.ChangeNotification(indicator);
		Assert.True(config.getNotification());
		Assert.True(indicator.activeSelf);
		Assert.True(PlaceConfig().getNotification());
	}

	[Fact]
	public void MusicIsEnabledAtStartAndPlaysAgainWhenStopped()
	{
		ConfigManager config = PlaceConfig();
		Engine.Frame(Scene.frame);
		Assert.True(config.BGMSource.enabled);
		config.BGMSource.Stop();

		Engine.Frame(Scene.frame);

		Assert.True(config.BGMSource.isPlaying);
	}

	[Fact]
	public void EffectsPlayAtTheirVolumeAndAreRemovedAfterTheirTime()
	{
		ConfigManager config = PlaceConfig();
		Messenger.Broadcast("Click_Sound");
		UIPlaySound click = config.GetComponent<UIPlaySound>();
		Assert.Equal("click", click.audioClip.name);
		// Click plays at 0.5, the default soundEffect value, and its player is gone within 16
		// frames.
		Assert.Equal(0.5f, click.volume);
		Scene.Run(1f);
		Assert.True(click == null);

		Messenger.Broadcast("Fry_Sound");
		Assert.Equal(0.4f, config.GetComponent<UIPlaySound>().volume);
		Scene.Run(1f);

		Messenger.Broadcast("Windup_Sound");
		UIPlaySound windup = config.GetComponent<UIPlaySound>();
		Assert.Equal("windup", windup.audioClip.name);
		Scene.Run(1.25f);
		// Windup outlives 20 frames (1.25 s) and is gone by 24 (1.5 s).
		Assert.False(windup == null);
		Scene.Run(0.25f);
		Assert.True(windup == null);
	}

	[Fact]
	public void OnlyOneFireSoundPlaysAndStopMutesAndRemovesIt()
	{
		ConfigManager config = PlaceConfig();
		Messenger.Broadcast("Fire_Sound");
		Scene.Run(0.5f);
		Messenger.Broadcast("Fire_Sound");
		Scene.Run(0.5f);
		// Expects no player 0.5 s after the repeated Fire_Sound.
		Assert.Null(config.GetComponent<UIPlaySound>());

		Messenger.Broadcast("Fire_Sound");
		UIPlaySound fire = config.GetComponent<UIPlaySound>();
		Assert.Equal(0.275f, fire.volume, 4);
		Messenger.Broadcast("Fire_Sound_Stop");

		// The stop acts at once: the reference still reads volume 0 while == treats the destroyed
		// player as null.
		Assert.Equal(0f, fire.volume);
		Assert.True(fire == null);
	}
}
