namespace RENLABEX.Ui
{
    /// <summary>
    /// Pet archive pages and the archive kinds shown on them.
    /// </summary>
    public enum PetArchiveType
    {
        Pet = 0,
        ArchivePet = 1,
        ArchivePetSkill = 2,
        SkillArchive = 3,
        ArchiveDrawCardLow = 4,
        ArchiveDrawCardHigh = 5,
        LowJqueryrotate = 6,
        HighJqueryrotate = 7,
        Accumulate = 8,
        E_PET = 9,
        E_RIDE = 10,
        E_HELPER = 11,
        E_DRAGON_SNAKE_EGG = 12,
    }
}
