/// <summary>
/// Accelerometer comes first, matching the default in GameSettings.
/// </summary>
public enum VehicleControlMode
{
    Accelerometer,
    Manual,
    Gyroscope
}
