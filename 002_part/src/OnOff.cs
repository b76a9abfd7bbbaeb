/// <summary>
/// On comes first, so a fresh install has sound and vibration on.
/// </summary>
public enum OnOff
{
    On,
    Off
}
