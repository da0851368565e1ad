/*
 * Maps each row of the eightbox table to a sort id, a reward box id and a box count.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	
	
	[CSVData("eightbox", true)]
	public class WelfareEightDayData : LiteExtra.AData<WelfareEightDayData>
	{
		// 排序ID
		[ADataAttribute.ParamProperty("id")]public	int nID = 0;
		
		// 宝箱ID
		[ADataAttribute.ParamProperty("rewards")]public	int AwardId = 0;
		
		// 宝箱数ID
		[ADataAttribute.ParamProperty("number")]public	int Num = 0;
	}
}
