/// <summary>
/// Values of E_CombineMaterialType as its callers use them.
/// </summary>
public enum E_CombineMaterialType
{
    ITEM = 0,
    DETAIL = 1,
}
