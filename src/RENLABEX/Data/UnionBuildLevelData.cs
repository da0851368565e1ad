/*
 * Maps one row of the union building level table: a building type and level, with upgrade limits,
 * cost, unlocked functions and explanation text ids. Two nested converters turn the string columns
 * into arrays. One splits "key,value" pairs separated by semicolons into KeyValueItem arrays. The
 * other splits comma-separated ids into an int array.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("unionbuilding_lv", true)]
    public class UnionBuildLevelData : AData<UnionBuildLevelData>
    {
        [ParamProperty("architecture_type")]
        public int m_buildType;
        [ParamProperty("architecture_lv")]
        public int m_buildLevel;
        [ParamProperty("architecture_upgrade")]
        [ConvertTheValue]
        public KeyValueItem[] m_upgrade_limt;

        [ParamProperty("architecture_upgrade_text")]
        public int m_txt_limtID;
        
        [ParamProperty("upgrade_consume")]
        public int m_upgrade_money;

        [ParamProperty("upgrade_open_function")]
        [ConvertTheValue]
        public KeyValueItem[] m_upgrade_union_prop;

        [ParamProperty("upgrade_open_personal_function")]
        [ConvertTheValue]
        public KeyValueItem[] m_upgrade_open_personal_prop;

        [ParamProperty("upgrade_explaintext")]
        [ConverToIDs]
        public int[] open_function_txtid;

        [ParamProperty("architecture_id")]
        public int m_build_id;

        [ParamProperty("name_debug")]
        public string m_name = "";

        public class KeyValueItem
        {
            public int itemKey;
            public int itemValue;
        }


        /// <summary>
        /// Example: "1,3;2,5" gives [{1,3},{2,5}]. Any string input produces an array, which is
        /// empty when no pair is valid.
        /// </summary>
        public class ConvertTheValue : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                var strParams = _Val as string;
                if (strParams == null) return;

                var items = strParams.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                var list = new List<KeyValueItem>();

                for (int i = 0; i < items.Length; i++)
                {
                    KeyValueItem temp = new KeyValueItem();
                    var item = items[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Pairs that are not two parts, or that have a key or value which is not a
                    // number, are dropped. A fresh temp is made each iteration, so a half-filled
                    // item is thrown away.
                    if(item.Length != 2)continue;
                    if(!int.TryParse(item[0], out temp.itemKey))continue;
                    if(!int.TryParse(item[1], out temp.itemValue))continue;
                    
                    list.Add(temp);
                }

                _Obj = list.ToArray();
            }
        }

        public class ConverToIDs : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                var strIDs = _Val as string;
                if (strIDs == null)return;

                // Example: "101,102" gives [101,102]. An entry that does not parse becomes 0 in
                // its slot, so the array length still matches the entry count.
                var mIDs = strIDs.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A string with no entries leaves _Obj null, not an empty array.
                if (mIDs.Length == 0)return;

                var idlist = new int[mIDs.Length];

                for (int i = 0; i < mIDs.Length; i++)
                {
                    int.TryParse(mIDs[i], out idlist[i]);
                }

                _Obj = idlist;
            }
        }
    }
}
