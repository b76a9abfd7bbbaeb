// Tests of scene "Main" (002_part): one per job M1-M18 (JOBS.md), each through the scene builder and
// the host's typed commands, then the rules those jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

public class MainTests : SceneTests
{
	// ---- driving the scene --------------------------------------------------------------------

	void Launch(bool vr = false, string device = "accel", int seed = 1)
	{
		// Every line the engine prints lands in _out, and tests look for panel, label and
		// game-over lines there. Setting it before Host.Start catches the lines printed during
		// start-up too.
		Engine.Output = _out.Add;
		// The device string picks the control mode, as M1 checks: "gyro" gives Gyroscope, "accel"
		// gives Accelerometer and "none" gives Manual. The seed fixes the random road layout,
		// which some tests rely on.
		Host.Start("Main", _prefs, seed, vr, device);
	}

	/// <summary>Launch, splash, instruction Go: the start panel shows.</summary>
	void Menu(bool vr = false, string device = "accel", int seed = 1)
	{
		Launch(vr, device, seed);
		// Three seconds covers the splash: M1 finds it still showing at two seconds and gone at
		// three. The last second lets the instruction panel switch to the start panel.
		Run("seconds 3", "click Go", "seconds 1");
	}

	/// <summary>From the menu into play, through the first run's tutorial outside VR.</summary>
	void Play(bool vr = false, string device = "accel", int seed = 1)
	{
		Menu(vr, device, seed);
		// In VR no tutorial runs (M17 finds TutorialPanel inactive), so only the start cinematic
		// is waited out.
		if (vr)
		{
			Run("click Start", "seconds 3.5");
			return;
		}
		// The 4.5 seconds runs the cinematic up to the first prompt. Each 1.5-second gap lets one
		// tutorial step finish before the next button is pressed, because a step pressed early or
		// out of order is ignored (see TutorialStepsComeInOrderOnly).
		Run("click Start", "seconds 4.5", "click TutorialShoot", "seconds 1.5", "click TutorialLeftKick", "seconds 1.5", "click TutorialRightKick");
	}

	/// <summary>Runs `step` commands until `done` holds, for at most `seconds` of game time.</summary>
	bool Until(Func<bool> done, float seconds, params string[] step)
	{
		// With no step given, each round advances ten frames.
		step = step.Length > 0 ? step : new[] { "frames 10" };
		// The budget is counted in frames at 60 per second, starting from the frame count at
		// entry. For example, seconds = 2 allows 120 frames, which is twelve rounds of the default
		// ten-frame step. The condition is checked before every step, so the last step may run
		// past the budget by its own length.
		for (int start = Engine.FrameCount; Engine.FrameCount - start < seconds * 60;)
		{
			if (done())
			{
				return true;
			}
			Run(step);
		}
		// One more check after the budget is spent, so a condition that became true on the last
		// step still counts.
		return done();
	}

	/// <summary>An object by name or by the end of its path ("Shield/Counter"); an active one first.</summary>
	static GameObject Find(string path)
	{
		// Putting "/" in front of both sides makes the match cover whole name segments.
		// "Shield/Counter" matches ".../Shield/Counter" but not ".../MyShield/Counter".
		List<GameObject> all = Engine.SceneObjects.Where(g => ("/" + PathOf(g)).EndsWith("/" + path)).ToList();
		// An active match is preferred, otherwise the first match of any state. With no match at
		// all, First throws and the test fails there.
		return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.First();
	}

