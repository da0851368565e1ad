/*
 * Holds one row of activity settings read from a CSV table, with attributes mapping named columns
 * onto fields and converting array and id-value columns. Get returns the row stored under one
 * fixed id.
 */
using System;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
	[CSVDataAttribute("activity_config2", true)]
	[Serializable]
	public class ActivityConfigData : AData<ActivityConfigData>
	{
        private static ActivityConfigData aData = null;

        public static ActivityConfigData Get()
        {
            // A failed lookup leaves aData null, so each later call looks again instead of caching
            // the miss.
            if (aData == null)
            {
                Dict.TryGetValue(99001001, out aData);
            }
            return aData;
        }

		[ADataAttribute.ParamProperty("telephone_npc_library")]
		public string telephone_npc_library = "";
		[ADataAttribute.ParamProperty("mail_npc_library")]
		public string mail_npc_library = "";
		[ADataAttribute.ParamProperty("seven_goals_aging")]
		[ConvertIntArry]
		public int[] seven_goals_aging;
		[ADataAttribute.ParamProperty("seven_big_award")]
		[ConvertIdAndIntValue]
		public List<IdAndIntValue> seven_big_award;
	}
}
