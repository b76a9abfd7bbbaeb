using UnityEngine;

/// <summary>
/// Plain static delegates, so any class can check them for null and raise them.
/// </summary>
public static class EventManager
{
    public delegate void GameEvent();
    public delegate void PositionEvent(Vector3 position);

    public static GameEvent VehicleControlModeChanged;
    public static GameEvent LeftKick;
    public static GameEvent RightKick;
    public static GameEvent Shoot;
    public static GameEvent KickAnimationOver;
    /// <summary>
    /// Raised without a null check when a zombie dies, so it starts with an empty handler; the
    /// gameplay panel, its only subscriber, is off during the tutorial.
    /// </summary>
    public static PositionEvent ShowSilverCoinEffect = delegate { };
}