	static string PathOf(GameObject go)
	{
		// Builds the path by walking up through the parents to the root, joining names with "/".
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	static bool Active(string path)
	{
		return Find(path).activeInHierarchy;
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	static T S<T>() where T : MonoBehaviour
	{
		return Singleton<T>.Instance;
	}

	static VehicleController Car { get { return S<VehicleController>(); } }

	/// <summary>
	/// Null when no music track is current.
	/// </summary>
	static string Music { get { return AudioController.currentMusic == null ? null : AudioController.currentMusic.audioID; } }

	static int ActiveClones(string prefab)
	{
		// Counts only active copies, found by the "(Clone)" suffix Unity adds to instantiated
		// objects. Copies that are inactive but still exist do not count.
		return Engine.SceneObjects.Count(g => g.name == prefab + "(Clone)" && g.activeInHierarchy);
	}

	string Saved()
	{
		// Reads the JSON that DataManager saves under the "gameData" key. M16 shows the key is
		// absent until the first save.
		return PlayerPrefs.GetString("gameData");
	}

	// ---- M1-M18 -----------------------------------------------------------------------------------

	[Theory]
	[InlineData("gyro", VehicleControlMode.Gyroscope)]
	[InlineData("accel", VehicleControlMode.Accelerometer)]
	[InlineData("none", VehicleControlMode.Manual)]
	public void M1_LaunchShowsTheSplashThenTheInstructionsWithMenuMusic(string device, VehicleControlMode mode)
	{
		Launch(false, device);
		// At two seconds the splash is still up; one second later it has given way to the
		// instructions.
		Run("seconds 2");
		Assert.True(Active("SplashPanel"));
		Run("seconds 1");
		Assert.False(Active("SplashPanel"));
		Assert.True(Active("InstructionPanel"));
		Assert.Equal(mode, S<DataManager>().vehicleControlMode);
		// The gyroscope is enabled only for the "gyro" device.
		Assert.Equal(device == "gyro", Input.gyro.enabled);
		Assert.Equal("MenuBackGround", Music);
	}

	[Fact]
	public void M2_InstructionGoLeadsToTheStartPanel()
	{
		Menu();
		// Panel changes are printed as "+ panel " followed by the panel's full path.
		Assert.Contains("+ panel UI Root/Camera/StartPanel", _out);
		Assert.False(Active("InstructionPanel"));
		Assert.True(Active("StartPanel"));
	}

	[Fact]
	public void M3_StartRunsTheCinematicThenPlayWithSpawnsAndMovingRoad()
	{
		Menu();
		Run("click Start", "seconds 1");
		Assert.Equal("GameBackGround", Music);
		// Right after Start, the cinematic has three clones of each zombie kind active.
		Assert.Equal(3, ActiveClones("Zombie1"));
		Assert.Equal(3, ActiveClones("Zombie2"));
		Assert.False(Active("StartPanel"));
		Run("seconds 4.5", "click TutorialShoot", "seconds 1.5", "click TutorialLeftKick", "seconds 1.5", "click TutorialRightKick");
		Assert.True(Active("GamePlayPanel"));
		// Once the tutorial ends, no Zombie2 clones remain active, while Zombie1 clones keep
		// coming during play.
		Assert.Equal(0, ActiveClones("Zombie2"));
		Run("seconds 20");
		Assert.True(Car.vehicle.position.z > 24);
		Assert.True(ActiveClones("Zombie1") > 0);
		// Props come once a second, the generator's interval, not every frame.
		Assert.Equal(1, Find("ZombiesManager").GetComponent<PropsGenerator>().timeSpan);
		// After 20 more seconds of driving, Path1 sits at exactly twice the path length, compared
		// to three decimal places.
		Assert.Equal(2 * PathLength(), Find("Path1").transform.position.z, 3);
		// Only the third child of Path1 is checked: between one and five of its children are
		// active.
		Assert.InRange(Find("Path1").transform.GetChild(2).Cast<Transform>().Count(t => t.gameObject.activeSelf), 1, 5);
	}

	static float PathLength()
	{
		return S<EnvironmentController>().pathLength;
	}

	[Fact]
	public void M4_TutorialPromptsShootLeftKickRightKickHoldingTheGameThenIsSaved()
	{
		Menu();
		Run("click Start", "seconds 4.5");
		string[] prompts = { "Tap to shoot", "Tap to kick left", "Tap to kick right" };
		string[] buttons = { "TutorialShoot", "TutorialLeftKick", "TutorialRightKick" };
		// Each press shoots or kicks once.
		int actions = 0;
		// One counter is shared by all three events, so after the i-th press it must read exactly
		// i + 1. A press that fired twice, or fired the wrong event as well, would break the
		// count.
		EventManager.GameEvent act = () => actions++;
		EventManager.Shoot += act;
		EventManager.LeftKick += act;
		EventManager.RightKick += act;
		// The events are static, so the finally block must remove the handler. Otherwise it would
		// outlive this test and count actions in later ones.
		try
		{
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(prompts[i], Text("Message"));
				Assert.False(Active("GamePlayPanel"));
				Assert.Equal(GameState.Pause, S<GameManager>().gameState);
				// The car's z is unchanged after two seconds on a prompt, which proves the game is
				// held while the tutorial waits.
				float z = Car.vehicle.position.z;
				Run("seconds 2");
				Assert.Equal(z, Car.vehicle.position.z);
				Run("click " + buttons[i], "seconds 1.5");
				Assert.Equal(i + 1, actions);
			}
		}
		finally
		{
			EventManager.Shoot -= act;
			EventManager.LeftKick -= act;
			EventManager.RightKick -= act;
		}
		Assert.True(Active("GamePlayPanel"));
		Assert.False(Active("TutorialPanel"));
		Assert.Equal(GameState.Play, S<GameManager>().gameState);
		// The Distance label parses as an int and grows within one second of play.
		int distance = int.Parse(Text("Distance"));
		Run("seconds 1");
		Assert.True(int.Parse(Text("Distance")) > distance);
		Assert.DoesNotContain(_out, l => l.StartsWith("Error"));
		// The "pause" command is an app pause, and the app saves when paused (see M16).
		Run("pause");
		Assert.Contains("\"tutorialPlayed\":true", Saved());
	}

	[Theory]
	[InlineData("accel", "tilt 1")]
	[InlineData("none", "key RightArrow 120")]
	[InlineData("none", "send Right OnPress true")]
	[InlineData("gyro", "gyro 0 -2 0")]
	public void M5_SteeringToTheRightRailingSparksAndCostsHealth(string device, string steer)
	{
		Play(false, device);
		// The four cases steer right through tilt, a held arrow key, a pressed Right button and
		// the gyroscope.
		Run(steer, "seconds 3");
		Assert.True(Car.vehicle.localPosition.x > 0.3f);
		Assert.True(Active("RightSpark"));
		Assert.True(AudioController.IsPlaying("CarCrash"));
		Assert.True(Car.vehicleHealth < 100);
	}

	[Fact]
	public void M5_HeadMovementChangesSpeed()
	{
		Play(false, "gyro");
		// A positive first gyro value speeds the car above 0.05. A negative one then brings it
		// below speedAt0.
		Run("gyro 3 0 0", "seconds 1");
		Assert.True(Car.currentSpeed > 0.05f);
		Run("gyro -3 0 0", "seconds 2");
		Assert.True(Car.currentSpeed < Car.speedAt0);
		// A restart launches the car to its start speed, not to the last run's speed.
		Run("gyro 3 0 0", "seconds 1", "gyro 0 0 0", "click Pause", "seconds 1", "click Restart", "seconds 7");
		// After the restart the speed is exactly 0.02 to four places, the same start speed M8
		// compares against.
		Assert.Equal(0.02f, Car.currentSpeed, 4);
	}

	[Fact]
	public void M6_ShootingKillsAZombieAheadForOnePoint()
	{
		// Seed 2 lays out a road where a bullet reaches a zombie before the car does.
		Play(seed: 2);
		bool wounded = false;
		// The |= latches wounded: if ZombieHit plays on any check, the flag stays true even after
		// the sound stops. The loop ends on either a hit sound or a change in the Kills label.
		Assert.True(Until(() => (wounded |= AudioController.IsPlaying("ZombieHit")) || Text("Kills") != "000", 15, "click ShootButton", "frames 15"));
		// The first contact must kill outright rather than wound; the car takes no damage and one
		// coin drops.
		Assert.False(wounded);
		Assert.Equal(100, Car.vehicleHealth);
		Assert.Equal(1, ActiveClones("SilverCoin"));
		Assert.Contains("label UI Root/Camera/GamePlayPanel/NKill(Clone): +1", _out);
		Assert.Equal("001", Text("Kills"));
	}

	[Fact]
	public void M7_AClimbedZombieHitsThePlayerAndDiesFromKicks()
	{
		Play();
		string kick = null;
		// Shooting continues until a kick button shows, which means a zombie has climbed on. The
		// variable kick records which side it is on.
		Assert.True(Until(() => (kick = Active("LeftKick") ? "LeftKick" : Active("RightKick") ? "RightKick" : null) != null, 60, "click ShootButton", "frames 30"));
		float health = Car.vehicleHealth;
		Assert.True(Until(() => Car.vehicleHealth < health, 2));
		// The hit costs exactly zombieHitInjury and arrives within two seconds.
		Assert.Equal(health - Car.zombieHitInjury, Car.vehicleHealth);
		Assert.True(Active("PlayerBlood"));
		Run("frames 3");
		// Three frames after the hit the player object is tilted: its z angle is no longer zero.
		Assert.NotEqual(0, Find("Player").transform.localEulerAngles.z);
		int kills = S<ScoreManager>().NoOfZombiesKilled;
		// A shock ending after the kicks killed the zombie does not kill it again: its side is freed once.
		int freed = 0;
		// Counts how many times the climbed side is reported free.
		ZombiesManager.ZombieClimb free = () => freed++;
		if (kick == "LeftKick")
		{
			ZombiesManager.OnLeftSideClimbedZombieKilled += free;
		}
		else
		{
			ZombiesManager.OnRightSideClimbedZombieKilled += free;
		}
		try
		{
			Run("send PowerUpsManager PowerUpCollected Shock", "click Shock");
			// Kicks are repeated every half second until the kick button goes away.
			Assert.True(Until(() => !Active(kick), 4, "click " + kick, "seconds 0.5"));
			Assert.True(S<ScoreManager>().NoOfZombiesKilled > kills);
			Run("seconds 2");
			// Two seconds later the side has been freed exactly once, although the shock that ran
			// during the kicks also ended.
			Assert.Equal(1, freed);
		}
		finally
		{
			// Both sides are removed, though only one was added; removing a delegate that was
			// never added leaves the event unchanged.
			ZombiesManager.OnLeftSideClimbedZombieKilled -= free;
			ZombiesManager.OnRightSideClimbedZombieKilled -= free;
		}
	}

	[Fact]
	public void M8_AZombieHitHurtsShakesAndSlowsTheCarAndABridgeDucksTheCamera()
	{
		Play();
		Transform rig = Find("GameCameraRig").transform;
		Vector3 rest = rig.localEulerAngles;
		float y = rig.localPosition.y;
		// Stepping one frame at a time catches the first hit, before any second hit can land.
		Assert.True(Until(() => Car.vehicleHealth < 100, 20, "frames 1"));
		Assert.Equal(100 - Car.zombieHitByVehicleInjury, Car.vehicleHealth);
		// The hit slows the car below its 0.02 start speed, turns the camera rig, and counts as
		// one kill.
		Assert.True(Car.currentSpeed < 0.02f);
		Assert.NotEqual(rest, rig.localEulerAngles);
		Assert.Equal(1, S<ScoreManager>().NoOfZombiesKilled);
		// The car drives on until it passes 6.8 units short of two path lengths. There the rig
		// sits 0.05 lower, and two seconds later it is back at its old height.
		Assert.True(Until(() => Car.vehicle.position.z > 2 * PathLength() - 6.8f, 30));
		Assert.Equal(y - 0.05f, rig.localPosition.y, 2);
		Run("seconds 2");
		Assert.Equal(y, rig.localPosition.y, 2);
	}

	[Fact]
	public void M8_InVrATreeBreaksAndBouncesTheCarAPickUpIsUsedAtOnceAndKicksAreAutomatic()
	{
		Play(true);
		float health = 100;
		Assert.True(Until(() =>
		{
			// Health is copied every frame until a "Broken" object shows, so it holds the value
			// from just before the tree hit.
			if (!Engine.SceneObjects.Any(g => g.name == "Broken" && g.activeInHierarchy))
			{
				health = Car.vehicleHealth;
				return false;
			}
			return true;
		}, 90, "frames 1"));
		Assert.Equal(health - Car.treeObstacleHitInjury, Car.vehicleHealth);
		// A negative speed means the car bounced backwards.
		Assert.True(Car.currentSpeed < 0);
		PowerUps? started = null;
		PowerUpsManager.PowerUpEvents record = t => started = t;
		PowerUpsManager.StartPowerUp += record;
		int kicks = 0;
		EventManager.GameEvent kick = () => kicks++;
		EventManager.LeftKick += kick;
		EventManager.RightKick += kick;
		try
		{
			GameObject pickUp = null;
			// Waits for any active clone whose name ends in "PowerUp(Clone)".
			Assert.True(Until(() => (pickUp = Engine.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.name.EndsWith("PowerUp(Clone)"))) != null, 30));
			float dx = pickUp.transform.position.x - Car.vehicle.position.x;
			// The car is steered toward the pick-up for |dx| / currentSpeed frames. For example,
			// dx = -0.5 at speed 0.02 gives "tilt -1" for 25 frames, then the tilt is released.
			Run("tilt " + Math.Sign(dx), "frames " + (int)(Math.Abs(dx) / Car.currentSpeed), "tilt 0");
			PowerUps type = pickUp.GetComponent<PowerUpController>().type;
			Assert.True(Until(() => !pickUp.activeSelf, 15));
			Assert.Equal(type, started);
			// In VR the pick-up is used at once: the start event carries its type and its counter
			// stays "x00".
			Assert.Equal("x00", Text(type + "/Counter"));
			// Kicks then happen within twenty seconds without any input.
			Assert.True(Until(() => kicks > 0, 20));
		}
		finally
		{
			PowerUpsManager.StartPowerUp -= record;
			EventManager.LeftKick -= kick;
			EventManager.RightKick -= kick;
		}
	}

