/*
 * Each row names a privilege type with up to seven parameters and applies it to every game ID and
 * every channel ID listed in its comma-separated columns. GetPrivilegeData builds a static index
 * on its first call by expanding each row over all of its game and channel pairs, and answers that
 * call and every later one from the index. Because the index is built only once, rows loaded after
 * the first call are never seen.
 */
using System.Collections.Generic;
using RENLABEX;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Data
{
    [CSVData("channel_privileges", true)]
    public class ChannelPrivilegesData : AData<ChannelPrivilegesData>
    {
		[ADataAttribute.ParamProperty("channel_id")]
		[ConvertStringArr(',')]
		public string[] channel_id;

		[ADataAttribute.ParamProperty("game_id")]
		[ConvertStringArr(',')]
		public string[] game_id;

		[ADataAttribute.ParamProperty("type")]
		public int type;

		[ADataAttribute.ParamProperty("parameter1")]
		public int param1;

		[ADataAttribute.ParamProperty("parameter2")]
		public int param2;

		[ADataAttribute.ParamProperty("parameter3")]
		public int param3;

		[ADataAttribute.ParamProperty("parameter4")]
		public string param4;

		[ADataAttribute.ParamProperty("parameter5")]
		public string param5;

		[ADataAttribute.ParamProperty("parameter6")]
		public string param6;

		[ADataAttribute.ParamProperty("parameter7")]
		public string param7;

	    /// <summary>
	    /// The index is keyed by game ID first, then channel ID, then privilege type.
	    /// </summary>
	    private static Dictionary<string, Dictionary<string, Dictionary<int, ChannelPrivilegesData>>> staticDic;
	    /// <summary>
	    /// The channel comes before the game ID in the arguments, but the lookup uses the game ID
	    /// first. The method returns null when there is no match.
	    /// </summary>
	    public static ChannelPrivilegesData GetPrivilegeData(string channel, string gid, int type)
	    {
			if (staticDic == null)
		    {
				staticDic = new Dictionary<string, Dictionary<string, Dictionary<int, ChannelPrivilegesData>>>();
				foreach (var pair in AData<ChannelPrivilegesData>.Dict)
				{
					var data = pair.Value;
					// Each row is added once for every pair of its game and channel IDs. For
					// example, game_id {"g1","g2"} with channel_id {"c1"} puts the row under g1/c1
					// and under g2/c1. Both arrays must be set for the loop to run.
					for (int i = 0; i < data.game_id.Length; ++i)
					{
						string curGameID = data.game_id[i];
						for (int j = 0; j < data.channel_id.Length; ++j)
						{
							string curChannelID = data.channel_id[j];

							Dictionary<string, Dictionary<int, ChannelPrivilegesData>> channelDic = null;
							if (!staticDic.TryGetValue(curGameID, out channelDic))
							{
								channelDic = new Dictionary<string, Dictionary<int, ChannelPrivilegesData>>();
								staticDic.Add(curGameID, channelDic);
							}
							Dictionary<int, ChannelPrivilegesData> typeDic = null;
							if (!channelDic.TryGetValue(curChannelID, out typeDic))
							{
								typeDic = new Dictionary<int, ChannelPrivilegesData>();
								channelDic.Add(curChannelID, typeDic);
							}

							// When two rows share the same game, channel and type, the first one
							// enumerated is kept and the later ones are skipped; the duplicate is
							// logged only when running in the Editor.
							if (typeDic.ContainsKey(data.type))
							{
								if (Application.isEditor)
								{
									BLog.E(null, "[ChannelPrivilegesData]重复的特权type = " + data.type + ",id = " + data.iId + ", channel_id = " + curChannelID);
								}
								continue;
							}
							typeDic.Add(data.type, data);
						}
					}

			    }
			}

	        ChannelPrivilegesData ret = null;

			Dictionary<string, Dictionary<int, ChannelPrivilegesData>> channelDic2 = null;
			Dictionary<int, ChannelPrivilegesData> typeDic2 = null;
			// The lookup fails cleanly, leaving ret null, when the game, the channel or the type
			// is missing at any level.
			if (staticDic.TryGetValue(gid, out channelDic2) && channelDic2.TryGetValue(channel,out typeDic2))
		    {
				typeDic2.TryGetValue(type, out ret);
			}

	        return ret;
	    }



    }
}
