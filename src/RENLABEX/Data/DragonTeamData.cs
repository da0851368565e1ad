/*
 * Row type for the bigteamconfig table, with one row per team level. Each row holds the level's
 * experience, a flag for the unlocked function, a privilege list and glory values.
 * GetDragonTeamDataByLevel maps a level to a row id by adding a fixed base, and LtTeamPrivilege
 * parses the privilege string when first read.
 */
using System;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [LiteExtra.CSVData("bigteamconfig")]
    public class DragonTeamData : LiteExtra.AData<DragonTeamData>
    {
        /// <summary>
        /// 开启等级
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("team_level")]
        public int nLevel;
        /// <summary>
        /// 升级经验
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("team_exp")]
        public int nExp;

        /// <summary>
        /// 寻龙团当前等级解锁功能 0非功能开启，1寻龙任务等级开启
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("team_function")]
        public int nteam_function;
        /// <summary>
        /// 寻龙5人特权
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("privilege_data")]
        public string team_privilege;

        /// <summary>
        /// 获得战绩X无战败
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("win_glorynum_every")]
        [ConvertIntArry]
        public int[] win_glorynum_every;

        private List<int> _ltTeamPrivilege = null;
        /// <summary>
        /// Parses team_privilege once and skips entries that are not numeric, so "3,5,x" gives [3,
        /// 5]. An empty or null string leaves the result null, and the check then repeats on each
        /// read.
        /// </summary>
        public List<int> LtTeamPrivilege
        {
            get
            {
                if(_ltTeamPrivilege == null && !string.IsNullOrEmpty(team_privilege))
                {
                    _ltTeamPrivilege = new List<int>();
                    var items = team_privilege.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int tempId = 0;
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (int.TryParse(items[i], out tempId))
                        {
                            _ltTeamPrivilege.Add(tempId);
                        }
                    }
                }
                return _ltTeamPrivilege;
            }
        }

        private static int nDragonTeamDataFirstId = 65000000;
        /// <summary>
        /// Row ids are the base plus the level, so level 3 looks up 65000003. A missing row logs an
        /// error and returns null.
        /// </summary>
        public static DragonTeamData GetDragonTeamDataByLevel(int nLevel)
        {
            int id = nDragonTeamDataFirstId + nLevel;
            DragonTeamData pData = null;
            if (!AData<DragonTeamData>.Dict.TryGetValue(id, out pData))
            {
                LiteCommon.BLog.E("寻龙团等级" + id +"没有数据");
            }
            return pData;
        }
    }
}
