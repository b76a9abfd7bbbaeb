/*
 * Turns device rotation into a static movement event for the VR camera. Each frame Update polls
 * the current input source and, when it reports motion, raises MovementOccured with its X, Y and Z
 * values; otherwise it sets up the source again. Only a gyroscope source is ever created here, so
 * on a device without a gyroscope the source stays null and no event is ever raised.
 */
using UnityEngine;
using System.Collections;

public class InputControllerForVRCamera : MonoBehaviour
{

    IInput _input;
    public float waitTimeToStartGyroScope;
    public static event MovementOccured MovementOccured;

    void Awake()
    {

    }

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {
        InitilizeInput();
    }

    // Update is called once per frame
    void Update()
    {
        if (_input != null && _input.isGettingInput() == true)
        {
            OnMovementOccured(_input.GetValueX(), _input.GetValueY(), _input.GetValueZ());
        }
        else
        {
            // A frame with zero rotation, or a null source, builds a fresh GyroInput that replaces
            // the old one.
            InitilizeInput();
        }

        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            Application.Quit();
        }
    }

    void OnDisable()
    {

    }

    void InitilizeInput()
    {
        if (SystemInfo.supportsGyroscope)
        {
            Input.gyro.enabled = true;
            Debug.Log("Yes, I have Gyroscope");
            _input = new GyroInput();
        }
    }

    IEnumerator StartGyroAfterSomeTime()
    {
        yield return new WaitForSeconds(waitTimeToStartGyroScope);
        if (SystemInfo.supportsGyroscope)
        {
            Input.gyro.enabled = true;
            Debug.Log("Yes, I have Gyroscope");
            _input = new GyroInput();
        }
    }

    static void OnMovementOccured(float xvalue, float yValue, float zValue)
    {
        if (MovementOccured != null)
        {
            MovementOccured(xvalue, yValue, zValue);
        }

    }
}
