/*
 * Backs the dragon team platform window, which shows one list of team entries at a time, chosen by
 * ShowDataListType. Each show type has its own DragonGroupInfoModel, cached in a dictionary that
 * is created on first use. Invite types are built locally from the invite friend and invite union
 * lists in platformInfo. Platform types are fetched with request 850, which reports how many
 * entries are already held, and are filled in by the 851 handler. ChangeShowType switches at once
 * only when a model exists or can be built locally; for platform types the switch happens when the
 * 851 reply arrives. The 851 handler is registered in Open, the 754 and 832 handlers in InitLogic,
 * and Close removes all three and empties the cache.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Holds one show type's entries and the server's isMaxNum flag. Once bMaximum is set,
    /// SendShowParam sends no more requests for that type.
    /// </summary>
    class DragonGroupInfoModel
    {
        public List<message.DragonGroupInfo> ltDragonGroupInfo;
        public bool bMaximum = false;

        public int DragonGroupInfoCount
        {
            get { return ltDragonGroupInfo == null ? 0 : ltDragonGroupInfo.Count; }
        }

        public DragonGroupInfoModel(List<message.DragonGroupInfo> _ltDragonGroupInfo, bool _bMaximum)
        {
            SetUp(_ltDragonGroupInfo, _bMaximum);
        }

        /// <summary>
        /// The first call adopts the given list instance itself. Later calls copy its items into
        /// the list already held. A model built straight from a platformInfo invite list therefore
        /// shares that list, and clearing the model clears the source list too.
        /// </summary>
        public void SetUp(List<message.DragonGroupInfo> _ltDragonGroupInfo, bool _bMaximum)
        {
            if (ltDragonGroupInfo == null)
            {
                ltDragonGroupInfo = _ltDragonGroupInfo;
            }
            else
            {
                ltDragonGroupInfo.Clear();
                ltDragonGroupInfo.AddRange(_ltDragonGroupInfo);
            }
            bMaximum = _bMaximum;
        }

        /// <summary>
        /// Removes only the first entry whose groupId matches. Nothing happens when the list is
        /// null or no entry matches.
        /// </summary>
        public void RemoveDragonTeam(string strGroundId)
        {
            if (ltDragonGroupInfo != null)
            {
                for (int i = 0; i < ltDragonGroupInfo.Count; i++)
                {
                    if (ltDragonGroupInfo[i].groupId.Equals(strGroundId))
                    {
                        ltDragonGroupInfo.Remove(ltDragonGroupInfo[i]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the list in place before dropping the reference, so any other holder of the same
        /// instance also sees it emptied.
        /// </summary>
        public void Release()
        {
            if (ltDragonGroupInfo != null)
            {
                ltDragonGroupInfo.Clear();
                ltDragonGroupInfo = null;
            }
            bMaximum = false;
        }

    }

    public class UIDragonTeamPlatformLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_MainWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamMain_ListModel.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }

        /// <summary>
        /// Set on each 753 request. The 754 handler in this class reads the group id from the reply
        /// rather than from this field.
        /// </summary>
        public string ResponseDragonId = "";   //回复邀请的龙团ID

        private string m_strPlatformFindText;

        //处理回复邀请 公用回调
        public delegate void RefreshResponseResultHandle(bool bSucessful);
        public RefreshResponseResultHandle RefreshResponseResult = null;

        /// <summary>
        /// Starts at PlatformAll. It changes only in ChangeShowType, once a model is ready, or in
        /// the 851 handler, which switches to the type the reply belongs to.
        /// </summary>
        public EShowType ShowDataListType = EShowType.PlatformAll;

        public UIDragonTeamPlatformLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Created on first use through dicShowType and set back to null in Close. Always access it
        /// through dicShowType, because this field can be null.
        /// </summary>
        private Dictionary<EShowType, DragonGroupInfoModel> m_dicShowType;

        /// <summary>
        /// Returns the entries of the current show type's model. It returns null when that type has
        /// no model, for example after Close has emptied the cache while ShowDataListType kept its
        /// value.
        /// </summary>
        public List<message.DragonGroupInfo> ShowDataList
        {
            get
            {
                if (dicShowType.ContainsKey(ShowDataListType) && dicShowType[ShowDataListType] != null)
                {
                    return dicShowType[ShowDataListType].ltDragonGroupInfo;
                }
                return null;
            }
        }

        private Dictionary<EShowType, DragonGroupInfoModel> dicShowType
        {
            get
            {
                if (m_dicShowType == null)
                {
                    m_dicShowType = new Dictionary<EShowType, DragonGroupInfoModel>();
                }
                return m_dicShowType;
            }
        }

        /// <summary>
        /// 当平台数据有更新时触发
        /// </summary>
        public delegate void DelegateUpdateDragonGroupPlatFormShowList(bool bRefresh);
        /// <summary>
        /// ChangeShowType and ClearPlatFormFind raise this with true. The 851 handler passes true
        /// only when its reply created a new model, and false when it refilled an existing one.
        /// </summary>
        public DelegateUpdateDragonGroupPlatFormShowList EventUpdateDragonGroupPlatFormShowList;

        /// <summary>
        /// Re-raised from DragonLogic's apply update while the window is open.
        /// </summary>
        public CLogicDragonTeamManager.DelegateUpdateApplyDragonGroup EventUpdateApplyDragonGroup;

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel, false);
            // The 851 handler and the DragonLogic subscription are added each time Open runs, and
            // are removed in Close.
            ATPackage.Instance.RegistResponseCallback<message.SSendDragonGroupPlatFormShowList851>(851, HandleDragonGroupPlatFormShowList);
            MoudlePlay.DragonLogic.EventUpdateApplyDragonGroup += UpdateApplyDragonGroup;
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            ATPackage.Instance.RegistResponseCallback<message.SAgreeSomeOneRespResult754>(754, ResponseDragonTeamDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SApplyJoinDragonGroupResult832>(832, HandleSApplyJoinDragonGroupResult);
        }

        public override void Close()
        {
            // Every cached model is dropped on close, and all but the shared invite lists are
            // released, so reopening asks the server again from an empty count.
            m_strPlatformFindText = null;
            if (m_dicShowType != null)
            {
                foreach (var item in m_dicShowType)
                {
                    // The InviteFriend and InviteUnion models wrap platformInfo's own invite
                    // lists, so releasing them would clear those lists. They are only removed from
                    // the dictionary.
                    if (item.Value != null && item.Key != EShowType.InviteFriend && item.Key != EShowType.InviteUnion)
                        item.Value.Release();
                }
                m_dicShowType.Clear();
                m_dicShowType = null;
            }
            MoudlePlay.DragonLogic.EventUpdateApplyDragonGroup -= UpdateApplyDragonGroup;
            ATPackage.Instance.UnregistResponseCallBack<message.SSendDragonGroupPlatFormShowList851>(851, HandleDragonGroupPlatFormShowList);
            ATPackage.Instance.UnregistResponseCallBack<message.SAgreeSomeOneRespResult754>(754, ResponseDragonTeamDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SApplyJoinDragonGroupResult832>(832, HandleSApplyJoinDragonGroupResult);
            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_DragonTeam;
        }

        /// <summary>
        /// 邀请列表是否有东西
        /// </summary>
        public bool BHasInviteRole()
        {
            return MoudlePlay.DragonLogic.DragonTeamInfo.BHasInviteRole();
        }

        /// <summary>
        /// 设置模糊平台查找字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns>字符串是否发生了变更</returns>
        public bool SetPlatformFindText(string str)
        {
            // Returns false only when the same non-null text is already stored. The first call,
            // and any change including a change to null, stores the text and returns true.
            if (m_strPlatformFindText != null && m_strPlatformFindText.Equals(str))
            {
                return false;
            }
            else
            {
                m_strPlatformFindText = str;
                return true;
            }
        }

        /// <summary>
        /// 清除模糊查找
        /// </summary>
        public void ClearPlatFormFind(bool bRefresh = true)
        {
            // Drops the cached name-search model, so the next search starts from zero entries
            // held. The event fires only when a listener exists and bRefresh is true.
            m_strPlatformFindText = null;
            if (dicShowType.ContainsKey(EShowType.PlatFormNameFind))
            {
                dicShowType[EShowType.PlatFormNameFind].Release();
                dicShowType.Remove(EShowType.PlatFormNameFind);
            }
            if (EventUpdateDragonGroupPlatFormShowList != null & bRefresh)
            {
                EventUpdateDragonGroupPlatFormShowList(true);
            }
        }

        /// <summary>
        /// 打开帮助界面
        /// </summary>
        public void OpenHelpScene()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.DragonTeam);
        }

        /// <summary>
        /// 回应龙团邀请
        /// </summary>
        public void ResponseDragonTeamUpMsg(string nDragonId, int inviteType)
        {
            // Sends 753 with the group id and invite type. The result comes back as 754.
            ResponseDragonId = nDragonId;
            message.CAgreeSomeOneResp753 packet = new message.CAgreeSomeOneResp753();
            packet.groupId = nDragonId;
            packet.inviteType = inviteType;
            ATPackage.Instance.SendToServer(packet, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 申请加入龙团
        /// </summary>
        public void ApplyTeam(string nDragonId)
        {
            MoudlePlay.DragonLogic.SendApplyForDragonTeam(nDragonId);
        }

        /// <summary>
        /// 改变当前显示的数据类型
        /// </summary>
        public void ChangeShowType(EShowType eType)
        {
            // MatchingShowData decides whether the switch can happen now. For a platform type it
            // sends a request instead and returns false, so no switch and no event happen here.
            if (MatchingShowData(eType))
            {
                ShowDataListType = eType;
                if (EventUpdateDragonGroupPlatFormShowList != null)
                {
                    EventUpdateDragonGroupPlatFormShowList(true);
                }
            }
        }

        /// <summary>
        /// 创建龙团
        /// </summary>
        public void CreateDragonTeam()
        {
            MoudlePlay.DragonLogic.CreateLogic.Open();
        }

        /// <summary>
        /// 查看龙团
        /// </summary>
        public void CheckDragonTeam(string strGroupId, bool bApply)
        {
            // A new check window object is created on each call, and it opens itself only if the
            // server returns the details for strGroupId.
            UIDragonTeamCheckLogic checkDragonTeam = new UIDragonTeamCheckLogic(MoudlePlay);
            checkDragonTeam.Open(strGroupId, bApply);
        }

        /// <summary>
        /// 清空接受邀请列表
        /// </summary>
        public void ClearInviteList()
        {
            // The server is told first, then local invite lists and cached invite models are
            // emptied; the models are dropped from the dictionary so they are built again.
            ATPackage.Instance.SendToServer(new message.CEmptyInviteList803(), MoudlePlay.Master.NetGame);
            if (MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo != null)
            {
                MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteFriendList.Clear();
                MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteUnionList.Clear();
            }
            if (dicShowType.ContainsKey(EShowType.InvitemAll))
            {
                dicShowType[EShowType.InvitemAll].Release();
                dicShowType.Remove(EShowType.InvitemAll);
            }
            if (dicShowType.ContainsKey(EShowType.InviteUnion))
            {
                dicShowType[EShowType.InviteUnion].Release();
                dicShowType.Remove(EShowType.InviteUnion);
            }
            if (dicShowType.ContainsKey(EShowType.InviteFriend))
            {
                dicShowType[EShowType.InviteFriend].Release();
                dicShowType.Remove(EShowType.InviteFriend);
            }
            if (dicShowType.ContainsKey(EShowType.InviteUnionAndFriend))
            {
                dicShowType[EShowType.InviteUnionAndFriend].Release();
                dicShowType.Remove(EShowType.InviteUnionAndFriend);
            }
        }

        /// <summary>
        /// Passes DragonLogic's apply update on to this window's listeners, and does nothing when
        /// there are none.
        /// </summary>
        private void UpdateApplyDragonGroup(string strDragonTeam)
        {
            if (EventUpdateApplyDragonGroup != null)
            {
                EventUpdateApplyDragonGroup(strDragonTeam);
            }
        }

        //接收消息
        #region
        /// <summary>
        /// 处理任命状态下行
        /// </summary>
        private void ResponseDragonTeamDownMsg(message.SAgreeSomeOneRespResult754 vMsg)
        {
            // On success the invite-answer red point is removed and listeners receive true. On
            // failure the team is removed from every cached invite model, a notice is shown only
            // for codes 2, 6 and 7, and listeners receive false.
            if (vMsg.resultCode == 1)
            {
                MoudlePlay.DragonLogic.RemoveRedPointType(EDragonTeamRedPointType.BeInvitedAnswer);
                if (RefreshResponseResult != null)
                {
                    RefreshResponseResult(true);
                }
            }
            else
            {
                RemoveDragonTeam(vMsg.groupId);
                if (vMsg.resultCode == 2)
                {
                    MoudlePlay.ShowNotice(90095673);
                }
                else if (vMsg.resultCode == 6)
                {
                    MoudlePlay.ShowNotice(90095672);
                }
                else if (vMsg.resultCode == 7)
                {
                    MoudlePlay.ShowNotice(90095674);
                }
                if (RefreshResponseResult != null)
                {
                    RefreshResponseResult(false);
                }
            }
        }

        //角色申请加入龙团 返回
        void HandleSApplyJoinDragonGroupResult(message.SApplyJoinDragonGroupResult832 msg)
        {
            // When the current show type has no model, ShowDataList is null and nothing is marked.
            List<message.DragonGroupInfo> ltInfo = ShowDataList;
            for (int i = 0; ltInfo != null && i < ltInfo.Count; i++)
            {
                // Marks only the first matching entry of the list currently shown, and only when
                // the result is 1. Lists of other show types are left unchanged.
                if (ltInfo[i].groupId == msg.reqGroupId && msg.resultCode == 1)
                {
                    ltInfo[i].applyState = 2;
                    break;
                }
            }
        }
        #endregion


        private void RemoveDragonTeam(string strGroundId)
        {
            // Only the four invite models are touched. Platform models keep the team.
            if (dicShowType.ContainsKey(EShowType.InvitemAll) && dicShowType[EShowType.InvitemAll] != null)
            {
                dicShowType[EShowType.InvitemAll].RemoveDragonTeam(strGroundId);
            }
            if (dicShowType.ContainsKey(EShowType.InviteUnion) && dicShowType[EShowType.InviteUnion] != null)
            {
                dicShowType[EShowType.InviteUnion].RemoveDragonTeam(strGroundId);
            }
            if (dicShowType.ContainsKey(EShowType.InviteFriend) && dicShowType[EShowType.InviteFriend] != null)
            {
                dicShowType[EShowType.InviteFriend].RemoveDragonTeam(strGroundId);
            }
            if (dicShowType.ContainsKey(EShowType.InviteUnionAndFriend) && dicShowType[EShowType.InviteUnionAndFriend] != null)
            {
                dicShowType[EShowType.InviteUnionAndFriend].RemoveDragonTeam(strGroundId);
            }
        }

        /// <summary>
        /// 增量显示数据
        /// </summary>
        public void IncrementShowData()
        {
            // Only the five platform types can load more entries from the server. Invite types are
            // already built locally in full, so the method returns for them.
            switch (ShowDataListType)
            {
                case EShowType.PlatformAll:
                case EShowType.PlatformFriend:
                case EShowType.PlatformUnion:
                case EShowType.PlatFormUnionAndFriend:
                case EShowType.PlatFormNameFind:
                    break;
                default:
                    return;
            }
            SendShowParam(ShowDataListType);
        }

        /// <summary>
        /// Returns false when platformInfo is missing, because invite types are built from it. A
        /// type that is already cached returns true without being rebuilt. InvitemAll and
        /// InviteUnionAndFriend start from a copy of the friend list and append each union entry
        /// whose groupId is not yet present, so a team invited through both lists appears once. For
        /// example, friend teams A, B and union teams B, C give A, B, C.
        /// </summary>
        private bool MatchingShowData(EShowType eType)
        {
            if (MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo == null)
            {
                return false;
            }
            if (dicShowType.ContainsKey(eType))
            {
                return true;
            }
            switch (eType)
            {
                case EShowType.InvitemAll:
                    {
                        List<message.DragonGroupInfo> tempLt = new List<message.DragonGroupInfo>(MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteFriendList);
                        for (int i = 0; i < MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteUnionList.Count; i++)
                        {
                            if (tempLt.Find(P => P.groupId == MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteUnionList[i].groupId) == null)
                            {
                                tempLt.Add(MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteUnionList[i]);
                            }
                        }
                        dicShowType.Add(EShowType.InvitemAll, new DragonGroupInfoModel(tempLt, true));
                    }
                    break;
                case EShowType.InviteFriend:
                    // Unlike the two merged types, these models wrap the platformInfo lists
                    // themselves rather than copies, which is why Close does not release them.
                    dicShowType.Add(EShowType.InviteFriend, new DragonGroupInfoModel(MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteFriendList, true));
                    break;
                case EShowType.InviteUnion:
                    dicShowType.Add(EShowType.InviteUnion, new DragonGroupInfoModel(MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteUnionList, true));
                    break;
                case EShowType.InviteUnionAndFriend:
                    {
                        List<message.DragonGroupInfo> tempLt = new List<message.DragonGroupInfo>(MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteFriendList);
                        List<message.DragonGroupInfo> tempTargetLt = MoudlePlay.DragonLogic.DragonTeamInfo.platformInfo.inviteUnionList;
                        for (int i = 0; i < tempTargetLt.Count; i++)
                        {
                            bool bFound = false;
                            for (int t = 0; t < tempLt.Count; t++)
                            {
                                if (tempLt[t].groupId.Equals(tempTargetLt[i].groupId))
                                {
                                    bFound = true;
                                    break;
                                }
                            }
                            if (!bFound)
                            {
                                tempLt.Add(tempTargetLt[i]);
                            }
                        }

                        dicShowType.Add(EShowType.InviteUnionAndFriend, new DragonGroupInfoModel(tempLt, true));
                    }
                    break;
                case EShowType.PlatformAll:
                case EShowType.PlatformFriend:
                case EShowType.PlatformUnion:
                case EShowType.PlatFormUnionAndFriend:
                case EShowType.PlatFormNameFind:
                    SendShowParam(eType);
                    // A platform type returns false even after its request is sent, so
                    // ChangeShowType does not switch before the 851 reply.
                    return false;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 发送平台查询上行
        /// </summary>
        /// <param name="eShowType"></param>
        private void SendShowParam(EShowType eShowType)
        {
            // Returns once the server has marked this type's list as at its maximum, so later
            // calls send nothing.
            if (dicShowType.ContainsKey(eShowType) && dicShowType[eShowType] != null && dicShowType[eShowType].bMaximum)
            {
                return;
            }

            message.CReqDragonPlatFormGroupList850 packet = new message.CReqDragonPlatFormGroupList850();
            // Name search uses reqType 2 with the stored text. When no text is set, the request is
            // dropped and an error is logged.
            if (eShowType == EShowType.PlatFormNameFind)
            {
                packet.reqType = 2;
                packet.searchName = m_strPlatformFindText;
                if (string.IsNullOrEmpty(m_strPlatformFindText))
                {
                    LiteCommon.BLog.E("未设置模糊查找文字 ");
                    return;
                }
            }
            else
            {
                packet.reqType = 1;
                // Platform types map to a listType by their offset from PlatformAll, so
                // PlatformAll gives 1. A type that gives 0 or less is logged and dropped.
                packet.listType = (int)eShowType - (int)EShowType.PlatformAll + 1;
                if (packet.listType <= 0)
                {
                    LiteCommon.BLog.E("传入查找的枚举错误 " + eShowType.ToString());
                    return;
                }
            }
            if (dicShowType.ContainsKey(eShowType) && dicShowType[eShowType] != null)
            {
                // clentHadNum reports how many entries this type already holds. It is not set when
                // the type has no model, for example after ClearPlatFormFind.
                packet.clentHadNum = dicShowType[eShowType].DragonGroupInfoCount;
            }

            ATPackage.Instance.SendToServer(packet, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 处理平台查找下行
        /// </summary>
        /// <param name="msg"></param>
        private void HandleDragonGroupPlatFormShowList(message.SSendDragonGroupPlatFormShowList851 msg)
        {
            EShowType eType = EShowType.None;
            // A reply without a result is ignored. reqType 2 maps to the name search. reqType 1
            // with listType 1 to 4 maps back by the same offset SendShowParam uses, so listType 1
            // gives PlatformAll. Anything else leaves eType as None, and the reply changes
            // nothing.
            if (msg.result == null)
            {
                return;
            }
            if (msg.result.reqType == 2)
            {
                eType = EShowType.PlatFormNameFind;
            }
            else
            {
                if (msg.result.reqType == 1 && msg.result.listType > 0 && msg.result.listType < 5)
                {
                    eType = (EShowType)(((int)EShowType.PlatformAll - 1) + msg.result.listType);
                }
            }
            if (eType != EShowType.None)
            {
                // The view always follows the reply's type, even if another type was chosen in the
                // meantime. An existing model is refilled through SetUp, a null entry is replaced,
                // and a missing entry is added.
                ShowDataListType = eType;
                bool bNewShowType = false;
                if (dicShowType.ContainsKey(ShowDataListType))
                {
                    if (dicShowType[ShowDataListType] == null)
                    {
                        dicShowType[ShowDataListType] = new DragonGroupInfoModel(msg.result.showList, msg.result.isMaxNum);
                    }
                    else
                    {
                        dicShowType[ShowDataListType].SetUp(msg.result.showList, msg.result.isMaxNum);
                    }
                    bNewShowType = false;
                }
                else
                {
                    dicShowType.Add(ShowDataListType, new DragonGroupInfoModel(msg.result.showList, msg.result.isMaxNum));
                    bNewShowType = true;
                }
                if (EventUpdateDragonGroupPlatFormShowList != null)
                {
                    EventUpdateDragonGroupPlatFormShowList(bNewShowType);
                }
            }
        }
    }
}
