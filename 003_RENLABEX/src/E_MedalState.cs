/// <summary>
/// Values of E_MedalState as its callers use them.
/// </summary>
public enum E_MedalState
{
    Locked = 0,
}
