/*
 * Holds one row of the CSV-mapped "divination" table, with each column copied into a field through
 * its ParamProperty name. Text columns keep only an integer string id, and a matching read-only
 * property turns that id into display text through CTools.GetTextByStrID. Other columns, such as
 * host_div, guest_div, time and weight, stay as raw integers. The nested converter lets another
 * table's cell name a divination key and receive the matching row object from
 * AData<DivinationData>.Dict.
 */
using UnityEngine;
using LitJson;


namespace RENLABEX.Data
{
    [LiteExtra.CSVDataAttribute(@"divination")]
    public class DivinationData : LiteExtra.AData<DivinationData>
    {
        

        [LiteExtra.ADataAttribute.ParamProperty("data_id")]
        public int data_id;

        [LiteExtra.ADataAttribute.ParamProperty("name")]
        public int name_id;

        /// <summary>
        /// Each text property does the localization lookup on every read, without caching.
        /// </summary>
        public string name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("element")]
        public int element_id;

        public string element
        {
            get
            {
                return CTools.GetTextByStrID(element_id);
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("host_div")]
        public int host_div;

        [LiteExtra.ADataAttribute.ParamProperty("guest_div")]
        public int guest_div;

        /// <summary>
        /// The "" initializer means that if nothing assigns this field, it reads as an empty string
        /// rather than null.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("result")]
        public string result = "";

        [LiteExtra.ADataAttribute.ParamProperty("words")]
        public int words_id;

        public string words
        {
            get
            {
                return CTools.GetTextByStrID(words_id);
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("commentate_business")]
        public int commentate_business_id;

        public string commentate_business
        {
            get
            {
                return CTools.GetTextByStrID(commentate_business_id);
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("commentate_trade")]
        public int commentate_trade_id;

        public string commentate_trade
        {
            get
            {
                return CTools.GetTextByStrID(commentate_trade_id);
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("commentate_decision")]
        public int commentate_decision_id;

        public string commentate_decision
        {
            get
            {
                return CTools.GetTextByStrID(commentate_decision_id);
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("time")]
        public int time;

        [LiteExtra.ADataAttribute.ParamProperty("weight")]
        public int weight;

        /// <summary>
        /// Resolves a cell holding a divination key to its loaded row. Returns null when the key
        /// does not parse or is missing, so the divination table must be loaded before any table
        /// that refers to it.
        /// </summary>
        public class ConvertProperty : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // An out parameter must be assigned on every path, so null is set first and both
                // early returns below hand back null.
                _Obj = null;

                int key = 0;

                // If the cell does not parse as a key, the method returns with _Obj still null.
                if (!LiteCommon.TryParseDataString.To(_Val, out key))
                {
                    return;
                }

                // This check avoids the KeyNotFoundException that the Dictionary indexer would
                // throw for an unknown key, so a dangling reference becomes null instead.
                if (!LiteExtra.AData<DivinationData>.Dict.ContainsKey(key))
                {
                    return;
                }

                _Obj = LiteExtra.AData<DivinationData>.Dict[key];
            }
        }
    }
}
