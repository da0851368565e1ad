/*
 * Holds the union war configuration row from the "unionwarconfig" CSV and turns its packed text
 * columns into typed data on first use. continuity_reward, unionleadermark and unioninstructions
 * are loaded as raw strings. GetContinuityReward and the two list properties parse them lazily,
 * and each caches its result in a private field. The mark and medal converters look up TxtData and
 * SourceData rows by id, so those tables must already be loaded when the properties are first
 * read. GetData looks up one fixed id and caches that row.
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
	/// One leader mark, built from an "index:descId:imageId" entry of unionleadermark.
	/// </summary>
	public class UnionWarMarkConfigInfo
	{
		public int nMarkIndex;         // 标识索引
		public SourceData aMarkImg;    // 标识图标
		public TxtData aMarkDesc;      // 标识描述
	}

	/// <summary>
	/// One medal, built from an "imageId,nameId,descId" entry of unioninstructions.
	/// </summary>
	public class UnionWarMedalInfo
	{
		public SourceData aMedalImg;    // 勋章图标
		public TxtData aMedalName;      // 勋章名称
		public TxtData aMedalDesc;      // 勋章描述
	}


	[Serializable]
	[CSVData( "unionwarconfig" )]
	public class UnionWarConfigData : AData<UnionWarConfigData>
	{
		[ParamProperty("unionbuff" )]
		public int unionbuff;

		[ParamProperty( "unionpromptfirst" )]
		public int unionpromptfirst;

		[ParamProperty("unionpromptwarning" )]
		public int unionpromptwarning;

		[ParamProperty( "unionvictorynum" )]
		public int unionvictorynum;

		[ParamProperty( "unionpromptshare" )]
		public int unionpromptshare;


		[ParamProperty( "unionclentcheck" )]
		[ConvertIntArrayProperty]
		public int[] unionclientcheck;

		[ParamProperty( "unionreward" )]
		[ConvertIntArrayProperty]
		public int[] unionreward;

		[ParamProperty( "unionleadermark" )]
		public string unionleadermark;

		[ParamProperty( "unionclearingtag" )]
		[ConvertIntArrayProperty]
		public int[] unionclearingtag;

		[ParamProperty( "unioninstructions" )]
		public string unioninstructions;

		[ParamProperty( "condition1" )] // 角色等级限制
		public int unionLevelLimit;

		[ParamProperty( "condition2" )] // 角色副本战斗胜利次数限制
		public int unionBattleCountLimit;

		/// <summary>
		/// Kept as loaded; GetContinuityReward parses it into m_dicContinuityReward on the first
		/// call.
		/// </summary>
		[ParamProperty( "continuity_reward" )]
		public string continuity_reward;
		private Dictionary<int, System.Collections.Generic.List<ItemNeed>> m_dicContinuityReward;

		[ParamProperty( "continuous_participation_buff" )]
		[ConvertDicIntAndIntArray]
		public Dictionary<int, int[]> dicJoinBuff;


        /// <summary>
        /// Both stay null until the matching property is first read, and that read fills them.
        /// </summary>
        private List<UnionWarMarkConfigInfo> aUnionWarMarkConfigInfos;
        private List<UnionWarMedalInfo> aUnionWarMedalConfigInfos;

		/// <summary>
		/// Parses "key#id:num,id:num;key#..." into a map from key to item lists, so
		/// "3#1001:2,1002:5;5#1003:1" gives 3 -&gt; [(1001,2),(1002,5)] and 5 -&gt; [(1003,1)].
		/// Malformed groups and entries are logged with BLog.E and skipped, and a key whose items
		/// all fail is left out of the map.
		/// </summary>
		public Dictionary<int, System.Collections.Generic.List<ItemNeed>> GetContinuityReward()
		{
			// The map is built only once; when continuity_reward is null or empty nothing is
			// built, and every call returns null.
			if ( m_dicContinuityReward == null && !string.IsNullOrEmpty( continuity_reward ) )
			{
				// 解析continuity_reward进入容器
				m_dicContinuityReward = new Dictionary<int, List<ItemNeed>>();
				string[] strSizeArray = continuity_reward.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				if ( strSizeArray == null || strSizeArray.Length == 0 )
				{
					return null;
				}
				for ( int i = 0; i < strSizeArray.Length; ++i )
				{
					string[] strArray = strSizeArray[i].Split( "#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );

					//使用数组保存道具数量
					if ( strArray == null || strArray.Length != 2 )
					{
						BLog.E( "analysis consume data fail error 1 with id: " + iId );
						continue;
					}
					// int.Parse throws on a key that is not a number instead of logging it.
					int nRewardKey = int.Parse( strArray[0] );
					// 个人奖励 和 联盟奖励
					if ( string.IsNullOrEmpty( strArray[1] ) )
					{
						BLog.E( "analysis consume data fail error 2 with id: " + iId );
						continue;
					}

					// 联盟 和 个人
					string[] strOneSizeArry = strArray[1].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
					if ( strOneSizeArry == null || strOneSizeArry.Length == 0 )
					{
						BLog.E( "analysis consume data fail error 3 with id: " + iId );
						continue;
					}

					List<ItemNeed> aItemNeeds = null;
					for ( int j = 0; j < strOneSizeArry.Length; j++ )
					{
						if ( string.IsNullOrEmpty( strOneSizeArry[j] ) )
						{
							BLog.E( "analysis consume data fail error 3 with id: " + iId );
							continue;
						}
						// 单个解析个人 或 联盟
						string[] strOneArry = strOneSizeArry[j].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

						//使用数组保存道具数量 奖励数量
						if ( strOneArry == null || strOneArry.Length != 2 )
						{
							BLog.E( "analysis consume data fail error 4 with id: " + iId );
							continue;
						}
						ItemNeed itemNeed = new ItemNeed();
						itemNeed.nItemDataID = int.Parse( strOneArry[0] );
						itemNeed.nNumber = int.Parse( strOneArry[1] );
						if ( aItemNeeds == null )
						{
							aItemNeeds = new List<ItemNeed>();
						}
						aItemNeeds.Add( itemNeed );
					}

					// Dictionary.Add throws if the same key appears in two groups.
					if ( aItemNeeds != null && aItemNeeds.Count > 0 )
					{
						m_dicContinuityReward.Add( nRewardKey, aItemNeeds );
					}
				}
			}

			return m_dicContinuityReward;
		}

        public List<UnionWarMarkConfigInfo> UnionWarMarkConfigInfos
        {
            get
            {
                // The converter returns a list even for a null or empty string, so after the first
                // read this value is never parsed again.
                if (aUnionWarMarkConfigInfos == null)
                {
                    object _Obj = null;
                    // Conversion runs here rather than at load, so the TxtData and SourceData
                    // tables it reads only need to exist by the first access.
                    new UnionWarMarkConfigConvertProperty().To(unionleadermark, out _Obj);
                    aUnionWarMarkConfigInfos = _Obj as List<UnionWarMarkConfigInfo>;
                }
                return aUnionWarMarkConfigInfos;
            }
        }

        public List<UnionWarMedalInfo> UnionWarMedalConfigInfos
        {
            get
            {
                if (aUnionWarMedalConfigInfos == null)
                {
                    object _Obj = null;
                    new UnionWarMedalConfigConvertProperty().To(unioninstructions, out _Obj);
                    aUnionWarMedalConfigInfos = _Obj as List<UnionWarMedalInfo>;
                }
                return aUnionWarMedalConfigInfos;
            }
        }

        public class UnionWarMarkConfigConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To( object _Val, out object _Obj )
            {
                _Obj = null;

                string sString = _Val as string;
				List<UnionWarMarkConfigInfo> aList = new List<UnionWarMarkConfigInfo>();

                if ( sString != null )
                {
                    string[] strOneSizeArry = sString.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach ( string sOneSize in strOneSizeArry )
                    {
                        // Each entry needs at least three ':' parts: the second is a text id and
                        // the third an image id, the reverse of the field order in
                        // UnionWarMarkConfigInfo.
                        string[] strOneArray = sOneSize.Split( ":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );

						UnionWarMarkConfigInfo cfg = new UnionWarMarkConfigInfo();
						cfg.nMarkIndex = int.Parse( strOneArray[0] );
						// Dict is indexed directly, so an id missing from the TxtData or
						// SourceData table makes this line throw rather than skip the entry.
						cfg.aMarkDesc = AData<TxtData>.Dict[int.Parse(strOneArray[1])];
						cfg.aMarkImg = AData<SourceData>.Dict[int.Parse(strOneArray[2])];
						aList.Add( cfg );
					}
                }

                _Obj = aList;
            }
        }

        public class UnionWarMedalConfigConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To( object _Val, out object _Obj )
            {
                _Obj = null;

                string sString = _Val as string;
				List<UnionWarMedalInfo> aList = new List<UnionWarMedalInfo>();

                if ( sString != null )
                {
                    // Medals are separated by ';' and their three ids by ',', the opposite of the
                    // separators in the mark list.
                    string[] strOneSizeArry = sString.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach ( string sOneSize in strOneSizeArry )
                    {
                        string[] strOneArray = sOneSize.Split( ",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );
						UnionWarMedalInfo info = new UnionWarMedalInfo();
						// The order is image, name, description, and all three ids must exist in
						// their tables.
						info.aMedalImg = AData<SourceData>.Dict[int.Parse(strOneArray[0])];
						info.aMedalName = AData<TxtData>.Dict[int.Parse(strOneArray[1])];
						info.aMedalDesc = AData<TxtData>.Dict[int.Parse(strOneArray[2])];
						aList.Add( info );
					}
                }

				_Obj = aList;
            }
        }


		private static UnionWarConfigData _configData;

		public static UnionWarConfigData GetData()
		{
			// The row is fetched from Dict once and kept; if the id is absent, the field stays
			// null and the lookup is tried again on the next call.
			if ( _configData == null )
			{
				Dict.TryGetValue( 75000123, out _configData );
				return _configData;
			}
			return _configData;
		}
	}
}
