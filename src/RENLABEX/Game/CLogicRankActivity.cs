/*
 * Keeps the client-side state of a cross-server ranking activity and drives its main-menu entry
 * and windows from server responses. Create registers a handler for message 2812 and Release
 * removes it; SendRequestAPFActivityInfoMsg2811 asks the server, and the answer arrives in
 * HandleSResponseAPFActivityInfoMsg2812. That handler locks or unlocks the entry passed as
 * 79000278, updates EndTime and MyRankIcon, and rebuilds LtRankActivityInfos from the message into
 * CRankActivityInfo, CRankActivityRewardInfo and CRankActivityRankInfo objects. The public query
 * helpers only read that stored list or the game config dictionaries, so they return empty, null,
 * false or 0 until a response that shows the activity has been handled.
 */
using LiteExtra;
using System;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// 冲榜活动
    /// </summary>
    public class CLogicRankActivity : CLogicBase
    {
        /// <summary>
        /// Set once by the constructor; it supplies Master for the server time and network channel,
        /// LogicUi for the main-menu entries, and is handed to both window logic objects.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Both window logic fields stay null until their property is first read, which then
        /// creates the instance.
        /// </summary>
        private UiRankActivityMainLogic m_UiRankActivityMainLogic;
        private UiRankActivityRankLogic m_UiRankActivityRankLogic;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 主题刷新倒计时回调
        /// </summary>
        public Action EventRefreshTimeDown;

        public CLogicRankActivity(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 跨服冲榜活动信息列表
        /// </summary>
        public List<CRankActivityInfo> LtRankActivityInfos { get; private set; }

        /// <summary>
        /// 当前榜单
        /// </summary>
        public int CurActivityRankType{ get; private set; }

        /// <summary>
        /// 是否打开ui
        /// </summary>
        public bool m_bOpenDesigner { get; private set; }

        /// <summary>
        /// 一起结束时间
        /// </summary>
        public int EndTime { get; private set; }

        /// <summary>
        /// 当前最好的 排名
        /// </summary>
        public int MyRankIcon { get; private set; }

        /// <summary>
        /// Lazy getter: the first read creates the window logic, so any later read, including those
        /// in ReconnectSuccess and the response handler, gets the same non-null instance.
        /// </summary>
        public UiRankActivityMainLogic CUiRankActivityMainLogic
        {
            get
            {
                if (m_UiRankActivityMainLogic == null)
                {
                    m_UiRankActivityMainLogic = new UiRankActivityMainLogic(MoudlePlay);
                }

                return m_UiRankActivityMainLogic;
            }
        }

        public UiRankActivityRankLogic CUiRankActivityRankLogic
        {
            get
            {
                if (m_UiRankActivityRankLogic == null)
                {
                    m_UiRankActivityRankLogic = new UiRankActivityRankLogic(MoudlePlay);
                }

                return m_UiRankActivityRankLogic;
            }
        }

        /// <summary>
        /// The handler is bound to message id 2812 here; Release must pass the same id and method
        /// to remove it, or responses keep arriving after release.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<message.SResponseAPFActivityInfoMsg2812>(
                2812, HandleSResponseAPFActivityInfoMsg2812);
            CurActivityRankType = 0;
            m_bOpenDesigner = false;
            base.Create();
        }

        /// <summary>
        /// Unregisters with the same id and delegate used in Create, then drops the stored activity
        /// list so the query helpers go back to their empty results.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SResponseAPFActivityInfoMsg2812>(
                2812, HandleSResponseAPFActivityInfoMsg2812);
            // MyRankIcon is not cleared here, so its minimum carries over if this object is
            // created again; EndTime is taken afresh from each response that shows the entry.
            LtRankActivityInfos = null;
            CurActivityRankType = 0;
            m_bOpenDesigner = false;
            base.Release();
        }

        /// <summary>
        /// After a reconnect, any open ranking window is closed and the open-request flag is
        /// cleared, so the next 2812 response does not reopen the main window by itself.
        /// </summary>
        public override void ReconnectSuccess()
        {
            if (CUiRankActivityMainLogic != null && CUiRankActivityMainLogic.IsShowing)
            {
                CUiRankActivityMainLogic.Close();
            }

            if (CUiRankActivityRankLogic != null && CUiRankActivityRankLogic.IsShowing)
            {
                CUiRankActivityRankLogic.Close();
            }

            m_bOpenDesigner = false;

            base.ReconnectSuccess();
        }

        /// <summary>
        /// 发送 请求 跨服冲榜 活动信息
        /// </summary>
        /// <param name="isRoleAction"> true : 回去玩家身上的角色的数据, false : 获取当前最高战力的角色 数据 </param>
        public void SendRequestAPFActivityInfoMsg2811(bool isRoleAction)
        {
            // Fire-and-forget send over Master.NetGame; the result is handled only through the
            // 2812 callback registered in Create, so Create must have run for the reply to be
            // processed.
            message.CRequestAPFActivityInfoMsg2811 msg2811 = new message.CRequestAPFActivityInfoMsg2811();
            msg2811.isRoleAction = isRoleAction;
            ATPackage.Instance.SendToServer(msg2811, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 跨服冲榜 活动信息返回
        /// </summary>
        /// <param name="msg2812"></param>
        private void HandleSResponseAPFActivityInfoMsg2812(message.SResponseAPFActivityInfoMsg2812 msg2812)
        {
            // bShow becomes true when at least one activity ends strictly after the current server
            // time; an activity whose endTime equals the server time counts as closed.
            bool bShow = false;
            //1.判断 排行活动是否开启,true 开启入口
            if (msg2812.activityInfos != null && msg2812.activityInfos.Count > 0)
            {
                for (int i = 0; i < msg2812.activityInfos.Count; i++)
                {
                    if (msg2812.activityInfos[i].endTime > MoudlePlay.Master.CurServerTime)
                    {
                        //开启
                        bShow = true;
                        break;
                    }
                }
            }

            // Both loops below walk every activity, not just the open ones, so ranks of finished
            // activities still feed MyRankIcon; EndTime takes only activities still open.
            if(bShow)
            {
                // Zero marks that no end time has been chosen yet. With server time 100 and end
                // times 90, 150 and 120, the loop skips 90, takes 150, then replaces it with 120,
                // so EndTime ends at 120.
                EndTime = 0;
                for (int i = 0; i < msg2812.activityInfos.Count; i++)
                {
                    if (msg2812.activityInfos[i].myRankInfo != null)
                    {
                        // MyRankIcon keeps the smallest non-zero rewardRank seen, with 0 meaning
                        // none yet. Starting at 0 with ranks 5, 0 and 3, it becomes 5, ignores 0,
                        // then becomes 3; a later response with rank 4 leaves it at 3, because
                        // this handler never resets it.
                        if (msg2812.activityInfos[i].myRankInfo.rewardRank != 0 && (MyRankIcon > msg2812.activityInfos[i].myRankInfo.rewardRank || MyRankIcon == 0))
                        {
                            MyRankIcon = msg2812.activityInfos[i].myRankInfo.rewardRank;
                        }
                    }

                    //取最小的结束时间 
                    if (msg2812.activityInfos[i].endTime > MoudlePlay.Master.CurServerTime && (EndTime == 0 || EndTime > msg2812.activityInfos[i].endTime))
                    {
                        EndTime = msg2812.activityInfos[i].endTime;
                    }
                }

                // The entry is unlocked and the main-function refresh event fired only if LogicUi
                // knows the entry; a null lookup skips both steps silently.
                CMainFuncinfo p = MoudlePlay.LogicUi.GetMainFuncinfo(79000278);
                if (p != null)
                {
                    p.SetUnLock(79000278);
                    if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        MoudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }

                // Fired after EndTime is updated, so subscribers that restart a countdown read the
                // new earliest end time.
                if (EventRefreshTimeDown != null)
                {
                    EventRefreshTimeDown();
                }
            }
            else
            {
                //不显示
                CMainFuncinfo p = MoudlePlay.LogicUi.GetMainFuncinfo(79000278);
                // When no activity is open, the entry is locked and the refresh event fired, again
                // only if the entry is found.
                if (p != null)
                {
                    p.SetLock();
                    if (MoudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        MoudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }

                // Reading the property here creates the main window logic if it did not exist yet,
                // before IsShowing is checked.
                if (CUiRankActivityMainLogic.IsShowing)
                {
                    CUiRankActivityMainLogic.Close();
                }

                // Returning early leaves LtRankActivityInfos holding the data from the last
                // response that showed the activity, and skips the reopen check below.
                return;
            }

            // The existing list is reused and cleared rather than replaced; it is refilled in
            // message order with every activity, including ones already past their end time.
            if (msg2812.activityInfos != null && msg2812.activityInfos.Count > 0)
            {
                if(LtRankActivityInfos == null)
                {
                    LtRankActivityInfos = new List<CRankActivityInfo>();
                }
                else
                {
                    LtRankActivityInfos.Clear();
                }

                for (int i = 0; i < msg2812.activityInfos.Count; i++)
                {
                    CRankActivityInfo crankActivityInfo = new CRankActivityInfo(msg2812.activityInfos[i]);
                    LtRankActivityInfos.Add(crankActivityInfo);
                }
            }

            // Reopens the main window only when SetOpenDesigner(true) was called earlier and the
            // window is not already showing; the flag is not cleared here, so each later
            // qualifying response can open it again.
            if(m_bOpenDesigner && !CUiRankActivityMainLogic.IsShowing)
            {
                CUiRankActivityMainLogic.Open();
            }
        }

        /// <summary>
        /// 根据类型榜单类型获取活动数据
        /// </summary>
        /// <param name="activityRankType"></param>
        public CRankActivityInfo GetRankActivityRankInfoByType(int activityRankType)
        {
            // Linear search that returns the first activity with a matching RankType; if several
            // share a type, later ones are never returned, and null comes back when there is no
            // data or no match.
            if (LtRankActivityInfos != null && LtRankActivityInfos.Count > 0)
            {
                for (int i = 0; i < LtRankActivityInfos.Count; i++)
                {
                    if (LtRankActivityInfos[i].RankType == activityRankType)
                    {
                        return LtRankActivityInfos[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 设置当前榜单类型
        /// </summary>
        /// <param name="rankActivityType"></param>
        public void SetRankActivityType(int rankActivityType)
        {
            // Only stores the value; nothing in this class reads CurActivityRankType apart from
            // the resets in Create and Release.
            CurActivityRankType = rankActivityType;
        }

        /// <summary>
        /// 设置是否打开界面
        /// </summary>
        /// <param name="bShow"></param>
        public void SetOpenDesigner(bool bShow)
        {
            // Read by the response handler to decide whether to open the main window once data
            // arrives; ReconnectSuccess, Create and Release reset it to false.
            m_bOpenDesigner = bShow;
        }

        /// <summary>
        /// 获取当前冲榜推荐是所有类型
        /// </summary>
        public List<int> GetCurRankType()
        {
            // Builds a new list on each call, in stored order with duplicates kept, and returns it
            // empty rather than null when no data is held.
            List<int> rankType = new List<int>{};
            if (LtRankActivityInfos != null && LtRankActivityInfos.Count > 0)
            {
               for (int i = 0; i < LtRankActivityInfos.Count; i++)
                {
                    rankType.Add(LtRankActivityInfos[i].RankType);
                }
            }

            return rankType;
        }

        /// <summary>
        /// 根据道具Id得到充值特效
        /// </summary>
        public int GetRechargeEffId(int itemId)
        {
            // Reverse lookup in the config: the first key whose item list contains itemId is
            // returned. If several keys list the same item, dictionary enumeration order decides,
            // and 0 is returned when none match or the config is empty.
            Dictionary<int, List<int>> dict = GameConfigData.Get().arrEffActivityRankRecharge;
            if (dict != null && dict.Count > 0)
            {
                foreach (KeyValuePair<int, List<int>> item in dict)
                {
                    if (item.Value != null && item.Value.Count > 0 && item.Value.Contains(itemId))
                    {
                        return item.Key;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 根据道具Id得到消耗特效
        /// </summary>
        public int GetCostEffId(int itemId)
        {
            // Same reverse lookup as GetRechargeEffId, but over the cost-effect config dictionary.
            Dictionary<int, List<int>> dict = GameConfigData.Get().arrEffActivityRankCost;
            if (dict != null && dict.Count > 0)
            {
                foreach (KeyValuePair<int, List<int>> item in dict)
                {
                    if (item.Value != null && item.Value.Count > 0 && item.Value.Contains(itemId))
                    {
                        return item.Key;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 检查当前可领取体 领取条件
        /// </summary>
        /// <param name="activityRankType"></param>
        /// <param name="rewardId"></param>
        /// <returns></returns>
        public bool CanGetReward(int activityRankType,int rewardId)
        {
            // Returns false when the activity type is unknown or carries no personal rank info.
            // Otherwise Num is compared with the matched reward's condition, for example Num 50
            // against condition 80 gives false. A rewardId not in the list leaves condition at 0,
            // so the test becomes Num >= 0.
            CRankActivityInfo activityRankInfo = GetRankActivityRankInfoByType(activityRankType);
            if(activityRankInfo != null)
            {
                if(activityRankInfo.MyRankInfo == null)
                {
                    return false;
                }

                int condition = 0; //我可以领取奖励的条件
                int num = activityRankInfo.MyRankInfo.Num;
                if(activityRankInfo.LtRewardInfos != null && activityRankInfo.LtRewardInfos.Count > 0)
                {
                    for (int i = 0; i < activityRankInfo.LtRewardInfos.Count; i++)
                    {
                        if(activityRankInfo.LtRewardInfos[i].RewardId == rewardId)
                        {
                            condition = activityRankInfo.LtRewardInfos[i].RewardCondition;
                            break;
                        }
                    }
                }

                return num >= condition;
            }

            return false;
        }

        /// <summary>
        /// 得到对应 奖励的name displayFormat 格式
        /// </summary>
        public string GetRewardFormat(int activityRankType, int rewardId)
        {
            // Returns the RewardName of the first reward with a matching id in the activity of the
            // given type, or an empty string when the type or reward is not found.
            CRankActivityInfo activityRankInfo = GetRankActivityRankInfoByType(activityRankType);
            if (activityRankInfo != null)
            {
               if (activityRankInfo.LtRewardInfos != null && activityRankInfo.LtRewardInfos.Count > 0)
                {
                    for (int i = 0; i < activityRankInfo.LtRewardInfos.Count; i++)
                    {
                        if (activityRankInfo.LtRewardInfos[i].RewardId == rewardId)
                        {
                            return activityRankInfo.LtRewardInfos[i].RewardName;
                        }
                    }
                }
            }

            return "";
        }
    }

    /// <summary>
    /// 跨服冲榜活动信息
    /// </summary>
    public class CRankActivityInfo
    {
        /// <summary>
        /// 开始活动时间
        /// </summary>
        public int StartTime { get; private set; }

        /// <summary>
        /// 结束活动时间
        /// </summary>
        public int EndTime { get; private set; }

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc { get; private set; }

        /// <summary>
        /// rankType
        /// </summary>
        public int RankType { get; private set; }

        /// <summary>
        /// 冲榜奖励信息
        /// </summary>
        public List<CRankActivityRewardInfo> LtRewardInfos { get; private set; }

        /// <summary>
        /// 竞榜排名信息
        /// </summary>
        public List<CRankActivityRankInfo> LtRankInfo { get; private set; }

        /// <summary>
        /// 我的排名信息
        /// </summary>
        public CRankActivityRankInfo MyRankInfo { get; private set; }

        public String TitleUrl { get; private set; }

        public int RankCondition { get; private set; }

        /// <summary>
        /// Copies the message fields and always creates both lists, so callers can iterate them
        /// even when the message lists are null. MyRankInfo stays null when the message has no
        /// personal rank, which CanGetReward checks.
        /// </summary>
        public CRankActivityInfo(message.CorssRankActivityInfo rankActivityInfo)
        {
            StartTime = rankActivityInfo.startTime;
            EndTime = rankActivityInfo.endTime;
            Desc = rankActivityInfo.desc;
            RankType = rankActivityInfo.rankType;
            if(LtRewardInfos == null)
            {
                LtRewardInfos = new List<CRankActivityRewardInfo>();
            }
            else
            {
                LtRewardInfos.Clear();
            }

            if (LtRankInfo == null)
            {
                LtRankInfo = new List<CRankActivityRankInfo>();
            }
            else
            {
                LtRankInfo.Clear();
            }

            if (rankActivityInfo.rewardInfos != null)
            {
                for (int i = 0; i < rankActivityInfo.rewardInfos.Count; i++)
                {
                    CRankActivityRewardInfo rewardInfo = new CRankActivityRewardInfo(rankActivityInfo.rewardInfos[i]);
                    LtRewardInfos.Add(rewardInfo);
                }
            }

            if (rankActivityInfo.rankInfos != null)
            {
                for (int i = 0; i < rankActivityInfo.rankInfos.Count; i++)
                {
                    CRankActivityRankInfo rewardInfo = new CRankActivityRankInfo(rankActivityInfo.rankInfos[i]);
                    LtRankInfo.Add(rewardInfo);
                }
            }

            if(rankActivityInfo.myRankInfo != null)
            {
                MyRankInfo = new CRankActivityRankInfo(rankActivityInfo.myRankInfo);
            }

            TitleUrl = rankActivityInfo.titleUrl;
            RankCondition = rankActivityInfo.rankCondition;
        }
    }

    /// <summary>
    /// 冲榜奖励信息
    /// </summary>
    public class CRankActivityRewardInfo
    {
        /// <summary>
        /// rewardId
        /// </summary>
        public int RewardId { get; private set; }

        /// <summary>
        /// rank
        /// </summary>
        public string Rank { get; private set; }

        /// <summary>
        /// rewardDesc
        /// </summary>
        public string RewardDesc { get; private set; }

        /// <summary>
        /// rewardCondition
        /// </summary>
        public int RewardCondition { get; private set; }

        /// <summary>
        /// rewardItems
        /// </summary>
        public List<IdAndIntValue> LtRewardItems { get; private set; }

        /// <summary>
        /// roleInfo
        /// </summary>
        public CRankActivityRankInfo RankInfo { get; private set; }

        /// <summary>
        /// 奖励 类型
        /// </summary>
        public int RewardType { get; private set; }

        /// <summary>
        /// 奖励标题
        /// </summary>
        public string RewardName { get; private set; }

        /// <summary>
        /// Reward items are converted to IdAndIntValue pairs, with nID holding the item model id
        /// and nValue the item count; RankInfo stays null when the message has no roleInfo.
        /// </summary>
        public CRankActivityRewardInfo(message.CorssRankActivityRewardInfo rewardInfos)
        {
            this.RewardId = rewardInfos.rewardId;
            this.Rank = rewardInfos.rank;
            this.RewardDesc = rewardInfos.rewardDesc;
            this.RewardCondition = rewardInfos.rewardCondition;
            this.RewardType = rewardInfos.rewardType;
            this.RewardName = rewardInfos.rewardName;

            if(LtRewardItems == null)
            {
                LtRewardItems = new List<IdAndIntValue>();
            }
            else
            {
                LtRewardItems.Clear();
            }

            if (rewardInfos.rewardItems != null && rewardInfos.rewardItems.Count > 0)
            {
                for (int i = 0; i < rewardInfos.rewardItems.Count; i++)
                {
                    LtRewardItems.Add(new IdAndIntValue() { nID = rewardInfos.rewardItems[i].itemModelId, nValue = rewardInfos.rewardItems[i].itemNum });
                }
            }

            if (rewardInfos.roleInfo != null)
            {
                RankInfo = new CRankActivityRankInfo(rewardInfos.roleInfo);
            }
        }
    }

    /// <summary>
    /// 竞榜排名信息
    /// </summary>
    public class CRankActivityRankInfo
    {
        /// <summary>
        /// rank
        /// </summary>
        public int Rank { get; private set; }

        /// <summary>
        /// roleId
        /// </summary>
        public int RoleId { get; private set; }

        /// <summary>
        /// career
        /// </summary>
        public int Carrer { get; private set; }

        /// <summary>
        /// sex
        /// </summary>
        public int Sex { get; private set; }

        /// <summary>
        /// roleName
        /// </summary>
        public string RoleName { get; private set; }

        /// <summary>
        /// serverName
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// num
        /// </summary>
        public int Num { get; private set; }

        /// <summary>
        /// rewardRank
        /// </summary>
        public int RewardRank { get; private set; }

        /// <summary>
        /// A plain field copy. Carrer holds the message's career value and is the key
        /// GetHeadIconPath uses, while RewardRank is the value the activity logic minimises into
        /// MyRankIcon.
        /// </summary>
        public CRankActivityRankInfo(message.CorssRankActivityRankInfo rankInfo)
        {
            Rank = rankInfo.rank;
            RoleId = rankInfo.roleId;
            Carrer = rankInfo.career;
            Sex = rankInfo.sex;
            RoleName = rankInfo.roleName;
            ServerName = rankInfo.serverName;
            Num = rankInfo.num;
            RewardRank = rankInfo.rewardRank;
        }

        #region Common

        /// <summary>
        /// 获取人物头像
        /// </summary>
        public string GetHeadIconPath()
        {
            // Looks up the RoleBase config by career and asks it for the head icon matching Sex
            // cast to E_Sex; an unknown career returns an empty string instead of throwing.
            if (AData<RoleBase>.Dict.ContainsKey(Carrer))
            {
                return AData<RoleBase>.Dict[Carrer].GetHeadIconBySex((E_Sex)Sex);
            }

            return "";
        }

        #endregion
    }
}
