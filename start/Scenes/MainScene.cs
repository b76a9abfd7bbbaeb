// The builder of scene "Main" (002_part): stands in for the Unity scene file. It creates the objects,
// names, tags, children, components, prefabs and inspector values that 002_part's scripts read.
// This file: the managers, the two state machines and the audio items; MainSceneUI.cs the UI and the
// VR cameras; MainSceneWorld.cs the car, the road and the prefabs; MainClips.cs the clip stand-ins.
using UnityEngine;
using static Start.Scenes.SceneParts;

namespace Start.Scenes
{
	public static partial class MainScene
	{
		public static void Build()
		{
			// Creation order is Awake/OnEnable order: the data first, then the managers that read it,
			// ScoreManager before UIManager (its GamePlayOver handler must set the high score before
			// the game-over panel shows it).
			Obj("DataManager").AddComponent<DataManager>();
			GameManager gm = Machine(Obj("GameManager"), new[]
			{
				// state, message on entry
				"Splash", "OnSplashShown",
				"Game", "OnGameStart",
				"Pause", "OnGamePause",
			}, new[]
			{
				// event, from states (| separated), to state
				"ShowSplash", "", "Splash",
				"GameStart", "Splash|Pause", "Game",
				"GamePause", "Game", "Pause",
			}).gameObject.AddComponent<GameManager>();
			gm.inVrMode = Host.Vr;
			gm.isDualCameraEnabled = Host.Vr;
			GamePlayManager gpm = Machine(Obj("GamePlayManager"), new[]
			{
				"StartCinematic", "OnGamePlayStartCinematic",
				"Play", "OnGamePlayStart",
				"OverCinematic", "OnGamePlayOverCinematic",
				"Over", "OnGamePlayOver",
				"Reset", "OnGamePlayReset",
			}, new[]
			{
				"GamePlayStartCinematic", "|Reset", "StartCinematic",
				"GamePlayStart", "StartCinematic", "Play",
				"GamePlayOverCinematic", "Play", "OverCinematic",
				"GamePlayOver", "OverCinematic", "Over",
				"Reset", "Over|Play", "Reset",
			}).gameObject.AddComponent<GamePlayManager>();
			gpm.supportsVibration = true;

			AudioController audio = Obj("AudioController").AddComponent<AudioController>();
			foreach (string id in new[] { SoundManager.GameBackGround, SoundManager.MenuBackGround })
			{
				audio.AddItem(id, "Music", true);
			}
			foreach (string id in new[] { SoundManager.ButtonClick, SoundManager.SimpleGun, SoundManager.CarCrash, SoundManager.ManHitByZombie, SoundManager.ZombieHit, SoundManager.ZombieDie })
			{
				audio.AddItem(id, "SFX", false);
			}
			Obj("SoundManager").AddComponent<SoundManager>();
			Obj("ScoreManager").AddComponent<ScoreManager>();
			Obj("TutorialManager").AddComponent<TutorialManager>();
			Obj("EnvironmentController").AddComponent<EnvironmentController>().pathLength = PathLength;
			Obj("InputControllerForVRCamera").AddComponent<InputControllerForVRCamera>().waitTimeToStartGyroScope = 1f;

			BuildPrefabs();
			PowerUpsManager pum = Obj("PowerUpsManager").AddComponent<PowerUpsManager>();
			pum.healthPowerUpPrefab = _healthPrefab;
			pum.shieldPowerUpPrefab = _shieldPrefab;
			pum.doubleXPowerUpPrefab = _doubleXPrefab;
			pum.shockPowerUpPrefab = _shockPrefab;
			Obj("PropsManager").AddComponent<PropsManager>().treeObstaclePrefab = _treePrefab;

			gpm.gamePlay = BuildWorld();
			BuildUI(gm, gpm);
			BuildVR(gm);
		}

		/// <summary>A StateMachine on `go` with the given states (name, entry message pairs) and
		/// transitions (event, from states separated by '|', to state triples).</summary>
		static StateMachine Machine(GameObject go, string[] states, string[] transitions)
		{
			StateMachine sm = go.AddComponent<StateMachine>();
			for (int i = 0; i < states.Length; i += 2)
			{
				sm.states.List.Add(new StateMachineBlock { stateName = states[i], onEnterMessage = states[i + 1] });
			}
			for (int i = 0; i < transitions.Length; i += 3)
			{
				Transition t = new Transition { transitionEvent = transitions[i], toState = transitions[i + 2] };
				t.fromStates.List.AddRange(transitions[i + 1].Split('|'));
				sm.transitions.List.Add(t);
			}
			return sm;
		}

		// ---- helpers ------------------------------------------------------------------------

		static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0)
		{
			UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
			label.text = text;
			return label;
		}
	}
}
