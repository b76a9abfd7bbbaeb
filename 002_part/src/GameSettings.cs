/*
 * Sound and vibration switches plus a vehicle control mode, defaulting to Accelerometer.
 */
using UnityEngine;

public class GameSettings {

	public OnOff soundOnOff;
	public OnOff VibrationOnOff;
	public VehicleControlMode controlMode = VehicleControlMode.Accelerometer;
}
