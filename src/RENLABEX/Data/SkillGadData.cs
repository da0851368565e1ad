using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// 技能机甲升级表。描述技能机甲升级相关信息的数据表。
    /// </summary>
    [CSVData("skill_gad_data")]
    public class SkillGadData : AData<SkillGadData>
    {
        /// <summary>
        /// 机甲ID
        /// </summary>
        [ParamProperty("id")]
        public int gadSlotID;

        /// <summary>
        /// 物品ID
        /// </summary>
        [ParamProperty("item_id")]
        public int itemID;

        /// <summary>
        /// 炮台ID
        /// </summary>
        [ParamProperty("gad_id")]
        public int gadId;

        /// <summary>
        /// 机甲类型
        /// </summary>
        [ParamProperty("type")]
        public int type;

        /// <summary>
        /// 等级
        /// </summary>
        [ParamProperty("level")]
        public int Level;

        /// <summary>
        /// 属性
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("property")]
        public List<IdAndIntValue> property;

        /// <summary>
        /// 升级消耗
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("levelup_cost")]
        public List<IdAndIntValue> levelupCost;

        /// <summary>
        /// 伴随战斗力
        /// </summary>
        [ParamProperty("add_power")]
        public int addPower;

        /// <summary>
        /// 分解
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("decompose")]
        public List<IdAndIntValue> decompose;

        /// <summary>
        /// 类型分类
        /// </summary>
        [ParamProperty("type_classify")]
        public int typeClassify;

        /// <summary>
        /// 机甲名称
        /// </summary>
        [ParamProperty("tag_name")]
        public int tagName;

        /// <summary>
        /// Looked up on each access, so it follows the current text table.
        /// </summary>
        public string TagName
        {
            get
            {
                return CTools.GetTextByStrID(tagName);
            }
        }

        /// <summary>
        /// 获取根据机甲ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public static SkillGadData GetDataByArmIdAndLevel(int id, int nLevel)
        {
            // Rows are keyed as id + level, which only works if gad ids leave room for their level
            // range. Example: id 5000 and level 3 give key 5003. Returns null when there is no
            // row.
            SkillGadData data = null;
            Dict.TryGetValue(id + nLevel, out data);
            return data;
        }
    }
}