	[Fact]
	public void M9_PowerUpsCountAndRun()
	{
		Play();
		// Three pick-ups give "x03"; using one drops the count to "x02" and disables the button
		// while the shield runs.
		Run("send PowerUpsManager PowerUpCollected Shield", "send PowerUpsManager PowerUpCollected Shield", "send PowerUpsManager PowerUpCollected Shield");
		Assert.Equal("x03", Text("Shield/Counter"));
		Run("click Shield");
		Assert.Equal("x02", Text("Shield/Counter"));
		Assert.True(S<PowerUpsManager>().isShieldEnable);
		Assert.Equal(UIButtonColor.State.Disabled, Find("Shield").GetComponent<UIButton>().state);
		float health = Car.vehicleHealth;
		// The car drives right into the railing and back while shielded, and health does not
		// change.
		Run("tilt 1", "seconds 2", "tilt -1", "frames 20", "tilt 0", "seconds 3");
		Assert.Equal(health, Car.vehicleHealth);
		// About 5.3 seconds after use (2 seconds, 20 frames, 3 seconds) the progress fill is
		// between 0.4 and 0.6.
		Assert.InRange(Find("Shield/Progress").GetComponent<UISprite>().fillAmount, 0.4f, 0.6f);
		// The five paused seconds do not count. The shield is still on at about 6.3 running
		// seconds and off about five seconds after that, when the button returns to Normal.
		Run("click Pause", "seconds 5", "click Resume", "seconds 1");
		Assert.True(S<PowerUpsManager>().isShieldEnable);
		Run("seconds 5");
		Assert.False(S<PowerUpsManager>().isShieldEnable);
		Assert.Equal(UIButtonColor.State.Normal, Find("Shield").GetComponent<UIButton>().state);
	}

