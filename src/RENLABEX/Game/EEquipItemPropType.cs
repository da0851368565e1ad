namespace RENLABEX.Game
{
    public enum EEquipItemPropType
    {
        /// <summary>
        /// Implicit numbering from 0; the order of property groups fixes their values.
        /// </summary>
        None,
        /// <summary>
        /// 橙装重铸属性
        /// </summary>
        Base,
        /// <summary>
        /// 强化属性
        /// </summary>
        Strengthen,
        /// <summary>
        /// 附加属性
        /// </summary>
        Add,
        /// <summary>
        /// 特殊属性
        /// </summary>
        Special,
        /// <summary>
        /// 专属属性
        /// </summary>
        Exclusive,
        /// <summary>
        /// 套装
        /// </summary>
        Suit,
        /// <summary>
        /// 强化后的基础属性
        /// </summary>
        StrengthenAddBase,
        /// <summary>
        /// 玉石.
        /// </summary>
        Jewel,
        /// <summary>
        /// 神像装备-专属属性
        /// </summary>
        AmuletEquipExclusive,

        /// <summary>
        /// 神像装备-普通属性，如基础属性、强化属性
        /// </summary>
        AmuletEquipNormal,
        Float = 11,
        EEquipItemPropType_New = Add,
        EEquipItemPropType_AmuletEquip = AmuletEquipNormal,
        EEquipItemPropType_AmuletEquipSpecial = AmuletEquipExclusive,
        EEquipItemPropType_EquipSmelt = 15,
        kBase = Base,
        kAmuletAdd = AmuletEquipExclusive,
        kAmuletBase = AmuletEquipNormal,
        kAppraisalPropMagic = Add,
        kJewelProp = 20,
        kEquipExclusive = Exclusive,
        kSpecialNormal = Special,
        EE_ItemProp_AtkInfo = 23,
        eTPT_None = 24,
    }
}
