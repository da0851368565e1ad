/*
 * Maps four reward tables, boxworld, boxlevel, boxonline and signaward, whose reward columns all
 * pass through the same converter into arrays of GiftBagAward id and count pairs.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System.Collections.Generic;
	using System;
	
	
	[CSVData("boxworld", true)]
	public class WelfareInstanceGiftBagData : LiteExtra.AData<WelfareInstanceGiftBagData>
	{
		// 境界组ID
		[ADataAttribute.ParamProperty("award_team")]public	int nInstanceGroupId = 0;
		
		// 活动ID
		[ADataAttribute.ParamProperty("worldexplore")]public	int nInstanceId = 0;
		
		// 礼包程度
		[ADataAttribute.ParamProperty("award_online")]
		[AwardLevelOrOnlineConvertProperty()]public	GiftBagAward[] Award = null;
		
		//具体描述
		[ADataAttribute.ParamProperty("txt")]public int nTxt = 0;
	}
	
	[CSVData("boxlevel", true)]
	public class WelfareLevelGiftBagData : LiteExtra.AData<WelfareLevelGiftBagData>
	{
		// 礼包程度
		[ADataAttribute.ParamProperty("award_level")]
		[AwardLevelOrOnlineConvertProperty()]public	GiftBagAward[] Award = null;
	}
	
	[CSVData("boxonline", true)]
	public class WelfareOnlineGiftBagData : LiteExtra.AData<WelfareOnlineGiftBagData>
	{
		// 等级-列表
		[ADataAttribute.ParamProperty("award_online")]
		[AwardLevelOrOnlineConvertProperty()]public	GiftBagAward[] AwardOnline = null;
	}
	
	
	[CSVData("signaward", true)]
	public class WelfareAccumulationSignAwardData : LiteExtra.AData<WelfareAccumulationSignAwardData>
	{
		[ADataAttribute.ParamProperty("award_sign")]
		[AwardLevelOrOnlineConvertProperty()]public	GiftBagAward[] Award = null;
	}
	
	public class GiftBagAward
	{
		public int AwardId;
		public int AwardNum;
	}
	
	public class AwardLevelOrOnlineConvertProperty : ADataAttribute.AConvertProperty
	{
		public override void To( object _Val , out object _Obj )
		{
			_Obj = null;
			// Entries are comma-separated "id:count" pairs: "1001:2,1002:5" gives two awards, and
			// an empty string gives an empty array rather than null.
			string[] ss = ( _Val as string).Split( ",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
			
			List<GiftBagAward> l = new List<GiftBagAward>();
			for (int i = 0; i < ss.Length; i++)
			{
				// The pair is split without dropping empty parts, so an entry with no colon makes
				// sss[1] throw, and a non-numeric part makes int.Parse throw. Parts after the
				// second are ignored.
				string[] sss = ss[i].Split( ':' );
				GiftBagAward a = new GiftBagAward();
				a.AwardId = int.Parse( sss[0] );
				a.AwardNum = int.Parse( sss[1] );
				
				l.Add( a );
			}
			
			_Obj = l.ToArray();
		}
	}
}
