/*
 * Maps the signday and signmonth tables. A signday row's award_1 string becomes an array of daily
 * sign-in awards whose day number comes from their position. A signmonth row carries a tier id, a
 * day rank, cumulative awards parsed from "days:awardId:count" triples and supplement prices from
 * their own converter attribute.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System;
	using System.Collections.Generic;
    
    
    [CSVData("signday")]
    public class WelfareSignDayData : LiteExtra.AData<WelfareSignDayData>
    {
        [ADataAttribute.ParamProperty("award_1")]
        [SignDayAwardConvertProperty()]public signDayAward[] Awards = null;
    }
    
    public class signDayAward
    {
        public int dayId;
        public int AwardItemId;
        public int AwardItemNum;
        public int VipLevel;
        public int VipMultiple;
    }
    
    class SignDayAwardConvertProperty : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            // A non-string value leaves the result null.
            if (_Val.GetType() != typeof(string)) { return; }
            // Days are separated by semicolons, each as "itemId:count,vipLevel,multiple". For
            // example, "1001:2,3,2;1002:1,0,1" gives day 1 with item 1001 x2, VIP level 3 and
            // multiple 2, and day 2 with item 1002 x1, VIP level 0 and multiple 1.
            string[] ss = (_Val as string).Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            
            List<signDayAward> l = new List<signDayAward>();
            for (int i = 0; i < ss.Length; i++)
            {
                string[] sss = ss[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                
                signDayAward a = new signDayAward();
                
                string[] _ss = sss[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                a.AwardItemId = int.Parse(_ss[0]);
                a.AwardItemNum = int.Parse(_ss[1]);
                // A day with fewer than three comma parts, or an item without a count, throws and
                // aborts the whole conversion.
                a.VipLevel = int.Parse(sss[1]);
                a.VipMultiple = int.Parse(sss[2]);
                
                // Days are numbered from 1 in entry order. Empty entries are removed by the split
                // first, so they do not use up a day number.
                a.dayId = i + 1;
                l.Add(a);
            }
            _Obj = l.ToArray();
        }
    }
    
    [CSVData("signmonth")]
    public class WelfareSignMonthData : LiteExtra.AData<WelfareSignMonthData>
    {
		// 档次ID
        [ADataAttribute.ParamProperty("id")]public	int nMonthID = 0;
		
		// 签到天数排行
        [ADataAttribute.ParamProperty("day_id")]public	int nDayID = 0;
		
        [ADataAttribute.ParamProperty("month_award")]
        [MonthAwardConvertProperty()]public	MonthAccumulativeAward[] month_award = null;
		
        [ADataAttribute.ParamProperty("add_price")]
        [SupplementPriceConvertProperty()]public	SupplementPrice[] add_price = null;
    }
    
    public class MonthAwardConvertProperty : ADataAttribute.AConvertProperty
    {

        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            string[] ss = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            List<MonthAccumulativeAward> l = new List<MonthAccumulativeAward>();
            for (int i = 0; i < ss.Length; i++)
            {
                // Entries are "days:awardId:count" triples; for example, "7:1001:1,15:1002:2"
                // gives awards at 7 and 15 signed days. An entry with fewer than three parts
                // throws.
                string[] sss = ss[i].Split(':');

                MonthAccumulativeAward a = new MonthAccumulativeAward();

                a.SignDays = int.Parse(sss[0]);
                a.AwardId = int.Parse(sss[1]);
                a.AwardNum = int.Parse(sss[2]);

                l.Add(a);
            }
            _Obj = l.ToArray();
        }
    }
}
