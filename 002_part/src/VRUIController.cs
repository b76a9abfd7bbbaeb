/*
 * Switches between a menu view and a gameplay view by activating one camera of a UI/game pair,
 * picking the VR pair or the normal pair from GameManager.Instance.isDualCameraEnabled. It reacts
 * to static events from GamePlayManager, GameManager and CameraModeChanger, subscribed in OnEnable
 * and removed in OnDisable. isUiEnabled records the current view so a mode change can reapply it,
 * and isUiEnabledBeforePause lets a pause bring up the UI and an unpause go back to gameplay.
 */
using UnityEngine;

public class VRUIController : Singleton<VRUIController>
{
    public GameObject skyBoxForVR;
    public Material skybox;
    public Transform normalUICamera;
    public Transform vrUiCamera;
    public GameObject vrGameCamera;
    public GameObject normalGameCamera;

    // The starting poses are kept as values, so a camera moved since can be put back.
    private Vector3 _startingPositionOfVRUICamera, _startingAnglesOfVRUICamera;
    private Vector3 _startingPositionOfNormalUICamera, _startingAnglesOfNormalUICamera;

    /// <summary>
    /// Starts true, so the first SetCameraAccordingToMode call shows the UI.
    /// </summary>
    private bool isUiEnabled = true;
    /// <summary>
    /// Set on each pause; false means the UI was hidden when the game paused, so unpausing hides it
    /// again.
    /// </summary>
    private bool isUiEnabledBeforePause = true;

    /// <summary>
    /// Poses are read here, before any handler runs, because EnableUI resets the UI camera to these
    /// values.
    /// </summary>
    void Awake ()
    {
        _startingPositionOfVRUICamera = vrUiCamera.position;
        _startingAnglesOfVRUICamera = vrUiCamera.localEulerAngles;
        _startingPositionOfNormalUICamera = normalUICamera.position;
        _startingAnglesOfNormalUICamera = normalUICamera.localEulerAngles;
    }

    void OnEnable ()
    {
        GamePlayManager.GamePlayStartCinematic += DisableUI;
        GamePlayManager.GamePlayOver += EnableUI;
        GameManager.GameStart += SetCameraAccordingToMode;
        GameManager.GamePause += OnGamePause;
        GameManager.GameUnPause += OnGameUnPause;
        CameraModeChanger.cameraModeChanged += SetCameraAccordingToMode;
    }

    void OnDisable ()
    {
        GamePlayManager.GamePlayStartCinematic -= DisableUI;
        GamePlayManager.GamePlayOver -= EnableUI;
        GameManager.GameStart -= SetCameraAccordingToMode;
        GameManager.GamePause -= OnGamePause;
        GameManager.GameUnPause -= OnGameUnPause;
        CameraModeChanger.cameraModeChanged -= SetCameraAccordingToMode;
    }

    /// <summary>
    /// Only a pause is forwarded; when the application resumes, nothing here unpauses the game.
    /// </summary>
    void OnApplicationPause (bool isPaused)
    {
        if (isPaused) {
            GameManager.Instance.PauseGame ();
        }
    }

    void EnableUI ()
    {
        RenderSettings.skybox = skybox;
        isUiEnabled = true;
        skyBoxForVR.SetActive (true);
        GameObject gameCamera;
        Transform uiCamera;
        if (GameManager.Instance.isDualCameraEnabled) {

            uiCamera = vrUiCamera;
            gameCamera = vrGameCamera;

        } else {

            uiCamera = normalUICamera;
            gameCamera = normalGameCamera;

        }

        uiCamera.gameObject.SetActive (true);
        gameCamera.SetActive (false);

        // The pose is reset after activation, so the chosen UI camera always starts from its Awake
        // pose.
        uiCamera.transform.position = uiCamera == vrUiCamera ? _startingPositionOfVRUICamera : _startingPositionOfNormalUICamera;
        uiCamera.transform.localEulerAngles = uiCamera == vrUiCamera ? _startingAnglesOfVRUICamera : _startingAnglesOfNormalUICamera;

    }

    /// <summary>
    /// Unlike EnableUI, this leaves the UI camera's pose as it is.
    /// </summary>
    void DisableUI ()
    {
        RenderSettings.skybox = null;
        Debug.Log ("Disable UI");
        
        isUiEnabled = false;

        GameObject gameCamera;
        Transform uiCamera;

        if (GameManager.Instance.isDualCameraEnabled) {

            uiCamera = vrUiCamera;
            gameCamera = vrGameCamera;

        } else {

            uiCamera = normalUICamera;
            gameCamera = normalGameCamera;
            
        }

        skyBoxForVR.SetActive (false);

        uiCamera.gameObject.SetActive (false);
        gameCamera.SetActive (true);
    }

    /// <summary>
    /// Turns off the pair for the mode not in use, then reapplies the current view to the other
    /// pair; e.g. with dual camera on and isUiEnabled false, both normal cameras go off, vrUiCamera
    /// is hidden and vrGameCamera is shown.
    /// </summary>
    public void SetCameraAccordingToMode ()
    {

        if (GameManager.Instance.isDualCameraEnabled) {

            normalUICamera.gameObject.SetActive (false);
            normalGameCamera.gameObject.SetActive (false);

        } else {

            vrUiCamera.gameObject.SetActive (false);
            vrGameCamera.gameObject.SetActive (false);
            
        }

        if (isUiEnabled) {
            
            EnableUI ();
            
        } else {
            
            DisableUI ();
            
        }
    }

    /// <summary>
    /// UIManager is told first; if gameplay was showing, the UI is brought up and
    /// isUiEnabledBeforePause becomes false so OnGameUnPause can switch back.
    /// </summary>
    public void OnGamePause ()
    {
        UIManager.Instance.OnGamePause ();
        if (!isUiEnabled) {
            isUiEnabledBeforePause = false;
            EnableUI ();
        } else {
            isUiEnabledBeforePause = true;
        }
    }

    /// <summary>
    /// Hides the UI only if it was hidden before the pause, then tells UIManager.
    /// </summary>
    public void OnGameUnPause ()
    {
        if (!isUiEnabledBeforePause) {
            DisableUI ();
        }
        UIManager.Instance.OnGameUnPause ();
    }

}
