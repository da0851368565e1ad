namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EOrganType as its callers use them: an organ row's type (E_OrganType).
    /// </summary>
    public enum EOrganType
    {
        COT_WORLD_EXPLORE_POSITION = (int)global::E_OrganType.E_Organ_FindAcupointArea,
    }
}
