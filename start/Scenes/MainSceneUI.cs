// Scene "Main": the NGUI panels under the UI camera, their buttons and labels, and the VR cameras,
// skybox, eye images and gaze reticle (see MainScene.cs).
using UnityEngine;
using static Start.Scenes.SceneParts;
using UnityEngine.UI;

namespace Start.Scenes
{
	public static partial class MainScene
	{
		/// <summary>
		/// Set by BuildVR, then handed to GameManager and to both VR controllers.
		/// </summary>
		static GameObject _normalUICamera, _vrUICamera;

		/// <summary>
		/// Builds the NGUI hierarchy: a scaled root holding UIManager, with a UI camera and a
		/// VRRightCamera under it. Every panel hangs under the camera and gets its panel script,
		/// labels and buttons.
		/// </summary>
		static void BuildUI(GameManager gm, GamePlayManager gpm)
		{
			// NGUI's UI Root, out of the game world's way; widget positions are in pixels.
			GameObject root = Obj("UI Root", null, 0, 50, 0);
			// The scale turns pixel offsets into world units. A button at y = -200 ends up -200 ×
			// 0.0028 = -0.56 units from its panel.
			root.transform.localScale = Vector3.one * 0.0028f;
			GameObject cam = Obj("Camera", root);
			cam.AddComponent<Camera>();
			UIManager ui = root.AddComponent<UIManager>();
			ui.uiCamera = cam.AddComponent<UICamera>();
			// VRRightCamera is a sibling of the UI camera under the root; no panel is parented to
			// it.
			ui.vrRightCamera = Obj("VRRightCamera", root);
			ui.vrRightCamera.AddComponent<Camera>();

			// Splash is the only panel created active; the others use Panel's default of inactive.
			ui.splashPanel = Panel("SplashPanel", cam, true);
			// gm.version is read at build time, so a later change to it does not update this
			// label.
			Label("Version", ui.splashPanel, gm.version, 0, -300);

			ui.instructionPanel = Panel("InstructionPanel", cam);
			InstructionPanel instruction = ui.instructionPanel.AddComponent<InstructionPanel>();
			Label("Text", ui.instructionPanel, "Steer the car, shoot the zombies ahead, kick the ones that climb on.", 0, 100);
			Button("Go", ui.instructionPanel, 0, -200, "Go", D(instruction, "OnGoButtonClicked"));

			ui.startPanel = Panel("StartPanel", cam);
			StartPanel start = ui.startPanel.AddComponent<StartPanel>();
			// The four start buttons are spaced 100 pixels apart, from y = 150 down to y = -150.
			Button("Start", ui.startPanel, 0, 150, "Start", D(start, "OnStartButtonClick"));
			Button("Options", ui.startPanel, 0, 50, "Options", D(start, "OnOptionsButtonClick"));
			Button("AboutUs", ui.startPanel, 0, -50, "About us", D(start, "OnAboutUsButtonClick"));
			Button("Quit", ui.startPanel, 0, -150, "Quit", D(start, "OnQuitButtonClicked"));

			ui.settingsPanel = Panel("SettingsPanel", cam);
			SettingsPanel settings = ui.settingsPanel.AddComponent<SettingsPanel>();
			// Each key is the checkbox caption and also its localization key.
			settings.soundOnOffButton = Checkbox("Sound", ui.settingsPanel, 150, "Sound On", "OnSoundOnOffButtonClicked");
			settings.vibrationOnOffButton = Checkbox("Vibration", ui.settingsPanel, 50, "Vibrate On", "OnVibrationOnOffButtonClicked");
			settings.autoManualButton = Checkbox("Control", ui.settingsPanel, -50, "Accelerometer", "OnAutoManualButtonClicked");
			Button("Back", ui.settingsPanel, 0, -200, "Back", D(settings, "OnBackButtonClick"));

			ui.gameplayPanel = Panel("GamePlayPanel", cam);
			BuildGamePlayPanel(ui.gameplayPanel);

			ui.gamePausePanel = Panel("PausePanel", cam);
			PausePanel pause = ui.gamePausePanel.AddComponent<PausePanel>();
			Label("Title", ui.gamePausePanel, "Paused", 0, 250);
			Button("Resume", ui.gamePausePanel, 0, 100, "Resume", D(pause, "OnResumeButtonClick"));
			Button("PauseOptions", ui.gamePausePanel, 0, 0, "Options", D(pause, "OnOptionsButtonClick"));
			// Restart gets two delegates, the pause panel's handler and then
			// GamePlayManager.RestartGamePlayBeforeOver, added to onClick in that order.
			Button("Restart", ui.gamePausePanel, 0, -100, "Restart", D(pause, "OnRestartButtonClick"),
				D(gpm, "RestartGamePlayBeforeOver"));

			ui.gameOverPanel = Panel("GameOverPanel", cam);
			GameOverPanel over = ui.gameOverPanel.AddComponent<GameOverPanel>();
			Label("Title", ui.gameOverPanel, "Game Over", 0, 300);
			// The score labels start at "0000", and GameOverPanel keeps both of them.
			over.score = Label("Score", ui.gameOverPanel, "0000", 0, 200);
			over.highScore = Label("HighScore", ui.gameOverPanel, "0000", 0, 130);
			Button("PlayAgain", ui.gameOverPanel, 0, 20, "Play again", D(over, "OnPlayButtonClicked"));
			Button("Menu", ui.gameOverPanel, 0, -80, "Menu", D(over, "OnMenuButtonClicked"));
			Button("OverOptions", ui.gameOverPanel, 0, -180, "Options", D(over, "OnOptionsButtonClicked"));
			Button("Facebook", ui.gameOverPanel, -150, -280, "Facebook", D(over, "OnFacebookButtonClicked"));
			Button("Twitter", ui.gameOverPanel, 150, -280, "Twitter", D(over, "OnTwitterButtonClicked"));

			ui.tutorialPanel = Panel("TutorialPanel", cam);
			TutorialPanel tutorial = ui.tutorialPanel.AddComponent<TutorialPanel>();
			tutorial.message = Label("Message", ui.tutorialPanel, "", 0, 200);
			// The message gets a Localizer and starts with its label disabled. The three tutorial
			// buttons are built, then deactivated.
			tutorial.message.gameObject.AddComponent<Renvonix.CSVParser.Localizer>();
			tutorial.message.enabled = false;
			tutorial.shootButton = Button("TutorialShoot", ui.tutorialPanel, 300, -250, "Shoot", D(tutorial, "Shoot"));
			tutorial.leftKickButton = Button("TutorialLeftKick", ui.tutorialPanel, -300, 0, "Kick", D(tutorial, "LeftKick"));
			tutorial.rightKickButton = Button("TutorialRightKick", ui.tutorialPanel, 300, 0, "Kick", D(tutorial, "RightKick"));
			tutorial.shootButton.SetActive(false);
			tutorial.leftKickButton.SetActive(false);
			tutorial.rightKickButton.SetActive(false);

			ui.quitPanel = Panel("QuitPanel", cam);
			QuitPanel quit = ui.quitPanel.AddComponent<QuitPanel>();
			Label("Question", ui.quitPanel, "Quit the game?", 0, 150);
			Button("Yes", ui.quitPanel, -150, -50, "Yes", D(quit, "OnYesButtonClicked"));
			Button("No", ui.quitPanel, 150, -50, "No", D(quit, "OnNoButtonClicked"));

			// The full-screen fade: its panel is on only while a fade runs.
			GameObject fade = Obj("FadeInOutPanel", cam);
			// The UIPanel, at alpha 0 and disabled, and the TweenAlpha, 0 to 1 over 0.5 s and
			// disabled, are both on the object before FadeInOutPanel is added.
			UIPanel fadePanel = fade.AddComponent<UIPanel>();
			fadePanel.alpha = 0;
			fadePanel.enabled = false;
			TweenAlpha fadeTween = fade.AddComponent<TweenAlpha>();
			fadeTween.from = 0;
			fadeTween.to = 1;
			fadeTween.duration = 0.5f;
			fadeTween.enabled = false;
			fade.AddComponent<FadeInOutPanel>();
		}

