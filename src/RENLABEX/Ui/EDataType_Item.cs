namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EDataType_Item as its callers use them.
    /// </summary>
    public enum EDataType_Item
    {
        // The item type of the pets' skill books (the bag's E_PetSkillBook), whose count the skill window follows.
        PetSkill = (int)EItemType.E_PetSkillBook,
    }
}
