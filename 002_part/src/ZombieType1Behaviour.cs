/// <summary>
/// Type1 zombie: tags itself "Zombie1", then walks forward via Move each Play frame; it never calls
/// ControlToClimb.
/// </summary>
public class ZombieType1Behaviour : ZombieBehaviour
{
    #region monobehaviour callbacks
    void Start()
    {
        gameObject.tag = "Zombie1";
        base.Start();
    }

    void Update()
    {
        if (Singleton<GameManager>.Instance.gameState.Equals(GameState.Play))
        {
            Move();
        }

    }
    #endregion monobehaviour callbacks
}
