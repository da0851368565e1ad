/*
 * Drives the ladder ranking window. Init casts the logic and lets InitParam choose the own-row
 * widget, row prefab and title for the ladder type. It then wires the friends, family and
 * all-server toggles and opens the friends list. Every toggle click and every EventUpData push
 * from the logic goes through SetToggle. SetToggle asks the logic whether that scope is open, then
 * either hands its list to UpdateRank or restores the toggle that was last selected. UpdateRank
 * destroys the old rows, spawns one prefab row per entry, and fills the own-row from the matching
 * entry or from the local role's data.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 阶梯赛好友排行榜UI设计器
    /// </summary>
    public class UiLadderFriendsRankingWindowDesigner : NGUIDesignerBase
    {
        [Header("玩家自己3v3 5v5信息")]
        [SerializeField]
        public UiLadderRankingModelParent m_aTeamMySelf;

        [Header("玩家自己10v10信息")]
        [SerializeField]
        public UiLadderRankingModelParent m_aCampMySelf;

        [Tooltip("滑动窗口")]
        [SerializeField]
        public UIScrollView m_LeaderboardListView;

        [Tooltip("滑动窗口Table")]
        [SerializeField]
        public UITable m_LeaderboardTable;

        [Tooltip("好友按钮")]
        [SerializeField]
        public UIToggle m_FriendsToggle;

        [SerializeField]
        [Tooltip("家族按钮")]
        public UIToggle m_FamilyToggle;

        [SerializeField]
        [Tooltip("全区按钮")]
        public UIToggle m_AllToggle;

        [Tooltip("当我没有排行数据的时候 显示的UI")]
        [SerializeField]
        public UnityEngine.GameObject m_UnHasRankParam;

        [Header("标题")]
        [SerializeField]
        public RenlabexUISprite m_UnTitle;

        /// <summary>
        /// Holds the last toggle whose scope opened. SetToggle turns it back on when a closed scope
        /// is clicked. It stays null until the first scope opens.
        /// </summary>
        private UIToggle m_beforeToggle = null;

        /// <summary>
        /// Holds the rows spawned by the last UpdateRank. They are destroyed through
        /// ToolsForUI.ClearPanelList before each rebuild and on Release.
        /// </summary>
        private List<UiLadderRankingModelParent> m_Other = null;

        private UiLadderFriendsRankingWindowLogic m_Logic = null;

        /// <summary>
        /// The own-row widget chosen by InitParam. For None or unlisted ladder types it stays null,
        /// and UpdateRank then skips all own-row steps.
        /// </summary>
        private UiLadderRankingModelParent m_MySelf = null;        

        /// <summary>
        /// The row prefab chosen per ladder type in InitParam. It stays unset for None or unlisted
        /// types.
        /// </summary>
        private string m_strPanelPath;
        

        public override void Init()
        {
            // If the cast gives null, Init returns after base.Init. The window then has no toggles
            // wired, no EventUpData subscription and no list loaded.
            m_Logic = (UiLadderFriendsRankingWindowLogic)UiLogic;
            base.Init();
            if (m_Logic == null)
            {
                //无效数据 需要直接显示 无条件
                return;
            }
            // InitParam must run before the first toggle call, because UpdateRank reads the
            // m_MySelf and m_strPanelPath that it sets.
            InitParam();
            // Lets the logic push a refresh for one scope. Release removes this handler again.
            m_Logic.EventUpData += EventUpData;
            if (m_FriendsToggle != null)
            {
                // onClick is assigned rather than added, so it replaces any earlier click handler
                // on these toggle objects.
                UIEventListener.Get(m_FriendsToggle.gameObject).onClick = FriendsToggle;
            }
            if (m_FamilyToggle != null)
            {
                UIEventListener.Get(m_FamilyToggle.gameObject).onClick = FamilyToggle;
            }
            if (m_AllToggle != null)
            {
                UIEventListener.Get(m_AllToggle.gameObject).onClick = AllToggle;
            }
            // Opens the friends scope by default. The GameObject argument is not read by any of
            // the toggle handlers.
            FriendsToggle(null);
        }

        private int m_nStarIndex;

        /// <summary>
        /// 排行榜类型
        /// </summary>
        private void InitParam()
        {
            // 10v10 uses the camp own-row and the camp row prefab and hides the team widget. 3v3
            // and 5v5 share the team own-row and its prefab and hide the camp widget. Each branch
            // sets its own title sprite.
            switch (m_Logic.m_LadderType)
            {
                case ELadderType.ELadderType_10V10:
                    if (m_aTeamMySelf != null)
                    {
                        m_aTeamMySelf.gameObject.SetActive(false);
                    }
                    m_MySelf = m_aCampMySelf;
                    m_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_FriendsRankingWindow/FriendsRankingWindow_CampRankingModel.prefab";
                    if (m_UnTitle != null)
                    {
                        SetIcon(m_UnTitle, 91203358);
                    }
                    break;
                case ELadderType.ELadderType_3V3:
                case ELadderType.ELadderType_5V5:
                    if (m_aCampMySelf != null)
                    {
                        m_aCampMySelf.gameObject.SetActive(false);
                    }
                    m_MySelf = m_aTeamMySelf;
                    m_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_FriendsRankingWindow/FriendsRankingWindow_FriendsRankingModel.prefab";
                    if (m_UnTitle != null)
                    {
                        SetIcon(m_UnTitle, 91203359);
                    }
                    break;
                // None and unlisted types change nothing, so both widgets keep their scene state.
                case ELadderType.None:
                    break;
                default:

                    break;
            }            
        }
        //全服排行榜
        private void AllToggle(GameObject go)
        {
            SetToggle(E_RankType.All, m_AllToggle);
        }

        //设置 toggle 状态
        private void SetToggle(E_RankType type, UIToggle nowToggle)
        {
            // For an open scope, the clicked toggle becomes the remembered one and that scope's
            // list is shown. For a closed scope, the remembered toggle is set on again, so the
            // selection returns to the previous scope while the shown list stays as it was. When
            // nowToggle is null, the list still loads but the remembered toggle is kept.
            if (m_Logic.IsOpenLadderRanks(type))
            {
                if (nowToggle != null)
                {
                    m_beforeToggle = nowToggle;
                    m_beforeToggle.Set(true);
                }
                //同时开始排行榜
                List<LadderRankInfoModel> ltRankInfoModel = m_Logic.GetLadderRanks(type);
                UpdateRank(ltRankInfoModel);
            }
            else
            {
                if (m_beforeToggle != null)
                {
                    m_beforeToggle.Set(true);
                }
            }
        }

        //家族排行榜
        private void FamilyToggle(GameObject go)
        {
            SetToggle(E_RankType.Family, m_FamilyToggle);
        }

        //好友排行榜
        private void FriendsToggle(GameObject go)
        {
            SetToggle(E_RankType.Friends, m_FriendsToggle);
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="RankType"></param>
        private void EventUpData(E_RankType RankType)
        {
            // Maps the pushed scope to its toggle. An unlisted scope passes null, so SetToggle
            // refreshes the list without changing which toggle is remembered.
            UIToggle nowToggle = null;
            switch (RankType)
            {
                case E_RankType.Friends:
                    nowToggle = m_FriendsToggle;
                    break;
                case E_RankType.Family:
                    nowToggle = m_FamilyToggle;
                    break;
                case E_RankType.All:
                    nowToggle = m_AllToggle;
                    break;
                default:

                    break;
            }
            SetToggle(RankType, nowToggle);
        }

        /// <summary>
        /// 刷新面板
        /// </summary>
        private void UpdateRank(List<LadderRankInfoModel> ltRankInfoModel)
        {
            //面板逻辑关系 rank 1 2 3 显示图片
            //4以上显示数值 玩家名字 积分 排名  段位
            //技能 所有人都有 最多四个技能
            //在我排行的位置显示我排行            求出段位可对应段位  名称
            if (m_MySelf != null)
            {
                // The own-row is hidden first and shown again only once it is filled below. On an
                // empty list it therefore stays hidden.
                m_MySelf.gameObject.SetActive(false);
            }
            // Clearing before the rebuild keeps rows from the previous scope from piling up in the
            // table.
            ToolsForUI.ClearPanelList(ref m_Other, m_Logic);
            // A null list, an empty list or a missing table shows the no-rank placeholder and
            // returns. No rows are created and the own-row stays hidden.
            if (ltRankInfoModel == null || m_LeaderboardTable == null || ltRankInfoModel.Count <= 0)
            {
                if (m_UnHasRankParam != null)
                {
                    m_UnHasRankParam.SetActive(true);
                }
                return;
            }
            else
            {
                if (m_UnHasRankParam != null)
                {
                    m_UnHasRankParam.SetActive(false);
                }
            }
            //有信息
            //顺序插入排行数据 动态创建
            m_Other = new List<UiLadderRankingModelParent>();
            UiLadderRankingModelParent LadderRankingModelParentT = null;
            GameObject Gameob = null;
            bool MySelfHasParam = false;
            for (int i = 0; i < ltRankInfoModel.Count; i++)
            {
                // Creates one row per entry, in list order, under the table. A null result, or a
                // prefab without the row component, skips that entry.
                Gameob = m_Logic.AddPanelWithPathAndLoacalData(m_strPanelPath, m_LeaderboardTable.transform);
                if (Gameob != null)
                {
                    LadderRankingModelParentT = Gameob.GetComponent<UiLadderRankingModelParent>();
                    if (LadderRankingModelParentT != null)
                    {
                        // UiLogic has to be set before SetData, because the row's SetData casts
                        // UiLogic to reach the logic it uses for the friend and self checks.
                        LadderRankingModelParentT.UiLogic = m_Logic;
                        LadderRankingModelParentT.SetData(ltRankInfoModel[i]);
                        m_Other.Add(LadderRankingModelParentT);
                        //插入自己位置的数据
                        if (m_MySelf != null)
                        {
                            // Any entry whose role id equals the local role's id also fills the
                            // own-row. If several entries match, the last one is what stays shown.
                            if (ltRankInfoModel[i].nRoleId == m_Logic.iMoudlePlay.RoleInfo.RoleId)
                            {
                                m_MySelf.UiLogic = m_Logic;
                                m_MySelf.SetData(ltRankInfoModel[i]);
                                m_MySelf.gameObject.SetActive(true);
                                MySelfHasParam = true;
                            }
                        }

                    }
                }
            }
            // When the local role is not in the list, a placeholder entry is built from the local
            // role with rank -1. A rank below 1 makes the row hide both the rank icon and the rank
            // number.
            if (!MySelfHasParam)
            {
                //没有排行的用户 用自己的角色信息展示
                LadderRankInfoModel RankInfo = new LadderRankInfoModel();
                RankInfo.nRank = -1;
                RankInfo.nLevel = m_Logic.iMoudlePlay.RoleInfo.RoleLevel;
                RankInfo.nPeakLevel = m_Logic.iMoudlePlay.RoleInfo.RolePeakLevel;
                RankInfo.nCarrer = m_Logic.iMoudlePlay.RoleInfo.JobID;
                RankInfo.strName = m_Logic.iMoudlePlay.RoleInfo.RoleName;
                RankInfo.nSex = (int)m_Logic.iMoudlePlay.RoleInfo.Sex;
                // The grade comes from the 5v5 pattern whatever the current ladder type is.
                LadderTeamModel tlm = m_Logic.iMoudlePlay.LogicLadder.GetLadderPattern(ELadderType.ELadderType_5V5) as LadderTeamModel;
                RankInfo.nLadderGrade = tlm.LadderLevel;
                CSkillBase[] ltSkill = m_Logic.iMoudlePlay.RoleInfo.SkillInfo.useSkill;
                List<int> ltskillid = new List<int>();
                // Takes the ids of at most the first four equipped skills. For example, 2 equipped
                // skills give a list of 2 ids, and 6 give 4.
                for (int j = 0; j < 4; j++)
                {
                    if (ltSkill.Length > j)
                    {
                        ltskillid.Add(ltSkill[j].nID);
                    }
                }
                RankInfo.ltSkillId = ltskillid;
                RankInfo.nRoleId = m_Logic.iMoudlePlay.RoleInfo.RoleId;
                RankInfo.eCamp = (E_Camp)m_Logic.iMoudlePlay.RoleInfo.Camp;
                RankInfo.powerRankLevel = m_Logic.iMoudlePlay.RoleInfo.HonorLevel;
                
                if (m_MySelf != null)
                {
                    m_MySelf.UiLogic = m_Logic;
                    m_MySelf.SetData(RankInfo);
                    m_MySelf.gameObject.SetActive(true);
                }
            }
            // Reposition lays out the newly added rows, and ResetPosition returns the scroll view
            // to its start.
            m_LeaderboardTable.Reposition();
            if (m_LeaderboardListView != null)
            {
                m_LeaderboardListView.ResetPosition();
            }
        }


        public override void Release()
        {
            // Destroys the spawned rows and stops the logic's refresh pushes from reaching this
            // window.
            ToolsForUI.ClearPanelList<UiLadderRankingModelParent>(ref m_Other, m_Logic);
            if (m_Logic != null)
            {
                m_Logic.EventUpData -= EventUpData;
            }
            base.Release();
        }

    }
}
