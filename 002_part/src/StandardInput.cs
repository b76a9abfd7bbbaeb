/*
 * Mouse input source: isGettingInput samples the mouse X and Y axes, and the getters swap them so
 * vertical movement becomes X (negated) and horizontal becomes Y, with Z zero.
 */
using UnityEngine;

public class StandardInput : IInput
{
    float xValue;
    float yValue;
    public bool isGettingInput()
    {
        xValue = Input.GetAxis("Mouse X");
        yValue = Input.GetAxis("Mouse Y");
        if (Mathf.Abs(xValue) > 0f || Mathf.Abs(yValue) > 0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public float GetValueX()
    {
        return -yValue;


    }

    public float GetValueY()
    {
        return xValue;
    }

    public float GetValueZ()
    {
        return 0;

    }
}
