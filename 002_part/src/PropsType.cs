/// <summary>
/// TreePropType_1 is the name PropsManager pools trees under, and TreeObstacle the name every caller
/// passes; both are the same value.
/// </summary>
public enum PropsType
{
    TreeObstacle,
    TreePropType_1 = TreeObstacle,
    Wall
}
