namespace RENLABEX.Game
{
    /// <summary>
    /// Values of BATTLE_RELATION as its callers use them.
    /// </summary>
    public enum BATTLE_RELATION
    {
        BATTLE_RELATION_INIT = 0,
    }
}
