/*
 * Maps one row of the eightdiagram_brand table onto fields through per-field column attributes,
 * with list and array columns run through converter attributes as the row loads. The six consume
 * columns stay as raw strings. Each matching property parses its string with
 * ConvertItemNeedListPropperty on first read and caches the resulting ItemNeed array in a private
 * field. The plain rebuild cost and the five locked variants all follow this pattern, each with
 * its own string, cache and getter, so nothing is parsed until a caller asks for that particular
 * cost.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVDataAttribute("eightdiagram_brand")]
    public class BaGuaPaiData : AData<BaGuaPaiData>
    {
        [ADataAttribute.ParamProperty("eight_diagram")]
        public int nBaGuaPanId;

        [ADataAttribute.ParamProperty("eight_diagram_brand_base_map")]
        public int nIconId;

        [ADataAttribute.ParamProperty("eight_diagram_brand_base_item")]
        public int nBaseItemId;

        [ADataAttribute.ParamProperty("eight_diagram_brand_position")]
        public int nPos;

        [ADataAttribute.ParamProperty("eight_diagram_brand_quality")]
        public int nQuality;

        /// <summary>
        /// Converted by ConvertIdAndIntValue into a list of id and value pairs as the row loads,
        /// unlike the consume strings below, which wait for their getters.
        /// </summary>
        [ADataAttribute.ParamProperty("eight_diagram_brand_attribute_main")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> nCollectionAttributes;

        [ADataAttribute.ParamProperty("fortified_max_lv")]
        public int nMaxLevel;

        [ADataAttribute.ParamProperty("fortified_Activation_attributes")]
        [ConvertIntArry]
        public int[] nLianhuaActiveConfig;

        [ADataAttribute.ParamProperty("open_succinct_grade")]
        public int nOpenSuccinctGrade;

        /// <summary>
        /// Raw text of the rebuild cost, parsed by LianhuaComsume; after the first successful
        /// parse, a later change to this string is not seen because the cached array is returned
        /// instead.
        /// </summary>
        [ADataAttribute.ParamProperty("rebuild_consume")]
        public string nRebuildConsume;

        //消耗
        private ItemNeed[] _rebuild_consume;

        /// <summary>
        /// Suffixes 1 to 5 pair each rebuild_consume_locking column with the _rebuild_lock_consumeN
        /// cache and the LianhuaLockComsumeN getter of the same number.
        /// </summary>
        [ADataAttribute.ParamProperty("rebuild_consume_locking_1")]
        public string rebuild_lock_consume1;

        private ItemNeed[] _rebuild_lock_consume1;

        [ADataAttribute.ParamProperty("rebuild_consume_locking_2")]
        public string rebuild_lock_consume2;

        private ItemNeed[] _rebuild_lock_consume2;

        [ADataAttribute.ParamProperty("rebuild_consume_locking_3")]
        public string rebuild_lock_consume3;

        private ItemNeed[] _rebuild_lock_consume3;

        [ADataAttribute.ParamProperty("rebuild_consume_locking_4")]
        public string rebuild_lock_consume4;

        private ItemNeed[] _rebuild_lock_consume4;

        [ADataAttribute.ParamProperty("rebuild_consume_locking_5")]
        public string rebuild_lock_consume5;

        private ItemNeed[] _rebuild_lock_consume5;

        /// <summary>
        /// 炼化消耗
        /// </summary>
        public ItemNeed[] LianhuaComsume
        {
            get
            {
                // Null means not parsed yet, and also a parse that produced no array; in that case
                // the conversion runs again on every read.
                if (null == _rebuild_consume)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(nRebuildConsume, out obj);
                    // The as cast leaves the cache null, instead of throwing, when the converter's
                    // output is not an ItemNeed array.
                    _rebuild_consume = obj as ItemNeed[];
                }
                return _rebuild_consume;
            }
        }


        public ItemNeed[] LianhuaLockComsume1
        {
            get
            {
                // Same lazy parse as LianhuaComsume, reading the first locked-cost column.
                if (null == _rebuild_lock_consume1)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume1, out obj);
                    _rebuild_lock_consume1 = obj as ItemNeed[];
                }
                return _rebuild_lock_consume1;
            }
        }


        public ItemNeed[] LianhuaLockComsume2
        {
            get
            {
                if (null == _rebuild_lock_consume2)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume2, out obj);
                    _rebuild_lock_consume2 = obj as ItemNeed[];
                }
                return _rebuild_lock_consume2;
            }
        }

        public ItemNeed[] LianhuaLockComsume3
        {
            get
            {
                if (null == _rebuild_lock_consume3)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume3, out obj);
                    _rebuild_lock_consume3 = obj as ItemNeed[];
                }
                return _rebuild_lock_consume3;
            }
        }

        public ItemNeed[] LianhuaLockComsume4
        {
            get
            {
                if (null == _rebuild_lock_consume4)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume4, out obj);
                    _rebuild_lock_consume4 = obj as ItemNeed[];
                }
                return _rebuild_lock_consume4;
            }
        }

        public ItemNeed[] LianhuaLockComsume5
        {
            get
            {
                if (null == _rebuild_lock_consume5)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(rebuild_lock_consume5, out obj);
                    _rebuild_lock_consume5 = obj as ItemNeed[];
                }
                return _rebuild_lock_consume5;
            }
        }




    }
}
