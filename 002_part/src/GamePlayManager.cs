using UnityEngine;

public class GamePlayManager : Singleton<GamePlayManager>
{
    public StateMachine gamePlayStateMachine;
    public GameObject gamePlay;

    public bool isAutoShoot;
    public bool isAutoPowerUp;
    public bool isAutoKick;

    public bool supportsVibration;

    public delegate void GamePlayEvents();
    public static GamePlayEvents GamePlayStartCinematic;
    public static GamePlayEvents GamePlayStart;
    public static GamePlayEvents GamePlayOverCinematic;
    public static GamePlayEvents GamePlayOver;
    public static GamePlayEvents GamePlayReset;

    void Awake()
    {
        if (gamePlayStateMachine == null)
        {
            gamePlayStateMachine = GetComponent<StateMachine>();
        }        
    }

    void OnEnable()
    {
        
    }

    // Use this for initialization
    void Start()
    {
        gamePlay.SetActive(false);

        if (supportsVibration)
        {
            supportsVibration = SystemInfo.supportsVibration;
        }
    }

    void OnDisable()
    {
        
    }

    void ShowStartCinematic()
    {
        gamePlayStateMachine.DoTransitionByTransitionEvent("GamePlayStartCinematic");
    }

    void EndStartCinematic()
    {
        gamePlayStateMachine.DoTransitionByTransitionEvent("GamePlayStart");
    }

    void ShowOverCinematic()
    {
        gamePlayStateMachine.DoTransitionByTransitionEvent("GamePlayOverCinematic");
    }

    void EndOverCinematic()
    {
        gamePlayStateMachine.DoTransitionByTransitionEvent("GamePlayOver");
    }

    void ResetGamePlay()
    {
        print("-----> Game Play Reset <-----");
        gamePlayStateMachine.DoTransitionByTransitionEvent("Reset");
    }

    public void StartGamePlay()
    {
        gamePlay.SetActive(true);
        Singleton<SoundController>.Instance.PlayMusic(SoundManager.GameBackGround, Singleton<VehicleController>.Instance.vehicle);
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null, () =>
        {
            print("-----> Game Play Start <-----");
            ShowStartCinematic();
            Invoke("EndStartCinematic", 2); // This amount of delay is required to trigger animation events.
        });
    }    

    public void OverGamePlay()
    {
        print("-----> Game Play Over <-----");
        ShowOverCinematic();
        Invoke("EndOverCinematic", 2); // This amount of delay is required to trigger animation events.
    }

    public void RestartGamePlayAfterOver()
    {
        StartGamePlay();        
    }

    public void RestartGamePlayBeforeOver()
    {
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null, () =>
        {
            print("-----> Game Play ReStart <-----");
            Singleton<GameManager>.Instance.ResumeGame();
            ResetGamePlay();
            ShowStartCinematic();
            Invoke("EndStartCinematic", 2); // This amount of delay is required to trigger animation events.
        });
    }       

    public void VibrateThePhone()
    {
        if (supportsVibration && Singleton<DataManager>.Instance.gameData.settings.VibrationOnOff.Equals(OnOff.On))
        {
#if UNITY_ANDROID
            Vibration.Vibrate();
#endif
        }
    }

    #region Game Events

    public void OnGamePlayStartCinematic()
    {
        if (GamePlayStartCinematic != null)
        {
            GamePlayStartCinematic();
        }
    }

    public void OnGamePlayStart()
    {
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null, () =>
        {
            if (GamePlayStart != null)
            {
                GamePlayStart();
            }
        });
    }


    public void OnGamePlayOverCinematic()
    {
        if (GamePlayOverCinematic != null)
        {
            GamePlayOverCinematic();
        }
    }

    public void OnGamePlayOver()
    {
        Singleton<SoundController>.Instance.PlayMusic(SoundManager.MenuBackGround);
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null, () =>
        {
            if (GamePlayOver != null)
            {
                GamePlayOver();
            }
            ResetGamePlay();

            gamePlay.SetActive(false);
        });
    }

    public void OnGamePlayReset()
    {
        if (GamePlayReset != null)
        {
            GamePlayReset();
        }
    }

    #endregion
}
