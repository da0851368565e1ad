/*
 * Backs the union member window, which shows members in a base or detailed view, or the union's
 * dragon teams in a third view. Opening queues the window and three row prefabs and subscribes to
 * LogicUnion's member-list event. It also resets the view to base info, sorted by online state
 * with HighToLow. Once the designer prefab has loaded, it requests the member and dragon-team
 * lists from the server. Each received member list, and each SortMemberListBySortType call, sorts
 * LogicUnion's own list in place. The comparator is chosen by sort type and view, and every
 * comparator reads m_eSortOrder. The window also opens the quit, president-transfer, apply-list,
 * audit and dragon-team dialogs.
 */
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using ProtoBuf;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Values 1 to 10 sort members and apply only in the base and detail views. Values 11 to 13
    /// sort dragon teams and apply only in the team view. A value from the other group hits the
    /// default case and leaves the list as it is.
    /// </summary>
    public enum UnionMemberSortType
    {
        None = 0,
        MemberName = 1,
        Level = 2,
        Job = 3,
        FightPoint = 4,
        OnLine = 5,
        WeekActive = 6,
        TotalActive = 7,
        JoinTime = 8,
        TeachAndStudent = 9,
        DragonTeamName = 10,
        TeamName = 11,
        TeamLeaderName = 12,
        TeamMemberNum = 13
    }

    //排序方式
    public enum SortOrder
    {
        /// <summary>
        /// With None, every comparator in this class returns 0, so no key decides the order. What
        /// HighToLow and LowToHight produce differs between comparators and is noted on each.
        /// </summary>
        None = 0,   //不排序
        HighToLow = 1,  //高到低
        LowToHight = 2  //低到高
    }

    //公会列表
    public class UiUnionMemberListLogic:UiFrameViewLogic
    {
        /// <summary>
        /// 界面路径
        /// </summary>
        private const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_MemberWindow.prefab";

        //比较详细信息的Item
        public const string const_strMemberDetailInfoItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionMember_MemberListModel.prefab";

        //比较基础信息的Item
        public const string const_strMemberBaseInfoItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionMember_baseInfoListModel.prefab";

        //龙团的Item
        public const string const_strDragonTeamInfoItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionMember_TeamInfoListModel.prefab";

        public delegate void DelegateShowMenuList(CUnionMemberInfo cUnionMemberInfo); 

        /// <summary>
        /// These are public delegate fields rather than events, so any holder can assign, replace
        /// or invoke them, not only add handlers.
        /// </summary>
        public DelegateShowMenuList EventShowMenuList;

        public delegate void DelegateOnClickExitUnion();

        public DelegateOnClickExitUnion EventOnClickExitUnion;

        public delegate void DelegateReceiveUnionMemberInfoList();

        /// <summary>
        /// Raised only after the received list has been re-sorted. Subscribers therefore read
        /// LogicUnion's lists already in the current order.
        /// </summary>
        public event DelegateReceiveUnionMemberInfoList EventReceiveUnionMemberInfoList;

        public delegate void SortMemberCallback(UnionMemberSortType sortType, SortOrder sortOrder);
        /// <summary>
        /// ChangeSortOrderState only updates m_eSortOrder and then calls this with the current type
        /// and order. No sorting happens unless the callback starts one.
        /// </summary>
        public SortMemberCallback SortMemberListCallback;

        /// <summary>
        /// The view state decides which LogicUnion list SortMemberListBySortType sorts. BaseInfo
        /// and DetailInfo pick the member list, DragonTeam picks the team list, and None picks
        /// neither.
        /// </summary>
        MemberViewState m_eMemberViewState;

        public MemberViewState CurrentMemberViewState
        {
            get { return m_eMemberViewState; }
            set { m_eMemberViewState = value; }
        }

        private UiUnionQuitTipLogic ExitUnionTipLogic;

        //Mod
        private CMoudlePlay m_aMoudlePlay;

        private UnionMemberSortType m_eMemeberSortType;

        private int m_nUnionId = -1;

        public UiUnionMemberListLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public UnionMemberSortType MemberSortType
        {
            get { return m_eMemeberSortType; }
            set { m_eMemeberSortType = value; }
        }

        private UIDragonTeamCheckLogic dragonTeamCheckLogic;

        /// <summary>
        /// The initial LowToHight holds only until the first Open, which sets HighToLow; Close then
        /// sets None.
        /// </summary>
        private SortOrder m_eSortOrder = SortOrder.LowToHight;
        public SortOrder MemberSortOrder
        {
            get
            {
                return m_eSortOrder;
            }
        }

        /// <summary>
        /// An explicit order is stored as given. With None the order toggles, so HighToLow becomes
        /// LowToHight and the reverse. A current None stays None because neither branch matches.
        /// The callback fires in every case, even when nothing changed.
        /// </summary>
        public void ChangeSortOrderState(SortOrder order = SortOrder.None)
        {
            if (order != SortOrder.None)
            {
                m_eSortOrder = order;
            }
            else
            {
                if (m_eSortOrder == SortOrder.HighToLow)
                {
                    m_eSortOrder = SortOrder.LowToHight;
                }
                else if (m_eSortOrder == SortOrder.LowToHight)
                {
                    m_eSortOrder = SortOrder.HighToLow;
                }
            }
            if (SortMemberListCallback != null)
                SortMemberListCallback(MemberSortType, MemberSortOrder);
        }

        public override void Open()
        {
            // Reopening closes first. That unsubscribes the handler and closes any child dialogs,
            // so the += below never leaves a double subscription.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strPath, TUiResourceType.EUi, false);

            AddNeedResources(const_strMemberDetailInfoItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strMemberBaseInfoItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strDragonTeamInfoItemPath, TUiResourceType.EPanel, false);

            // Paired with the -= in Close. The handler stays attached for as long as the window is
            // open.
            m_aMoudlePlay.LogicUnion.EventReceiveUnionMemberInfoList += ReceiveUnionMemberInfoList;

            // These defaults must be set before base.Open so the first received list is sorted by
            // online state in the member view.
            m_eMemberViewState = MemberViewState.BaseInfo;
            m_eMemeberSortType = UnionMemberSortType.OnLine;
            m_eSortOrder = SortOrder.HighToLow;
            base.Open();

        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();

            // Requests go out only after the base load finishes, and only when the player has
            // union info; without it, no list is requested.
            if (m_aMoudlePlay != null
                && m_aMoudlePlay.LogicUnion != null
                && m_aMoudlePlay.LogicUnion.playerUnionInfo != null)
            {
                m_aMoudlePlay.LogicUnion.SendRequestUnionMemberListMsg(m_aMoudlePlay.LogicUnion.playerUnionInfo.UnionId);
                m_aMoudlePlay.LogicUnion.SendRequireUnionDragonTeamListMsg();
            }
        }

        public override void Close()
        {
            m_nUnionId = -1;

            m_aMoudlePlay.LogicUnion.EventReceiveUnionMemberInfoList -= ReceiveUnionMemberInfoList;

            // After these resets, a late sort request picks neither list branch. Any comparator
            // that did run would return 0.
            m_eMemberViewState = MemberViewState.None;
            m_eMemeberSortType = UnionMemberSortType.None;
            m_eSortOrder = SortOrder.None;

            // Child dialogs are closed and dropped, so CheckDragonTeam and ExitUnion build fresh
            // ones after a reopen.
            if (dragonTeamCheckLogic != null)
            {
                dragonTeamCheckLogic.Close();
                dragonTeamCheckLogic = null;
            }

            if (ExitUnionTipLogic != null)
            {
                ExitUnionTipLogic.Close();
                ExitUnionTipLogic = null;
            }
            base.Close();
        }

        /// <summary>
        /// Both parameters are ignored. The sort works on LogicUnion's stored lists with the type
        /// and order kept in this class, then notifies listeners.
        /// </summary>
        private void ReceiveUnionMemberInfoList(int nunionid, List<CUnionMemberInfo> unionmemberlist)
        {
            SortMemberListBySortType(m_eMemeberSortType, m_eSortOrder);

            if(EventReceiveUnionMemberInfoList != null)
            {
                EventReceiveUnionMemberInfoList();
            }
        }

        /// <summary>
        /// Type and order are stored before sorting because every comparator reads m_eSortOrder,
        /// not the parameter. The view state then chooses which list is sorted, and a null list
        /// returns with nothing sorted. List.Sort is not stable, so rows whose comparator returns 0
        /// may swap places between sorts.
        /// </summary>
        public void SortMemberListBySortType(UnionMemberSortType sortType, SortOrder order)
        {
            m_eMemeberSortType = sortType;
            m_eSortOrder = order;

            if (CurrentMemberViewState == MemberViewState.BaseInfo ||CurrentMemberViewState == MemberViewState.DetailInfo)
            {
                var memberlist = m_aMoudlePlay.LogicUnion.unionMemberList;
                if (memberlist == null)
                {
                    return;
                }
                switch (sortType)
                {
                    case UnionMemberSortType.None:
                        break;
                    case UnionMemberSortType.MemberName:
                        memberlist.Sort(SortByName);
                        break;
                    case UnionMemberSortType.Job:
                        memberlist.Sort(SortByJob);
                        break;
                    case UnionMemberSortType.Level:
                        memberlist.Sort(SortByRoleLevel);
                        break;
                    case UnionMemberSortType.FightPoint:
                        memberlist.Sort(SortByRolePower);
                        break;
                    case UnionMemberSortType.OnLine:
                        memberlist.Sort(SortByRoleOnline);
                        break;
                    case UnionMemberSortType.WeekActive:
                        memberlist.Sort(SortByRoleWeekActive);
                        break;
                    case UnionMemberSortType.TotalActive:
                        memberlist.Sort(SortByRoleTotalActive);
                        break;
                    case UnionMemberSortType.JoinTime:
                        memberlist.Sort(SortByRoleJoinTime);
                        break;
                    case UnionMemberSortType.TeachAndStudent:
                        memberlist.Sort(SortByTeachAndStudy);
                        break;
                    case UnionMemberSortType.DragonTeamName:
                        memberlist.Sort(SortByDragonTeamName);
                        break;
                    default:
                        break;
                }
            }
            else if (CurrentMemberViewState == MemberViewState.DragonTeam)
            {
                var teamlist = m_aMoudlePlay.LogicUnion.unionDragonTeamList;
                if (teamlist == null)
                {
                    return;
                }
                switch (sortType)
                {
                    case UnionMemberSortType.None:
                        break;
                    case UnionMemberSortType.TeamName:
                        teamlist.Sort(SortByGroupName);
                        break;
                    case UnionMemberSortType.TeamLeaderName:
                        teamlist.Sort(SortByGroupLeaderName);
                        break;
                    case UnionMemberSortType.TeamMemberNum:
                        teamlist.Sort(SortByGroupMemberNum);
                        break;
                    default:
                        break;
                }
            }
        }

        //按名字排序
        private int SortByName(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            // Nulls or null names compare as equal. HighToLow returns the plain ordinal result, so
            // "A" comes before "B"; LowToHight negates it, so "B" comes before "A". Equal names
            // get no tiebreak.
            if (a == null || b == null || a.RoleName == null || b.RoleName == null)
            {
                return 0;
            }
            var nNameSort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nNameSort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nNameSort;
            }

            return 0;
        }

        //按职位排序
        private int SortByJob(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            // The name null check guards the tiebreak below. HighToLow orders position ascending,
            // then name ascending; LowToHight reverses both keys together.
            if (a == null || b == null || a.RoleName == null || b.RoleName == null)
            {
                return 0;
            }
            int nJobSort = a.RolePosition.CompareTo(b.RolePosition);
            if (nJobSort == 0)
            {
                nJobSort = String.Compare(a.RoleName,  b.RoleName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nJobSort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nJobSort;
            }
            return 0;
        }

        //按等级排序
        private int SortByRoleLevel(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // Peak level is compared first, and ordinary level only breaks ties, so peak 2 at
            // level 10 ranks above peak 1 at level 90. Unlike the name comparators, LowToHight
            // keeps the ascending result here and HighToLow negates it.
            int nlvlsort = a.RolePeakLvl.CompareTo(b.RolePeakLvl);
            if (nlvlsort == 0)
            {
                nlvlsort = a.RoleLvl.CompareTo(b.RoleLvl);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nlvlsort;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nlvlsort * -1;
            }
            return 0;
        }

        //按战斗力排序
        private int SortByRolePower(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // LowToHight gives power ascending with ties broken by ordinal name; HighToLow negates
            // both, so equal-power members also run by name in reverse.
            int nPowersort = a.RolePower.CompareTo(b.RolePower);
            if (nPowersort == 0)
            {
                nPowersort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);
            }
            
            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nPowersort;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nPowersort * -1;
            }
            return 0;
        }

        //按在线排序
        private int SortByRoleOnline(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // Only the online key swaps its arguments, so it runs opposite to the position and
            // name tiebreaks, which compare a against b. The sign flip below then reverses all
            // three keys at once.
            int nOnlinesort = b.RoleIsOnLine.CompareTo(a.RoleIsOnLine);
            if (nOnlinesort == 0)
            {
                nOnlinesort = a.RolePosition.CompareTo(b.RolePosition);
            }

            if (nOnlinesort == 0)
            {
                nOnlinesort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                //在线先排
                return nOnlinesort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                //离线先排
                return nOnlinesort;
            }

            return 0;
        }

        //按贡献度排序
        private int SortByRoleWeekActive(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // The direction matches level and power: LowToHight keeps the ascending weekly value,
            // HighToLow negates it, and a name tie-break applies.
            int nWeeksort = a.NWeekActiveNum.CompareTo(b.NWeekActiveNum);
            if (nWeeksort == 0)
            {
                nWeeksort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nWeeksort;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nWeeksort * -1;
            }

            return 0;
        }

        //按总贡献度排序
        private int SortByRoleTotalActive(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // The same pattern applies with the total value in place of the weekly one.
            int nTotalsort = a.NActiveNum.CompareTo(b.NActiveNum);
            if (nTotalsort == 0)
            {
                nTotalsort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nTotalsort;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nTotalsort * -1;
            }

            return 0;
        }

        //按入会时间排序
        private int SortByRoleJoinTime(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // Join time follows the name comparators' direction instead: HighToLow returns the
            // ascending result and LowToHight negates it.
            int nJointimesort = a.NJoinTime.CompareTo(b.NJoinTime);
            if (nJointimesort == 0)
            {
                nJointimesort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nJointimesort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nJointimesort;
            }

            return 0;
        }

        private int SortByTeachAndStudy(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // sort stays 0 when the module or its union logic is missing. The order then rests on
            // the name tiebreak alone, which the direction flip still applies to.
            int sort = 0;
            if (m_aMoudlePlay != null && m_aMoudlePlay.LogicUnion != null)
            {
                var aType = m_aMoudlePlay.LogicUnion.GetTeachType(a);
                var bType = m_aMoudlePlay.LogicUnion.GetTeachType(b);

                sort = aType.CompareTo(bType);
            }
            

            if (sort == 0)
            {
                sort = String.Compare(a.RoleName, b.RoleName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return sort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return sort;
            }

            return 0;
        }

        //按龙团名排序
        private int SortByDragonTeamName(CUnionMemberInfo a, CUnionMemberInfo b)
        {
            // The direction works as in SortByName. Members with a null team name compare equal to
            // everyone, and equal team names get no tiebreak.
            if (a == null || b == null || a.DragonTeamName == null || b.DragonTeamName == null)
            {
                return 0;
            }
            var nNameSort = String.Compare(a.DragonTeamName, b.DragonTeamName, System.StringComparison.Ordinal);

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nNameSort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nNameSort;
            }

            return 0;
        }

        //按团名字排序
        private int SortByGroupName(CUnionDragonTeamInfo a, CUnionDragonTeamInfo b)
        {
            if (a == null || b == null || a.groupName == null || b.groupName == null)
            {
                return 0;
            }
            // The direction works as in SortByName: HighToLow sorts ordinally ascending,
            // LowToHight descending.
            var nNameSort = String.Compare(a.groupName, b.groupName, System.StringComparison.Ordinal);

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nNameSort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nNameSort;
            }

            return 0;
        }

        //按团长名排序
        private int SortByGroupLeaderName(CUnionDragonTeamInfo a, CUnionDragonTeamInfo b)
        {
            if (a == null || b == null || a.leaderName == null || b.leaderName == null)
            {
                return 0;
            }
            // This follows the same direction rule as SortByGroupName, applied to the leader name.
            var nNameSort = String.Compare(a.leaderName, b.leaderName, System.StringComparison.Ordinal);

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nNameSort * -1;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nNameSort;
            }

            return 0;
        }

        //按团人数排序
        private int SortByGroupMemberNum(CUnionDragonTeamInfo a, CUnionDragonTeamInfo b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            // LowToHight gives groupSize ascending and HighToLow negates it. The group-name
            // tiebreak needs no null guard because String.Compare orders a null before any string.
            int nMemberSort = a.groupSize.CompareTo(b.groupSize);
            if (nMemberSort == 0)
            {
                nMemberSort = String.Compare(a.groupName, b.groupName, System.StringComparison.Ordinal);
            }

            if (m_eSortOrder == SortOrder.LowToHight)
            {
                return nMemberSort;
            }
            if (m_eSortOrder == SortOrder.HighToLow)
            {
                return nMemberSort * -1;
            }

            return 0;
        }

        public void OpenWindow(int nUnionId = -1)
        {
        }

        //退出公会
        public void ExitUnion()
        {
            // Any earlier tip is closed and replaced, so only one quit confirmation is open at a
            // time, and Close can always reach it.
            if (ExitUnionTipLogic != null)
            {
                ExitUnionTipLogic.Close();
                ExitUnionTipLogic = null;
            }
            ExitUnionTipLogic = new UiUnionQuitTipLogic();
            ExitUnionTipLogic.Open(OnEventExitUnionSure);
        }

        private void OnEventExitUnionSure()
        {
            // This runs only from the quit tip's confirm action; ExitUnion itself sends nothing.
            m_aMoudlePlay.LogicUnion.SendExitUnionMsg();
        }

        //转让主席
        public void ChangeUnionPresident()
        {
            int playerUnionLvl = m_aMoudlePlay.LogicUnion.playerUnionInfo.UnionLvl;

            //消耗配置道具数量
            int costItemCount = 0;

            //道具模板id
            int costItemTempId = 0;

            // Each config row is read as [0] position key, [3] item template id and [4] item count
            // per union level. The player's job selects key 2, 3 or 4. Every row is scanned, and
            // the last row with the matching key wins. A job with no case resets both values to 0
            // on each row. An empty config skips the whole transfer silently.
            var configItems = RENLABEX.Data.UnionConfigData.GetData().arrStart_impeachment;
            if (configItems.Length > 0)
            {
                for (int i = 0; i < configItems.Length; i++)
                {
                    int posType = m_aMoudlePlay.LogicUnion.playerUnionInfo.PlayerJob;
                    int posKey = configItems[i][0];

                    switch ((E_UnionPositionType)posType)
                    {
                        //副会长
                        case E_UnionPositionType.Sub_President:
                            if (posKey == 2)
                            {
                                costItemTempId = configItems[i][3];
                                costItemCount = configItems[i][4];
                            }
                            break;
                        //理事
                        case E_UnionPositionType.Executive_Director:
                        //荣誉会员
                        case E_UnionPositionType.Honorary_Member:
                        //百夫长
                        case E_UnionPositionType.Hundred_Distance_Run:
                            if (posKey == 3)
                            {
                                costItemTempId = configItems[i][3];
                                costItemCount = configItems[i][4];
                            }

                            break;
                        //普通成员
                        case E_UnionPositionType.Normal:

                            if (posKey == 4)
                            {
                                costItemTempId = configItems[i][3];
                                costItemCount = configItems[i][4];
                            }
                            break;

                        default:
                            costItemTempId = 0;
                            costItemCount = 0;
                            break;
                    }
                }

                // If the resolved id is not in the item table, the method returns with no notice.
                // This is also the path when no row matched, unless 0 itself is a table key.
                if (!ItemBaseData.Dict.ContainsKey(costItemTempId))
                {
                    return;
                }

                // The cost scales with union level: level 3 at 5 items per level needs 15.
                int nCostItemCount = playerUnionLvl * costItemCount;

                // The prompt text is the item's localized name with the total count appended
                // directly, for example the name followed by 15.
                string strCostItemName = CTools.GetTextByStrID(ItemBaseData.Dict[costItemTempId].name_id) + nCostItemCount;

                int nCountNow = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costItemTempId, true);
                // The held count, which ignores binding, must cover the total. A shortfall shows a
                // notice carrying the required count and stops before any prompt.
                if (nCostItemCount > nCountNow)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90177846, nCostItemCount), 0, true, false);
                    return;
                }

                // Only confirmation in the ask box sends the change request, through
                // OnEventChangeUnionPresident.
                m_aMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90096480, strCostItemName), OnEventChangeUnionPresident, CTools.GetTextByStrID(90096502));
            }
        }
        private void OnEventChangeUnionPresident()
        {
            m_aMoudlePlay.LogicUnion.SendChairmanPositionChangeMsg();
        }

        public void OpenDisposeApplyList()
        {
            m_aMoudlePlay.UnionMemberApplyListLogic.Open();
        }

        //审核设定界面
        public void OpenAuditSettingWindow()
        {
            // A new audit logic is built on each call and not kept in a field, so Close does not
            // close it.
            var logic = new UiUnionAuditSettingLogic(m_aMoudlePlay);
            logic.Open();
        }

        public void CheckDragonTeam(string strGroupId, bool bApply)
        {
            // The team dialog logic is created once and reused. Close releases it, so the next
            // call after a reopen builds a new one.
            if (dragonTeamCheckLogic == null)
            {
                dragonTeamCheckLogic = new UIDragonTeamCheckLogic(MoudlePlay);
            }
            dragonTeamCheckLogic.Open(strGroupId, bApply);
        }

        public void OnClickHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000163);//打开公会界面帮助
        }
        public override E_UIForType UIType()
        {
            // The type returned here identifies this window to the UI framework's type-based
            // handling in UiFrameViewLogic.
            return E_UIForType.UI_UnionMember;
        }

    }
}
