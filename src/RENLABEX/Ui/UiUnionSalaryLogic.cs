/*
 * Backs the union salary pop-up. It works out the union's weekly activity target, the rating
 * earned against it, the points still needed for the next rating, and the salary items for the
 * player's job. GetTotalWeekLiveness feeds both GetUnionRating and GetNextRatingPoint.
 * GetSalaryAwards uses the rating to pick the job's awards, then merges in the warehouse building
 * bonus. All values are read fresh from config tables and playerUnionInfo on every call.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiUnionSalaryLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionSalaryLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public const string const_strUnionSalaryWindowPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_WagesWindow.prefab";

        public const string const_strUnionSalaryAwardPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        public override void Open()
        {
            if (IsShowing)
                return;

            AddNeedResources(const_strUnionSalaryWindowPath, TUiResourceType.EUi);
            AddNeedResources(const_strUnionSalaryAwardPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OpenHelpScene()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionSalary);
        }

        public int GetTotalWeekLiveness()
        {
            // Returns -1 when playerUnionInfo is null, because unionAD then stays null. It also
            // returns -1, after logging an error, when the union level has no
            // UnionActiveRatingData entry.
            int liveness = -1;

            UnionActiveRatingData unionAD = null;
            //等级活动数据
            if (m_iMoudlePlay.LogicUnion.playerUnionInfo != null && 
                !LiteExtra.AData<UnionActiveRatingData>.Dict.TryGetValue(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionLvl, out unionAD))
            {
                LiteCommon.BLog.E("未找到等级对应数据 ： Level  " + m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionLvl);
                return liveness;
            }

            if (unionAD == null)
            {
                return liveness;
            }

            int createTime = m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionCreateTime;
            //大于一周
            if (m_iMoudlePlay.Master.CurServerTime - createTime > 60 * 60 * 24 * 7)
            {
                liveness = unionAD.GetTotalActivity();
            }
            else
            {
                liveness = unionAD.GetActivityByWeek(GetDayOfWeek(createTime));
            }

            return liveness;
        }

        public E_UnionRating GetUnionRating()
        {
            // Takes this week's activity over the target, rounded to two decimals, so 450 of 600
            // gives 0.75. The first grade whose Percent is at most that ratio wins, so the list
            // order decides the rating, and None is returned if nothing matches. A target of -1
            // makes the ratio negative. A target of 0 gives infinity, which matches the first
            // grade, or NaN when activity is also 0, which matches none.
            float intergral = (float)Math.Round(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionWeekActiveNum/(float)GetTotalWeekLiveness(), 2);

            int count = UnionConfigData.GetData().GetGradeIntergral.Count;
            for (int i = 0; i < count; i++)
            {
                UnionGrade grade = UnionConfigData.GetData().GetGradeIntergral[i];
                if (intergral >= grade.Percent )
                {
                    return (E_UnionRating)grade.Level;
                }
            }
            return E_UnionRating.None;
        }
         
        public int GetNextRatingPoint(int currentRating)
        {
            // Rating 1 has no next rating. For any other rating, the next one is the grade whose
            // Level is one lower.
            if (currentRating==1)
            {
                return -1;
            }
            int count = UnionConfigData.GetData().GetGradeIntergral.Count;
            for (int i = 0; i < count; i++)
            {
                UnionGrade grade = UnionConfigData.GetData().GetGradeIntergral[i];

                if (currentRating-1 == grade.Level)
                    return (int)(grade.Percent * GetTotalWeekLiveness() -m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionWeekActiveNum);
            }
            return -1;
        }

        private List<ItemNeed> ltAwardItems;
        /// <summary>
        /// The same list instance is cleared and refilled on every call, so a list returned earlier
        /// changes as well.
        /// </summary>
        public List<ItemNeed> GetSalaryAwards()
        {
            if (ltAwardItems == null)
            {
                ltAwardItems = new List<ItemNeed>();
            }
            else
            {
                ltAwardItems.Clear();
            }

            Dictionary<int, UnionSalary> allUnionSalaryList = UnionConfigData.GetData().GetUnionSalaryByJob((E_UnionPositionType)m_iMoudlePlay.LogicUnion.playerUnionInfo.PlayerJob);
            E_UnionRating rating = GetUnionRating();
            if (allUnionSalaryList.ContainsKey((int)rating))
            {
                SalaryItemDetail[] awards = allUnionSalaryList[(int)rating].Awards;
                for (int i = 0; i < awards.Length; i++)
                {
                    // Job awards pass through GetItemStandardValue. The warehouse bonus below is
                    // added with its raw Num instead.
                    int standardValue = MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Weight, awards[i].ItemId, awards[i].Num);
                    ItemNeed value = new ItemNeed(awards[i].ItemId, standardValue);
                    ltAwardItems.Add(value);
                }
            }
            //仓库加成
            var dict = UnionConfigData.GetData().SalaryPlus;
            //仓库建筑等级
            var building = m_iMoudlePlay.LogicUnion.GetUnionBuildingInfoByBulidType(UnionBulidType.Warehouse);
            if ( building!= null && dict.ContainsKey(building.BuildingLevel))
            {
                var plusAwards = dict[building.BuildingLevel].Awards;                
                for (int i = 0; i < plusAwards.Length; i++)
                {
                    bool bIsNew = true;
                    // A bonus item whose id is already listed adds to that entry. For example, a
                    // base count of 100 plus a bonus Num of 20 for the same id leaves a single
                    // entry of 120.
                    for (int j = 0; j < ltAwardItems.Count; j++)//已有道具数量增加
                    {
                        if (ltAwardItems[j].nItemDataID == plusAwards[i].ItemId)
                        {
                            ltAwardItems[j].nNumber += plusAwards[i].Num;
                            bIsNew = false;
                            break;
                        }
                    }
                    if (bIsNew)//不存在，创建道具
                    {
                        ItemNeed value = new ItemNeed(plusAwards[i].ItemId, plusAwards[i].Num);
                        ltAwardItems.Add(value);
                    }
                }
            }
            return ltAwardItems;
        }

        int GetDayOfWeek(int time)
        {
            DateTime date = CTools.ConvertIntDateTime(time);
            // Maps Monday through Saturday to 1 to 6, using the number the "d" format gives for
            // the enum. Sunday's 0 is replaced by 7.
            if (date.DayOfWeek == DayOfWeek.Sunday)
            {
                return 7;
            }
            return Convert.ToInt32(date.DayOfWeek.ToString("d"));
        }
    }
}
