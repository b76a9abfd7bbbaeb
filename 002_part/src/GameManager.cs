/*
 * Runs the top-level game flow by firing named transition events ("ShowSplash", "GameStart",
 * "GamePause") on a StateMachine, and keeps a Play/Pause value in gameState. OnSplashShown,
 * OnGameStart and OnGamePause run screen fades and raise the static GameStart, GamePause and
 * GameUnPause delegates, which other managers such as PowerUpsManager and UIManager subscribe to.
 * Start also chooses the vehicle control mode from the device's sensors.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : Singleton<GameManager>
{
    public StateMachine gameStateMachine;
    /// <summary>
    /// OnGameStart reads this value to tell a first start from a resume, because both use the same
    /// "GameStart" transition.
    /// </summary>
    public GameState gameState;
    public bool inVrMode;
    public bool isDualCameraEnabled;
    public GameObject vrUiCamera, normalUiCamera;
    public delegate void GameEvents();
    /// <summary>
    /// These static delegates are shared by every instance, and each is called only after a null
    /// check, so they fire safely when no one has subscribed.
    /// </summary>
    public static GameEvents GameStart;
    public static GameEvents GamePause;
    public static GameEvents GameUnPause;
    public string version = "v 1.1";

    void Awake()
    {
        Application.targetFrameRate = 60;

        // If no StateMachine is set in the inspector, the one on the same GameObject is used;
        // Start needs a non-null machine.
        if (gameStateMachine == null)
        {
            gameStateMachine = GetComponent<StateMachine>();
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {
        gameStateMachine.DoTransitionByTransitionEvent("ShowSplash");
        // In VR mode, shooting, kicking and power-up use switch to automatic on GamePlayManager.
        if (inVrMode)
        {
            Singleton<GamePlayManager>.Instance.isAutoShoot = true;
            Singleton<GamePlayManager>.Instance.isAutoKick = true;
            Singleton<GamePlayManager>.Instance.isAutoPowerUp = true;
        }
        // The gyroscope is switched off first and on again only when it is supported, so it never
        // runs in Accelerometer or Manual mode; the gyroscope is preferred, then the
        // accelerometer, then manual control.
        Input.gyro.enabled = false;
        if(SystemInfo.supportsGyroscope)
        {
            Singleton<DataManager>.Instance.vehicleControlMode = VehicleControlMode.Gyroscope;
            Input.gyro.enabled = true;
        }
        else if(SystemInfo.supportsAccelerometer)
        {
            Singleton<DataManager>.Instance.vehicleControlMode = VehicleControlMode.Accelerometer;
        }
        else
        {
            Singleton<DataManager>.Instance.vehicleControlMode = VehicleControlMode.Manual;
        }
    }

    void OnDisable()
    {

    }

    void SetQualitySettings()
    {
        print(SystemInfo.systemMemorySize);
        // systemMemorySize is in megabytes, so a 1024 MB device still gets vSync and anti-aliasing
        // turned off.
        if (SystemInfo.systemMemorySize <= 1024)
        {
            QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 0;
        }
    }

    /// <summary>
    /// Called by name through Invoke in OnSplashShown, so renaming it silently breaks the
    /// splash-to-start step.
    /// </summary>
    void StartGame()
    {
        gameStateMachine.DoTransitionByTransitionEvent("GameStart");
    }

    void OnGameUnPause()
    {
        print("-----> Game Resume <-----");
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null, () => 
        {
            gameState = GameState.Play;
            // GameUnPause is raised only in the fade's second callback, after gameState is already
            // Play.
            if (GameUnPause != null)
            {
                GameUnPause();
            }
        }, () => { });        
    }

    public void PauseGame()
    {
        // Pause and resume requests are ignored while the machine is still in "Splash".
        if (gameStateMachine.CurrentState != "Splash")
        {
            gameStateMachine.DoTransitionByTransitionEvent("GamePause");
        }
    }

    public void ResumeGame()
    {
        if (gameStateMachine.CurrentState != "Splash")
        {
            gameStateMachine.DoTransitionByTransitionEvent("GameStart");
        }
    }

    public void GamePauseForTutorial()
    {
        // The tutorial pause changes only the field: no transition, fade or event takes place.
        gameState = GameState.Pause;
    }

    public void GameResumeAfterTutorial()
    {
        gameState = GameState.Play;
    }

    #region Game Events

    public void OnSplashShown()
    {
        Invoke("StartGame", 2f);
    }

    public void OnGameStart()
    {
        // A "GameStart" transition made while paused is a resume, so GameStart is not raised a
        // second time.
        if (gameState.Equals(GameState.Pause))
        {
            OnGameUnPause();
        }
        else
        {
            gameState = GameState.Play;
            Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null, () =>
            {
                if (GameStart != null)
                {
                    GameStart();
                }
            });
        }
    }

    public void OnGamePause()
    {
        print("-----> Game Pause <-----");
        // Here gameState becomes Pause in the first callback, and GamePause fires in the second.
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(() =>
        {
            gameState = GameState.Pause;
        },
        () =>
        {
            if (GamePause != null)
            {
                GamePause();
            }
        });
    }   

    #endregion
}
