namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering None 0, Equip 1, Pet 2.
    /// </summary>
    public enum Collection_Type
    {
        None,

        /// <summary>
        /// 装备
        /// </summary>
        Equip, 
        Pet, // 宠物
        Relic = Equip,
    }
}
