// Tests of scene "GamePlay" (001_part, 003_AnimationOrTween): one per job G1-G18 (JOBS.md), each
// through the scene builder and the host's typed commands, then the rules those jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

public class GamePlayTests : SceneTests
{
	// ---- driving the scene --------------------------------------------------------------------

	/// <summary>A first launch of the app, with these saved values ("key", int, ...).</summary>
	void Launch(params object[] prefs)
	{
		// Deleting the prefs file first means no saved value carries over from an earlier test,
		// and File.Delete does not throw when the file is absent.
		File.Delete(_prefs);
		// The path is set before any SetInt so that the seeded values land in the file the host is
		// then started with.
		PlayerPrefs.Path = _prefs;
		// The arguments are read as key/value pairs, so Launch("gameAtempt", 3) becomes
		// SetInt("gameAtempt", 3). An odd count runs past the array, and a non-string key or
		// non-int value fails its cast.
		for (int i = 0; i < prefs.Length; i += 2)
		{
			PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		}
		// These UIControl statics are reset because static fields outlive any one scene and would
		// otherwise carry a previous test's state into this launch.
		UIControl.isSplash = false;
		UIControl.backFromGameOver = false;
		// Engine output is collected into _out so tests can assert on logged lines such as
		// "Vibrate" and "OpenURL: ...".
		Engine.Output = _out.Add;
		// Every test that drives the scene starts here, so the scene always begins from the prefs
		// seeded above.
		Host.Start("GamePlay", _prefs, 1);
	}

	/// <summary>Launch past the tutorial attempts, GO, and wait out the intro.</summary>
	void Play(params object[] prefs)
	{
		// The attempt count goes first and the caller's pairs follow it. G2 shows that at attempt
		// 3 no tutorial hint appears.
		Launch(new object[] { "gameAtempt", 3 }.Concat(prefs).ToArray());
		// 2.1 seconds clears the splash (G1 checks this), and 4.5 seconds after GO covers the
		// intro, which G2 sees ended 4.2 seconds in.
		Run("seconds 2.1", "click GO", "seconds 4.5");
	}

	/// <summary>Runs frames until `done` holds, for at most `seconds` of game time.</summary>
	static bool Until(Func<bool> done, float seconds)
	{
		// This takes 60 frames per game second, so Until(f, 2) runs at most 120 frames. The
		// condition is checked before each frame, so a condition already true runs none.
		for (int i = 0; i < seconds * 60 && !done(); i++)
		{
			Engine.Frame();
		}
		// The last check comes after the final frame, so a condition that becomes true on the last
		// allowed frame still counts as met.
		return done();
	}

	/// <summary>Stops the car's spawning and clears what it spawned, so only a test's own objects act.</summary>
	static void Quiet()
	{
		// Only Zombie1 and Zombie2 tags are cleared below; side zombies tagged Zombie3 and other
		// spawned obstacles are left where they are.
		Car.zFactor = 1e4f;
		foreach (GameObject z in GameObject.FindGameObjectsWithTag("Zombie1").Concat(GameObject.FindGameObjectsWithTag("Zombie2")))
		{
			UnityEngine.Object.Destroy(z);
		}
		// Unity's Object.Destroy takes effect at the end of a frame, so one frame is run for the
		// removals to land before the test goes on.
		Engine.Frame();
	}

