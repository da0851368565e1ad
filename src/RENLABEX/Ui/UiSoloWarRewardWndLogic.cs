/*
 * Builds the 1v1 reward window's list of rewards and keeps it in step with server replies. Open
 * loads every SoloWarRewardData row, subscribes to the solo-war logic's reward events and sends a
 * list request. HandleRewardData then keeps only the rows for the reply's group and reward type,
 * pairs each row with its claim state from the reply, sorts the list and raises
 * EventRewardAllRefresh. A claim reply updates one entry's state through HandleGetReward and
 * re-sorts the list. Close unsubscribes and drops the lists, so they exist only between Open and
 * Close. SoloWarRankInfo and SoloWarRewardInfo are the row models the window reads.
 */
using UnityEngine;
using RENLABEX.Game;
using message;
using System.Collections.Generic;
using System;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Display row for one player in the 1v1 ranking, filled either from a server rank entry or
    /// from a battle role entry.
    /// </summary>
    public class SoloWarRankInfo
    {
        public int nRank = 0;
        public int nLevel = 0;
        public int nPeakLevel = 0;
        public int nCarrer = 0;
        public string strRoleName;
        public string strWinPer = string.Empty;
        public string strServerName = string.Empty;

        public int nSex = 0;
        public int nRoleId = 0;
        public int nGrideCount = 0;
		public int nBattleCount = 0;

        public int nGroupType = 0; // 组别 1高 2低

        /// <summary>
        /// Copies a server rank entry. nGroupType is not set here and keeps its previous value, and
        /// a null message leaves every field unchanged.
        /// </summary>
        public void SetUp(message.PVPRankInfo msg)
        {
            if (null == msg) { return; }
            nRank = msg.rank;
            nLevel = msg.level;
            nPeakLevel = msg.peakLevel;
            nCarrer = msg.carrer;
            strRoleName = msg.name;
            nSex = msg.sex;
            nRoleId = msg.roleId;
            nGrideCount = msg.integral;
            nBattleCount = msg.joinFightCout;
            strWinPer = msg.joinPeakFightWinRate;
            strServerName = msg.serverName;
        }

        /// <summary>
        /// Rank, name, id, points, counts, win rate, server and group come from info. Level, peak
        /// level, job and sex are read from the local player's own role info, so those four fields
        /// always show the local player whatever entry is passed.
        /// </summary>
        public void SetUp(CSoloWarBattleRoleInfo info)
        {
            if (null == info) { return; }
            nRank = info.m_nRank;

			nLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
			nPeakLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel;
			nCarrer = CGameMaster.Instance.MoudlePlay.RoleInfo.JobID;
            strRoleName = info.m_RoleName;
			nSex = (int)CGameMaster.Instance.MoudlePlay.RoleInfo.Sex;
            nRoleId = info.m_nRoleID;
            nGrideCount = info.m_nAttackPoint;
            nBattleCount = info.m_nAttackNum;
            strWinPer = info.m_nAttackWinPer;
            strServerName = info.m_ServerName;
            nGroupType = info.m_GroupType;
        }
    }

    public class UiSoloWarRewardWndLogic : BomberUiLogicBase
    {
        #region 变量属性
        const string str_MainUi = GameConfigPath.Source_Prefab_Path + "package_ui_1v1Window/ui_1V1_RewardWindow" + GameConfigPath.EXTERN_PREFAB;

        // 奖励列表
        public const string str_RewardPanleItem = GameConfigPath.Source_Prefab_Path + "package_ui_1v1Window/1V1RewardWindow_Model" + GameConfigPath.EXTERN_PREFAB;

        // item列表
        public const string str_ItemPanleItem = GameConfigPath.Source_Prefab_Path + "package_ui_commonItem/commonItem_SmallItemModel" + GameConfigPath.EXTERN_PREFAB;

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public CNewExpeditionProgressInfo NewExpeditionProgressInfo { get { return MoudlePlay.LogicExpedition.NewExpeditionProgressInfo; } }
        public UiSoloWarRewardWndLogic(CMoudlePlay MoudlePlay) { m_iMoudlePlay = MoudlePlay; }

        public System.Action<int> EventRewardStateRefresh;				// 某个奖励id的红点状态刷新
        public System.Action EventRewardAllRefresh;						// 某个赛季奖励刷新

        /// <summary>
        /// Rewards shown in the window, rebuilt on each list reply. It is null before the first
        /// reply and after Close.
        /// </summary>
        public List<SoloWarRewardInfo> ltRewardInfos;
        public List<message.pvpRewardsInfo> lt_RewardUse = new List<message.pvpRewardsInfo>();
        /// <summary>
        /// Raw claim states from the latest list reply, looked up by GetState.
        /// </summary>
        public List<message.pvpRewardsInfo> lt_Reward = new List<message.pvpRewardsInfo>();
        private SoloWarRewardType m_curType;

        public SoloWarRewardType CurType
        {
            get { return m_curType; }
        }

        /// <summary>
        /// Cached copy of the whole SoloWarRewardData table. The SoloWarRewards getter creates the
        /// list on first use, so it is never null when read through the getter, even after Close
        /// sets the field to null.
        /// </summary>
        private List<SoloWarRewardData> m_ltSoloWarRewards = null;

        private List<SoloWarRewardData> SoloWarRewards
        {
            get
            {
                if (null == m_ltSoloWarRewards) {
                    m_ltSoloWarRewards = new List<SoloWarRewardData>();
                }
                return m_ltSoloWarRewards;
            }
        }

        public bool RankRewardState
        {
            get { 
                return MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.SoloWarRewardRank);
            }
        }

        public bool JoinNumtRewardState
        {
            get
            {
                return MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.SoloWarRewardActive);
            }
        }
        #endregion

        #region 外部接口
        /// <summary>
        /// Reopening while shown runs Close first, which unsubscribes the handlers so the += below
        /// does not register them twice. The request is sent before base.Open, and m_curType starts
        /// as Rank until a reply sets it from msg.rewardType.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            SetAllRewardData();

            this.AddNeedResources(str_MainUi, TUiResourceType.EUi, false);
            this.AddNeedResources(str_RewardPanleItem, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_ItemPanleItem, TUiResourceType.EPanel, false);

            m_iMoudlePlay.LogicSoloWar.EventSoloWarRewardRefresh += HandleRewardData;
            m_iMoudlePlay.LogicSoloWar.EventSoloWarGetRewardRefresh += HandleGetReward;
            SendCPVPRewardsInfoMsg2547(2);

            m_curType = SoloWarRewardType.Rank;

            base.Open();
        }

        public override void Close()
        {
            m_ltSoloWarRewards = null;
            ltRewardInfos = null;
            m_iMoudlePlay.LogicSoloWar.EventSoloWarRewardRefresh -= HandleRewardData;
            m_iMoudlePlay.LogicSoloWar.EventSoloWarGetRewardRefresh -= HandleGetReward;
            base.Close();
        }
        #endregion

        #region 内部接口
        /// <summary>
        /// Clears the cache and refills it from the table, skipping null rows. Clearing first keeps
        /// repeated opens from duplicating entries.
        /// </summary>
        void SetAllRewardData()
        {
            SoloWarRewards.Clear();
            var enumerator = AData<SoloWarRewardData>.Dict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if(null != enumerator.Current.Value)
                {
                    SoloWarRewards.Add(enumerator.Current.Value);
                }
            }
        }

        /// <summary>
        /// Linear search of the latest reply's states. The first entry with the id wins, and an id
        /// absent from the reply gives 0.
        /// </summary>
        int GetState(int id)
        {
            for (int i = 0; i < lt_Reward.Count; i++)
            {
                if (lt_Reward[i].rewardId == id)
                {                  
                    return lt_Reward[i].rewardState;
                }
            }
            return 0;
        }

        void HandleRewardData(message.SPVPRewardsInfoMsg2548 msg)
        {
            if (null == ltRewardInfos)
            {
                ltRewardInfos = new List<SoloWarRewardInfo>();
            }
            else
            {
                ltRewardInfos.Clear();
            }

            // With an empty table the list stays empty and lt_Reward keeps its old states, but the
            // sort and the refresh event still run.
            if (SoloWarRewards.Count > 0)
            {
                //填入领奖信息
                lt_Reward.Clear();
                if (null != msg.pvpRewardsInfo)
				    lt_Reward.AddRange(msg.pvpRewardsInfo);

                // The reply decides the current type, which a later claim with type 0 reuses.
                m_curType = (SoloWarRewardType)msg.rewardType;
                for (var i = 0; i < SoloWarRewards.Count; i++)
                {
                    if (null != SoloWarRewards[i])
                    {
                        // Keeps a table row only when its number_id matches the reply's group and
                        // its type matches the reply's reward type. lt_Reward must already hold
                        // this reply's states before GetState runs.
                        if (SoloWarRewards[i].number_id == msg.grouptype && SoloWarRewards[i].type == msg.rewardType)
                        {
                            var temp = new SoloWarRewardInfo();
                            int rewardId = SoloWarRewards[i].iId;

                            temp.SetData(rewardId, GetState(SoloWarRewards[i].iId));

                            ltRewardInfos.Add(temp);
                        }
                    }
                }
            }

            SeasonRewardsListSort();
            if (null != EventRewardAllRefresh)
            {
                EventRewardAllRefresh();
            }
        }

        /// <summary>
        /// State is updated only on a successful claim, yet the list is re-sorted and listeners are
        /// notified either way, so the window redraws.
        /// </summary>
        void HandleGetReward(message.SGetPVPRewardsMsg2550 msg)
        {
            if (msg.result)
            {
                RefreshRewardState(msg.pvpRewardsInfo);
            }
            SeasonRewardsListSort();
            if (null != EventRewardAllRefresh)
            {
                EventRewardAllRefresh();
            }
        }

        /// <summary>
        /// Updates the first entry with the claimed id. An id that is not in the list changes
        /// nothing.
        /// </summary>
        private void RefreshRewardState(message.pvpRewardsInfo _info)
        {
            for (int i = 0; i < ltRewardInfos.Count; i++)
            {
                if (ltRewardInfos[i].nRewardId == _info.rewardId)
                {
                    ltRewardInfos[i].eRewardState = (SoloWarRewardState)_info.rewardState;
                    break;
                }
            }
        }

        /// <summary>
        /// Claimable rewards come first, then ids in ascending order within each group. Example: id
        /// 1 (not CanGet), id 2 (CanGet) and id 3 (CanGet) sort to 2, 3, 1.
        /// </summary>
        private void SeasonRewardsListSort()
        {
            ltRewardInfos.Sort((SoloWarRewardInfo a, SoloWarRewardInfo b) =>
            {
                if (a.eRewardState == SoloWarRewardState.CanGet && b.eRewardState != SoloWarRewardState.CanGet)
                {
                    return -1;
                }
                if (a.eRewardState != SoloWarRewardState.CanGet && b.eRewardState == SoloWarRewardState.CanGet)
                {
                    return 1;
                }
                return a.nRewardId.CompareTo(b.nRewardId);
            });
        }
        #endregion

        #region 公开的协议请求方法
        public void SendCPVPRewardsInfoMsg2547(int type)
        {
            m_iMoudlePlay.LogicSoloWar.SendCPVPRewardsInfoMsg2547(type);
        }

        /// <summary>
        /// A type of 0, the default, is replaced by CurType, so callers can omit it to claim within
        /// the list last received.
        /// </summary>
        public void SendCGetPVPRewardsMsg2549(int nRewardId, int type = 0)
        {
            if(type == 0)
            {
                type = (int)CurType;
            }
            m_iMoudlePlay.LogicSoloWar.SendCGetPVPRewardsMsg2549(type, nRewardId);
        }
        #endregion
    }

    /// <summary>
    /// One entry in the reward list: its id, claim state, title and item rewards from the table.
    /// </summary>
    public class SoloWarRewardInfo
    {
        public int nRewardId;
        public SoloWarRewardType eRewardType;
        public string strTitle;
        public List<IdAndIntValue> ltItems;
        public SoloWarRewardState eRewardState;
        public void SetData(int RewardID, int State)
        {
            nRewardId = RewardID;
            eRewardState = (SoloWarRewardState)State;
            SetItemAndTitleData(RewardID);
        }
        
        /// <summary>
        /// Looks the id up in SoloWarRewardData, and a missing id changes nothing. Type 2 and type
        /// 1 rows each format their own title text with rewardNeed, and other types keep the
        /// current title. The row's rewards are appended to ltItems without clearing it, so a
        /// second call adds them again.
        /// </summary>
        public void SetItemAndTitleData(int id)
        {
            SoloWarRewardData data;
            if (AData<SoloWarRewardData>.Dict.TryGetValue(id, out data))
            {
                if (null == ltItems)
                {
                    ltItems = new List<IdAndIntValue>();
                }

                if (data.type == 2)
                {
                    strTitle = CTools.GetTextByStrID(90175981, data.rewardNeed);
                }

                if (data.type == 1)
                {
                    strTitle = CTools.GetTextByStrID(90175986, data.rewardNeed);
                }

                ltItems.AddRange(data.Rewards);
            }
        }

        /// <summary>
        /// The title is formatted from rewardRank alone.
        /// </summary>
        public void SetUpSeasonReward(List<ItemNeed> rewardItem, E_ExpeditionChestRewardState _eRewardState, int rewardRank)
        {
            strTitle = CTools.GetTextByStrID(90200561, rewardRank);
        }


        /// <summary>
        /// A single rank uses one text with one number. A range uses another text with both start
        /// and end, for example 4 and 10.
        /// </summary>
        public void SetUpRankReward(List<ItemNeed> rewardItem, int rankStart, int rankEnd)
        {
            if (rankStart == rankEnd)
            {
                strTitle = CTools.GetTextByStrID(90099238, rankStart);
            }
            else
            {
                strTitle = CTools.GetTextByStrID(90099239, rankStart, rankEnd);
            }
        }
    }
}
