/*
 * Maps one row of the "randomskill" table describing a pet's passive skill and derives two values
 * from it. strSkillDepict builds display text from the description id and the first provided
 * property, and SkillItemTempLate resolves the linked item row from ItemBaseData and caches it.
 */
using RENLABEX.Game;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{
    [CSVData("randomskill")]
    public class PetSkillData : AData<PetSkillData>
    {
        #region randomskill
        /// <summary>
        /// 魔灵被动技能名字ID
        /// </summary>
        [ParamProperty("randomskill_name")] public int nSkillName;

        /// <summary>
        /// 魔灵被动技能图标ID
        /// </summary>
        [ParamProperty("randomskill_icon")] public int nSkillIcon;

        /// <summary>
        /// 魔灵技能品质
        /// </summary>
        [ParamProperty("random_color")] public int nSkillQuality;

        /// <summary>
        /// 魔灵被动技能描述ID
        /// </summary>
        [ParamProperty("randomskill_des")] public int _nSkillDepict;

        /// <summary>
        /// Passes the first property's nNumber, as a string, to CTools.GetTextByStrID together with
        /// the description id; when there is no property, or the first one is null, an empty string
        /// is passed instead. Only the first entry is used even if more are configured.
        /// </summary>
        public string strSkillDepict
        {
            get
            {
                string strSkillValue = "";
                if (arrSkillProperty != null && arrSkillProperty.Length >= 1 && arrSkillProperty[0] != null)
                {
                    strSkillValue = arrSkillProperty[0].nNumber.ToString();
                }
                return CTools.GetTextByStrID(_nSkillDepict, strSkillValue);
            }
        }

        /// <summary>
        /// 魔灵被动技能提供属性
        /// </summary>
        [ParamProperty("randomskill_nature")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrSkillProperty;

        /// <summary>
        /// 这个技能关联的道具
        /// </summary>
        [ParamProperty("random_item")] public int nSkillItemID;

        private ItemBaseData aData;

        #endregion randomskill
        /// <summary>
        /// 这个技能关联的道具
        /// </summary>
        public ItemBaseData SkillItemTempLate
        {
            get
            {
                // Cached after the first successful lookup; an unknown nSkillItemID leaves aData
                // null, so the lookup repeats and null is returned each time.
                if (aData == null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(nSkillItemID, out aData);
                }
                return aData;
            }
        }
    }
}