	/// <summary>An instance of a prefab dx across and dz ahead of the car, as the car's spawner places them.</summary>
	static GameObject Spawn(GameObject prefab, float dx, float dz, float yaw = 180)
	{
		// The offset is added in world space to the car's position. The default yaw of 180 turns
		// the object's forward from +z to −z, so it faces the oncoming car.
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, Car.transform.position + new Vector3(dx, 0, dz), Quaternion.Euler(0, yaw, 0));
		// The parent setter calls SetParent(value, true), so the instance keeps the world pose it
		// was created with.
		go.transform.parent = Car.GamePlayObj.transform;
		return go;
	}

	/// <summary>
	/// This walks a fixed path into the first road prefab (third child, then "LGameObject") to
	/// reach the zombie3 prefab, so reordering that prefab's children breaks these tests.
	/// </summary>
	static GameObject Zombie3Prefab => Car.pathPrefab1.transform.GetChild(2).Find("LGameObject").GetComponent<ZombieType3Control>().zombie3;

	/// <summary>
	/// The car is looked up on every access, so after a scene reload (G12) this returns the new
	/// car, not the destroyed one.
	/// </summary>
	static CarControleScript Car => Host.Find("Car").GetComponent<CarControleScript>();
	static UIControl UI => Host.Find("UIControl").GetComponent<UIControl>();
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	/// <summary>
	/// activeInHierarchy is false whenever any ancestor is inactive, even if the object itself is
	/// active.
	/// </summary>
	static bool Active(string name) => Host.Find(name).activeInHierarchy;
	static string Text(string name) => Host.Text(name);

	// ---- one test per job -----------------------------------------------------------------------

	[Fact]
	public void G1_LaunchShowsSplashThenMenuAndSavesDefaults()
	{
		Launch();
		Assert.True(Active("SplashPanel"));
		Run("seconds 2.1");
		Assert.False(Active("SplashPanel"));
		Assert.True(Active("MenuPanel"));
		// Select(Pref) reads the saved keys in the order listed, so each expected number sits
		// against the key at the same index.
		Assert.Equal(new[] { 100, 100, 100, 100, 2, 2, 0, 0, 1, 1, 1, 1 },
			new[] { "gun1Bullet", "gun2Bullet", "gun3Bullet", "gun4Bullet", "totalShock", "totalHealth", "totalShield", "2x", "isSound", "isVibrate", "controlMode", "gunType" }.Select(Pref));
		Run("click equip");
		// After equip, the shop and power-up labels show the saved defaults: two health, two
		// shocks, no shields and 100 rounds for the third gun.
		Assert.Equal(new[] { "+2", "+2", "+0", "100", "+2", "+2" },
			new[] { "HealthCount", "ShockCount", "ShieldCount", "Gun3Bullets", "PowerHealth", "PowerShock" }.Select(Text));
	}

	[Theory]
	[InlineData(2, true, "click GO")]
	[InlineData(3, false, "click shop|frames 20")]
	public void G2_GoOrTheMenuFadeRunsTheIntroThenTapToShootOnTheFirstThreeAttempts(int attempt, bool hint, string start)
	{
		// Both rows end at a saved attempt count of 3 (checked at the end): attempt 2 is raised by
		// one, and attempt 3 stays at 3.
		Launch("gameAtempt", attempt);
		Run("seconds 2.1");
		// The '|' splits a row's start into several host commands; the menu-fade row is a shop
		// click followed by 20 frames.
		Run(start.Split('|'));
		Assert.True(Active("GamePlay") && Active("HudPanel") && !Active("MenuPanel"));
		// All six intro zombies exist at the start of play, and z2 is checked gone once the intro
		// has ended.
		Assert.Equal(6, new[] { "z2", "z3", "z4", "z5", "z6", "z7" }.Count(z => GameObject.Find(z) != null));
		Run("seconds 3.2");
		Assert.True(Active("StoryCamera"));
		Assert.True(Host.Find("StoryParent").transform.position.z < 2);
		Assert.True(Host.Find("MainCamera").GetComponent<CameraFade>().alpha > 0.5f);
		Run("seconds 1");
		Assert.Null(GameObject.Find("z2"));
		Assert.False(Active("StoryCamera") || Active("StoryScript"));
		Assert.Equal(hint, Host.Find("TutorialText").GetComponent<GUIText>().enabled);
		Assert.True(!hint || Text("TutorialText") == "Tap to shoot");
		Assert.Equal(3, Pref("gameAtempt"));
		Assert.True(Active("HudPanel"));
	}

	[Fact]
	public void G3_TutorialShootThenLeftKickThenRightKick()
	{
		Launch();
		Run("seconds 2.1", "click GO", "seconds 4.5", "mouse TutorialShoot");
		Assert.Equal("Tap for left kick", Text("TutorialText"));
		Assert.True(Active("TutorialLeftKick") && !Active("TutorialShoot"));
		Run("mouse TutorialLeftKick", "seconds 0.6");
		Assert.Equal("Tap for right kick", Text("TutorialText"));
		Assert.Equal(1, Pref("istutorialMode"));
		Run("mouse TutorialRightKick", "seconds 0.6");
		Assert.Equal(0, Pref("istutorialMode"));
		Assert.False(Host.Find("TutorialText").GetComponent<GUIText>().enabled);
		Assert.True(Active("Shoot") && Active("powerUpsP2") && Active("powerUpsP3") && !Active("TutorialRightKick"));
	}

	[Fact]
	public void G4_DrivingRecyclesTheRoadAndCountsDistance()
	{
		Play();
		// The divisor is read right after the intro so the assert below can check that driving
		// lowers it.
		float divisor = Car.increaseFactor;
		GameObject first = Car.path1;
		// The first road piece may take at most 16 s (960 frames) to be moved forward past z 45.
		Assert.True(Until(() => first.transform.position.z > 45, 16));
		Assert.True(Car.increaseFactor < divisor);
		Assert.Equal(45.88f, first.transform.position.z, 3);
		Assert.True(Car.transform.localPosition.z > 22.94f);
		// After the recycle, five of the piece's nine obstacle slots are active, the count
		// EveryReshuffleShowsFiveOfTheNineObstacleSlots checks.
		Assert.Equal(5, first.transform.GetChild(2).Cast<Transform>().Count(t => t.gameObject.activeSelf));
		// The sky is expected to stay 29 units ahead of the car, to three decimals.
		Assert.Equal(Car.transform.localPosition.z + 29, Host.Find("Sky").transform.position.z, 3);
		Assert.Equal(Car.transform.localPosition.z - 0.72f, Host.Find("MainCamera").transform.position.z, 1);
		Assert.Equal(UI.carDist.ToString(), Text("DistanceText"));
		Assert.True(UI.carDist > 100);

		// Nearly ten thousand frames past top speed the divisor holds at 2: forward, at most 0.15 a frame.
		Car.increaseFactor = 0.0025f;
		float z = Car.transform.localPosition.z;
		// 60 frames at no more than 0.15 a frame gives at most 9.0 units; 9.01 leaves room for
		// float error, and 0.1 checks the car still moves.
		Run("frames 60");
		Assert.InRange(Car.transform.localPosition.z - z, 0.1f, 9.01f);
	}

	[Fact]
	public void G5_ShootingKillsAZombie1WithOneBullet()
	{
		Play();
		Quiet();
		// The zombie is placed straight ahead, 2 units in front of the car, in the path of a
		// bullet.
		GameObject zombie = Spawn(Car.zombie1, 0, 2);
		// With the default gunType 1, the bullet is tagged SimpleGun, and the muzzle flash shows
		// within three frames.
		Run("touch Shoot", "frames 3");
		Assert.Equal("SimpleGun", GameObject.Find("bullet").tag);
		Assert.True(Host.Find("MuzzleFlash").activeSelf);
		Run("frames 10");
		Assert.Equal("HIted", zombie.tag);
		Assert.Equal(1, Car.totalKillCount);
		Assert.Equal("1", Text("StarText"));
		Assert.Equal("*1", Text("StarEffect(Clone)"));
		// The first gun's ammo stays at 100, as in row (1, 1, 0) of
		// EachGunFiresItsBulletsAndSpendsItsAmmo.
		Assert.Equal(100, Pref("gun1Bullet"));
	}

	[Fact]
	public void G6_ZombiesAreHitByTheCarOrClimbAndAreKicked()
	{
		// The saved shield lets the test click powerUpsP1 later in this test.
		Play("totalShield", 1);
		// Before Quiet, the car's own spawner is expected to have placed a Zombie1 under
		// GamePlayObj more than 3 units ahead.
		Assert.Contains(GameObject.FindGameObjectsWithTag("Zombie1"), z => z.transform.parent == Car.GamePlayObj.transform && z.transform.position.z > Car.transform.position.z + 3);
		Quiet();
		// At 0.8 ahead the car runs into the zombie; it counts one kill and costs 0.1 health (1 to
		// 0.9).
		GameObject runner = Spawn(Car.zombie1, 0, 0.8f);
		Assert.True(Until(() => runner.tag == "HIted", 2));
		Assert.Equal(1, Car.totalKillCount);
		Assert.Equal(0.9f, Car.myHealth, 3);
		// An x of +0.25 puts the climber on the right, which the test expects to bring up the
		// right kick button and set "rid" to 1.
		GameObject climber = Spawn(Car.zombie2, 0.25f, 1);
		Assert.True(Until(() => Active("RightKick"), 3));
		Assert.Equal("Climbed", climber.tag);
		Assert.Equal(1, Pref("rid"));
		Assert.True(Active("RightKick"));
		float health = Car.myHealth;
		// While the zombie clings, blood appears and health drops below the value read before.
		Assert.True(Until(() => GameObject.Find("PlayerBlood(Clone)") != null, 1));
		Assert.True(Car.myHealth < health);
		Run("touch RightKick", "seconds 0.6");
		Assert.True(climber != null && Active("RightKick"));
		Run("touch RightKick", "seconds 0.6");
		Assert.True(climber == null);
		// 3 = 1 for the run-over zombie + 2 for this type 2 zombie kicked twice, the type 2 kick
		// points in KickKillPointsPerZombieTypeAndUnder2x.
		Assert.Equal(3, Car.totalKillCount);
		Assert.Equal(0, Pref("rid"));
		Assert.False(Active("RightKick"));

		// A zombie kicked to death is not killed again while it goes: here by a shock going off a few frames later.
		Spawn(Car.zombie2, -0.25f, 1);
		Assert.True(Until(() => Active("LeftKick"), 3));
		// The shock fires, then two kicks 47 frames apart kill the left climber before the shock's
		// effect ends.
		Run("click powerUpsP2", "seconds 1.1", "touch LeftKick", "frames 47", "touch LeftKick", "seconds 0.5");
		// 5 = 3 + 2, so the shock does not count this zombie a second time.
		Assert.Equal(5, Car.totalKillCount);

		// Under a shield no zombie climbs: a side zombie the car brushes past is not thrown, it is left behind and removed.
		Run("click powerUpsP1");
		// Yaw 90 turns the side zombie across the road, at x −0.5 as side zombies stand.
		GameObject side = Spawn(Zombie3Prefab, -0.5f, 1.5f, 90);
		// Tilting left for 30 frames steers the car past the side zombie before the tilt is
		// levelled again.
		Run("tilt -1 -1 0", "frames 30", "tilt 0 -1 0");
		Assert.True(Until(() => side == null, 2));
	}

	[Fact]
	public void G7_WoodBreaksAndCostsHealthWallsFlyAndComeBack()
	{
		Play();
		Quiet();
		// The tree's third child becomes active when the tree is hit, which is what the wait
		// checks.
		GameObject tree = Spawn(Car.TreeObstacle, 0, 0.6f);
		Assert.True(Until(() => tree.transform.GetChild(2).gameObject.activeSelf, 1));
		float z = Car.transform.position.z;
		// One tree hit costs 0.3 health (1 to 0.7), the same step HealthWarnsBelowOneFifth uses.
		Assert.Equal(0.7f, Car.myHealth, 3);
		Assert.Contains("Vibrate", _out);
		Assert.True(Car.carCameraScript.isStopEnvi || Car.carCameraScript.shake_intensity > 0);
		Assert.True(Until(() => Active("BloodPatch"), 0.2f));
		Assert.True(Until(() => tree == null, 0.6f));
		// The hit may slow the car but must not move it back.
		Assert.True(Car.transform.position.z >= z);

		// The wall is the fourth obstacle slot of the first road prefab, so a change in that
		// prefab's order changes what this spawns.
		GameObject wall = Spawn(Car.pathPrefab1.transform.GetChild(2).GetChild(3).gameObject, -0.1f, 0.6f);
		Vector3 place = wall.transform.position;
		Assert.True(Until(() => wall.GetComponent<Rigidbody>() != null, 1));
		// The wall also costs 0.3: 0.7 − 0.3 = 0.4.
		Assert.Equal(0.4f, Car.myHealth, 3);
		Assert.False(wall.GetComponent<Collider>().enabled);
		Assert.True(wall.transform.GetChild(0).gameObject.activeSelf);
		// Within ten frames the flying wall has begun to shrink along z.
		Run("frames 10");
		Assert.True(wall.transform.localScale.z < 1);
		// After 2.1 s the wall is back: collider on, Rigidbody gone, its spawn position and unit
		// scale restored.
		Run("seconds 2.1");
		Assert.True(wall.GetComponent<Collider>().enabled && wall.GetComponent<Rigidbody>() == null);
		Assert.Equal(place, wall.transform.position);
		Assert.Equal(Vector3.one, wall.transform.localScale);
	}

	[Theory]
	[InlineData("Shield", "totalShield", "ShieldCount", "PowerShield", "powerUpsP1", true)]
	[InlineData("Shock", "totalShock", "ShockCount", "PowerShock", "powerUpsP2", true)]
	[InlineData("Health", "totalHealth", "HealthCount", "PowerHealth", "powerUpsP3", true)]
	[InlineData("2x", "2x", "XCount", "PowerX", "powerUps2xfun", false)]
	public void G8_APickUpAddsOneToItsSavedTotal(string pickUp, string key, string shopLabel, string powerLabel, string button, bool shown)
	{
		Play();
		Quiet();
		int before = Pref(key);
		// The prefab is read by reflection from the public field "collectible" + pickUp, for
		// example collectibleShield. GetField returns null for a missing or non-public field, and
		// GetValue then throws.
		GameObject item = Spawn((GameObject)typeof(CarControleScript).GetField("collectible" + pickUp).GetValue(Car), 0, 1);
		Assert.True(Until(() => item == null, 1));
		Assert.Equal(before + 1, Pref(key));
		Assert.Equal("+" + (before + 1), Text(shopLabel));
		Assert.Equal("+" + (before + 1), Text(powerLabel));
		// The 2x pick-up raises its saved total but does not bring up its in-play button; the
		// other three do.
		Assert.Equal(shown, Active(button));
	}

	[Fact]
	public void G9_PowerUpsSpendOneLockWhileRunningAndHideWhenUsedUp()
	{
		Play("totalShield", 2, "2x", 1, "totalHealth", 1);
		Quiet();
		// The second click on powerUpsP1 comes while the shield is running and must not spend a
		// second one.
		Run("click powerUpsP1", "click powerUps2xfun", "frames 10", "click powerUpsP1");
		Assert.True(UI.isShield && UI.is2X);
		// Each power-up spends exactly one: the shield goes 2 to 1 and 2x goes 1 to 0.
		Assert.Equal(1, Pref("totalShield"));
		Assert.Equal(0, Pref("2x"));
		Assert.False(Host.Find("powerUpsP1").GetComponent<Collider>().enabled);
		Assert.True(UI.powerUps1.transform.GetChild(1).gameObject.activeSelf && !UI.powerUps1.transform.GetChild(0).gameObject.activeSelf);
		// The shield cover grows beyond twice its size while the shield is on.
		Assert.True(Host.Find("ShieldCover").transform.localScale.x > 2);
		GameObject tree = Spawn(Car.TreeObstacle, 0, 0.6f);
		Assert.True(Until(() => tree == null, 1.5f));
		// Under the shield the tree is destroyed without costing any health.
		Assert.Equal(1, Car.myHealth, 3);
		// 10.5 s outlasts both the shield and the 2x, and the shield button is shown and clickable
		// again.
		Run("seconds 10.5");
		Assert.False(UI.isShield || UI.is2X);
		Assert.False(Active("ShieldCover") || Active("powerUps2xfun"));
		Assert.True(Active("powerUpsP1") && Host.Find("powerUpsP1").GetComponent<Collider>().enabled);

		tree = Spawn(Car.TreeObstacle, 0, 0.6f);
		// This tree hits without a shield, so health drops below 1 before the health power-up is
		// used.
		Assert.True(Until(() => Car.myHealth < 1, 1));
		Run("click powerUpsP3");
		Assert.Equal(1, Car.myHealth, 3);
		// The health power-up restores health to 1 and spends the only saved one.
		Assert.Equal(0, Pref("totalHealth"));

		GameObject climber = Spawn(Car.zombie2, -0.25f, 1);
		// The "lid" pref at 1 marks a zombie climbing on the left.
		Assert.True(Until(() => Pref("lid") == 1, 3));
		int kills = Car.totalKillCount;
		Run("click powerUpsP2", "seconds 1.5");
		Assert.True(climber != null && UI.isElectricShock);
		Run("seconds 1");
		Assert.True(climber == null && !UI.isElectricShock);
		// The shock kills the type 2 climber for 2 points, its kick value, 2.5 s after it is used.
		Assert.Equal(kills + 2, Car.totalKillCount);
		// The shock total goes from its default of 2 to 1.
		Assert.Equal(1, Pref("totalShock"));
		Assert.Equal(0, Pref("lid"));
	}

	[Fact]
	public void G10_BelowZeroHealthEndsTheRunAndShowsTheGameOverPanel()
	{
		Play("controlMode", 0, "totalCoins", 7);
		Quiet();
		Run("key RightArrow 40");
		Assert.True(Until(() => Car.myHealth < 0.2f, 6));
		Assert.True(Active("RightSpark") && Car.transform.localPosition.x > 0.37f);
		Assert.Equal("Health is too low !", Text("LowHealth"));
		Assert.True(Host.Find("LowHealthBlood").GetComponent<UISprite>().enabled);
		// Setting 3 kills just before the end gives 7 + 3 = 10 coins below, so the kills are added
		// to the saved coins when the run ends.
		Car.totalKillCount = 3;
		Assert.True(Until(() => Pref("gameOver") == 1, 2));
		Assert.False(Active("HudPanel"));
		// The camera closes in on the car and stays behind it.
		Transform cam = Host.Find("MainCamera").transform;
		// Until returns false here: for 1.2 s the camera never reaches the car's z, and the panel
		// is still hidden.
		Assert.False(Until(() => cam.position.z >= Car.transform.position.z, 1.2f));
		Assert.False(Active("GameOverPanel"));
		Run("seconds 0.2");
		Assert.True(Active("GameOverPanel") && !Active("GamePlay"));
		Assert.Equal("Total Coins: 10", Text("TotalCoin"));
		// The coins read from the saved value too, not just from the label.
		Assert.Equal(10, Pref("totalCoins"));
		Assert.Equal(UI.carDist.ToString(), Text("Distance"));
		// With no earlier high score, this run's distance becomes the high score.
		Assert.Equal(UI.carDist, Pref("highScore"));
		Assert.Equal(UI.carDist.ToString(), Text("HighDistance"));

		// Play again: straight into play, and beating the high score shows "New Record !".
		Run("click reloadfromGameOver", "frames 40");
		Assert.True(Active("HudPanel") && Active("GamePlay") && !Active("MenuPanel"));
		// The saved high score is now this run's distance, so the next run shows "New Record !"
		// once it passes it, within 15 s.
		Assert.True(Until(() => Text("NewRecordText") == "New Record !", 15));
	}

	[Fact]
	public void G11_PauseStopsTimeAndResumeCountsDown()
	{
		Play();
		Run("click pause");
		Assert.True(Active("PausePanel") && !Active("HudPanel"));
		// Pause stops time entirely and pauses all audio.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		float z = Car.transform.position.z;
		// 30 paused frames, the resume click and 20 more frames leave the car unmoved, so the
		// countdown keeps time stopped.
		Run("frames 30", "click resume", "frames 20");
		Assert.Equal(z, Car.transform.position.z);
		Assert.False(Active("PausePanel"));
		Run("frames 1");
		// The countdown shows 3, 2 and 1 sixty frames apart, and time restarts only after the last
		// 60.
		Assert.Equal("3", Text("CountDown"));
		Run("frames 60");
		Assert.Equal("2", Text("CountDown"));
		Run("frames 60");
		Assert.Equal("1", Text("CountDown"));
		Assert.Equal(0, Time.timeScale);
		Run("frames 60");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("HudPanel"));
		Run("frames 10");
		Assert.True(Car.transform.position.z > z);

		// This is the host's own pause command, not a button click; it also shows the pause panel
		// and saves isPause as 1.
		Run("pause");
		Assert.True(Active("PausePanel") && !Active("HudPanel"));
		Assert.Equal(1, Pref("isPause"));
		Run("frames 2");
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData("click reloadfromPause", "HudPanel")]
	[InlineData("click back", "MenuPanel")]
	[InlineData("click Store", "ShopPanel")]
	public void G12_RestartsFromPauseReloadTheScene(string command, string shown)
	{
		Play();
		GameObject oldCar = Host.Find("Car");
		// 25 frames are given for the scene to reload, which destroys the old car.
		Run("click pause", command, "frames 25");
		Assert.True(oldCar == null);
		Assert.True(Active(shown));
		Assert.False(Active("SplashPanel") || Active("PausePanel"));
		// Only the restart from pause goes straight into play; going back to the menu or the store
		// does not.
		Assert.Equal(shown == "HudPanel", Active("GamePlay"));
		Assert.Equal(shown == "ShopPanel", Active("ShopPanel") && !Active("MenuPanel"));
		if (shown == "ShopPanel")
		{
			// The shop opens once: a later restart from pause lands in play.
			Run("click backTomenu", "seconds 1", "click GO", "seconds 4.5", "click pause", "click reloadfromPause", "seconds 1");
			Assert.True(Active("HudPanel") && !Active("ShopPanel"));
		}
	}

	[Fact]
	public void G12_EscapeDuringPlayReloads()
	{
		Play();
		GameObject oldCar = Host.Find("Car");
		// Escape during play reloads the scene straight back to the splash, unlike Escape outside
		// play (G16).
		Run("key Escape");
		Assert.True(oldCar == null);
		Assert.True(Active("SplashPanel") && !Active("GamePlay"));
	}

	[Fact]
	public void G13_SettingsFromMenuPauseAndGameOverReturnWhereOpened()
	{
		Launch();
		Run("seconds 2.1", "click setting", "click SoundOff", "click VibrateOff", "click Button");
		// After "click Button" controlMode reads 0 while ButtonSelected shows; the control mode
		// test uses the same values.
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "isSound", "isVibrate", "controlMode" }.Select(Pref));
		Assert.False(UI.GetComponent<AudioSource>().isPlaying);
		Assert.True(Active("SoundIsOff") && Active("VibrateIsOff") && Active("ButtonSelected") && !Active("TildSelected"));
		Run("click SoundOn", "click VibrateOn");
		Assert.True(UI.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new[] { 1, 1 }, new[] { "isSound", "isVibrate" }.Select(Pref));
		Run("click backFromMenuFun");
		Assert.True(Active("MenuPanel") && !Active("SettingPanel"));

		Run("click GO", "seconds 4.5", "click pause", "click gamePlayOption");
		Assert.True(Active("SettingPanel") && Active("backFromGamePlayFun") && !Active("backFromMenuFun"));
		Run("click backFromGamePlayFun");
		Assert.True(Active("PausePanel") && !Active("SettingPanel"));

		Run("click resume", "seconds 3.5");
		// HelthManagment(2) ends the run, and 1.5 s later the game over panel's settings button
		// can be clicked.
		Car.HelthManagment(2);
		Run("seconds 1.5", "click gameOverOption");
		Assert.True(Active("SettingPanel") && Active("backFromGameOverFun") && !Active("GameOverPanel"));
		Run("click backFromGameOverFun");
		Assert.True(Active("GameOverPanel") && !Active("SettingPanel"));
	}

	[Fact]
	public void G14_ShopSelectsGunsBuysAndShowsPopups()
	{
		// 20 silver coins pay for exactly one buy1Gun3; the second buy opens the no-silver popup.
		Launch("totalCoins", 20, "totalGoldenCoins", 100);
		Run("seconds 2.1", "click equip");
		Assert.True(Active("ShopPanel") && !Active("Gun1Panel"));
		Run("click selectedMachineGun");
		Assert.Equal(3, Pref("gunType"));
		Assert.Equal(new Color(1, 0, 0, 1), Host.Find("Gun3Tint").GetComponent<UISprite>().color);
		Assert.Equal(new Color(1, 1, 1, 1), Host.Find("Gun1Tint").GetComponent<UISprite>().color);
		Assert.True(Active("Gun3Popup"));
		Run("click buy1Gun3");
		// 100 + 50 = 150 rounds for the third gun, and silver coins fall from 20 to 0.
		Assert.Equal(150, Pref("gun3Bullet"));
		Assert.Equal("0", Text("SilverCoins"));
		Run("click buy1Gun3");
		Assert.True(Active("NoSilverPopup"));
		Run("frames 25", "click canceSilverCoinPopup", "click buy2Gun3", "frames 1");
		// Reopened after a cancel, the popup has faded in less than halfway one frame later.
		Assert.True(Host.Find("NoSilverPopup").GetComponent<UIPanel>().alpha < 0.5f);
		Run("click canceSilverCoinPopup", "click cancelGun3PopUp", "frames 25");
		Assert.False(Active("NoSilverPopup") || Active("Gun3Popup"));
		Assert.Equal(1, Host.Find("ShopPanel").GetComponent<UIPanel>().alpha);

		Run("click healthShop", "click buyHealth");
		// buyHealth adds 2 (2 to 4) for all 100 golden coins, so the next buyHealth opens the
		// no-golden popup.
		Assert.Equal(4, Pref("totalHealth"));
		Assert.Equal("+4", Text("PowerHealth"));
		Run("click buyHealth");
		Assert.True(Active("NoGoldenPopup"));
		Run("click CancelBuyPopUp", "click cancelPowerUps");
		Assert.False(Active("NoGoldenPopup") || Active("PowerUpsPopup"));

		Run("click BuyGoldenCoin", "click buyIt");
		Assert.True(Active("CoinPopup"));
		Assert.Equal(0, Pref("totalGoldenCoins"));
		Run("click cancelPurchageCoin");
		Assert.False(Active("CoinPopup"));

		Run("click GO", "seconds 0.1");
		// The gun chosen in the shop is saved as gunType 3, and the next run starts with the
		// machine gun.
		Assert.Equal(3, Car.selectedGun);
		Assert.True(Active("MachineGun") && !Active("SimpleGun"));
	}

	[Theory]
	[InlineData("Gun1Ammo", "gun1Bullet", "Gun1Bullets")]
	[InlineData("Gun2Ammo", "gun2Bullet", "Gun2Bullets")]
	[InlineData("Gun3Ammo", "gun3Bullet", "Gun3Bullets")]
	[InlineData("Gun4Ammo", "gun4Bullet", "Gun4Bullets")]
	[InlineData("shockAmmo", "totalShock", "ShockTotal")]
	[InlineData("shieldAmmo", "totalShield", "ShieldTotal")]
	[InlineData("healthAmmo", "totalHealth", "HealthTotal")]
	public void G15_NewShopButtonsCost20AndAdd20(string button, string key, string label)
	{
		Launch("totalCoins", 50, "totalHealth", 5);
		Run("seconds 2.1", "click equip");
		// The seeded health of 5 shows in the shop label, so the seeding is in effect before the
		// buy.
		Assert.Equal("+5", Text("HealthCount"));
		int before = Pref(key);
		Run("click " + button);
		// Each of these buttons takes 20 of the 50 coins and adds 20 to its own total.
		Assert.Equal(30, Pref("totalCoins"));
		Assert.Equal(before + 20, Pref(key));
		Assert.Equal((before + 20).ToString(), Text(label));
		Assert.Equal("Total Coins: 30", Text("TotalCoins"));
	}

	[Fact]
	public void G16_EscapeOutsidePlayAsksToQuit()
	{
		Launch();
		Run("seconds 2.1", "key Escape");
		// Escape on the menu opens the quit dialog. "no" closes it without a quit, and "yes" asks
		// the engine to quit.
		Assert.True(Active("Quit"));
		Run("click no", "frames 25");
		Assert.False(Active("Quit"));
		Assert.False(Engine.QuitRequested);
		Run("key Escape", "click yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void G17_LinksOpenTheirPages()
	{
		Launch();
		Run("seconds 2.1", "click FB", "click Twitter", "click MoreGames");
		// Only OpenURL lines are compared, one per link button, in click order.
		Assert.Equal(new[] { "OpenURL: https://www.facebook.com/pages/example-game-page/0000000000000000", "OpenURL: https://twitter.com/examplestudio", "OpenURL: http://www.studio.example" },
			_out.Where(l => l.StartsWith("OpenURL")));
	}

	[Fact]
	public void G18_SceneryMoves()
	{
		Launch("gameAtempt", 3);
		Run("seconds 2.1");
		UIAnchor goAnchor = Host.Find("GO").GetComponent<UIAnchor>();
		Run("frames 10");
		// The GO anchor slides in: partway at 10 frames, and at rest at (0, 0.21) after 25.
		Assert.InRange(goAnchor.relativeOffset.x, 0.15f, 0.2f);
		Run("frames 15");
		Assert.Equal(new Vector2(0, 0.21f), goAnchor.relativeOffset);
		Run("click GO", "frames 1");
		Camera cam = Host.Find("MainCamera").GetComponent<Camera>();
		// The view's half-height at distance 1.8 is 1.8·tan(fov/2); at a 60° field of view that is
		// about 1.039.
		float height = 1.8f * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		// Left sits at −height·aspect/11 and Shoot at +height·aspect/17; at aspect 16/9 with a 60°
		// view that is about −0.168 and +0.109.
		Assert.Equal(-height * cam.aspect / 11, Host.Find("Left").transform.localPosition.x, 4);
		Assert.Equal(height * cam.aspect / 17, Host.Find("Shoot").transform.localPosition.x, 4);
		Run("seconds 4.5");

		Material road = Car.path1.transform.GetChild(0).GetComponent<Renderer>().material;
		float bend = road.GetVector("_QOffset").x;
		Run("frames 10");
		// The road material's _QOffset x grows over ten frames as the road keeps bending.
		Assert.True(road.GetVector("_QOffset").x > bend);

		AudioController audio = Host.Find("AudioController").GetComponent<AudioController>();
		Assert.True(Until(() => audio.globalVolume < 1, 6));
		// The global volume first starts to fall within 6 s and then reaches exactly zero within 2
		// more.
		Assert.True(Until(() => audio.globalVolume == 0, 2));

		Quiet();
		GameObject shield = Spawn(Car.collectibleShield, 0.3f, 0.5f);
		Quaternion spin = shield.transform.GetChild(0).localRotation;
		Run("frames 2");
		// The pick-up's first child turns between frames.
		Assert.NotEqual(spin, shield.transform.GetChild(0).localRotation);
		Assert.True(Until(() => shield == null, 2));

		Run("touch Shoot", "frames 1");
		float scale = Host.Find("MuzzleFlash").transform.localScale.x;
		// One frame after a shot the muzzle flash's x scale is between 0.04 and 0.05.
		Assert.InRange(scale, 0.04f, 0.05f);
	}

	// ---- the rules the jobs rest on --------------------------------------------------------------

	[Theory]
	[InlineData("buy1Gun1", 20, "gun1Bullet", 50)]
	[InlineData("buy2Gun1", 50, "gun1Bullet", 150)]
	[InlineData("buy3Gun1", 100, "gun1Bullet", 400)]
	[InlineData("buy4Gun1", 200, "gun1Bullet", 1000)]
	[InlineData("buy1Gun2", 20, "gun2Bullet", 50)]
	[InlineData("buy2Gun2", 50, "gun2Bullet", 150)]
	[InlineData("buy3Gun2", 100, "gun2Bullet", 400)]
	[InlineData("buy4Gun2", 200, "gun2Bullet", 1000)]
	[InlineData("buy1Gun3", 20, "gun3Bullet", 50)]
	[InlineData("buy2Gun3", 50, "gun3Bullet", 150)]
	[InlineData("buy3Gun3", 100, "gun3Bullet", 400)]
	[InlineData("buy4Gun3", 200, "gun3Bullet", 1000)]
	[InlineData("buy1Gun4", 20, "gun4Bullet", 50)]
	[InlineData("buy2Gun4", 50, "gun4Bullet", 150)]
	[InlineData("buy3Gun4", 100, "gun4Bullet", 400)]
	[InlineData("buy4Gun4", 200, "gun4Bullet", 1000)]
	[InlineData("buyHealth", 100, "totalHealth", 2)]
	[InlineData("buyShock", 150, "totalShock", 2)]
	[InlineData("buyShield", 200, "totalShield", 2)]
	[InlineData("buy2X", 300, "2x", 2)]
	public void ShopPricesAndTheNotEnoughCoinsPopup(string buy, int price, string key, int amount)
	{
		// Gun rounds are bought with silver coins ("totalCoins"); every other item uses golden
		// coins.
		bool golden = !buy.Contains("Gun");
		string coins = golden ? "totalGoldenCoins" : "totalCoins";
		// price·2 − 1 coins pay for one buy and not a second. For buy1Gun1 that is 39, leaving 19
		// after one buy, short of 20.
		Launch(coins, price * 2 - 1);
		int before = Pref(key);
		Run("seconds 2.1", "click equip");
		// The last character picks the gun panel: "buy3Gun2" ends in '2', '2' − '1' = 1, giving
		// "click selectedShotGun". All golden items are bought from the shield shop.
		Run(golden ? "click shieldShop" : "click selected" + new[] { "SimpleGun", "ShotGun", "MachineGun", "AK47Gun" }[buy[buy.Length - 1] - '1']);
		Run("click " + buy);
		Assert.Equal(before + amount, Pref(key));
		Assert.Equal(price - 1, Pref(coins));
		Assert.False(Active("NoSilverPopup") || Active("NoGoldenPopup"));
		Run("click " + buy);
		Assert.Equal(before + amount, Pref(key));
		Assert.Equal(price - 1, Pref(coins));
		Assert.True(Active(golden ? "NoGoldenPopup" : "NoSilverPopup"));
	}

	[Theory]
	[InlineData(1, 1, 0)]
	[InlineData(2, 1, 1)]
	[InlineData(4, 2, 2)]
	public void EachGunFiresItsBulletsAndSpendsItsAmmo(int gun, int bullets, int spent)
	{
		Play("gunType", gun);
		Quiet();
		Run("touch Shoot", "frames 15");
		// Bullets are counted by tag 15 frames after one tap; the second gun fires one and spends
		// one, and the fourth fires two and spends two.
		string tag = new[] { "SimpleGun", "ShotGun", "MachineGun", "Ak47Gun" }[gun - 1];
		Assert.Equal(bullets, GameObject.FindGameObjectsWithTag(tag).Length);
		Assert.Equal(100 - spent, Pref("gun" + gun + "Bullet"));
	}

	[Fact]
	public void TheMachineGunFiresWhileHeldOnePerTenthOfASecond()
	{
		Play("gunType", 3);
		Quiet();
		Run("touch Shoot began", "frames 30", "touch Shoot ended", "frames 10");
		// A hold of 30 frames is half a second, so one round per tenth of a second gives 5 or 6
		// shots.
		int fired = 100 - Pref("gun3Bullet");
		Assert.InRange(fired, 5, 6);
		Assert.Equal(fired, GameObject.FindGameObjectsWithTag("MachineGun").Length);
	}

	[Theory]
	[InlineData(1, false, 1)]
	[InlineData(1, true, 2)]
	[InlineData(2, false, 2)]
	[InlineData(2, true, 4)]
	public void BulletKillPointsPerZombieTypeAndUnder2x(int type, bool doubled, int points)
	{
		Play("2x", 1, "totalShield", 1);
		Quiet();
		if (doubled)
		{
			Run("click powerUps2xfun");
		}
		GameObject zombie = Spawn(type == 1 ? Car.zombie1 : Car.zombie2, 0, 3);
		// Two shots four frames apart; a type 2 zombie needs both, and a type 1 dies from the
		// first.
		Run("touch Shoot", "frames 4", "touch Shoot", "frames 20");
		Assert.Equal("HIted", zombie.tag);
		// Kill points are the zombie type doubled under 2x: 1, 2, 2 and 4 in the four rows.
		Assert.Equal(points, Car.totalKillCount);
		Assert.Equal("*" + points, Text("StarEffect(Clone)"));
	}

	[Theory]
	[InlineData(2, false, 2)]
	[InlineData(2, true, 4)]
	[InlineData(3, false, 3)]
	[InlineData(3, true, 6)]
	public void KickKillPointsPerZombieTypeAndUnder2x(int type, bool doubled, int points)
	{
		Play("2x", 1, "totalShield", 1);
		Quiet();
		if (doubled)
		{
			Run("click powerUps2xfun");
		}
		// Type 2 climbs on the left from x −0.25; type 3 is a side zombie at x −0.5, turned across
		// the road.
		GameObject zombie = type == 2 ? Spawn(Car.zombie2, -0.25f, 1) : Spawn(Zombie3Prefab, -0.5f, 1, 90);
		Assert.True(Until(() => Active("LeftKick"), 3));
		Run("frames 15");
		// Every kick but the last leaves the zombie alive and scoreless, so type 2 dies on its
		// second kick and type 3 on its third.
		for (int kick = 1; kick < type; kick++)
		{
			Run("touch LeftKick", "seconds 0.6");
			Assert.True(zombie != null);
			Assert.Equal(0, Car.totalKillCount);
		}
		Run("touch LeftKick", "seconds 0.5");
		Assert.True(zombie == null);
		Assert.Equal(points, Car.totalKillCount);
		Assert.Equal(0, Pref("lid"));
	}

	[Fact]
	public void ATutorialLeftUnfinishedDoesNotHoldLaterRuns()
	{
		// A tutorial flag left at 1 from an unfinished run must not stop steering or the distance
		// count.
		Play("istutorialMode", 1);
		Run("tilt 1 -1 0", "seconds 1");
		Assert.True(Car.transform.localPosition.x > 0.1f);
		Assert.True(UI.carDist > 0);
	}

	[Fact]
	public void EveryReshuffleShowsFiveOfTheNineObstacleSlots()
	{
		Play();
		RandomObsManagment set = Car.randObsManagScript4path2;
		for (int i = 0; i < 4; i++)
		{
			// Four reshuffles each leave exactly five slots active.
			set.RandomObsSetup();
			Assert.Equal(5, set.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		}
	}

	[Theory]
	[InlineData(91.76f, true)]
	[InlineData(68.82f, false)]
	public void SideZombiesJoinOnlyPastZ70(float z, bool expected)
	{
		Play();
		// Moving path2 to z 91.76 or 68.82 puts it above or below z 70 before reshuffling six
		// times.
		Car.path2.transform.localPosition = new Vector3(0, 0, z);
		for (int i = 0; i < 6; i++)
		{
			Car.randObsManagScript3path2.RandomObsSetup();
			Car.randObsManagScript4path2.RandomObsSetup();
		}
		GameObject[] side = GameObject.FindGameObjectsWithTag("Zombie3");
		Assert.Equal(expected, side.Length > 0);
		// Every side zombie stands at |x| = 0.5, to three decimals.
		Assert.All(side, s => Assert.Equal(0.5f, Mathf.Abs(s.transform.position.x), 3));
	}

	[Fact]
	public void HealthWarnsBelowOneFifthAndTheRunEndsOnceBelowZero()
	{
		Play("totalCoins", 0);
		Quiet();
		Car.totalKillCount = 4;
		// Hit by hit, health goes 0.7, 0.4, 0.1, −0.2, −0.5.
		for (int hit = 1; hit <= 5; hit++)
		{
			GameObject tree = Spawn(Car.TreeObstacle, 0, 0.6f);
			Assert.True(Until(() => tree.transform.GetChild(2).gameObject.activeSelf, 1));
			Assert.Equal(1 - 0.3f * hit, Car.myHealth, 3);
			// The warning shows only at 0.1 (hit 3), below one fifth but not yet below zero. At
			// −0.2 the run has ended and the text is empty.
			Assert.Equal(hit == 3 ? "Health is too low !" : "", Text("LowHealth"));
			Assert.Equal(hit >= 4 ? 1 : 0, Pref("gameOver"));
			// The 4 kills are added to the coins once, at hit 4.
			Assert.Equal(hit >= 4 ? 4 : 0, Pref("totalCoins"));
			if (hit == 4)
			{
				// Raising the kills after the run has ended leaves the coins at 4 on hit 5, so a
				// later hit does not end the run again.
				Car.totalKillCount = 9;
			}
		}
	}

	[Theory]
	[InlineData("Button", true)]
	[InlineData("Tild", false)]
	public void SwitchingControlModeInPlayTakesEffectAtOnce(string mode, bool buttons)
	{
		Play("controlMode", buttons ? 1 : 0);
		Assert.Equal(!buttons, Active("Left"));
		Run("click pause", "click gamePlayOption", "click " + mode, "click backFromGamePlayFun", "frames 1");
		// Switching the control mode in the pause settings shows or hides the Left and Right
		// buttons within one frame.
		Assert.Equal(buttons, Active("Left") && Active("Right"));
		Run("click resume", "seconds 4", "touch Right began", "frames 40", "touch Right ended");
		// Only in button mode does holding Right for 40 frames move the car right. Tilting left
		// for 30 frames moves it left only in tilt mode.
		Assert.Equal(buttons, Car.transform.localPosition.x > 0.1f);
		Run("tilt -1 -1 0", "frames 30");
		Assert.Equal(!buttons, Car.transform.localPosition.x < -0.1f);
	}
}
