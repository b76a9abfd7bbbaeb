/*
 * Wraps the gyroscope as an input source: isGettingInput samples the unbiased rotation rate into
 * fields, and the getters return those cached samples, X and Y negated and Z fixed at zero, so
 * polling must come first.
 */
using UnityEngine;

public class GyroInput : IInput
{
    float xValue;
    float yValue;
    float zValue;
    public bool isGettingInput()
    {
        xValue = Input.gyro.rotationRateUnbiased.x;
        yValue = Input.gyro.rotationRateUnbiased.y;
        zValue = Input.gyro.rotationRateUnbiased.z;
   
        // Only an exact zero on all three axes counts as no input.
        if (Mathf.Abs(xValue) > 0f || Mathf.Abs(yValue) > 0f || Mathf.Abs(zValue ) > 0f)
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
        return -xValue;


    }

    public float GetValueY()
    {
        return -yValue;
    }

    public float GetValueZ()
    {
        return 0;

    }
}
