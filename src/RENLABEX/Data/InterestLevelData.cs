/*
 * Defines interest level rows from the "interestlevel" table and a converter for quick-jump button
 * cells. Row ids follow 89000000 + (interestId - 1) * 1000 + level, so each interest owns a block
 * of 1000 ids. The static lookups rebuild that key for one of three jobs: fetch one level, list an
 * interest's levels in order, or total property bonuses up to a level. The totals are summed in a
 * shared scratch dictionary that is cleared after each call.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    /// <summary>
    ///海报快捷跳转按钮
    /// </summary>
    public class GoParaButtonInfo
    {
        public E_UIForType eToUiType;
        public int nPara1;
        public int nPara2;
    }
    public class ConverGoParaButton : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            List<GoParaButtonInfo> ltOut = new List<GoParaButtonInfo>();
            if (_Val.GetType() != typeof(string))
            {
                return;
            }
            string Str = _Val as string;
            // Parses cells like "5#1:2,6#3:4". Each comma group is a UI type, then '#', then
            // para1:para2. Any group missing '#' or either parameter stops parsing and leaves the
            // field null, even when earlier groups were valid. A UI type or parameter that does
            // not parse stays 0.
            string[] StrGroup = Str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (StrGroup == null)
            {
                return;
            }
            for (int i = 0; i < StrGroup.Length; i++)
            {
                string aGroup = StrGroup[i];
                GoParaButtonInfo aData = new GoParaButtonInfo();
                string[] aGroupStrs = aGroup.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (aGroupStrs == null || aGroupStrs.Length < 2)
                {
                    return;
                }
                int nUiType = 0;
                if (Int32.TryParse(aGroupStrs[0], out nUiType))
                {
                    aData.eToUiType = (E_UIForType)nUiType;
                }
                string[] aItems = aGroupStrs[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (aItems == null || aItems.Length < 2)
                {
                    return;
                }
                int.TryParse(aItems[0], out aData.nPara1);
                int.TryParse(aItems[1], out aData.nPara2);
                ltOut.Add(aData);
            }
            if (ltOut.Count > 0)
            {
                _Obj = ltOut.ToArray();
            }
        }
    }
    [CSVData("interestlevel")]
    public class InterestLevelData : AData<InterestLevelData>
    {
        [ParamProperty("serial")]
        public int serial;

        [ParamProperty("level")]
        public int level;

        [ParamProperty("exp")]
        public int exp;

        [ParamProperty("des_id")]
        [ConvertIntArrayProperty]
        public int[] arrDesID;

        [ParamProperty("all_des")]
        [ConvertIntArrayProperty]
        public int[] AllDesIds;

        /// <summary>
        ///海报快捷跳转按钮
        /// </summary>
        [ParamProperty("all_button")]
        [ConverGoParaButton]
        public GoParaButtonInfo[] AllBtns;

        [ParamProperty("des_icon")]
        [ConvertIntArrayProperty]
        public int[] arrDesIconID;

        /// <summary>
        ///海报快捷跳转按钮
        /// </summary>
        [ParamProperty("go_para")]
        [ConverGoParaButton]
        public GoParaButtonInfo[] arrGoParaBtn;

        [ParamProperty("property")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltPropAdd;


        [ParamProperty("name_debug")]
        public string sNameDebug = "";

        /// <summary>
        /// Scratch map from property id to summed value, used only by GetPropAddCountByLevel. It is
        /// static, so every call shares it, and it is emptied at the end of each call.
        /// </summary>
        private static Dictionary<int, int> m_dicPropMap = new Dictionary<int, int>();

        /// <summary>
        /// 通过 兴趣ID和等级 
        /// </summary>
        /// <param name="nInterestId"></param>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public static InterestLevelData GetLevelDataByInterestIdAndLevel(int nInterestId,int nLevel)
        {
            int nMod = 89000000;
            // Example: interest 3 at level 7 gives 89000000 + 2000 + 7 = 89002007.
            int nId = nMod + (nInterestId - 1) * 1000 + nLevel;

            InterestLevelData levelData = null;
            InterestLevelData.Dict.TryGetValue(nId, out levelData);
            return levelData;
        }

        /// <summary>
        /// 根据兴趣Id获取等级 数据  主要为了使用等级来源兴趣id
        /// </summary>
        /// <param name="nInterestId"></param>
        /// <returns></returns>
        public static InterestLevelData[] GetLevelDataAryByIntersetId(int nInterestId)
        {
            List<InterestLevelData> ltLevelData = new List<InterestLevelData>();
            int nMod = 89000000;
            // Covers levels 1 to 999 of the interest; interest 2, for example, spans 89001001 to
            // 89001999. The loop stops at the first missing level, so a gap hides every higher
            // level.
            int nIdStart = nMod + (nInterestId - 1) * 1000 + 1;
            int nIdEnd = nMod + nInterestId * 1000;
            InterestLevelData levelData = null;
            for (int i = nIdStart; i < nIdEnd; i++)
            {
                if (!InterestLevelData.Dict.TryGetValue(i, out levelData))
                {
                    break;
                }
                ltLevelData.Add(levelData);
            }
            return ltLevelData.ToArray();
        }
        public static IdAndIntValue[] GetPropAddCountByLevel(int nInterestId,int nLevel)
        {
            List<IdAndIntValue> ltOutInfo = new List<IdAndIntValue>();
            int nMod = 89000000;
            int nIdBase = nMod + (nInterestId - 1) * 1000;
            InterestLevelData levelData = null;
            Dictionary<int, int> dicPropMap = m_dicPropMap;
            // Sums the bonuses of every level from 1 through nLevel. Missing levels are skipped
            // rather than ending the loop. Bonuses for the same property id add up across levels,
            // so +5 at level 1 and +3 at level 2 give 8.
            for (int i = 1; i <= nLevel; i++)
            {
                int nId = nIdBase + i;
                if (InterestLevelData.Dict.TryGetValue(nId, out levelData))
                {
                    if (levelData != null && levelData.ltPropAdd != null)
                    {
                        IdAndIntValue aProp = null;
                        for (int j = 0; j < levelData.ltPropAdd.Count; j++)
                        {
                            aProp = levelData.ltPropAdd[j];
                            if (aProp != null)
                            {
                                if(dicPropMap.ContainsKey(aProp.nID))
                                {
                                    dicPropMap[aProp.nID] += aProp.nValue;
                                }
                                else
                                {
                                    dicPropMap[aProp.nID] = aProp.nValue;
                                }
                            }
                        }
                    }
                }
            }
            foreach (int aId in dicPropMap.Keys)
            {
                IdAndIntValue aIdAndIntValue = new IdAndIntValue();
                aIdAndIntValue.nID = aId;
                aIdAndIntValue.nValue = dicPropMap[aId];
                ltOutInfo.Add(aIdAndIntValue);
            }
            // Clearing the shared map here keeps this call's totals out of the next call.
            dicPropMap.Clear();
            return ltOutInfo.ToArray();
        }
    }
}
