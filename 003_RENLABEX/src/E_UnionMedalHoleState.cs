/// <summary>
/// Values of E_UnionMedalHoleState as its callers use them.
/// </summary>
public enum E_UnionMedalHoleState
{
    Lock = 0,
}
