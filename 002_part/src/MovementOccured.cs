/// <summary>
/// Head movement reported by InputControllerForVRCamera, one value per axis.
/// </summary>
public delegate void MovementOccured(float x, float y, float z);
