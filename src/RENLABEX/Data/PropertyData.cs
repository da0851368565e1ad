/*
 * Holds one row of the property table: each column is copied into a public field, and the text and
 * icon properties turn their stored ids into strings through CTools.GetTextByStrID and
 * SourceData.GetSourcePath. The nested ConvertProperty lets another table's cell refer to a row
 * here by id, resolving it against this table's Dict. GetValueByCareer picks one of the five
 * per-career float columns. For cross-table references to resolve, this table's rows must already
 * be in Dict when the referring table is converted.
 */
using System;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// Row of the "property" table. The text and icon properties look up their ids each time they
    /// are read.
    /// </summary>
    [Serializable]
    [CSVData("property")]
    public class PropertyData : AData<PropertyData>
    {
        /// <summary>
        /// Turns a cell holding a property id into the PropertyData row itself; unparsable or
        /// unknown ids give null.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // The out value is set before any check, so every early return leaves the caller
                // with null.
                _Obj = null;
                int nRndId = 0;
                if (!TryParseDataString.To(_Val, out nRndId)) return;

                // Checking the key first avoids a KeyNotFoundException; if this table has not been
                // loaded yet, every id gives null.
                if (!Dict.ContainsKey(nRndId)) return;

                _Obj = Dict[nRndId];
            }
        }

        [ADataAttribute.ParamProperty("property_key")]
        public int property_key;

        [ADataAttribute.ParamProperty("clt_show")]
        public int n_clt_show;
        public string clt_show
        {
            get
            {
                return CTools.GetTextByStrID(n_clt_show);
            }
        }

        [ADataAttribute.ParamProperty("rp_des")]
        public int n_rp_des;
        public string rp_desc
        {
            get
            {
                return CTools.GetTextByStrID(n_rp_des);
            }
        }

        [ADataAttribute.ParamProperty("des")]
        public int n_des;
        public string desc
        {
            get
            {
                return CTools.GetTextByStrID(n_des);
            }
        }

        [ADataAttribute.ParamProperty("show_in_role")]
        public int show_in_role;

        [ADataAttribute.ParamProperty("showturn_in_role")]
        public int showturn_in_role;

        [ADataAttribute.ParamProperty("icon_id")]
        public int n_icon_id;
        /// <summary>
        /// The result is a resource path looked up from the source table, not the number; the raw
        /// id is in n_icon_id.
        /// </summary>
        public string icon_id
        {
            get
            {
                return SourceData.GetSourcePath(n_icon_id);
            }
        }

        [ADataAttribute.ParamProperty("limit_value")]
        public int limit_value;

        [ADataAttribute.ParamProperty("name_rp")]
        public int name_rp_id;
        public string name_rp
        {
            get
            {
                return CTools.GetTextByStrID(name_rp_id);
            }
        }

        [ADataAttribute.ParamProperty("show_change")]
        public int show_change;

        /// <summary>
        /// value1 to value5 are the per-career values that GetValueByCareer reads, one column per
        /// career.
        /// </summary>
        [ADataAttribute.ParamProperty("value1")]
        public float value1;

        [ADataAttribute.ParamProperty("value2")]
        public float value2;

        [ADataAttribute.ParamProperty("value3")]
        public float value3;

        [ADataAttribute.ParamProperty("value4")]
        public float value4;

        [ADataAttribute.ParamProperty("value5")]
        public float value5;

        /// <summary>
        /// Careers here run 1 to 5, mapped to value1 to value5; any other value, including 0, gives
        /// 0. This differs from the 0 to 5 range used by peak level bonuses.
        /// </summary>
        public float GetValueByCareer(int nCareer)
        {
            // Example: career 3 returns value3, while 0 or 6 fall through to the default.
            switch (nCareer)
            {
                case 1:
                    {
                        return value1;
                    }
                case 2:
                    {
                        return value2;
                    }
                case 3:
                    {
                        return value3;
                    }
                case 4:
                    {
                        return value4;
                    }
                case 5:
                    {
                        return value5;
                    }
                // The fallback 0 cannot be told apart from a column that really holds 0.
                default:
                    return 0;
            }
        }
    }
}
