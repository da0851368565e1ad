/*
 * Row of strong_source for one strengthening function; the stored text and icon ids are resolved
 * on every read, through CTools.GetTextByStrID for text and SourceData.Dict for the icon.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /* strong_source */
    [CSVData("strong_source", true)]
    public class StrongSourceData : AData<StrongSourceData>
    {
        ///<summary>
        ///功能分支ID
        ///</summary>
        [ParamProperty("Subordinate_classification_id")]
        public int Subordinate_classification_id;

        ///<summary>
        ///功能名称
        ///</summary>
        [ParamProperty("strong_function_name")]
        public int strong_function_nameId;
        /// <summary>
        /// Looked up on each read, so the text follows whatever CTools.GetTextByStrID returns at
        /// that moment.
        /// </summary>
        public string StringFunctionName { get { return CTools.GetTextByStrID(strong_function_nameId); } }

        ///<summary>
        ///icon
        ///</summary>
        [ParamProperty("strong_function_icon")]
        public int strong_function_iconId;
        /// <summary>
        /// Uses the Dict indexer, so an icon id with no SourceData row throws KeyNotFoundException
        /// instead of returning null as SourceData.GetSourcePath does.
        /// </summary>
        public SourceData strong_function_icon { get { return SourceData.Dict[strong_function_iconId]; } }

        ///<summary>
        ///描述
        ///</summary>
        [ParamProperty("strong_function_text")]
        public int strong_function_textId;
        public string strong_function_text { get { return CTools.GetTextByStrID(strong_function_textId); } }

        ///<summary>
        ///功能推荐星级
        ///</summary>
        [ParamProperty("strong_function_star")]
        public int strong_function_star;

        ///<summary>
        ///功能跳转
        ///</summary>
        [ParamProperty("strong_function_switching")]
        public int strong_function_switching;

        ///<summary>
        ///功能类型
        ///</summary>
        [ParamProperty("strong_function_type")]
        public int strong_function_type;
        /// <summary>
        /// Plain cast of the column value; numbers outside E_StrongFunctionType pass through
        /// unchanged.
        /// </summary>
        public E_StrongFunctionType StrongFunctionType { get { return (E_StrongFunctionType)strong_function_type; } }
    }
}
