/*
 * Describes per-level hexagram rows from the "hexagramslv" table, each with level-up costs and
 * level-up prerequisites parsed from one cell string. A hexagram id and a level combine into one
 * dictionary key. GetHexaDesc builds on GetHexaLevelData and returns an empty string when no row
 * exists for that pair.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// One level-up prerequisite: a type plus up to two integer parameters, which stay 0 when the
    /// cell omits them.
    /// </summary>
    public class HexaLevelupReq
    {
        /// <summary>
        /// 前置条件-类型
        /// </summary>
        public E_HexaLevelupReqType eType;
        /// <summary>
        /// 前置条件更具类型 参数1
        /// </summary>
        public int nPara1;
        /// <summary>
        /// 前置条件更具类型 参数2
        /// </summary>
        public int nPara2;
    }

    [Serializable]
    [CSVData("hexagramslv")]
    public class HexagramsLevelData : AData<HexagramsLevelData>
    {
        [ParamProperty("hexagrams_pos")]
        public int nHexagramsPos;
        [ParamProperty("name_id")]
        public string name = "";
        [ParamProperty("info")]
        public string aDesc = "";
        [ParamProperty("open_info")]
        public string open_info = "";
        [ParamProperty("levelup_cost")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltCosts;
        [ParamProperty("levelup_req")]
        [ConvertHexaLevelupReq]
        public HexaLevelupReq[] arrReqs;
        public static HexagramsLevelData GetHexaLevelData(int nHexaId, int nLevel)
        {
            // The key puts the level in the last two decimal digits, so id 3 at level 5 gives 305.
            // This scheme only tells apart levels 0 to 99 for each id.
            int nDataId = nHexaId * 100 + nLevel;
            HexagramsLevelData aData = null;
            HexagramsLevelData.Dict.TryGetValue(nDataId, out aData);
            return aData;
        }
        public static string GetHexaDesc(int nHexaId, int nLevel)
        {
            HexagramsLevelData aData = GetHexaLevelData(nHexaId, nLevel);
            if (aData != null)
            {
                return aData.aDesc;
            }
            return "";
        }
        class ConvertHexaLevelupReq : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<HexaLevelupReq> ltOut = new List<HexaLevelupReq>();
                if (_Val.GetType() != typeof(string))
                {
                    return;
                }
                string Str = _Val as string;
                // Parses cells like "1:10:2,3:5". Groups are separated by commas, and each group
                // is type:para1:para2 with the trailing parameters optional.
                string[] StrGroup = Str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < StrGroup.Length; i++)
                {
                    string aGroup = StrGroup[i];
                    string[] aGroupStrs = aGroup.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    HexaLevelupReq aReq = new HexaLevelupReq();
                    int nType = 0;
                    // The type must be an integer because int.Parse throws otherwise. para1 stays
                    // 0 when it does not parse, while para2 goes through int.Parse again.
                    nType = int.Parse(aGroupStrs[0]);
                    aReq.eType = (E_HexaLevelupReqType)nType;
                    if (aGroupStrs.Length >= 2)
                    {
                        int n1 = 0;
                        if(int.TryParse(aGroupStrs[1], out n1))
                            aReq.nPara1 = n1;
                    }
                    if (aGroupStrs.Length >= 3)
                    {
                        aReq.nPara2 = int.Parse(aGroupStrs[2]);
                    }
                    ltOut.Add(aReq);
                }
                _Obj = ltOut.ToArray();
            }
        }
    }
}
