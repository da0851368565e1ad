/*
 * Holds rows of the "propertyrnd" table, each describing one property roll: a name text ID, a sort
 * weight, a property key, a min and max value, and a quality. ConvertProperty maps a single ID to
 * its row. ConvertIdArrayProperty splits a comma list and maps each ID through that same
 * converter, so a field can hold resolved rows instead of IDs. Both converters look IDs up in Dict
 * at the moment they run, so they only find rows already present in Dict at that point.
 */
using System;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("propertyrnd")]
    public class PropertyRndData : AData<PropertyRndData>
    {
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nRndId = 0;
                if (!TryParseDataString.To(_Val, out nRndId)) return;

                if (!Dict.ContainsKey(nRndId)) return;

                _Obj = Dict[nRndId];
            }
        }

        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// One converter instance is reused for every entry in the list.
            /// </summary>
            private ConvertProperty m_Convert = new ConvertProperty();
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string)) return;

                string[] ary = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (ary.Length <= 0) return;

                PropertyRndData[] ret = new PropertyRndData[ary.Length];
                for (int i = 0; i < ary.Length; i++)
                {
                    object obj;
                    m_Convert.To(ary[i], out obj);
                    // IDs that are unknown or fail to parse leave null slots, so each position
                    // still matches its entry in the input.
                    ret[i] = obj as PropertyRndData;
                }

                _Obj = ret;
            }


        }

        [ADataAttribute.ParamProperty("name_before")]
        public int name_before;
        public string Name_before
        {
            get
            {
                return CTools.GetTextByStrID(name_before);
            }
        }

        [ADataAttribute.ParamProperty("name_weight")]
        public int sortweight;

        [ADataAttribute.ParamProperty("prop_key")]
        public int prop_id;
        public PropertyData prop
        {
            get
            {
                PropertyData pData = null;
                // The property is looked up again on each read and is null when prop_id has no
                // entry in PropertyData.Dict.
                PropertyData.Dict.TryGetValue(prop_id, out pData);
                return pData;
            }
        }

        [ADataAttribute.ParamProperty("prop1")]
        public int propMin;

        [ADataAttribute.ParamProperty("prop2")]
        public int propMax;

        [ADataAttribute.ParamProperty("quality")]
        public int quality;
    }
}
