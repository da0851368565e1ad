/*
 * Maps a row of the item_duanzao table to a forging entry: a numeric first-level sort, the
 * equipment IDs it matches, and a second-level subtype held as text.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
	//------------------------------------------------------------------------
	[Serializable]
	[CSVData("item_duanzao",true)]
	public class EquipForgeData : AData<EquipForgeData>
	{
        //常用属性
        [ADataAttribute.ParamProperty("sort")]            //装备打造表一级类型
			public int 			 m_iFirstType;
		[ADataAttribute.ParamProperty("item_ids"), ConvertIntArry]          //装备打造表匹配的装备ID
			public int[]       m_ltEquipId;
		[ADataAttribute.ParamProperty("subtype")]         //装备打造表二级类型
			public string			 m_iSecondType="";
	}
}
