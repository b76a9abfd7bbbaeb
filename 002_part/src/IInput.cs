/// <summary>
/// isGettingInput samples the source and reports whether it moved; the getters return that sample.
/// </summary>
public interface IInput
{
    bool isGettingInput();
    float GetValueX();
    float GetValueY();
    float GetValueZ();
}
