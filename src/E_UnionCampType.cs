/// <summary>
/// Values of E_UnionCampType as its callers use them: the two camps of E_Camp (a role of no camp, 0, is of neither).
/// </summary>
public enum E_UnionCampType
{
    CampOrder = 1,
    CampEvil = 2,
}