	[Fact]
	public void M10_DistanceKillsAndANewRecordOnceARun()
	{
		Play();
		// Holding right keeps the car on the railing until its health runs out.
		Run("tilt 1");
		Assert.True(Until(() => Active("GameOverPanel"), 40));
		int first = S<ScoreManager>().HighestDistance;
		// The HighScore label shows the highest distance as four digits.
		Assert.Equal(first.ToString("0000"), Text("HighScore"));
		Run("tilt 0", "click PlayAgain", "seconds 4", "frames 6");
		// Right after Play Again, the Distance label is within two of CurrentDistance.
		Assert.InRange(int.Parse(Text("Distance")), S<ScoreManager>().CurrentDistance - 2, S<ScoreManager>().CurrentDistance);
		// Shooting keeps the run going until it beats the first run's distance by more than 10.
		Assert.True(Until(() => S<ScoreManager>().CurrentDistance > first + 10, 60, "click ShootButton", "frames 30"));
		// "New Record !" is printed exactly once, even though the record keeps rising for the rest
		// of the run.
		Assert.Equal(1, _out.Count(l => l == "label UI Root/Camera/GamePlayPanel/NewRecord: New Record !"));
		Run("pause");
		Assert.Contains("\"TotalZombiesKilled\":" + S<ScoreManager>().NoOfZombiesKilled, Saved());
	}

	[Theory]
	[InlineData("PlayAgain", "GamePlayPanel")]
	[InlineData("Menu", "StartPanel")]
	[InlineData("OverOptions", "SettingsPanel")]
	[InlineData("Facebook", "GameOverPanel")]
	public void M11_GameOverShowsScoresAndItsButtonsWork(string button, string panel)
	{
		Play();
		Run("tilt 1");
		Assert.True(Until(() => Car.vehicleHealth <= 0, 40));
		// At zero health play moves to OverCinematic and the Pause button hides. After 2.6 seconds
		// the game-over panel and menu music appear.
		Assert.Equal("OverCinematic", S<GamePlayManager>().gamePlayStateMachine.CurrentState);
		Assert.False(Active("Pause"));
		Run("seconds 2.6");
		Assert.True(Active("GameOverPanel"));
		Assert.Equal("MenuBackGround", Music);
		string score = Text("Score");
		// The Score label shows HighestDistance as four digits.
		Assert.Equal(S<ScoreManager>().HighestDistance.ToString("0000"), score);
		Run("tilt 0", "click " + button);
		Assert.True(AudioController.IsPlaying("ButtonClick"));
		Run("seconds 4");
		// Each button leads to its panel four seconds later; Facebook leaves the game-over panel
		// showing.
		Assert.True(Active(panel));
		if (button == "OverOptions")
		{
			// Back from Options the panel still shows the run's score.
			Run("click Back", "seconds 4");
			Assert.Equal(score, Text("Score"));
		}
	}

