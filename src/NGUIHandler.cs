/// <summary>
/// Declares a single method that turns touch handling on or off.
/// </summary>
public interface NGUIHandler
{
    void EnableTouch(bool b);
}
