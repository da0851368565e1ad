/// <summary>
/// Values of E_SourceID as its callers use them.
/// </summary>
public enum E_SourceID
{
    ID_Array_UnionCampIcon_Up = 0,
    ID_Array_UnionCampIcon_Down = 1,
    ID_Button_field_10 = 2,
}
