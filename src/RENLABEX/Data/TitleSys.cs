namespace RENLABEX.Data
{
    /// <summary>
    /// Title system values shared by the title table and its views.
    /// </summary>
    public static class TitleSys
    {
        /// <summary>
        /// Values of the title table's title_type1 column as the title views draw them: 1 a text
        /// title, 3 a guild title whose text is formatted with the holder's names.
        /// </summary>
        public enum eNum_TitleType
        {
            Normal_Title = 1,
            Guild = 3,
        }
    }
}
