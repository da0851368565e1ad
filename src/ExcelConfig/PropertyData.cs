namespace ExcelConfig
{
    /// <summary>
    /// Values of the "property" table's show_in_role column: the role-window group a property is
    /// listed in. The role-info views build their groups in this order and pass the group index
    /// plus one, so the fifth group (the skill panel) is the race group.
    /// </summary>
    public static class PropertyData
    {
        public const int s_nShowType_Attr = 1;
        public const int s_nShowType_Base = 2;
        public const int s_nShowType_ElementType = 3;
        public const int s_nShowType_ElementValue = 4;
        public const int s_nShowType_Race = 5;
    }
}
