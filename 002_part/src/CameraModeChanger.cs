/// <summary>
/// Raised when the camera mode (single or dual camera) changes, so the UI and cameras re-apply
/// their layout.
/// </summary>
public static class CameraModeChanger
{
    public delegate void CameraModeEvent();
    public static CameraModeEvent cameraModeChanged;
}
