/*
 * Holds one configuration row, reached through Get, with column-tagged dictionaries, an int array
 * and a URL string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
namespace RENLABEX.Data
{
	[System.Serializable]
	[CSVData("gameconfig_kr", true)]
	public class GameConfigKRData : AData<GameConfigKRData>
	{


        private static GameConfigKRData aData;
        /// <summary>
        /// Looks up row 99002001 while the cached static is null and keeps it once found; a missing
        /// row returns null and is looked up again on the next call.
        /// </summary>
        public static GameConfigKRData Get()
        {
            if (null == aData)
            {
                AData<GameConfigKRData>.Dict.TryGetValue(99002001, out aData);
            }
            return aData;
        }

		[ADataAttribute.ParamProperty("telephone_pic")]
		[ConvertIntIntDic]
		public Dictionary<int, int> dicTelephonePic;



        [ADataAttribute.ParamProperty("sdk_push_level")]
        [ConvertIntArry]
        public int[] arrOpenGradeLevel;

        [ADataAttribute.ParamProperty("show_currency")]
        [ConvertIntStringDic]
        public Dictionary<int, string> dicShowCurrency;

        [ADataAttribute.ParamProperty("sdk_url")]
        public string sdk_url;





    }
}
