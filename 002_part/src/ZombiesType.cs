/// <summary>
/// Type1 is the default value, the starting type ZombieController compares against.
/// </summary>
public enum ZombiesType
{
    Type1,
    Type2,
    Type3
}
