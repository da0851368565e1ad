/*
 * Describes a follow pet and resolves its scene prefab path. It picks the low or high model id
 * from the current graphics setting and looks that id up in the SourceData table.
 */
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;
using RENLABEX.Engine;


namespace RENLABEX.Data
{
	[CSVData("followpet")]
	public class FollowPetData : AData<FollowPetData>
	{
		//宠物名字id
		[ParamProperty("name_id")]
		public int name_id;
		//低配模型
		[ParamProperty("mod_low_id")]
		public int mod_low_id;
		//高配模型
		[ParamProperty("mod_high_id")]
		public int mod_high_id;
		//物品id
		[ParamProperty("item_id")]
		public int item_id;
		//模型大小
		[ParamProperty("mod_size"), ConvertFloatArry]
		public float[] arrMod_size;


        /// <summary>
        /// 获取跟宠场景预制模型路径
        /// </summary>
        public string GetFollowPetScenePetPath()
        {
            int nModeltID = this.mod_low_id;
            // Only the Best graphics type uses mod_high_id; every other setting uses mod_low_id.
            if (PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.Best)
            {
                nModeltID = this.mod_high_id;
            }
            SourceData sourceData = null;
            if (AData<SourceData>.Dict.TryGetValue(nModeltID, out sourceData))
            {
                return sourceData.SourcePath;
            }
            // An empty string means the chosen model id has no SourceData entry.
            return "";
        }

	}
}
