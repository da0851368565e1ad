namespace ExcelConfig
{
    /// <summary>
    /// Text ids (TxtData keys) of the role attribute group titles. The ids are not known here; 0
    /// is no TxtData row, so the title stays empty.
    /// </summary>
    public static class CTextId
    {
        public const int s_nTextKeyMove = 0;
        public const int s_nElementType = 0;
        public const int s_nElementValue = 0;
        public const int s_nRolePanelTitle = 0;
        /// <summary>
        /// First of the equip property type titles; the title of a type is this id plus the
        /// EEquipItemPropType value.
        /// </summary>
        public const int s_nEquipType0 = 0;
    }
}
