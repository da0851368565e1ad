namespace RENLABEX.Game
{
    public enum BingYongStaus
    {
        /// <summary>
        /// Zero is UnActive, so a default value reads as inactive.
        /// </summary>
        UnActive = 0,
        Active = 1,
        Use = 2,
        Expedition = 3,
        Lock = 4,
        Unuse = 5,
        EN_UnLock_Equiped = 6,
        EN_Lock = 7,
    }
}
