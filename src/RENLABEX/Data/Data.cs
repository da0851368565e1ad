/*
 * Reads rows of the "combine" table into two record types that bind the same column names to their
 * fields: CombineItemData stores arrays and UiCombineItemInfo stores lists. Each field names its
 * column through ParamProperty. Where a cell packs several entries, a nested AConvertProperty
 * attribute's To method splits the string on commas and then colons into typed entries. The tips
 * properties turn stored text IDs into strings through CTools.GetTextByStrID each time they are
 * read. The classes after these are plain field holders with no parsing of their own.
 */
using System;
using System.Collections.Generic;

using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// Record for one combine row whose packed columns become arrays. Converters here use
    /// int.Parse, so a non-numeric part throws. An entry with too few parts leaves a null slot
    /// rather than dropping out.
    /// </summary>
    [CSVData("combine")]
    public class CombineItemData : AData<CombineItemData>
    {
        [ParamProperty("study_pre")]
        public int study_pre;

        [ParamProperty("use_pre_level")]
        public int use_pre_level;

        /// <summary>
        /// Read by CombineItempreInfo as id:count pairs into CombineItemInfo. UiCombineItemInfo
        /// reads this same column as UseInterestLevel (nID, nValue).
        /// </summary>
        [ParamProperty("use_pre_interest")]
        [CombineItempreInfo]
        public CombineItemInfo[] use_pre_interestId;

        [ParamProperty("materials_type")]
        public int materuals_type;

        [ParamProperty("materials")]
        [CombineItempreInfo]
        public CombineItemInfo[] ltCombineItemInfo;

        [ParamProperty("materials_add")]
        [CombineItempreInfo]
        public CombineItemInfo[] ltCombintAddInfo;

        [ParamProperty("coin_cost")]
        public int nCoin_cost;

        [ParamProperty("gold_cost")]
        public int nGold_cost;

        [ParamProperty("vitality_cost")]
        public int nVitality_cost;

        [ParamProperty("result_type")]
        public int nResult_type;

        /// <summary>
        /// Entries are id:count:exp triples. Any entry with fewer than three colon-separated parts
        /// becomes a null element.
        /// </summary>
        [ParamProperty("result_random")]
        [CombineResultInfo]
        public CombineItemsInfo[] ltCombineResult_random;

        [ParamProperty("result_random_add")]
        [CombineResultInfo]
        public CombineItemsInfo[] ltCombineResult_random_add;

        /// <summary>
        /// Here the certainly columns are read as two-part id:count pairs. UiCombineItemInfo reads
        /// the same columns as three-part triples, so the two classes accept different cell shapes.
        /// </summary>
        [ParamProperty("result_certainly")]
        [CombineItempreInfo]
        public CombineItemInfo[] ltCombineResult_certainly;

        [ParamProperty("result_certainly_add")]
        [CombineItempreInfo]
        public CombineItemInfo[] ltCombineResult_certainly_add;
        
		[ParamProperty("tips1")]
        public int n_tips1;

        [ParamProperty("tips2")]
        public int n_tips2;

		#region 属性

		/// <summary>
		/// Resolves n_tips1 through CTools on every get; nothing is cached, so a change to the text
		/// source shows on the next read.
		/// </summary>
		public string tips1
		{
			get
			{
				return CTools.GetTextByStrID(n_tips1);
			}
		}

		public string tips2
		{
			get
			{
				return CTools.GetTextByStrID(n_tips2);
			}
		}

		#endregion
		
		#region 构造

        public CombineItemData()
        {
        }

        #endregion
		
		#region 嵌套

		/// <summary>
		/// One id:count entry produced by CombineItempreInfo.
		/// </summary>
		public class CombineItemInfo
        {
            public int nItemId;
            public int nItemCount;

            public CombineItemInfo()
            {
            }
        }

        /// <summary>
        /// One id:count:exp entry produced by CombineResultInfo.
        /// </summary>
        public class CombineItemsInfo
        {
            public int nItemId;
            public int nItemCount;
            public int nItemExp;

            public CombineItemsInfo()
            {
            }
        }

        public class CombineResultInfo : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Builds an array with one slot per non-empty comma entry and fills only the slots
            /// whose entry has at least three parts. For example, "101:2:50,bad,102:1:0" gives
            /// length 3, with [1] null. Parts past the third are ignored.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                // A non-string value leaves the field null.
                if (!(_Val is string)) { return; }

                string[] arrItem = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                CombineItemsInfo[] arrItemInfo = new CombineItemsInfo[arrItem.Length];

                for (int i = 0; i < arrItem.Length; i++)
                {
                    string[] arrInfo = arrItem[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (arrInfo.Length >= 3)
                    {
                        arrItemInfo[i] = new CombineItemsInfo();

                        arrItemInfo[i].nItemId = int.Parse(arrInfo[0]);
                        arrItemInfo[i].nItemCount = int.Parse(arrInfo[1]);
                        arrItemInfo[i].nItemExp = int.Parse(arrInfo[2]);
                    }
                }

                _Obj = arrItemInfo;
            }
        }

        public class CombineItempreInfo : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                    return;

                string[] arrItem = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // If the first entry is exactly "0", the whole field is null. For example, "0" and
                // "0,5:1" both give null, but "0:3" is parsed normally as item 0, count 3.
                if (arrItem.Length >= 1 && arrItem[0] == "0")
                {
                    return;
                }

                // Array length counts every non-empty comma entry, including ones that will not
                // parse. Entries with fewer than two parts stay null, so readers must null-check
                // elements.
                CombineItemInfo[] arrItemInfo = new CombineItemInfo[arrItem.Length];

                for (int i = 0; i < arrItem.Length; i++)
                {
                    string[] arrInfo = arrItem[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (arrInfo.Length >= 2)
                    {
                        arrItemInfo[i] = new CombineItemInfo();

                        arrItemInfo[i].nItemId = int.Parse(arrInfo[0]);
                        arrItemInfo[i].nItemCount = int.Parse(arrInfo[1]);
                    }
                }

                _Obj = arrItemInfo;
            }
        }
		
		#endregion
    }

    /// <summary>
    /// List-based twin of CombineItemData over the same table. Its converters use TryParse, and
    /// they reject the whole cell on the first malformed entry instead of leaving holes.
    /// </summary>
    [System.Serializable]
    [CSVData("combine")]
    public class UiCombineItemInfo : AData<UiCombineItemInfo>
    {
        [ParamProperty("study_pre")]
        [SourceData.ConvertIdArrayProperty]
        public int study_pre;

        [ParamProperty("use_pre_level")]
        public int use_pre_level;

        [ParamProperty("use_pre_interest")]
        [CombineInfo]
        public List<UseInterestLevel> use_pre_interestId;

        [ParamProperty("materials_type")]
        public int materuals_type;

        [ParamProperty("materials")]
        [CombineItemInfoConvert]
        public List<CombineItemInfo> ltCombineItemInfo;

        [ParamProperty("materials_add")]
        [CombineItemInfoConvert]
        public List<CombineItemInfo> ltCombintAddInfo;

        [ParamProperty("coin_cost")]
        public int nCoin_cost;

        [ParamProperty("gold_cost")]
        public int nGold_cost;

        [ParamProperty("vitality_cost")]
        public int nVitality_cost;

        [ParamProperty("result_type")]
        public int nResult_type;

        [ParamProperty("result_random")]
        [CombineResultInfo]
        public List<CombineItemsInfo> ltCombineResult_random;

        [ParamProperty("result_random_add")]
        [CombineResultInfo]
        public List<CombineItemsInfo> ltCombineResult_random_add;

        [ParamProperty("result_certainly")]
        [CombineResultInfo]
        public List<CombineItemsInfo> ltCombineResult_certainly;

        [ParamProperty("result_certainly_add")]
        [CombineResultInfo]
        public List<CombineItemsInfo> ltCombineResult_certainly_add;

		[ParamProperty("tips1")]
        public int Tips1;

        [ParamProperty("tips2")]
        public int Tips2;

		#region 属性

		public string tips1
		{
			get
			{
				return CTools.GetTextByStrID(Tips1);
			}
		}

		public string tips2
		{
			get
			{
				return CTools.GetTextByStrID(Tips2);
			}
		}

		#endregion
		
		#region 构造

		public UiCombineItemInfo()
        {
        }

		#endregion
		
		#region 嵌套

		/// <summary>
		/// Entry parsed from use_pre_interest by CombineInfo: first part into nID, second into
		/// nValue.
		/// </summary>
		public class UseInterestLevel
        {
            public int nID;
            public int nValue;
        }

        public class CombineItemInfo
        {
            public int nItemId;
            public int nItemCount;
        }

        public class CombineItemsInfo
        {
            public int nItemId;
            public int nItemCount;
            public int nItemExp;
        }

        public class CombineInfo : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Accumulates entries in a local list and assigns it only after the loop finishes. An
            /// entry with fewer than two parts returns early with _Obj still null, which discards
            /// entries already parsed. For example, "5:3,7" gives null. "5:x" gives nID 5, nValue
            /// 0, because TryParse writes 0 on failure instead of throwing. An empty string gives
            /// an empty list, not null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<UseInterestLevel> lInfo = new List<UseInterestLevel>();

                if (_Val.GetType() != typeof(string))
                {
                    return;
                }

                foreach (string sTempItemInfo in ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] arrTempItem = sTempItemInfo.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (arrTempItem == null || arrTempItem.Length < 2)
                    {
                        return;
                    }

                    UseInterestLevel cItemInfo = new UseInterestLevel();

                    // TryParse results are ignored, so a non-numeric part is stored as 0.
                    int.TryParse(arrTempItem[0], out cItemInfo.nID);
                    int.TryParse(arrTempItem[1], out cItemInfo.nValue);

                    lInfo.Add(cItemInfo);
                }

                _Obj = lInfo;
                return;
            }
        }

        public class CombineItemInfoConvert : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Same rules as CombineInfo but fills CombineItemInfo. For example, "10:1,11:2" gives
            /// two entries, and "10:1,11" gives null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<CombineItemInfo> lInfo = new List<CombineItemInfo>();

                if (_Val.GetType() != typeof(string))
                {
                    return;
                }

                foreach (string sTempItemInfo in ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] arrTempItem = sTempItemInfo.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (arrTempItem == null || arrTempItem.Length < 2)
                    {
                        return;
                    }

                    CombineItemInfo cItemInfo = new CombineItemInfo();

                    int.TryParse(arrTempItem[0], out cItemInfo.nItemId);
                    int.TryParse(arrTempItem[1], out cItemInfo.nItemCount);

                    lInfo.Add(cItemInfo);
                }

                _Obj = lInfo;
            }
        }

        public class CombineResultInfo : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Used for both the random and the certainly columns, so every entry must have three
            /// parts. "3:1:0" parses, while "3:1" makes the whole field null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                List<CombineItemsInfo> lInfo = new List<CombineItemsInfo>();

                if (_Val.GetType() != typeof(string))
                {
                    return;
                }

                foreach (string sTempItemInfo in ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] arrTempItem = sTempItemInfo.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // Rejecting here drops the whole cell, not just this entry.
                    if (arrTempItem == null || arrTempItem.Length < 3)
                    {
                        return;
                    }

                    CombineItemsInfo cItemInfo = new CombineItemsInfo();

                    int.TryParse(arrTempItem[0], out cItemInfo.nItemId);
                    int.TryParse(arrTempItem[1], out cItemInfo.nItemCount);
                    int.TryParse(arrTempItem[2], out cItemInfo.nItemExp);

                    lInfo.Add(cItemInfo);
                }

                _Obj = lInfo;
                return;
            }
        }

        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Converts a cell into a reference to another loaded UiCombineItemInfo row instead of
            /// a value. It parses the cell as an integer key and looks it up in
            /// UiCombineItemInfo.Dict. A non-numeric cell or a key not yet in Dict leaves null, so
            /// the referenced rows must be in Dict before this conversion runs.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                int nTemp = 0;

                if (!TryParseDataString.To(_Val, out nTemp))
                    return;

                // ContainsKey before the indexer avoids a KeyNotFoundException when the key is
                // absent and returns null instead.
                if (!UiCombineItemInfo.Dict.ContainsKey(nTemp))
                    return;

                _Obj = UiCombineItemInfo.Dict[nTemp];
            }
        }
		
		#endregion
    }

    /// <summary>
    /// Plain holders with no ParamProperty or converter attributes, so whatever fills them must set
    /// each field directly.
    /// </summary>
    public class SmallTeamGloryAddPercent
    {
        public int nMemberCount;
        public int nPrecentNum;
    }

    public class TeamTarget
    {
        public int nId;
        public TxtData aName;
        public SourceData aTeamIconBase;
        public SourceData aSmallPic;
        public SourceData aBigPic;
    }

    public class CurrencyShow
    {
        public int nId;
        public int aCurrencyTypeNameId;
        /// <summary>
        /// List reference that starts null until assigned.
        /// </summary>
        public List<int> aCurrencyItem;
    }

    public class MatchDifficulty
    {
        public int nId;
        public int nOpen;
        public SourceData aDifficultyPic;
        public SourceData aDifficultyLanelPic;
        public SourceData aDifficultyBasePic;
    }

    public class SecretaryInfo
    {
        public int nLevel;
        public float nValue;
    }

    public class ActivityReward
    {
        public int nId;
        public int nItemId;
        public int nItemCount;
    }

    public class TitleName
    {
        public int nType;
        public int nTxtId;
    }

    public class BecomeStrongFightType
    {
        public int nTxtId;
        public int nSourceId;
        public int nPageFunctionId;
        public int nSortId;
        public int TheLimitLevel;

        /// <summary>
        /// Starts at EGSType.None, so a record that is never assigned a type reads as None rather
        /// than as the enum's first member.
        /// </summary>
        public RENLABEX.Game.CRoleInfo.EGSType m_eGSType = RENLABEX.Game.CRoleInfo.EGSType.None;
    }

    public class FightCompareType
    {
        public int nTxtId;

        /// <summary>
        /// Same None default as BecomeStrongFightType.
        /// </summary>
        public RENLABEX.Game.CRoleInfo.EGSType m_eGSType = RENLABEX.Game.CRoleInfo.EGSType.None;
    }

    public class CEnergyAccess
    {
        public int TypeId;
        public int TxtId;
        public GotoUI GotoUi;
    }
}
