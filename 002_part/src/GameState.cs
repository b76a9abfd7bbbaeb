/// <summary>
/// None is the value before the game first starts, so a fresh GameManager is neither playing nor
/// paused.
/// </summary>
public enum GameState
{
    None,
    Play,
    Pause
}
