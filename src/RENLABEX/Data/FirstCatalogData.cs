/*
 * Plain data holders for jump targets, function and activity unlock conditions, and activity time
 * and date windows. They carry no logic, so parsing, defaults and checks are left to the code that
 * fills them.
 */
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
	public class closeJump
	{
		public int	nTextId 	= 0;		//提示的文字ID
		public int	nJumpIndex 	= 0;		//副本跳转id
		public int	nPara1 		= 0;		//扫荡ID
		public int	nPara2 		= 0;		//数量
		public int	nPara3Pos 	= 0;		//解析参数3的比较位置
		public int  nPara4Pos	= 0;		//解析参数4的比较位置
	}

	public class FunctionCondition
	{
		public ActivityOpenCoinsitionType  	nComditionType;  //跳转条件类型
		public int							nPare1 			= 0;									//解析参数1
		public int							nPare2 			= 0;									//解析参数2
		public int 							nPare3 			= 0;									//解析参数3
	}

	public class ActivityCondition
	{
		public int  nTime 			= 0;	//到达解锁开启时间不能参加
		public int 	nTaskId 		= 0;	//解锁活动任务id id为0时不需要解锁
		public int 	nPhysical 		= 0;	//消耗体力 为0时不消耗
		public bool bInTeam 		= false;//是否可以在队伍观察状态进行
		public int 	nItemId 		= 0;	//道具ID
	}

	/// <summary>
	/// Both bounds stay as raw strings, and nothing here parses or validates them.
	/// </summary>
	public class ActivityTimeRange
	{
		public string	strOpenTime;
		public string	strEndTime;
	}

	public class ActivityDateRange
	{
		public string	strOpenDate = null;
		public string	strEndDate 	= null;
	}
}
