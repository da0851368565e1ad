/// <summary>
/// Values of E_UnionCampType as its callers use them.
/// </summary>
public enum E_UnionCampType
{
    CampOrder = 0,
    CampEvil = 1,
}