		static void BuildGamePlayPanel(GameObject panel)
		{
			GamePlayPanel p = panel.AddComponent<GamePlayPanel>();
			// The power-up group sits at x = -500, with buttons at y = 150, 50, -50 and -150.
			GameObject powerUps = p.powerUps = Obj("PowerUps", panel, -500, 0);
			p.helthPowerUp = PowerUpButton("Health", powerUps, 150, p, "OnHealthPowerUpClick", out p.helthPowerUpCounter);
			p.shieldPowerUp = PowerUpButton("Shield", powerUps, 50, p, "OnShieldPowerUpClick", out p.shieldPowerUpCounter);
			p.shockPowerUp = PowerUpButton("Shock", powerUps, -50, p, "OnShockPowerUpClick", out p.shockPowerUpCounter);
			p.doubleXPowerUp = PowerUpButton("DoubleX", powerUps, -150, p, "OnDoubleXPowerUpClick", out p.doubleXPowerUpCounter);

			// The steering buttons act while held (NGUI press and release).
			p.vehicleMovementController = Obj("MoveButtons", panel, 0, -300);
			// These buttons get no click delegates, only the press and release pair. Under
			// MoveButtons at (0, -300), they sit at x = -450 and x = -250.
			Press(Button("Left", p.vehicleMovementController, -450, 0, "<"), D(p, "MoveVehicleToLeft"), D(p, "StopMoveVehicleToLeft"));
			Press(Button("Right", p.vehicleMovementController, -250, 0, ">"), D(p, "MoveVehicleToRight"), D(p, "StopMoveVehicleToRight"));
			p.leftKick = Button("LeftKick", panel, -300, 0, "Kick", D(p, "LeftKick"));
			p.rightKick = Button("RightKick", panel, 300, 0, "Kick", D(p, "RightKick"));
			// Both kick buttons start hidden.
			p.leftKick.SetActive(false);
			p.rightKick.SetActive(false);
			p.shootButton = Button("ShootButton", panel, 450, -250, "Shoot", D(p, "Shoot"));
			p.pauseButton = Button("Pause", panel, 550, 320, "II", D(p, "OnPauseButtonClick"));

			// The health bar is outside the panel: the panel shows its sprite half a second after it
			// shows, and hides it again when it hides.
			GameObject slider = Obj("HealthSlider", panel.transform.parent.gameObject, 0, 320);
			// The slider's parent is the panel's parent, the UI camera, which makes it a sibling
			// of the panel. NGUITweenSlider starts disabled, and its HealthBar object starts
			// inactive.
			slider.AddComponent<UISlider>();
			p.healthSlider = slider.AddComponent<NGUITweenSlider>();
			p.healthSlider.enabled = false;
			p.healthBarSprite = Obj("HealthBar", slider, 0, 0, 0, null, false);
			p.healthSlider.healthBar = p.healthBarSprite.AddComponent<UISprite>();

			p.currentDistanceLabel = Label("Distance", panel, "0000", 300, 320);
			p.noOfKilledZombies = Label("Kills", panel, "000", -300, 320);
			GameObject coinTarget = Obj("CoinTarget", panel, -360, 320);
			// The private field is set by reflection. If _coinEffectTarget is renamed, GetField
			// returns null and SetValue throws.
			typeof(GamePlayPanel).GetField("_coinEffectTarget", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(p, coinTarget.transform);

			p.bloodFx = Obj("BloodFx", panel, 0, 0, 0, null, false);
			p.bloodFx.AddComponent<UISprite>();
			// The blood effect starts inactive. Its TweenScale, from 1.2 and disabled, calls
			// HideBloodFx when it finishes.
			TweenScale blood = p.bloodFx.AddComponent<TweenScale>();
			blood.from = Vector3.one * 1.2f;
			blood.enabled = false;
			blood.onFinished.Add(D(p, "HideBloodFx"));

			// "New Record !" types itself in, stays 2 s, then fades and hides.
			p.newRecordText = Obj("NewRecord", panel, 0, 150, 0, null, false);
			p.newRecordText.AddComponent<UILabel>().text = "New Record !";
			p.newRecordText.AddComponent<TypewriterEffect>();
			// Once enabled, the tween ends 2 + 0.5 = 2.5 s later and then calls HideNewRecordText.
			TweenAlpha recordFade = p.newRecordText.AddComponent<TweenAlpha>();
			recordFade.from = 1;
			recordFade.to = 0;
			recordFade.delay = 2;
			recordFade.duration = 0.5f;
			recordFade.enabled = false;
			recordFade.onFinished.Add(D(p, "HideNewRecordText"));
			p.newRecordText.AddComponent<ResetTween>();

			// The coin and "+N" effects: their tweens wait disabled until ResetTween replays them.
			p.silverCoinPrefab = Engine.Prefab("SilverCoin");
			p.silverCoinPrefab.AddComponent<UISprite>();
			Effect(p.silverCoinPrefab, 0.5f);
			p.nKillPrefab = Engine.Prefab("NKill");
			p.nKillPrefab.AddComponent<UILabel>();
			Effect(p.nKillPrefab, 1f);
		}

		static void Effect(GameObject go, float duration)
		{
			// The tween is disabled at creation, and ResetTween is added after it on the same
			// object.
			TweenPosition tween = go.AddComponent<TweenPosition>();
			tween.duration = duration;
			tween.enabled = false;
			go.AddComponent<ResetTween>();
		}

		static BoxCollider PowerUpButton(string name, GameObject parent, float y, GamePlayPanel p, string method, out UILabel counter)
		{
			// With a null caption, Button adds no label, so Counter becomes child 0. That differs
			// from captioned buttons, whose label is child 0.
			GameObject b = Button(name, parent, 0, y, null, D(p, method));
			counter = Label("Counter", b, "x00", 60, 0);
			GameObject progress = Obj("Progress", b);
			// The progress sprite starts empty (fill 0) and carries a ProgressBarController.
			progress.AddComponent<UISprite>().fillAmount = 0;
			progress.AddComponent<ProgressBarController>();
			// Returns the collider that Button's Box call created.
			return b.GetComponent<BoxCollider>();
		}

		/// <summary>
		/// This reads _gameCamera and _vrGameCamera, which is why Build calls BuildWorld before
		/// BuildVR.
		/// </summary>
		static void BuildVR(GameManager gm)
		{
			// The menu cameras: one looks at the UI in normal mode, the other is the VR eye whose gaze
			// (VREyeRaycaster) fills the reticle and clicks what it rests on.
			_normalUICamera = Obj("NormalUICamera", null, 0, 50, -3, "MainCamera", !Host.Vr);
			_normalUICamera.AddComponent<Camera>();
			_vrUICamera = Obj("VRUICamera", null, 0, 50, -3, "MainCamera", Host.Vr);
			_vrUICamera.AddComponent<Camera>();
			// The reticle sits one unit in front of the VR camera with its fill at 0, and
			// selectionTime is 2.
			GameObject reticle = Obj("Reticle", _vrUICamera, 0, 0, 1);
			ReticleController rc = reticle.AddComponent<ReticleController>();
			rc.reticleCircle = reticle.AddComponent<UISprite>();
			rc.reticleCircle.fillAmount = 0;
			rc.selectionTime = 2;
			_vrUICamera.AddComponent<VREyeRaycaster>().reticle = reticle;

			gm.vrUiCamera = _vrUICamera;
			gm.normalUiCamera = _normalUICamera;

			GameObject sky = Obj("SkyBoxForVR");
			// VRUIController and VRUIController1 share one sky object and this one material.
			Material skybox = new Material();
			skybox.name = "MenuSkybox";
			VRUIController vr = Obj("VRUIController").AddComponent<VRUIController>();
			vr.skyBoxForVR = sky;
			vr.skybox = skybox;
			vr.normalUICamera = _normalUICamera.transform;
			vr.vrUiCamera = _vrUICamera.transform;
			vr.normalGameCamera = _gameCamera;
			vr.vrGameCamera = _vrGameCamera;

			// The stereo variant shows what the cameras render on two eye images.
			GameObject canvas = Obj("VRCanvas");
			VRUIController1 vr1 = Obj("VRUIController1").AddComponent<VRUIController1>();
			vr1.skyBoxForVR = sky;
			vr1.skybox = skybox;
			vr1.normalUICamera = _normalUICamera.transform;
			vr1.vrUiCamera = _vrUICamera.transform;
			vr1.normalGameCamera = _gameCamera;
			vr1.vrGameCamera = _vrGameCamera;
			// The eye images sit at x = -0.5 and x = 0.5 and are active only in VR mode.
			vr1.leftCameraImage = Obj("LeftEyeImage", canvas, -0.5f, 0, 0, null, Host.Vr).AddComponent<RawImage>();
			vr1.rightCameraImage = Obj("RightEyeImage", canvas, 0.5f, 0, 0, null, Host.Vr).AddComponent<RawImage>();
			// Two 1024×1024 render textures, each with a 24-bit depth buffer.
			vr1.vrUI = new RenderTexture(1024, 1024, 24);
			vr1.vrUI.name = "VRUI";
			vr1.vrGamePlay = new RenderTexture(1024, 1024, 24);
			vr1.vrGamePlay.name = "VRGamePlay";
		}

		// ---- UI helpers ---------------------------------------------------------------------

		static EventDelegate D(MonoBehaviour target, string method)
		{
			// Shorthand used throughout for binding a method by name on target.
			return new EventDelegate(target, method);
		}

		static GameObject Panel(string name, GameObject parent, bool active = false)
		{
			// Panels default to inactive unless a caller passes true.
			GameObject go = Obj(name, parent, 0, 0, 0, null, active);
			go.AddComponent<UIPanel>();
			return go;
		}

		/// <summary>A button: collider, UIButton running `onClick`, a caption label (first child) and the
		/// parts a gaze needs in VR (VRInteractiveItem, its hover animation, VRMenuButton).</summary>
		static GameObject Button(string name, GameObject parent, float x, float y, string caption, params EventDelegate[] onClick)
		{
			GameObject go = Obj(name, parent, x, y);
			if (caption != null)
			{
				// The caption label is created first, so it is child 0; Checkbox relies on this.
				Label("Label", go, caption);
			}
			go.AddComponent<UISprite>();
			Box(go, 180, 70, 1);
			// With no delegates passed, onClick stays empty.
			go.AddComponent<UIButton>().onClick.AddRange(onClick);
			go.AddComponent<VRInteractiveItem>();
			go.AddComponent<UIPlayAnimation>();
			go.AddComponent<VRMenuButton>();
			return go;
		}

		/// <summary>A settings checkbox: its first child is the localized label, and a click sends
		/// `function(bool)` to the settings panel.</summary>
		static UIButton Checkbox(string name, GameObject panel, float y, string key, string function)
		{
			// The checkbox Button gets no delegates. Its clicks reach SettingsPanel through
			// UICheckbox's eventReceiver, the settings panel object, and function name.
			GameObject go = Button(name, panel, 0, y, key);
			go.transform.GetChild(0).gameObject.AddComponent<Renvonix.CSVParser.Localizer>().key = key;
			UICheckbox box = go.AddComponent<UICheckbox>();
			box.eventReceiver = panel;
			box.functionName = function;
			box.checkSprite = Obj("Check", go, 120, 0).AddComponent<UISprite>();
			return go.GetComponent<UIButton>();
		}

		static void Press(GameObject button, EventDelegate onPress, EventDelegate onRelease)
		{
			// NGUI calls onPress when the button is pressed and onRelease when it is let go, which
			// gives the hold-to-move behaviour.
			UIEventTrigger trigger = button.AddComponent<UIEventTrigger>();
			trigger.onPress.Add(onPress);
			trigger.onRelease.Add(onRelease);
		}
	}
}
