/*
 * Builds and shows the list of squad members who have not finished their task. RequestInfoOpen
 * sends request 861 and waits once for reply 862. A successful reply is turned into one
 * DragonTeamFinshModel per member, and then the window opens. The unfinished subset is built
 * lazily from that full list and sorted when it is first read. Close drops both lists, so the next
 * successful reply starts from fresh data. LookMemberInfo opens a context menu for a chosen
 * member.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 金龙小队模型
    /// </summary>
    public class DragonTeamTaskFinshRoleModel
    {
        //角色ID
        public int nRoleId;
        //角色名称
        public string strRoleName;
        //角色性别
        public E_Sex eRoleSex;
        //角色职业
        public int nRoleCarrer;
        //阵营
        public E_Camp eCamp;
        //战力
        public int nBattlePower;
        //等级
        public int nLevel;
        //巅峰等级
        public int nPeakLevel;
        //帮会名称
        public string strUnionName;
        //离线时间
        public int nLeaveTime;
        //荣誉等级
        public int nHonorLevel;

        private RoleBase aJobData;
        //job数据
        public RoleBase JobTempLate
        {
            get
            {
                // The lookup in AData<RoleBase>.Dict runs while the cached field is still null, so
                // a career with no entry is looked up again on every later read.
                if (null == aJobData)
                {
                    AData<RoleBase>.Dict.TryGetValue(nRoleCarrer, out aJobData);
                }
                return aJobData;
            }
        }

        /// <summary>
        /// Copies the server snapshot into flat fields; offlineTime is narrowed with an int cast,
        /// and nHonorLevel is taken from powerRankLevel.
        /// </summary>
        public DragonTeamTaskFinshRoleModel(RoleSimpleInfo aModel)
        {
            nRoleId = aModel.roleId;
            strRoleName = aModel.roleNmae;
            eRoleSex = (E_Sex)aModel.roleSex;
            nRoleCarrer = aModel.roleCarrer;
            eCamp = (E_Camp)aModel.campId;
            nBattlePower = aModel.battlePower;
            nLevel = aModel.level;
            nPeakLevel = aModel.peaklevel;
            strUnionName = aModel.unionName;
            nLeaveTime = (int)aModel.offlineTime;
            nHonorLevel = aModel.powerRankLevel;
        }
    }

    public class DragonTeamFinshModel
    {
        //是否完成
        public bool bFinsh;
        //角色模型
        public DragonTeamTaskFinshRoleModel aRoleModel;

        public DragonTeamFinshModel(GroupMemberTaskInfo info)
        {
            // Only a state equal to 2 counts as finished; every other state lands in the
            // unfinished list.
            bFinsh = info.state == 2;
            aRoleModel = new DragonTeamTaskFinshRoleModel(info.memberSimpleInfo);
        }
    }

    /// <summary>
    /// 金龙小队任务未完成名单
    /// </summary>
    public class UiDragonTeamTaskUnFinshListLogic : BomberUiLogicBase
    {
        const string strDragonTeamTaskUnFinshWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_TaskSituationWindow.prefab";
        public const string strDragonTeamTaskUnFinshPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupTaskSituation_situationModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        //队伍模型数组
        private List<DragonTeamFinshModel> m_ltDragonTeamModel;
        /// <summary>
        /// Holds a filtered subset of the same objects as m_ltDragonTeamModel, not copies.
        /// </summary>
        private List<DragonTeamFinshModel> m_ltDragonTeamUnFinshModel;

        public List<DragonTeamFinshModel> LtDragonTeamUnFinshModel
        {
            get
            {
                // If no reply has been stored, InitUnFinishModel returns without creating the
                // list, so this property returns null. Once built, the list is kept until Close
                // nulls it, so a later reply does not refresh it.
                if (null == m_ltDragonTeamUnFinshModel)
                {
                    InitUnFinishModel();
                }
                return m_ltDragonTeamUnFinshModel;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiDragonTeamTaskUnFinshListLogic(CMoudlePlay iMouldPlay)
        {
            m_iMoudlePlay = iMouldPlay;
        }

        public override void Open()
        {
            AddNeedResources(strDragonTeamTaskUnFinshWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(strDragonTeamTaskUnFinshPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public void RequestInfoOpen()
        {
            // The callback is registered before the request is sent, so the 862 reply cannot
            // arrive with no handler in place.
            ATPackage.Instance.RegistResponseCallback<SSendNowDragonGroupTaskSituation862>(
                862,
                HandleRequestInfoResult);
            CReqDragonGroupTaskSituation861 req = new CReqDragonGroupTaskSituation861();
            ATPackage.Instance.SendToServer(req, MoudlePlay.Master.NetGame, null);
        }

        void HandleRequestInfoResult(SSendNowDragonGroupTaskSituation862 msg)
        {
            // The handler unregisters itself first, so each request is answered by exactly one
            // call.
            ATPackage.Instance.UnregistResponseCallBack<SSendNowDragonGroupTaskSituation862>(
                862,
                HandleRequestInfoResult);
            // On success the models are built before Open, so the window can read them as soon as
            // it opens; any other result code shows the notice instead.
            if (msg.resultCode == 1)
            {
                InitRequestInfo(msg);
                Open();
            }
            else
            {
                MoudlePlay.ShowNotice(90098204, 0);
            }
        }
        /// <summary>
        /// 初始化任务汇总信息
        /// </summary>
        /// <param name="msg"></param>
        void InitRequestInfo(SSendNowDragonGroupTaskSituation862 msg)
        {
            // The existing list is reused and cleared, and the members are added in the order the
            // server sent them; an empty memberlist leaves an empty list.
            if (null == m_ltDragonTeamModel)
            {
                m_ltDragonTeamModel = new List<DragonTeamFinshModel>();
            }
            else
            {
                m_ltDragonTeamModel.Clear();
            }

            for (int i = 0; i < msg.memberlist.Count; i++)
            {
                m_ltDragonTeamModel.Add(new DragonTeamFinshModel(msg.memberlist[i]));
            }
        }

        void InitUnFinishModel()
        {
            if (null == m_ltDragonTeamModel)
                return;
            if (null == m_ltDragonTeamUnFinshModel)
            {
                m_ltDragonTeamUnFinshModel = new List<DragonTeamFinshModel>();
            }

            for (int i = 0; i < m_ltDragonTeamModel.Count; i++)
            {
                if (!m_ltDragonTeamModel[i].bFinsh)
                {
                    m_ltDragonTeamUnFinshModel.Add(m_ltDragonTeamModel[i]);
                }
            }

            m_ltDragonTeamUnFinshModel.Sort(DragonTeamSort);
        }

        /// <summary>
        /// Orders members by leave time, then peak level (higher first), then level (higher first).
        /// When leave times differ, a zero leave time always comes first; otherwise the larger
        /// value comes first. For example, with leave times 0 and 500 the first member comes first;
        /// with 300 and 500, the member with 500 comes first. With equal leave times and peak
        /// levels 5 and 3, the peak-5 member comes first.
        /// </summary>
        int DragonTeamSort(DragonTeamFinshModel x, DragonTeamFinshModel y)
        {
            int nsort = -1;
            if (x.aRoleModel.nLeaveTime == y.aRoleModel.nLeaveTime)
            {
                if (x.aRoleModel.nPeakLevel == y.aRoleModel.nPeakLevel)
                {
                    if (x.aRoleModel.nLevel > y.aRoleModel.nLevel)
                    {
                        return nsort;
                    }
                    else if (x.aRoleModel.nLevel == y.aRoleModel.nLevel)
                    {
                        return 0;
                    }
                    else
                    {
                        // A lower level sorts after a higher one.
                        return -nsort;
                    }
                }
                else
                {
                    if (x.aRoleModel.nPeakLevel > y.aRoleModel.nPeakLevel)
                    {
                        return nsort;
                    }
                    else
                    {
                        return -nsort;
                    }

                }
            }
            else
            {
                if (x.aRoleModel.nLeaveTime == 0)
                {
                    return nsort;
                }
                else if (y.aRoleModel.nLeaveTime == 0)
                {
                    return -nsort;
                }
                else
                {
                    if (x.aRoleModel.nLeaveTime > y.aRoleModel.nLeaveTime)
                    {
                        return nsort;
                    }
                    else
                    {
                        return -nsort;
                    }
                }
            }
        }

        /// <summary>
        /// Both lists are cleared and nulled, so the unfinished list is rebuilt from the next
        /// reply.
        /// </summary>
        public override void Close()
        {
            if (null != m_ltDragonTeamModel)
            {
                m_ltDragonTeamModel.Clear();
            }
            m_ltDragonTeamModel = null;
            if (null != m_ltDragonTeamUnFinshModel)
            {
                m_ltDragonTeamUnFinshModel.Clear();
            }
            m_ltDragonTeamUnFinshModel = null;
            base.Close();
        }

        public void LookMemberInfo(DragonTeamTaskFinshRoleModel aModel)
        {
            if (null == aModel)
                return;
            // Tapping your own entry opens no menu.
            if (aModel.nRoleId == m_iMoudlePlay.RoleInfo.RoleId)
                return;

            // The constructor receives placeholder values, and the real sex, career, levels, guild
            // and honor are then assigned field by field.
            MenuListInfo menuListInfo = new MenuListInfo(aModel.nRoleId,
                 aModel.strRoleName,
                 aModel.nBattlePower,
                 0,
                 null,
                 0,
                 0,
                 0,
                 E_Sex.E_Sex_Boy,
                 0,
                 0);
            menuListInfo.eSex = aModel.eRoleSex;
            menuListInfo.nCarrer = aModel.nRoleCarrer;
            menuListInfo.LevelNum = aModel.nLevel;
            menuListInfo.PeakLevel = aModel.nPeakLevel;
            menuListInfo.UnionName = aModel.strUnionName;
            menuListInfo.HonorLevel = aModel.nHonorLevel;
            List<E_MenuButtonListItemType> aListType = new List<E_MenuButtonListItemType>();
            aListType.Add(E_MenuButtonListItemType.CheckInformation);
            aListType.Add(E_MenuButtonListItemType.PrivateChat);
            // Invite is offered when the player has no team or when the member is not in that
            // team.
            if (!MoudlePlay.TeamLogic.HaveTeam || !MoudlePlay.TeamLogic.IsExistTeam(aModel.nRoleId))
            {
                aListType.Add(E_MenuButtonListItemType.InvitationAddTeam);
            }
            if (m_iMoudlePlay.SocialLogic.IsMyFriend(aModel.nRoleId))
            {
                aListType.Add(E_MenuButtonListItemType.DeleteFriend);
            }
            else
            {
                aListType.Add(E_MenuButtonListItemType.AddFriend);
            }
            aListType.Add(E_MenuButtonListItemType.SendGift);
            menuListInfo.AddMenuItemType(aListType);
            m_iMoudlePlay.UiMenuListLogic.OpenMenuList(menuListInfo, null);
        }
    }

}
