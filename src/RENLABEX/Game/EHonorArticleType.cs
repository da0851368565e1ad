namespace RENLABEX.Game
{
    public enum EHonorArticleType
    {
        /// <summary>
        /// None is -1, so Honor takes 0 and a default value reads as Honor.
        /// </summary>
        None =-1,

        /// <summary>
        /// 体系物品-牌匾.
        /// </summary>
        Honor = 0,

        /// <summary>
        /// 体系物品-罗盘.
        /// </summary>
        Compass = 1,

        /// <summary>
        /// 体系物品-佩饰.
        /// </summary>
        Amulet = 2,

        /// <summary>
        /// 体系物品-风水.
        /// </summary>
        Geomantic = 3,
        Weapon = 4,
        householdGoods = 5,
        Cloth = 6,
    }
}