	[Fact]
	public void M12_PauseHoldsTheGameResumeAndRestart()
	{
		Play();
		Run("seconds 3", "click Pause", "seconds 1");
		Assert.True(Active("PausePanel"));
		Assert.False(Active("GamePlayPanel"));
		float z = Car.vehicle.position.z;
		int zombies = ActiveClones("Zombie1");
		Run("seconds 2");
		Assert.Equal(z, Car.vehicle.position.z);
		Assert.Equal(zombies, ActiveClones("Zombie1"));
		// Every active Zombie1 clone has its Animator disabled while paused.
		Assert.All(Engine.SceneObjects.Where(g => g.name == "Zombie1(Clone)" && g.activeInHierarchy), g => Assert.False(g.GetComponent<Animator>().enabled));
		Run("click Resume", "seconds 1");
		Assert.True(Active("GamePlayPanel"));
		Assert.True(Car.vehicle.position.z > z);
		Run("click Pause", "seconds 1", "click PauseOptions", "seconds 1");
		Assert.True(Active("SettingsPanel"));
		Run("click Back", "seconds 1");
		Assert.True(Active("PausePanel"));
		Assert.False(Active("SettingsPanel"));
		Run("click Resume", "seconds 1");
		Assert.True(Active("GamePlayPanel"));
		Assert.False(Active("SettingsPanel"));
		Run("click Pause", "seconds 1", "click Restart", "seconds 1");
		// Restart goes through StartCinematic again; three seconds later play is back on.
		Assert.Equal("StartCinematic", S<GamePlayManager>().gamePlayStateMachine.CurrentState);
		Run("seconds 3");
		Assert.True(Active("GamePlayPanel"));
		Assert.Equal(GameState.Play, S<GameManager>().gameState);
		z = Car.vehicle.position.z;
		Run("seconds 1");
		// A z below 5 shows the car started again near the road's start, and it moves.
		Assert.True(z < 5 && Car.vehicle.position.z > z);
	}

	[Theory]
	[InlineData("Sound", "Sound Off")]
	[InlineData("Vibration", "Vibrate Off")]
	[InlineData("Control", "Manual")]
	public void M13_SettingsToggleTheirLabelAndValueAndBackReturns(string checkbox, string label)
	{
		Menu();
		Run("click Options", "seconds 1");
		Assert.True(Active("SettingsPanel"));
		Run("click " + checkbox);
		Assert.Equal(label, Text(checkbox + "/Label"));
		GameSettings settings = S<DataManager>().gameData.settings;
		// Each Assert.Equal compares a setting with whether its own checkbox was the one clicked,
		// so the two other settings must stay unchanged.
		Assert.Equal(checkbox == "Sound", settings.soundOnOff == OnOff.Off && AudioController.Instance.allMuted);
		Assert.Equal(checkbox == "Vibration", settings.VibrationOnOff == OnOff.Off);
		Assert.Equal(checkbox == "Control", settings.controlMode == VehicleControlMode.Manual);
		Run("click Back", "seconds 1");
		Assert.True(Active("StartPanel"));
		Assert.False(Active("SettingsPanel"));
	}

	[Theory]
	[InlineData("No", false)]
	[InlineData("Yes", true)]
	public void M14_QuitPanelYesQuitsNoReturns(string answer, bool quits)
	{
		Menu();
		Run("click Quit", "seconds 1");
		Assert.True(Active("QuitPanel"));
		Assert.False(Active("StartPanel"));
		Run("click " + answer, "seconds 1");
		// Yes only raises the engine's quit request; No goes back to the start panel.
		Assert.Equal(quits, Engine.QuitRequested);
		Assert.Equal(!quits, Active("StartPanel"));
	}

	[Fact]
	public void M15_AboutUsOpensTheStudioPage()
	{
		Menu();
		Run("click AboutUs");
		// The click is seen only through the OpenURL line in the output.
		Assert.Contains("OpenURL: http://www.gamestudio.example", _out);
	}

	[Theory]
	[InlineData("pause")]
	[InlineData("click Pause;seconds 1;click Restart;seconds 1")]
	public void M16_GameDataIsSavedAsJsonOnAppPauseAndOnReset(string commands)
	{
		Play();
		Run("seconds 1");
		// Nothing is saved after a second of play; only the app pause or the restart writes the
		// key.
		Assert.False(PlayerPrefs.HasKey("gameData"));
		// The commands for the restart case are split on ';' and run in order.
		Run(commands.Split(';'));
		Assert.Contains("\"tutorialPlayed\":true", Saved());
		Assert.Equal(S<ScoreManager>().NoOfZombiesKilled, Newtonsoft.Json.JsonConvert.DeserializeObject<GameData>(Saved()).TotalZombiesKilled);
		// The next start loads what was saved.
		Launch();
		Assert.True(S<DataManager>().gameData.tutorialPlayed);
	}

