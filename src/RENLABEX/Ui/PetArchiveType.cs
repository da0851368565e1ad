namespace RENLABEX.Ui
{
    /// <summary>
    /// Pet archive pages and the archive kinds shown on them.
    /// </summary>
    public enum PetArchiveType
    {
        // The views' names of the logic's pages: the pets' page (the pet window's button, its title), the skills' page
        // and the draws' rewards.
        Pet = ArchivePet,
        ArchivePet = 1,
        ArchivePetSkill = 2,
        SkillArchive = ArchivePetSkill,
        ArchiveDrawCardLow = 4,
        ArchiveDrawCardHigh = 5,
        LowJqueryrotate = ArchiveDrawCardLow,
        HighJqueryrotate = ArchiveDrawCardHigh,
        Accumulate = 8,
        E_PET = ArchivePet,
        E_RIDE = 10,
        E_HELPER = 11,
        E_DRAGON_SNAKE_EGG = 12,
    }
}
