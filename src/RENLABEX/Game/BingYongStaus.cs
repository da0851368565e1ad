/*
 * Only three distinct values, 0 to 2; the five later names are aliases, for example EN_Lock equals
 * UnActive.
 */
namespace RENLABEX.Game
{
    public enum BingYongStaus
    {
        UnActive = 0,
        Active = 1,
        Use = 2,
        Expedition = Use,
        Lock = UnActive,
        Unuse = UnActive,
        EN_UnLock_Equiped = Use,
        EN_Lock = UnActive,
    }
}
