// Scene "GamePlay" (001_part with 003_AnimationOrTween): what the Unity scene file would hold. The
// UIControl object, the NGUI root with its panels (GamePlayUI.cs), the "GamePlay" object (off until
// play: car, cameras, story intro, tutorial, HUD controls), the sound objects, and the prefabs
// (GamePlayPrefabs.cs). Placeholder art is an empty object.
using System;
using UnityEngine;
using static Start.Scenes.SceneParts;

namespace Start.Scenes
{
	public static partial class GamePlayScene
	{
		/// <summary>001's ZombieLerp (002 has its own of the same name).</summary>
		internal static readonly Type ZombieLerp001 = Type.GetType("ZombieLerp, 001_part");

		public static void Build()
		{
			GamePlayPrefabs p = GamePlayPrefabs.Get();
			GameObject uiObj = Obj("UIControl");
			UIControl ui = uiObj.AddComponent<UIControl>();
			uiObj.AddComponent<AudioSource>().playOnAwake = false;
			ui.fbShare = uiObj.AddComponent<facebookController>();
			ui.iap = uiObj.AddComponent<iapController>();
			ui.buttonClickSound = p.Clip("ButtonClick");
			ui.menuSound = p.Clip("MenuBackGround");
			ui.gamePlaySound = p.Clip("GameBackGround");
			ui.playGameObj = Obj("GamePlay", null, 0, 0, 0, null, false);
			BuildUI(ui);
			BuildPlay(ui, p);

			// Audio: 002's SoundController over the audio toolkit; SoundToggler zones are in the path prefab.
			Obj("AudioController").AddComponent<AudioController>();
			Obj("SoundController").AddComponent<SoundController>();
			GameObject countDown = Obj("CountDown", null, 0.5f, 0.5f);
			countDown.AddComponent<GUIText>().fontSize = 60;
			ui.countDownTimer = countDown;
		}