	[Fact]
	public void M17_VrSplitsTheUiGazeClicksAndPlayIsAutomatic()
	{
		Launch(true);
		// The UI camera draws into the left half of the screen, in the band from 0.125 to 0.875 of
		// its height.
		Assert.Equal(new Rect(0, 0.125f, 0.5f, 0.75f), Find("UI Root/Camera").GetComponent<Camera>().rect);
		Assert.True(Active("VRRightCamera"));
		Run("seconds 3");
		Assert.Equal("VRUICamera", Camera.main.name);
		Assert.False(Active("NormalUICamera"));
		// After one second of gazing at Go, its animation plays forward and the reticle fill is
		// between 0.3 and 0.7. Two more seconds open the start panel.
		Run("look Go", "seconds 1");
		Assert.Equal(1, Find("Go").GetComponent<UIPlayAnimation>().direction);
		Assert.InRange(Find("Reticle").GetComponent<UISprite>().fillAmount, 0.3f, 0.7f);
		Run("seconds 2");
		Assert.True(Active("StartPanel"));
		Run("look Start", "seconds 2.5", "seconds 3.5");
		Assert.True(Active("GamePlayPanel"));
		Assert.False(Active("TutorialPanel"));
		Assert.Equal("VRGameCamera", Camera.main.name);
		Assert.Null(RenderSettings.skybox);
		Assert.Equal("VRGamePlay", Find("LeftEyeImage").GetComponent<UnityEngine.UI.RawImage>().texture.name);
		// VR has no shoot button; bullets appear within a second without input.
		Assert.False(Active("ShootButton"));
		Run("seconds 1");
		Assert.Contains(Engine.SceneObjects, g => g.name == "Bullet" && g.activeInHierarchy);
		Run("send PowerUpsManager PowerUpCollected DoubleX");
		Assert.True(S<PowerUpsManager>().isDoubleXEnable);
		Assert.Equal("x00", Text("DoubleX/Counter"));
		// Picked up again while it runs, double X runs its full time from then.
		Run("seconds 6", "send PowerUpsManager PowerUpCollected DoubleX", "seconds 6");
		Assert.True(S<PowerUpsManager>().isDoubleXEnable);
		// Pause shows the UI with the gaze camera back at its start; after a restart one auto-shoot
		// loop fires, five bullets a second that fly one second.
		Run("click Pause", "seconds 1");
		// Pausing resets the gaze camera's rotation to zero.
		Assert.Equal(Vector3.zero, Find("VRUICamera").transform.localEulerAngles);
		Run("click Restart", "seconds 4", "frames 7");
		// Five bullets a second that each live one second mean at most five are active; more would
		// mean two shooting loops after the restart.
		Assert.InRange(Engine.SceneObjects.Count(g => g.name == "Bullet" && g.activeInHierarchy), 1, 5);
	}

	[Fact]
	public void M17_VrGazeTogglesACheckboxAndControlIsGyroscope()
	{
		Menu(true);
		Run("click Options", "seconds 1");
		Assert.Equal("Gyroscope", Text("Control/Label"));
		// Gazing at the Sound checkbox for 2.5 seconds toggles it: the label reads "Sound Off" and
		// all audio is muted.
		Run("look Sound", "seconds 2.5");
		Assert.Equal("Sound Off", Text("Sound/Label"));
		Assert.True(AudioController.Instance.allMuted);
		Assert.NotNull(RenderSettings.skybox);
	}

