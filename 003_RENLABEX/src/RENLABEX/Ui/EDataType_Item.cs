namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EDataType_Item as its callers use them.
    /// </summary>
    public enum EDataType_Item
    {
        PetSkill = 0,
    }
}
