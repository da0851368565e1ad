/*
 * Maps a friendship favor value to its current and next title using the friends_value rows, where
 * exp is the favor threshold for each title.
 */
using LiteExtra;

namespace RENLABEX.Data
{
	/// <summary>
	/// 好友度数据
	/// </summary>
	[CSVData("friends_value", true)]
	public class FriendShipData : AData<FriendShipData>
	{
		[ADataAttribute.ParamProperty("id")]
		public int m_id;

		[ADataAttribute.ParamProperty("friend_title")]
		public int friend_title;

		[ADataAttribute.ParamProperty("exp")]
		public int value_friend; 

		[ADataAttribute.ParamProperty("function_name")]
		public int function_name;
        /// <summary>
        /// 获取好友数据
        /// </summary>
        /// <param name="_friendFavor"></param>
        /// <param name="curShipName"></param>
        /// <param name="nextShipName"></param>
        /// <param name="ShowTotal"></param>
        /// <returns></returns>
        public static int GetTheFriendShipInfo(int _friendFavor, ref string curShipName, ref string nextShipName, ref int ShowTotal)
        {
            FriendShipData curData = null;
            FriendShipData nextData = null;
            var itor = AData<FriendShipData>.Dict.GetEnumerator();
            while (itor.MoveNext())
            {
                if (_friendFavor >= itor.Current.Value.value_friend)
                {
                    curData = itor.Current.Value;
                }
                if (_friendFavor < itor.Current.Value.value_friend)
                {
                    nextData = itor.Current.Value;
                    break;
                }
            }           
            TxtData curShipTxtData;
            if (curData != null && AData<TxtData>.Dict.TryGetValue(curData.friend_title, out curShipTxtData))
                curShipName = curShipTxtData.Txt;
            if (nextData != null)
            {
                TxtData nextShipTxtData;
                if (AData<TxtData>.Dict.TryGetValue(nextData.friend_title, out nextShipTxtData))
                    nextShipName = nextShipTxtData.Txt;
                ShowTotal = nextData.value_friend;
            }
            else
            {
                nextShipName = "";
                ShowTotal = -1;
            }
            return _friendFavor;
        }
	}
}
