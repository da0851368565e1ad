/*
 * Computes the team bonus panel. Open creates five member slots and a CTeamAddon, fills them from
 * the current team and subscribes to team updates; Close unsubscribes. UpdateInfo marks each
 * member who shares the player's union or dragon group and records VIP levels. It also counts both
 * kinds of match and has CTeamAddon turn the counts into experience and drop bonuses from config
 * tables, then raises EventAddonInfoUpdate. Each team info update reruns UpdateInfo.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 队伍最小完整界面逻辑
    /// </summary>
    public class UiTeamAddonLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 委托参数
        /// </summary>
        public delegate void DelegateAddonInfoUpdate();
        /// <summary>
        /// Raised at the end of each UpdateInfo that passes its team and role checks, so listeners
        /// read Identifys and TeamAddon after they are updated.
        /// </summary>
        public DelegateAddonInfoUpdate EventAddonInfoUpdate; 

        private RoleIdentity[] _identifys;//成员身份
        public RoleIdentity[] Identifys
        {
            get { return _identifys; }
        }

        private CTeamAddon _teamAddon;//组队收益描述
        public CTeamAddon TeamAddon
        {
            get { return _teamAddon; }
        }

        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_MainWindow_Plus.prefab";

        public override void Open()
        {
            //初始化
            var tmpLogicTeam = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.TeamLogic;
            // Without team logic the method returns before loading resources or calling base.Open,
            // so the window stays closed.
            if (null == tmpLogicTeam) return;
            // Five new slots are made on each opening. UpdateInfo writes them in the order of the
            // non-null members.
            _identifys = new RoleIdentity[5];
            for (int i = 0; i < _identifys.Length; i++) _identifys[i] = new RoleIdentity();
            _teamAddon = new CTeamAddon();

            UpdateInfo();
            // The handler is subscribed after the first UpdateInfo, and Close removes it. Each
            // Open adds one handler, so an Open without a matching Close leaves an extra handler
            // that reruns UpdateInfo.
            tmpLogicTeam.EventTeamInfoUpdate += OnTeamInfoUpdate;

            AddNeedResources(strPathUi, TUiResourceType.EUi);

            //打开UI
            base.Open();
        }

        //设置来源逻辑界面
        public void SetTeamListLogic( UiTeamListLogic teamListLogic )
        {
            SetParentLogic( teamListLogic );
        }

        private void OnTeamInfoUpdate(CTeamInfo aTeamInfo)
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            //队伍信息
            CTeamInfo tmpDragInfo = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.TeamLogic.MyTeamInfo;
            // With no team or role info, the previous slots and bonuses stay and no event is
            // raised.
            if (null == tmpDragInfo) return;

            CRoleInfo tmpRoleInfo = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo;
            if (null == tmpRoleInfo) return;

            //获取公会信息
            CUnionInfo tmpUnionInfo = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
            // Set to -1 when the player has no union. Together with the zero check below, a member
            // with union id 0 never counts as a match.
            int nPlayerUnionId = -1;
            if (null != tmpUnionInfo) nPlayerUnionId = tmpUnionInfo.UnionId;

            //搜索成员状态
            int nSameUnionNumber = 0, nSameDragGroupNumber = 0;

            // Only non-null members advance the slot index, so it can lag the list index: members
            // [A, null, B] fill slots 0 and 1.
            int nUiIndex = 0;
            for (int i = 0; i < tmpDragInfo.ltMemberList.Count; i++)
            {
                CTeamMemberInfo tmpMemberInfo = tmpDragInfo.ltMemberList[i];
                if (null == tmpMemberInfo) continue;

                // For a player in union 12 with members in unions 12, 0 and 12, this gives true,
                // false, true and nSameUnionNumber 2.
                _identifys[nUiIndex].UnionMember = tmpMemberInfo.nUnionId == 0 ? false : (tmpMemberInfo.nUnionId == nPlayerUnionId);
                // True only when the member has a dragon group id, the player has a major dragon
                // group and the two ids are equal.
                _identifys[nUiIndex].DragGroupMember = String.IsNullOrEmpty(tmpMemberInfo.strDragonGroupId) || null == tmpRoleInfo.DragonGroupMajorInfo ? false : (tmpRoleInfo.DragonGroupMajorInfo != null && tmpMemberInfo.strDragonGroupId == tmpRoleInfo.DragonGroupMajorInfo.groupId);

                if (_identifys[nUiIndex].UnionMember) nSameUnionNumber++;
                if (_identifys[nUiIndex].DragGroupMember) nSameDragGroupNumber++;

                _identifys[nUiIndex].VipLv = tmpMemberInfo.nVipLv;

                nUiIndex++;
            }

            // Slots past the last filled one are cleared, so members who left do not keep bonus
            // flags or VIP level.
            for (int i = nUiIndex; i < _identifys.Length; i++)
            {
                _identifys[i].DragGroupMember = false;
                _identifys[i].UnionMember = false;
                _identifys[i].VipLv = 0;
            }

            //计算属性加成
            if (null != _teamAddon)
            {
                _teamAddon.SameUnionNumber = nSameUnionNumber;
                _teamAddon.SameDragGroupNumber = nSameDragGroupNumber;
                // The counts are assigned first because MakeAddonInfo reads them.
                _teamAddon.MakeAddonInfo();
            }

            if (null != EventAddonInfoUpdate) EventAddonInfoUpdate();
        }

        public override void Close()
        {
            CLogicTeam tmpLogicTeam = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.TeamLogic;
            // Removes the same handler that Open added. base.Close still runs when there is no
            // team logic.
            if (null != tmpLogicTeam) tmpLogicTeam.EventTeamInfoUpdate -= OnTeamInfoUpdate;

            //关闭界面
            base.Close();
        }

        /// <summary>
        /// 成员身份
        /// </summary>
        public class RoleIdentity
        {
            /// <summary>
            /// 是否同公会
            /// </summary>
            public bool UnionMember
            {
                get;
                set;
            }

            /// <summary>
            /// 是否同大队
            /// </summary>
            public bool DragGroupMember
            {
                get;
                set;
            }

            /// <summary>
            /// VIP等级
            /// </summary>
            public int VipLv
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 组队信息描述
        /// </summary>
        public class CTeamAddon
        {
            /// <summary>
            /// Counts of same-union and same-dragon-group members. MakeAddonInfo matches them
            /// against the nID column of the config lists.
            /// </summary>
            public int SameUnionNumber
            {
                get;
                set;
            }
            public int SameDragGroupNumber
            {
                get;
                set;
            }
            public float ExpAdd
            {
                get;
                set;
            }
            public float DropAdd
            {
                get;
                set;
            }

            /// <summary>
            /// Recomputes both bonuses from zero on each call. In each of the four config lists,
            /// the first row whose nID equals the relevant count adds its nValue. Experience comes
            /// from the union and big team experience lists, and drops from the union and big team
            /// drop lists. A missing list or no matching row adds nothing. For example,
            /// SameUnionNumber 2, a union experience row with nID 2 and value 5, and no matching
            /// big team row give ExpAdd 5.
            /// </summary>
            public void MakeAddonInfo()
            {
                ExpAdd = 0f;
                DropAdd = 0f;

                var listExpCoef = GameConfigData.Get().SocietyPlayerexpCoefficient;
                if (null != listExpCoef)
                {
                    for (int i = 0; i < listExpCoef.Count; i++)
                    {
                        if (listExpCoef[i].nID == SameUnionNumber)
                        {
                            ExpAdd += listExpCoef[i].nValue;
                            break;
                        }
                    }
                }
                var listDragGroupExpCoef = GameConfigData.Get().BigteamPlayerexpCoefficient;
                if (null != listDragGroupExpCoef)
                {
                    for (int i = 0; i < listDragGroupExpCoef.Count; i++)
                    {
						if (listDragGroupExpCoef[i].nID == SameDragGroupNumber)
						{
							ExpAdd += listDragGroupExpCoef[i].nValue;
							break;
						}
                    }
                }
                var listSocietyDrop = GameConfigData.Get().SocietyDrop;
                if (null != listSocietyDrop)
                {
                    for (int i = 0; i < listSocietyDrop.Count; i++)
                    {
						if (listSocietyDrop[i].nID == SameUnionNumber)
						{
							DropAdd += listSocietyDrop[i].nValue;
							break;
						}
                    }
                }
                var listDragGroupDrop = GameConfigData.Get().BigteamDrop;
                if (null != listDragGroupDrop)
                {
                    for (int i = 0; i < listDragGroupDrop.Count; i++)
                    {
						if (listDragGroupDrop[i].nID == SameDragGroupNumber)
						{
							DropAdd += listDragGroupDrop[i].nValue;
							break;
						}
                    }
                }
            }
        }
    }
}
