/// <summary>
/// The four pickup kinds; Health, listed first, is the default value.
/// </summary>
public enum PowerUps
{
    Health,
    Shield,
    Shock,
    DoubleX
}
