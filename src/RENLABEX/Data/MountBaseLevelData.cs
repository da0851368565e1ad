/*
 * Holds one row of mount-base level settings: plain numeric fields come from their ParamProperty
 * keys, and four array fields get their raw text turned into objects by the nested converter
 * classes. Every converter follows the same path: it gives null unless the value is a string,
 * splits that string on commas into entries, splits each entry on a colon, and fills a typed array
 * from the first two parts. The array is sized by the entry count before parsing, so an entry
 * without a second part leaves a null element at its index instead of being dropped. The shop_id
 * column goes through ConvertIntArry instead.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	[CSVDataAttribute("mountbase_level")]
	public class MountBaseLevelData : AData<MountBaseLevelData>
	{
		[ParamProperty("level")]public int level;
		[ParamProperty("need_exp")]public int need_exp;
		[ParamProperty("get_exp")]public int get_exp;
		/// <summary>
		/// The text is itemId:count pairs separated by commas; for example "1001:5,1002:3" becomes
		/// two LevelUpCost objects, (1001, 5) and (1002, 3).
		/// </summary>
		[ParamProperty("levelup_cost")][ConvertMountLevelUpCostProperty]public LevelUpCost[] arrLevelup_cost;
		/// <summary>
		/// Pairs are level:rate with a fractional rate; for example "3:0.25" gives nCurLevel 3 and
		/// floCurCritcal 0.25.
		/// </summary>
		[ParamProperty("levelup_critcal")][ConvertMountLevelUpCritcalProperty]public LevelUpCritcal[] arrLevelup_critcal;
		[ParamProperty("levelup_success")]public float levelup_success;
		/// <summary>
		/// Pairs are propId:value, and both parts are integers.
		/// </summary>
		[ParamProperty("levelup_prop")][ConvertMountLevelUpPropProperty]public LevelUpProp[] arrLevelup_prop;
		[ParamProperty("grade")]public int grade;
		/// <summary>
		/// Pairs are itemId:amount, read into nItemId and nMoneyNum.
		/// </summary>
		[ParamProperty("levelup_moneycost")][ConvertMountLevelUpMoneyCostProperty]public LevelMoneyCost[] arrLevelMoneyCost;
		[ParamProperty("shop_id")][ConvertIntArry]public int[] arrCostShopId;
		public class LevelUpCost
		{
		  public int nItemId;
		  public int nCount;
		}
		public class LevelUpCritcal
		{
		   public int nCurLevel;
		   public float floCurCritcal;
           /// <summary>
           /// Scales the fractional rate to a whole percentage. Convert.ToInt32 rounds to the
           /// nearest integer and sends ties to the even one, so 0.25 gives 25 and 0.125 gives 12,
           /// because 12.5 rounds to the even 12.
           /// </summary>
           public int nCurCritcal
           {
			  get
			  {
                  return Convert.ToInt32(floCurCritcal*100);
			  } 
		   }  
		}
		public class LevelUpProp
		{
			public int nPropId;
			public int nPropValue;
		}
		public class LevelMoneyCost
		{
			public int nItemId;
		    public int nMoneyNum;
		}

		public class ConvertMountLevelUpCostProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                // RemoveEmptyEntries drops the blanks left by doubled or trailing commas, so
                // "1:2,,3:4," yields two entries, not four. An empty string yields a zero-length
                // array, not null.
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                LevelUpCost[] LevelUpCosts = new LevelUpCost[rawStrArry.Length];
                for (int i = 0; i < LevelUpCosts.Length; i++)
                {
                    string[] tempStrArry = rawStrArry[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // An entry without a second colon-separated part is skipped, which leaves null
                    // in that slot, so readers of arrLevelup_cost must check each element for
                    // null. A non-numeric part makes int.Parse throw a FormatException, and that
                    // exception leaves the converter.
                    if (tempStrArry.Length >= 2)
                    {
                        LevelUpCosts[i] = new LevelUpCost();
                        LevelUpCosts[i].nItemId = int.Parse(tempStrArry[0]);
                        LevelUpCosts[i].nCount = int.Parse(tempStrArry[1]);
                    }
                }
                _Obj = LevelUpCosts;
            }
        }
		public class ConvertMountLevelUpCritcalProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Uses the same comma and colon layout as the cost converter; only the second part
                // is parsed as a float.
                LevelUpCritcal[] LevelUpCosts = new LevelUpCritcal[rawStrArry.Length];
                for (int i = 0; i < LevelUpCosts.Length; i++)
                {
					
					if (string.IsNullOrEmpty(rawStrArry[i]))
					{
						continue;
					}
                    string[] tempStrArry = rawStrArry[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (tempStrArry.Length >= 2)
                    {
                        LevelUpCosts[i] = new LevelUpCritcal();
                        LevelUpCosts[i].nCurLevel = int.Parse(tempStrArry[0]);
                        // float.Parse uses the invariant culture, so "0.25" parses the same
                        // regardless of the device's decimal separator.
                        LevelUpCosts[i].floCurCritcal = float.Parse(tempStrArry[1], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                _Obj = LevelUpCosts;
            }
        }
		public class ConvertMountLevelUpPropProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                LevelUpProp[] LevelUpProps = new LevelUpProp[rawStrArry.Length];
                
                
                for (int i = 0; i < LevelUpProps.Length; i++)
                {
                    string[] tempStrArry = rawStrArry[i].Split(":".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                    if (tempStrArry.Length >= 2)
                    {
						LevelUpProps[i] = new LevelUpProp();
						LevelUpProps[i].nPropId = int.Parse(tempStrArry[0]);
						LevelUpProps[i].nPropValue = int.Parse(tempStrArry[1]);
                    }
                }
                _Obj = LevelUpProps;
            }
        }
		public class ConvertMountLevelUpMoneyCostProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Uses the same layout as the cost converter and fills nItemId and nMoneyNum.
                LevelMoneyCost[] LevelMoneyCosts = new LevelMoneyCost[rawStrArry.Length];
                for (int i = 0; i < LevelMoneyCosts.Length; i++)
                {
                    string[] tempStrArry = rawStrArry[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (tempStrArry.Length >= 2)
                    {
                        LevelMoneyCosts[i] = new LevelMoneyCost();
                        LevelMoneyCosts[i].nItemId = int.Parse(tempStrArry[0]);
                        LevelMoneyCosts[i].nMoneyNum = int.Parse(tempStrArry[1]);
                    }
                }
                _Obj = LevelMoneyCosts;
            }
        }

	}
}
