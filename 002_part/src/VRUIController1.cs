/*
 * Does the same menu/gameplay camera switching as VRUIController, plus two RawImage views: in
 * dual-camera mode the left and right images show the vrUI render texture while the UI is up and
 * vrGamePlay during gameplay, and the images are visible only in that mode. It listens to the
 * cinematic, game-over, game-start and camera-mode events but has no pause handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class VRUIController1 : Singleton<VRUIController>
{
    public GameObject skyBoxForVR;
    public Material skybox;
    public Transform normalUICamera;
    public Transform vrUiCamera;
    public GameObject vrGameCamera;
    public GameObject normalGameCamera;
    public RawImage leftCameraImage;
    public RawImage rightCameraImage;
    public RenderTexture vrUI;
    public RenderTexture vrGamePlay;

    // The starting poses are kept as values, so a camera moved since can be put back.
    Vector3 _startingPositionOfVRUICamera, _startingAnglesOfVRUICamera;
    Vector3 _startingPositionOfNormalUICamera, _startingAnglesOfNormalUICamera;

    /// <summary>
    /// Starts true, so the first camera setup shows the UI; EnableUI and DisableUI keep it current.
    /// </summary>
    bool isUiEnabled = true;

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
        CameraModeChanger.cameraModeChanged += SetCameraAccordingToMode;
    }

    void Start ()
    {

    }


    void Update ()
    {

    }


    void OnDisable ()
    {
        GamePlayManager.GamePlayStartCinematic -= DisableUI;
        GamePlayManager.GamePlayOver -= EnableUI;
        GameManager.GameStart -= SetCameraAccordingToMode;
        CameraModeChanger.cameraModeChanged -= SetCameraAccordingToMode;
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
            // Both eyes get the same texture, so the two images show identical UI content.
            leftCameraImage.texture = vrUI;
            rightCameraImage.texture = vrUI;
        } else {

            uiCamera = normalUICamera;
            gameCamera = normalGameCamera;

        }

        uiCamera.gameObject.SetActive (true);
        gameCamera.SetActive (false);

        // In normal mode the images' textures are left unchanged; only the active camera and its
        // Awake pose are set.
        uiCamera.transform.position = uiCamera == vrUiCamera ? _startingPositionOfVRUICamera : _startingPositionOfNormalUICamera;
        uiCamera.transform.localEulerAngles = uiCamera == vrUiCamera ? _startingAnglesOfVRUICamera : _startingAnglesOfNormalUICamera;

    }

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
            // Switches both images to the gameplay texture while the VR game camera is active.
            leftCameraImage.texture = vrGamePlay;
            rightCameraImage.texture = vrGamePlay;

        } else {

            uiCamera = normalUICamera;
            gameCamera = normalGameCamera;
            
        }

        skyBoxForVR.SetActive (false);
        uiCamera.gameObject.SetActive (false);
        gameCamera.SetActive (true);
    }

    /// <summary>
    /// The images are shown or hidden along with the mode, then the current view is reapplied; e.g.
    /// turning dual camera off with the UI up hides both VR cameras and both images, then activates
    /// normalUICamera and turns normalGameCamera off.
    /// </summary>
    public void SetCameraAccordingToMode ()
    {

        if (GameManager.Instance.isDualCameraEnabled) {

            normalUICamera.gameObject.SetActive (false);
            normalGameCamera.gameObject.SetActive (false);
            leftCameraImage.gameObject.SetActive (true);
            rightCameraImage.gameObject.SetActive (true);

        } else {

            vrUiCamera.gameObject.SetActive (false);
            vrGameCamera.gameObject.SetActive (false);
            leftCameraImage.gameObject.SetActive (false);
            rightCameraImage.gameObject.SetActive (false);
            
        }

        if (isUiEnabled) {
            
            EnableUI ();
            
        } else {
            
            DisableUI ();
            
        }
    }
}
