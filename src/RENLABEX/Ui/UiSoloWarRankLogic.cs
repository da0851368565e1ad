/*
 * Manages the 1v1 ranking window. Open loads the prefabs, subscribes HandleRankInfo to the solo
 * war logic's rank refresh event, picks the first rank type from the player's own group type (Tier
 * when there is no self role) and requests that ranking. Each reply rebuilds the self rank, the
 * detailed rank list and the top-player list, then raises EvenShowRefresh. ChangeRankType requests
 * another ranking. Close unsubscribes and resets the type to None, but the lists stay as they
 * were.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 1V1排行榜界面管理
    /// </summary>
    public class UiSoloWarRankLogic : BomberUiLogicBase
    {
        #region MoudlePlay

        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        #endregion

        /// <summary>
        /// Raised once per handled reply, after all three data sets have been rebuilt.
        /// </summary>
        public Action EvenShowRefresh;

        #region SelfRank

        public SoloWarRankInfo SelfRank
        {
            get { return m_selfRank; }
        }

        #endregion

        #region LtDetailRankInfos

        public List<SoloWarRankInfo> LtDetailRankInfos
        {
            get { return m_ltDetailRankInfos; }
        }

        #endregion

        #region LtShowRankInfos

        public List<CSoloWarBattleRoleInfo> LtShowRankInfos
        {
            get { return m_ltShowRankInfos; }
        }

        #endregion

        /// <summary>
        /// 主UI
        /// </summary>
        private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/ui_1V1_RankWindow.prefab";

        /// <summary>
        /// 排行面板
        /// </summary>
        public const string strRankingPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_1v1Window/1V1RankWindow_Model.prefab";

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 构造函数.
        /// </summary>
        public UiSoloWarRankLogic(CMoudlePlay _MoudlePlay)
        {
            m_iMoudlePlay = _MoudlePlay;
        }

        /// <summary>
        /// Null until the first reply; kept across Close, so a reopened window shows the previous
        /// data until a new reply arrives.
        /// </summary>
        private SoloWarRankInfo m_selfRank = null;
        private List<SoloWarRankInfo> m_ltDetailRankInfos = null;
        private List<CSoloWarBattleRoleInfo> m_ltShowRankInfos = null;

        /// <summary>
        /// Open sets this from the player's own group, and each reply then overwrites it with the
        /// type the server answered for.
        /// </summary>
        public SoloWarRankType CurRankType;
        #region Override Method

        /// <summary>
        /// 打开页面界面
        /// </summary>
        public override void Open()
        {
            // Closing first removes the event handler, so the subscription below does not add a
            // second one on reopen.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strMainUi, TUiResourceType.EUi, false);
            AddNeedResources(strRankingPanel, TUiResourceType.EPanel, false);

            // Subscribed before the request is sent, so the reply is handled.
            MoudlePlay.LogicSoloWar.EventSoloWarRankRefresh += HandleRankInfo;

            CSoloWarBattleRoleInfo roleInfo = MoudlePlay.LogicSoloWar.SoloWarMianInfo.SelfRole;
            CurRankType = roleInfo != null ? (SoloWarRankType)roleInfo.m_GroupType : SoloWarRankType.Tier;
            ChangeRankType((int)CurRankType);
            base.Open();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Close()
        {
            MoudlePlay.LogicSoloWar.EventSoloWarRankRefresh -= HandleRankInfo;
            CurRankType = SoloWarRankType.None;
            base.Close();
        }

        #endregion

        /// <summary>
        /// 处理排行榜信息
        /// </summary>
        void HandleRankInfo(SRequestPVPLadderRanksMsg2544 msg)
        {
            if (msg != null)
            {
                // The reply decides the current type, whatever type was asked for.
                CurRankType = (SoloWarRankType)msg.groupRankType;
                if (m_selfRank == null)
                {
                    m_selfRank = new SoloWarRankInfo();
                }
                // The self entry is built from the player's own solo war info, not from the reply.
                m_selfRank.SetUp(MoudlePlay.LogicSoloWar.SelfSoloWarInfo);
                if (m_ltDetailRankInfos == null)
                {
                    m_ltDetailRankInfos = new List<SoloWarRankInfo>();
                }
                else
                {
                    m_ltDetailRankInfos.Clear();
                }
                // A null rank list in the reply leaves the detailed list empty.
                if (msg.pvpRank!=null)
                {
                    for (int i = 0; i < msg.pvpRank.Count; i++)
                    {
                        SoloWarRankInfo rankInfo = new SoloWarRankInfo();
                        rankInfo.SetUp(msg.pvpRank[i]);
                        m_ltDetailRankInfos.Add(rankInfo);
                    }
                }
                if (m_ltShowRankInfos == null)
                {
                    m_ltShowRankInfos = new List<CSoloWarBattleRoleInfo>();
                }
                else
                {
                    m_ltShowRankInfos.Clear();
                }
                // Each top-player fight entry is wrapped in a role info object, in reply order.
                for (int i = 0; i < msg.highRolePeakFightInfos.Count; i++)
                {
                    CSoloWarBattleRoleInfo roleInfo = new CSoloWarBattleRoleInfo(msg.highRolePeakFightInfos[i]);
                    m_ltShowRankInfos.Add(roleInfo);
                }
                if (EvenShowRefresh != null)
                {
                    EvenShowRefresh();
                }
            }
        }
        /// <summary>
        /// 改变排行榜的种类
        /// </summary>
        /// <param name="type"></param>
        public void ChangeRankType(int type)
        {
            // Only sends the request; the data arrives through HandleRankInfo, and is handled only
            // while the window is open and subscribed.
            MoudlePlay.LogicSoloWar.SendCRequestPVPLadderRanksMsg2543(type);
        }

        /// <summary>
        /// 查看对方属性
        /// </summary>
        /// <param name="nRoleId"></param>
        public void LookRoleParam(int nRoleId)
        {
            m_iMoudlePlay.PersonalInfoLogic.Open(nRoleId);
        }
    }
}
