/*
 * Scene tests place each script with Scene.Place, drive it with whole frames, and assert counts,
 * positions, scales and lifetimes. Engine.objects and Application.loadedLevelName are static and
 * shared with Program and every other test, so the nut clones are found by a name of their own and
 * the level name is reset first. Destroyed objects are checked with ==, whose overload treats a
 * destroyed Object as null while the reference itself stays set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void ChestnutsComeOneAnIntervalUpToMaxNutWithinTheBorder()
	{
		GameObject nut = new GameObject("TestNut");
		nut.SetActive(false);
		Scene.Place<ChestnutManager>(m =>
		{
			m.nut = nut;
			m.border = new Vector3(1, 2, 3);
			m.interval = 0.5f;
			m.maxNut = 3;
			m.transform.position = new Vector3(10, 20, 30);
		});
		GameObject[] Nuts() => Engine.objects.Where(o => o.name == "TestNut(Clone)").ToArray();
		// One clone exists before any frame, a second only after 8 frames (0.5 s), and 32 more
		// frames stop at maxNut 3.
		Assert.Single(Nuts());
		Scene.Run(0.25f);
		Assert.Single(Nuts());
		Scene.Run(0.25f);
		Assert.Equal(2, Nuts().Length);
		Scene.Run(2f);
		Assert.Equal(3, Nuts().Length);
		foreach (GameObject clone in Nuts())
		{
			// Border (1, 2, 3) around (10, 20, 30) gives the ranges 9 to 11, 18 to 22 and 27 to
			// 33.
			Assert.InRange(clone.transform.position.x, 9f, 11f);
			Assert.InRange(clone.transform.position.y, 18f, 22f);
			Assert.InRange(clone.transform.position.z, 27f, 33f);
		}
	}

	[Fact]
	public void DiamondPaysOnlyIntoTheWalletAndIsGoneAfterThreeTenths()
	{
		GameObject wallet = new GameObject("Wallet") { tag = "DiamonWalletTarget" };
		wallet.transform.localPosition = new Vector3(-3, 5, 0);
		int paid = 0;
		DiamondObject diamond = Scene.Place<DiamondObject>(d =>
		{
			d.DiamondTargetPosition = wallet;
			d.gameObject.AddComponent<TweenPosition>();
			d.onCashChange = () => paid++;
		});
		Engine.Frame(Scene.frame);
		Assert.Equal(1000f, diamond.transform.position.y);
		diamond.MoveToWallet();
		Assert.Equal(5f, diamond.GetComponent<TweenPosition>().to.y);

		// A collider without the wallet tag pays nothing and leaves the diamond in place.
		diamond.gameObject.SendMessage("OnTriggerEnter", new GameObject("Floor").AddComponent<Collider>());
		Scene.Run(0.5f);
		Assert.Equal(0, paid);
		Assert.False(diamond == null);

		diamond.gameObject.SendMessage("OnTriggerEnter", wallet.AddComponent<Collider>());
		// Payment happens inside SendMessage, before any frame; removal comes after 4 frames and
		// by 6.
		Assert.Equal(1, paid);
		Scene.Run(0.25f);
		Assert.False(diamond == null);
		Scene.Run(0.125f);
		Assert.True(diamond == null);
	}

	[Fact]
	public void IdleFireFlickersWithinItsScaleOnEachAxis()
	{
		FireObject fire = Scene.Place<FireObject>(f => { });
		bool uneven = false;
		for (int i = 0; i < 48; i++)
		{
			Engine.Frame(Scene.frame);
			Assert.InRange(fire.transform.localScale.x, 0.8f, 1.2f);
			Assert.InRange(fire.transform.localScale.y, 0.8f, 1.2f);
			// Set once x and y differ, which shows the axes are scaled separately.
			uneven |= fire.transform.localScale.x != fire.transform.localScale.y;
		}
		Assert.True(uneven);
	}

	[Fact]
	public void FryBurstsTheFireThenItFlickersAgainAndAFryDuringTheBurstIsDropped()
	{
		// A min and max of 1 fix the flicker at scale 1, so only the burst changes it.
		FireObject fire = Scene.Place<FireObject>(f => { f.minScale = 1; f.maxScale = 1; f.minTime = 1; f.maxTime = 1; });
		Scene.Run(1f);
		Messenger.Broadcast("OnFry");
		Scene.Run(0.125f);
		Messenger.Broadcast("OnFry");
		Scene.Run(0.125f);
		Assert.InRange(fire.transform.localScale.x, 1.5f, 2.1f);

		// Back at the flicker's scale once its first tween, which begins 0.375 s after the first Fry, is done.
		Scene.Run(1.125f);
		Assert.Equal(1f, fire.transform.localScale.x, 3);
	}

	[Fact]
	public void FollowerSitsOnTheMouseWithVerticalJitter()
	{
		FollowMouse follower = Scene.Place<FollowMouse>(f => f.FollowCam = new GameObject("Camera").AddComponent<Camera>());
		Input.mousePosition = new Vector3(40, 100, 5);
		for (int i = 0; i < 20; i++)
		{
			Engine.Frame(Scene.frame);
			Assert.Equal(40f, follower.transform.position.x);
			// x is exact because ScreenToWorldPoint returns its input; y may jitter from 92 to 107
			// around 100.
			Assert.InRange(follower.transform.position.y, 92f, 107f);
		}
	}

	[Fact]
	public void LoadingActivatesTheLevelOnlyAtHundredAndThenGoes()
	{
		// Program or another test may already have loaded a level.
		Application.loadedLevelName = null;
		GameObject background = new GameObject("Background");
		background.SetActive(false);
		LoadingComponent loading = Scene.Place<LoadingComponent>(l => { l.levelToLoad = "Test"; l.background = background; });
		Engine.Frame(Scene.frame);
		Assert.True(background.activeSelf);
		// Frames 2 to 100 go by without the level activating, though progress reaches its 0.9 hold
		// within about 90.
		for (int i = 1; i < 100; i++)
			Engine.Frame(Scene.frame);
		Assert.Null(Application.loadedLevelName);

		for (int i = 0; i < 10 && Application.loadedLevelName == null; i++)
			Engine.Frame(Scene.frame);
		Assert.Equal("Test", Application.loadedLevelName);
		Assert.False(loading == null);
		// The loading object must still exist at activation and be destroyed within 8 frames.
		Scene.Run(0.5f);
		Assert.True(loading == null);
	}

	[Fact]
	public void TapsLookupsReturnTheFirstEntryWithTheLevelOrNull()
	{
		TapsLevel first = new TapsLevel { level = 2 };
		TapsNumLevel firstNum = new TapsNumLevel { level = 4 };
		Scene.Place<TapsDatabase>(t =>
		{
			t.data = new List<TapsLevel> { new TapsLevel { level = 1 }, first, new TapsLevel { level = 2 } };
			t.tapsData = new List<TapsNumLevel> { firstNum, new TapsNumLevel { level = 4 } };
		});
		TapsDatabase taps = TapsDatabase.GetInstance();

		// Assert.Same checks identity, so returning the later duplicate of level 2 would fail.
		Assert.Same(first, taps.FindTapsLevelByLevel(2));
		Assert.Same(firstNum, taps.FindTapsNumLevelByLevel(4));
		Assert.Null(taps.FindTapsLevelByLevel(3));
		Assert.Null(taps.FindTapsNumLevelByLevel(3));
	}
}
