namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_BigMapMonsterIcon as its callers use them.
    /// </summary>
    public enum E_BigMapMonsterIcon
    {
        E_BigMapMonster1 = 0,
        E_BigMapMonster3 = 1,
        E_BigMapMonster2 = 2,
    }
}