		/// <summary>The "GamePlay" object: off until GO, the shop's fade-out or a reload turns it on.</summary>
		static void BuildPlay(UIControl ui, GamePlayPrefabs p)
		{
			GameObject play = ui.playGameObj;

			// The car camera, with the 3D touch controls 0.2 in front of it (HUDcontroller lays them out).
			GameObject camObj = Obj("MainCamera", play, 0, -1.7f, -0.72f, "MainCamera");
			camObj.transform.localRotation = Quaternion.Euler(6, 0, 0);
			Camera cam = camObj.AddComponent<Camera>();
			cam.nearClipPlane = 0.01f;
			CarCameraScript camScript = camObj.AddComponent<CarCameraScript>();
			CameraFade fade = camObj.AddComponent<CameraFade>();
			fade.fadeDuration = 0.75f;
			ui.cam1 = cam;

			GameObject controls = Obj("Controls", camObj);
			HUDcontroller hud = controls.AddComponent<HUDcontroller>();
			hud.cam1 = cam;
			hud.leftMoveArrow = Control("Left", controls, true);
			hud.rightMoveArrow = Control("Right", controls, true);
			hud.leftRightButtonBg = Obj("LeftRightBg", controls);
			hud.leftKickArrow = Control("LeftKick", controls, false);
			hud.rightKickArrow = Control("RightKick", controls, false);
			hud.fireButton = Control("Shoot", controls, true);
			hud.tutorialShoot = Control("TutorialShoot", controls, false);
			hud.tutorialLeftKick = Control("TutorialLeftKick", controls, false);
			hud.tutorialRightKick = Control("TutorialRightKick", controls, false);
			touchTrecker tracker = controls.AddComponent<touchTrecker>();
			tracker.myCam = cam;

			// The car: body and tyres, the player with his guns and legs, the climb anchors, effects.
			GameObject carObj = Obj("Car", play, 0, -1.95f, 0, "Car");
			CarControleScript car = carObj.AddComponent<CarControleScript>();
			carObj.AddComponent<AudioSource>().playOnAwake = false;
			Box(carObj, 0.2f, 0.2f, 0.4f);
			camScript.car = carObj.transform;
			tracker.control = car;
			ui.shopPanel.GetComponent<NewUIcontrol>().car = carObj;
			ui.ObjCarControleScript = car;
			ui.carTrasform = carObj.transform;
			car.myCam = cam;
			car.pathPrefab1 = p.path;
			car.zombie1 = p.zombie1;
			car.zombie2 = p.zombie2;
			car.TreeObstacle = p.tree;
			car.collectibleShield = p.shield;
			car.collectibleShock = p.shock;
			car.collectible2x = p.x2;
			car.collectibleHealth = p.health;
			car.bullet = p.bullet;
			car.carCrash = p.Clip("CarCrash");
			car.firstSimpleGunShot = p.Clip("SimpleGun");
			car.SecondShootGunShot = p.Clip("ShotGun");
			car.thirdM4GunShot = p.Clip("M4Gun");
			car.forthAK47GunShot = p.Clip("AK47Gun");
			car.anchor = ui;
			car.GamePlayObj = play;
			car.hudPanel = ui.hudPanel;
			car.pausePanel = ui.pausePanel;
			car.bloodSprite = ui.hudPanel.transform.Find("LowHealthBlood").GetComponent<UISprite>();
			car.bloodPatch = ui.hudPanel.transform.Find("BloodPatch").gameObject;
			car.leftButton = hud.leftMoveArrow;
			car.rightButton = hud.rightMoveArrow;
			car.leftRightButton = hud.leftRightButtonBg;
			car.LeftKickObj = hud.leftKickArrow;
			car.RightKickObj = hud.rightKickArrow;
			car.fireButton = hud.fireButton;
			car.tutorialShoot = hud.tutorialShoot;
			car.tutorialLeftKick = hud.tutorialLeftKick;
			car.tutorialRightKick = hud.tutorialRightKick;
			ui.leftKick = hud.leftKickArrow;
			ui.RightKick = hud.rightKickArrow;

			GameObject body = Obj("CarBody", carObj);
			car.carBody = body;
			carModelScript model = body.AddComponent<carModelScript>();
			model.model = Obj("Model", body);
			model.cam = cam;
			car.FLTire = model.tyre1 = Obj("FLTire", body, -0.08f, -0.07f, 0.12f);
			car.FRTire = model.tyre2 = Obj("FRTire", body, 0.08f, -0.07f, 0.12f);
			car.RLTire = model.tyre3 = Obj("RLTire", body, -0.08f, -0.07f, -0.12f);
			car.RRTire = model.tyre4 = Obj("RRTire", body, 0.08f, -0.07f, -0.12f);

			// The player stands on the car; his legs reach the climb anchors Left1/Right1 when kicking.
			GameObject player = Obj("player", carObj, 0, 0.12f, 0);
			Animator animator = player.AddComponent<Animator>();
			player.AddComponent<AudioSource>().playOnAwake = false;
			Box(player, 0.12f, 0.2f, 0.12f);
			PlayerHitcontrol hit = player.AddComponent<PlayerHitcontrol>();
			hit.hitByZombie = p.Clip("ManHitByZombie");
			hit.playerBlood = p.playerBlood;
			hit.car = carObj;
			GamePlayKickClip kick = player.AddComponent<GamePlayKickClip>();
			kick.animator = animator;
			kick.leftLeg = Leg("LeftLeg", player, -0.2f);
			kick.rightLeg = Leg("RightLeg", player, 0.2f);
			car.simpleGun = Obj("SimpleGun", player, 0.03f, 0.02f, 0.08f);
			car.shotGun = Obj("ShotGun", player, 0.03f, 0.02f, 0.08f, null, false);
			car.MachineGun = Obj("MachineGun", player, 0.03f, 0.02f, 0.08f, null, false);
			car.Ak47Gun = Obj("Ak47Gun", player, 0.03f, 0.02f, 0.08f, null, false);
			Obj("Left1", carObj, -0.2f, 0.05f, 0);
			Obj("Right1", carObj, 0.2f, 0.05f, 0);
			car.gunPoint = Obj("GunPoint", carObj, 0, 0.1f, 0.3f);
			car.muzzleFlash = Obj("MuzzleFlash", carObj, 0, 0.1f, 0.3f, null, false);
			car.muzzleFlash.AddComponent<MuzzleFlashAnimate>();
			car.leftDust = Obj("LeftDust", carObj, -0.1f, -0.1f, -0.2f);
			car.rightDust = Obj("RightDust", carObj, 0.1f, -0.1f, -0.2f);
			car.leftTrail = Obj("LeftTrail", carObj, -0.1f, -0.1f, -0.2f, null, false);
			car.rightTrail = Obj("RightTrail", carObj, 0.1f, -0.1f, -0.2f, null, false);
			car.leftSpark = Obj("LeftSpark", carObj, -0.1f, 0, 0, null, false);
			car.rightSpark = Obj("RightSpark", carObj, 0.1f, 0, 0, null, false);
			ui.shieldCover = Obj("ShieldCover", carObj, 0, 0.05f, 0, null, false);
			ParticleSystem shock = Obj("ShockPower", carObj).AddComponent<ParticleSystem>();
			shock.playOnAwake = false;
			ui.shockPower = shock;

			// Sky: CarControleScript keeps its panel 23 ahead, SkyPanelScript the sky 36 up and 29 ahead.
			car.skyPanel = Obj("SkyPanel", play, 0, 0, 23).transform;
			Obj("Sky", play, 0, 36, 29).AddComponent<SkyPanelScript>();

			// GUI texts: the tutorial line (also the welcome text) and the low-health warning.
			GameObject tutorialText = Obj("TutorialText", play, 0.5f, 0.7f);
			GUIText tt = tutorialText.AddComponent<GUIText>();
			tt.text = car.myText;
			tt.fontSize = 30;
			car.tutorialtext = car.welComeText = tt;
			GUIText low = Obj("LowHealth", play, 0.5f, 0.8f).AddComponent<GUIText>();
			low.fontSize = 24;
			car.lowHealthIndicator = low;

			// The intro: StoryScript swaps to the story camera under StoryParent, which iTween moves.
			GameObject storyParent = Obj("StoryParent", play, 0, -1.7f, 4);
			GameObject storyCam = Obj("StoryCamera", storyParent, 0, 0, 0, null, false);
			Camera sc = storyCam.AddComponent<Camera>();
			sc.nearClipPlane = 0.01f;
			GameObject storyObj = Obj("StoryScript", play);
			StoryScript story = storyObj.AddComponent<StoryScript>();
			story.zombie1 = p.zombie1;
			story.zombie2 = p.zombie2;
			story.storyCamera = sc;
			story.StoryParent = storyParent;
			story.camMain = cam;
			story.text = tt;
			story.HUDpanel = ui.hudPanel;
			storyObj.AddComponent<GamePlayStoryClip>();
			car.objStoryScript = car.storyscript = ui.objStoryScript = story;

			// The tutorial: tutorialCheck turns tutorialMode on for the first three attempts.
			GameObject tutorial = Obj("Tutorial", play);
			tutorialMode mode = tutorial.AddComponent<tutorialMode>();
			mode.enabled = false;
			mode.leftMoveArrow = hud.leftMoveArrow;
			mode.rightMoveArrow = hud.rightMoveArrow;
			mode.leftKickArrow = hud.leftKickArrow;
			mode.rightKickArrow = hud.rightKickArrow;
			mode.fireButton = hud.fireButton;
			mode.leftKickArrowTutorialMode = hud.tutorialLeftKick;
			mode.rightKickArrowTutorialMode = hud.tutorialRightKick;
			mode.fireButtonTutorialMode = hud.tutorialShoot;
			tutorialCheck check = tutorial.AddComponent<tutorialCheck>();
			check.tutorialmode = mode;
			check.storyscript = story;
			car.tutorialmode = mode;
		}

		/// <summary>A 3D touch target under the car camera (HUDcontroller sets its place and size).</summary>
		static GameObject Control(string name, GameObject parent, bool active)
		{
			GameObject go = Obj(name, parent, 0, 0, 0.2f, null, active);
			Box(go, 1, 1, 1);
			return go;
		}

		/// <summary>A leg of the player: a collider at a climb anchor, on only while its kick plays.</summary>
		static Collider Leg(string name, GameObject player, float x)
		{
			BoxCollider leg = Box(Obj(name, player, x, -0.07f, 0), 0.12f, 0.12f, 0.12f);
			leg.enabled = false;
			return leg;
		}
	}
}
