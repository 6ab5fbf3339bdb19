/// <summary>
/// Contract for types exposing one parameterless Clear method.
/// </summary>
public interface IClear
{
    void Clear();
}
