/*
 * Holds one row of the temp_activity_open table. The id, icon, button_rank and name columns map
 * straight to fields through ParamProperty, with no conversion or logic of their own.
 */
using UnityEngine;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data {
    ///------------------------------------------------------------------
    /// @brief 方法模板表数据类，存储CSV文档中temp_activity_open的记录
    ///------------------------------------------------------------------
    [CSVDataAttribute("temp_activity_open")]
    public class FuncTemplateOpenData : AData<FuncTemplateOpenData> {

        ///--------------------------------------------------------------
        /// @brief id
        ///--------------------------------------------------------------
        [ADataAttribute.ParamProperty("id")]
        public int nId = -1;

        ///--------------------------------------------------------------
        /// @brief 图标
        ///--------------------------------------------------------------
        [ADataAttribute.ParamProperty("icon")]
        public int nIcon = -1;

        /// <summary>
        /// Unlike nId and nIcon, this field has no -1 initializer, so it stays 0 if the loader
        /// leaves it unset.
        /// </summary>
        [ADataAttribute.ParamProperty("button_rank")]
        public int nRank;

        [ADataAttribute.ParamProperty("name")]
        public string strName = "";

    }
}