	[Fact]
	public void M18_SceneryCombinesFollowsSpinsHidesRemovesAndHolds()
	{
		Play();
		GameObject buildings = Find("Path1/Buildings");
		// The combined Buildings mesh has 24 vertices and its renderer is on.
		Assert.Equal(24, buildings.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		Assert.True(buildings.GetComponent<Renderer>().enabled);
		// The blob shadow stays at a fixed offset above the car, to within 1e-4.
		Assert.True(Vector3.Distance(Car.vehicle.position + Vector3.up * 8.246965f, Find("BlobShadow").transform.position) < 1e-4f);
		Quaternion tyre = Find("FrontLeftTyre").transform.localRotation;
		// Ten frames of steering left turn the front tyre and give the Tyres object a y angle.
		Run("tilt -1", "frames 10");
		Assert.NotEqual(tyre, Find("FrontLeftTyre").transform.localRotation);
		Assert.NotEqual(0, Find("Tyres").transform.localEulerAngles.y);
		Assert.True(Until(() => Car.vehicleHealth < 95, 5));
		// The health slider lies between health / 100 and 0.99.
		Assert.InRange(Find("HealthSlider").GetComponent<UISlider>().value, Car.vehicleHealth / 100, 0.99f);
		Run("tilt 1", "frames 20", "tilt 0", "click Pause", "seconds 1");
		// Pausing disables the smoke emitter, and resuming enables it again.
		Assert.False(Find("Smoke").GetComponent<ParticleEmitter>().enabled);
		Run("click Resume", "seconds 1");
		Assert.True(Find("Smoke").GetComponent<ParticleEmitter>().enabled);
		Assert.True(Until(() => ActiveClones("BloodSplat") > 0, 20));
		// Once a blood splat shows, an NKill label follows within a second. Five frames later its
		// tween is still early, between 0.01 and 0.5.
		Assert.True(Until(() => ActiveClones("NKill") > 0, 1, "frames 1"));
		Run("frames 5");
		Assert.InRange(Find("NKill(Clone)").GetComponent<TweenPosition>().tweenFactor, 0.01f, 0.5f);
		// Within three seconds no BloodSplat clone is left at all, active or inactive.
		Assert.True(Until(() => !Engine.SceneObjects.Any(g => g.name == "BloodSplat(Clone)"), 3));
		// Once the car passes this z, Path2's buildings stop rendering.
		Assert.True(Until(() => Car.vehicle.position.z > PathLength() + 4 - 1.2f + 0.02f, 30, "frames 1"));
		Assert.False(Find("Path2/Buildings").GetComponent<Renderer>().enabled);
	}

	// ---- the rules the jobs rest on -------------------------------------------------------------

	[Theory]
	[InlineData("GamePause", "Splash")]
	[InlineData("GameStart", "Game")]
	[InlineData("GameStart GamePause GamePause", "Pause")]
	[InlineData("GameStart GamePause GameStart", "Game")]
	[InlineData("GameStart ShowSplash", "Game")]
	public void GameStateMachineTakesOnlyItsTransitions(string events, string state)
	{
		Launch();
		StateMachine sm = S<GameManager>().gameStateMachine;
		// Traces: GamePause from Splash is ignored. GameStart gives Game, and a second GamePause
		// after the first leaves it in Pause. ShowSplash from Game is ignored.
		Assert.Equal("Splash", sm.CurrentState);
		foreach (string e in events.Split(' '))
		{
			sm.DoTransitionByTransitionEvent(e);
		}
		Assert.Equal(state, sm.CurrentState);
	}

	[Theory]
	[InlineData("GamePlayStart", "")]
	[InlineData("GamePlayStartCinematic GamePlayOverCinematic", "StartCinematic")]
	[InlineData("GamePlayStartCinematic GamePlayStart Reset", "Reset")]
	[InlineData("GamePlayStartCinematic GamePlayStart GamePlayOver", "Play")]
	[InlineData("GamePlayStartCinematic GamePlayStart GamePlayOverCinematic GamePlayOver Reset GamePlayStartCinematic", "StartCinematic")]
	public void GamePlayStateMachineTakesOnlyItsTransitions(string events, string state)
	{
		// After Menu the play machine's state is the empty string, and GamePlayStart alone does
		// not leave it. StartCinematic ignores GamePlayOverCinematic. Play ignores GamePlayOver,
		// which needs OverCinematic first. Reset leads back to StartCinematic.
		Menu();
		StateMachine sm = S<GamePlayManager>().gamePlayStateMachine;
		foreach (string e in events.Split(' '))
		{
			sm.DoTransitionByTransitionEvent(e);
		}
		Assert.Equal(state, sm.CurrentState);
	}

	[Fact]
	public void AppPauseDuringTheSplashIsIgnoredAndResumeContinuesAPausedGame()
	{
		Launch();
		// Pausing during the splash is ignored, and three seconds later the game reaches the
		// instructions.
		Run("pause", "seconds 3");
		Assert.Equal("Game", S<GameManager>().gameStateMachine.CurrentState);
		Assert.True(Active("InstructionPanel"));
		Assert.False(Active("PausePanel"));
		Run("pause", "seconds 1");
		Assert.Equal(GameState.Pause, S<GameManager>().gameState);
		Assert.True(Active("PausePanel"));
		// Resume brings back the panel shown before the pause, here the instructions.
		Run("click Resume", "seconds 1");
		Assert.Equal(GameState.Play, S<GameManager>().gameState);
		Assert.True(Active("InstructionPanel"));
		Assert.False(Active("PausePanel"));
	}

	[Theory]
	[InlineData(false, 2, 1, "x01", false)]
	[InlineData(true, 2, 0, "x00", true)]
	public void PowerUpCountersCountCollectedAndUsedAndAutoUseSpendsAtOnce(bool vr, int collected, int used, string counter, bool locked)
	{
		Play(vr);
		for (int i = 0; i < collected; i++)
		{
			Run("send PowerUpsManager PowerUpCollected Shock");
		}
		for (int i = 0; i < used; i++)
		{
			// Each use waits 2.5 seconds. Outside VR, two pick-ups and one use leave "x01" and the
			// button enabled.
			Run("click Shock", "seconds 2.5");
		}
		Assert.Equal(counter, Text("Shock/Counter"));
		// The stored count is collected minus used outside VR, and zero in VR, where every pick-up
		// is spent at once and the button stays disabled.
		Assert.Equal(collected - (vr ? collected : used), S<PowerUpsManager>().GetCounterOfPowerUp(PowerUps.Shock));
		Assert.Equal(locked, Find("Shock").GetComponent<UIButton>().state == UIButtonColor.State.Disabled);
	}

	[Theory]
	[InlineData(ZombiesType.Type1, false, false, 1)]
	[InlineData(ZombiesType.Type2, false, true, 2)]
	[InlineData(ZombiesType.Type1, true, false, 0)]
	[InlineData(ZombiesType.Type2, true, false, 2)]
	[InlineData(ZombiesType.Type3, true, true, 4)]
	public void KillPointsFollowShockAndDoubleX(ZombiesType type, bool shock, bool doubleX, int points)
	{
		Play();
		// Double X is set directly, and the kill delegate is then called directly with the zombie
		// type.
		S<PowerUpsManager>().isDoubleXEnable = doubleX;
		int before = S<ScoreManager>().NoOfZombiesKilled;
		(shock ? ZombiesManager.zombieKilledByShock : ZombiesManager.zombieKilled)(type);
		// Cases: without shock, Type1 gives 1 and Type2 with double X gives 2. With shock, Type1
		// gives 0, Type2 gives 2, and Type3 with double X gives 4.
		Assert.Equal(points, Car.lastZombieKillPoint);
		Assert.Equal(before + points, S<ScoreManager>().NoOfZombiesKilled);
		Run("frames 1");
		// One frame later the Kills label shows the new total in three digits.
		Assert.Equal((before + points).ToString("000"), Text("Kills"));
	}

	[Fact]
	public void ShockKillsClimbedZombiesForTwoPoints()
	{
		// Seed 3 lays out a road where no zombie climbs just as the shock ends.
		Play(seed: 3);
		Assert.True(Until(() => S<ZombiesManager>().isZombieClimbedToLeftSide || S<ZombiesManager>().isZombieClimbedToRightSide, 60, "click ShootButton", "frames 30"));
		// The shock starts 0.6 seconds after a zombie climbs on. 2.1 seconds later no side is
		// still climbed, and at least two points have been added.
		Run("seconds 0.6", "send PowerUpsManager PowerUpCollected Shock", "click Shock");
		int before = S<ScoreManager>().NoOfZombiesKilled;
		Run("seconds 2.1");
		Assert.False(S<ZombiesManager>().isZombieClimbedToLeftSide || S<ZombiesManager>().isZombieClimbedToRightSide);
		Assert.True(S<ScoreManager>().NoOfZombiesKilled >= before + 2);
	}

	[Fact]
	public void HealthIsClampedAndTheGameIsOverOnce()
	{
		Play();
		Run("tilt 1");
		Assert.True(Until(() => Car.vehicleHealth < 90, 10));
		// The car steers off the railing and a Health pick-up is used. Health ends at exactly 100
		// from below 90.
		Run("tilt -1", "frames 20", "tilt 0", "send PowerUpsManager PowerUpCollected Health", "click Health");
		Assert.Equal(100, Car.vehicleHealth);
		Run("tilt 1");
		Assert.True(Until(() => Car.vehicleHealth <= 0, 40));
		// A zombie hit after death leaves health at 0, not below.
		Run("seconds 1", "send Car PlayerHitByZombie");
		Assert.Equal(0, Car.vehicleHealth);
		Run("seconds 3");
		// In the end "Game Play Over" is printed once and the game-over panel is shown once.
		Assert.Equal(1, _out.Count(l => l == "-----> Game Play Over <-----"));
		Assert.Equal(1, _out.Count(l => l == "+ panel UI Root/Camera/GameOverPanel"));
	}

	[Theory]
	[InlineData("{\"tutorialPlayed\":true,\"HighScore\":321,\"TotalZombiesKilled\":7,\"settings\":{\"soundOnOff\":1,\"controlMode\":1},\"powerUpsData\":{\"powerUpsDictionary\":{\"Shield\":4}}}", true, 321, 7)]
	[InlineData("", false, 0, 0)]
	[InlineData("{\"tutorialPlayed\":tr", false, 0, 0)]
	public void DataManagerLoadsSavedDataOrStartsFresh(string json, bool tutorialPlayed, int highScore, int kills)
	{
		Launch();
		// HighScore is set to 99 first, so the fresh-start cases prove that Load replaces the data
		// rather than keeping it.
		S<DataManager>().gameData.HighScore = 99;
		PlayerPrefs.SetString("gameData", json);
		Run("send DataManager Load");
		GameData data = S<DataManager>().gameData;
		Assert.Equal(tutorialPlayed, data.tutorialPlayed);
		Assert.Equal(highScore, data.HighScore);
		Assert.Equal(kills, data.TotalZombiesKilled);
		// A soundOnOff of 1 in the JSON loads as Off. Empty or cut-off JSON gives defaults: no
		// tutorial, sound On, no power-ups and zeroes.
		Assert.Equal(tutorialPlayed ? OnOff.Off : OnOff.On, data.settings.soundOnOff);
		Assert.Equal(tutorialPlayed ? 1 : 0, data.powerUpsData.powerUpsDictionary.Count);
	}

	[Fact]
	public void DataManagerSaveAndLoadRoundTrip()
	{
		Play();
		Run("send PowerUpsManager PowerUpCollected Shield", "pause");
		string saved = Saved();
		// Replacing gameData with a new object forces Load to rebuild everything from the saved
		// string.
		S<DataManager>().gameData = new GameData();
		Run("send DataManager Load");
		GameData data = S<DataManager>().gameData;
		// Serializing the loaded data gives back exactly the saved string.
		Assert.Equal(saved, Newtonsoft.Json.JsonConvert.SerializeObject(data));
		Assert.True(data.tutorialPlayed);
		Assert.Equal(1, data.powerUpsData.powerUpsDictionary[PowerUps.Shield]);
		Assert.Equal(S<ScoreManager>().NoOfZombiesKilled, data.TotalZombiesKilled);
	}

	[Fact]
	public void EveryObstacleLayoutShowsFiveOfTheNineSlots()
	{
		Play();
		ObstacleManager obstacles = Find("LeftObstacles").GetComponent<ObstacleManager>();
		for (int i = 0; i < 4; i++)
		{
			// Each of four layouts leaves exactly five children of LeftObstacles active.
			obstacles.RandomObsSetup();
			Assert.Equal(5, obstacles.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		}
	}

	[Fact]
	public void TutorialStepsComeInOrderOnly()
	{
		Menu();
		// The two kicks come before shoot and are ignored, so the first prompt and the pause stay.
		Run("click Start", "seconds 4.5", "click TutorialRightKick", "click TutorialLeftKick", "seconds 2");
		Assert.Equal("Tap to shoot", Text("Message"));
		Assert.Equal(GameState.Pause, S<GameManager>().gameState);
		Assert.True(S<TutorialManager>().isPlaying);
		// After shoot, a right kick is ignored, because the left kick comes next.
		Run("click TutorialShoot", "seconds 1.5", "click TutorialRightKick", "seconds 2");
		Assert.Equal("Tap to kick left", Text("Message"));
		Assert.True(S<TutorialManager>().isPlaying);
	}

	[Theory]
	[InlineData("StartPanel", true, "StartPanel")]
	[InlineData("PausePanel", true, "InstructionPanel")]
	[InlineData("StartPanel", false, "InstructionPanel")]
	public void TogglePanelRecordsOnlyShownPanelsOtherThanPause(string panel, bool enable, string last)
	{
		Launch();
		// After three seconds the instruction panel is the last one recorded.
		Run("seconds 3");
		UIManager ui = S<UIManager>();
		// Showing StartPanel records it. Showing PausePanel, or hiding StartPanel, leaves
		// InstructionPanel recorded.
		ui.TogglePanel(Find(panel), enable);
		Assert.Equal(enable, Find(panel).activeSelf);
		Assert.Equal(last, ui.lastActivePanel.name);
	}
}
