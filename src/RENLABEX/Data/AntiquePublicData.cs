using LiteExtra;
using LiteCommon;

namespace RENLABEX.Data
{
	/// <summary>
	/// 金钱价值类型
	/// </summary>
	public class AntiqueMoneyType
	{
		// GMoney-->1 SMoney-->0
		// 具有价值的金钱类型
		public int nMoney;
		
		// 获取更多X的MESSAGE
		public int nTxtId;
	}

	/// <summary>
	/// 古董的完整度分级
	/// </summary>
	public class AntiqueCompletionType
	{
		/// <summary>
		/// A completion threshold paired with its value; both are set by code that uses it.
		/// </summary>
		public float nCompletion;
		public int nCompletionValue;
	}

	/// <summary>
	/// 古董商店购买NPC的期限
	/// </summary>
	public class AntiqueTradeTerm
	{
		// 对应兴趣表格的所对应的兴趣id
		public int nInterestId;

		// 该兴趣的等级
		public int nInterestLevel;

	}
}
