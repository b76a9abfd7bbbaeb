/*
 * Shows and hides the UI panels in response to GameManager and GamePlayManager events, and sets
 * the UI camera viewports for VR split-screen. TogglePanel records which panel was last opened so
 * that pausing can hide it and unpausing can show it again. The camera layout is set once in Awake
 * and again whenever CameraModeChanger raises cameraModeChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    public UICamera uiCamera;
    public GameObject splashPanel;
    public GameObject startPanel;
    public GameObject settingsPanel;
    public GameObject gameplayPanel;
    public GameObject gamePausePanel;
    public GameObject gameOverPanel;
    public GameObject tutorialPanel;
    public GameObject vrRightCamera;
    public GameObject instructionPanel;
    public GameObject quitPanel;

    /// <summary>
    /// lastActivePanel is the panel restored on unpause; the pause panel itself, and panels opened
    /// while it shows, are never recorded here.
    /// </summary>
    [HideInInspector]
    public GameObject
        panelBeforeSettingPanel
    ,   lastActivePanel
    ;

    // Use this for initialization
    void Awake()
    {
        // Done in Awake so the viewports are set before any panel is shown in Start.
        SetVRCameraSettingsForUI();
    }

    void OnEnable()
    {
        GameManager.GameStart += OnGameStart;
        GamePlayManager.GamePlayStart += OnGamePlayStart;
        GamePlayManager.GamePlayStartCinematic += OnGamePlayStartCinematic;
        GamePlayManager.GamePlayOver += OnGamePlayOver;
        GamePlayManager.GamePlayReset += OnGamePlayReset;

        CameraModeChanger.cameraModeChanged += SetVRCameraSettingsForUI;
    }

    void Start()
    {
        TogglePanel(splashPanel, true);
    }

    void OnDisable()
    {
        GameManager.GameStart -= OnGameStart;
        GamePlayManager.GamePlayStart -= OnGamePlayStart;
        GamePlayManager.GamePlayStartCinematic -= OnGamePlayStartCinematic;
        GamePlayManager.GamePlayOver -= OnGamePlayOver;
        GamePlayManager.GamePlayReset -= OnGamePlayReset;

        CameraModeChanger.cameraModeChanged -= SetVRCameraSettingsForUI;
    }

    void SetVRCameraSettingsForUI()
    {
        if (Singleton<GameManager>.Instance.inVrMode)
        {
            // In VR each eye gets half the width, and a y of 0.125 with a height of 0.75 leaves
            // 12.5% bars at the top and bottom.
            uiCamera.camera.rect = new Rect(0, 0.125f, 0.5f, 0.75f);
            vrRightCamera.camera.rect = new Rect(0.5f, 0.125f, 0.5f, 0.75f);

            vrRightCamera.SetActive(true);
        }
        else
        {
            vrRightCamera.SetActive(false);
            uiCamera.camera.rect = new Rect(0, 0, 1, 1);
        }

        // With dual camera off, the full-screen single view is used even in VR mode, overriding
        // the layout above.
        if(!Singleton<GameManager>.Instance.isDualCameraEnabled)
        {
            vrRightCamera.SetActive(false);
            uiCamera.camera.rect = new Rect(0, 0, 1, 1);
        }

        // Turning the gameplay panel off and on again makes it refresh under the new camera
        // layout.
        if (Singleton<UIManager>.Instance.gameplayPanel.activeSelf)
        {
            Singleton<UIManager>.Instance.TogglePanel(Singleton<UIManager>.Instance.gameplayPanel, false);
            Singleton<UIManager>.Instance.TogglePanel(Singleton<UIManager>.Instance.gameplayPanel, true);
        }
    }

    public void TogglePanel(GameObject panel, bool isEnable = true)
    {
        // Only enabling calls are recorded, and none while the pause panel is visible, so the
        // pause screen never becomes the panel to restore.
        if (isEnable && panel != gamePausePanel && !gamePausePanel.activeSelf)
        {
            lastActivePanel = panel;
        }
        panel.SetActive(isEnable);
    }

    public void EnableStartPanelFromGameOver()
    {
        TogglePanel(gameOverPanel, false);
        TogglePanel(startPanel, true);
    }

    public void ToggleSettingPanel(bool isEnable)
    {
        TogglePanel(settingsPanel, isEnable);
    }

    public void EnableTutorialPanel()
    {
        TogglePanel(gameplayPanel, false);
        TogglePanel(tutorialPanel, true);
    }

    public void EnableGamePlayPanel()
    {
        // The pause panel is hidden first so that enabling the gameplay panel afterwards is
        // recorded as lastActivePanel.
        TogglePanel(gamePausePanel, false);
        TogglePanel(tutorialPanel, false);
        TogglePanel(gameplayPanel, true);
    }

    public void OnGamePause()
    {
        // lastActivePanel is hidden before the pause panel opens, so it is not overwritten;
        // Start's splash panel makes sure it is set before the first pause.
        TogglePanel(lastActivePanel, false);
        TogglePanel(gameplayPanel, false);
        TogglePanel(gamePausePanel, true);
    }

    public void OnGameUnPause()
    {
        // This runs while the pause panel is still visible, so the recorded panel stays as it is.
        TogglePanel(lastActivePanel, true);
        TogglePanel(gamePausePanel, false);
    }

    #region Game Events

    void OnGameStart()
    {
        TogglePanel(splashPanel, false);
        TogglePanel(instructionPanel, true);        
    }   
 
    void OnGamePlayStartCinematic()
    {
        // All three panels are hidden during the start cinematic; OnGamePlayStart then shows the
        // gameplay panel.
        TogglePanel(gameOverPanel, false);
        TogglePanel(startPanel, false);
        TogglePanel(gameplayPanel, false);
    }

    void OnGamePlayStart()
    {
        TogglePanel(startPanel, false);
        TogglePanel(gameplayPanel, true);
    }        

    void OnGamePlayReset()
    {
        TogglePanel(gamePausePanel, false);
    }

    void OnGamePlayOver()
    {
        TogglePanel(gameplayPanel, false);
        TogglePanel(gameOverPanel, true);
    }

    #endregion
}
