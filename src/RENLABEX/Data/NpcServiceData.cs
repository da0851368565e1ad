/*
 * Describes an NPC service row and the small types that its converters build. NpcServiceData reads
 * its type column as an NpcServiceType, keeps service time and date windows as unparsed pairs of
 * open and end strings, and turns job_level text into pairs of id and level. The name text comes
 * from CTools.GetTextByStrID on each read of nName.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	/// <summary>
	/// An interest id and level pair parsed from job_level; a field stays 0 when its text is not
	/// numeric.
	/// </summary>
	public class NpcServerInteretInfo
	{
		public int nInterestId;
		public int nInterestLevel;
	}

	[CSVDataAttribute("npcservice")]
	public class NpcServiceData : AData<NpcServiceData>
	{
		[ParamProperty("type")][ServiceTypeConvertProperty]public NpcServiceType nType;
		[ParamProperty("service_name")]public int service_name;
		[ParamProperty("time_limit")]public int checktime;
        
		[ParamProperty("service_time")][ConvertTimeRangeCondition]public ServiveTimeOrDataLimit[] service_time;
		[ParamProperty("service_week")][ADataAttribute.ConvertIntArrayProperty]public int[]                  service_week;
		[ParamProperty("service_date")][ConvertTimeRangeCondition]public ServiveTimeOrDataLimit[]            service_date;


        [ParamProperty("union_level_limit")] public int unionLevel_Limit;

		[ParamProperty("para1")]public string para1;
		[ParamProperty("para2")]public string para2;
		[ParamProperty("para3")]public string para3;
        [ParamProperty("para4")]public string para4;
        [ParamProperty("para5")]public string para5;
        [ParamProperty("para6")]public int para6;
        [ParamProperty("para7")]public int para7;
        [ParamProperty("para8")]public float para8;
        
        [ParamProperty("job_level")][ConvertNpcSeriveInterestInfoProperty]public NpcServerInteretInfo[] arrJobLevelInfos;

        public string nName
        {
            get
            {
                return CTools.GetTextByStrID(service_name);
            }
        }

        /// <summary>
        /// Only a time_limit of exactly 1 counts as true.
        /// </summary>
        public bool CheckTime {
            get{
                return checktime==1;
            }
        }

        /// <summary>
        /// Casts the parsed integer straight to NpcServiceType without a range check; non-numeric
        /// text throws from int.Parse.
        /// </summary>
        public class ServiceTypeConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                int iId = int.Parse(_Val as string);
                NpcServiceType eMNpcServiceType= (NpcServiceType)iId;
                _Obj = eMNpcServiceType;
            }
        }

        public class ConvertNpcSeriveInterestInfoProperty : ADataAttribute.AConvertProperty
        {
            
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                
                if (!(_Val is string))
                {
                    return;
                }
                // Reads "id:level" pairs separated by commas; for example "5:2,7:1" gives (5, 2)
                // and (7, 1). An entry with fewer than two parts leaves a null slot. An entry with
                // a non-numeric id is still stored, with both fields 0, and a non-numeric level
                // keeps only the id.
                string[] ss = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                NpcServerInteretInfo[] aRes = new NpcServerInteretInfo[ss.Length];
                for (int i = 0; i < ss.Length; i++)
                {
                    string[] sub = ss[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int nTemp = 0;
                    if (sub != null && sub.Length >= 2)
                    {
                        NpcServerInteretInfo aInfo = new NpcServerInteretInfo();
                        if (int.TryParse(sub[0], out nTemp))
                        {
                            aInfo.nInterestId = int.Parse(sub[0]);

                            if (int.TryParse(sub[1], out nTemp))
                            {
                                aInfo.nInterestLevel = int.Parse(sub[1]);
                            }
                        }

                        aRes[i] = aInfo;
                    }
                }

                _Obj = aRes;
            }
        }

		public class ServiveTimeOrDataLimit
		{
			public string strOpenTime;
			public string strEndTime;
		}
		/// <summary>
		/// A value of "0" gives null, meaning no window. Otherwise windows are split on semicolons,
		/// and each needs exactly two comma-separated parts; for example "10:00,12:00;18:00,20:00"
		/// gives two windows. A window with any other number of parts leaves a null element, and
		/// the time strings are stored without being parsed.
		/// </summary>
		public class ConvertTimeRangeCondition : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string iId = _Val as string;
                if (iId == "0")
                {
                    return;
                }
                string[] timeRi = iId.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                ServiveTimeOrDataLimit[] timeDateArray = new ServiveTimeOrDataLimit[timeRi.Length];
                for (int i = 0; i < timeRi.Length; i++)
                {
                    string[] detailTime = timeRi[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (detailTime != null && detailTime.Length == 2)
                    {
                        timeDateArray[i] = new ServiveTimeOrDataLimit();
                        timeDateArray[i].strOpenTime = detailTime[0];
                        timeDateArray[i].strEndTime = detailTime[1];

                    }
                }
                _Obj = timeDateArray;
            }
        }
	}

	}
