namespace RENLABEX.Ui
{
    /// <summary>
    /// Kinds of appearance items.
    /// </summary>
    public enum eModelAppearanceType
    {
        E_None = 0,
        E_FASHION = 1,
        E_WEAPON = 2,
        E_BACKEQUIP = 3,
        E_REALBACKWING = 4,
    }
}
