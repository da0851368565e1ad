/*
 * Handles the client side of several operation activities: the lucky wheel, chase-dragon,
 * group-buy, zero-buy, box-chain, shop refresh and direct purchasing. Request methods send
 * messages to the game connection, and paired Regist/UnRegist methods bind and unbind the reply
 * handlers. Those handlers copy each reply into cached state on this class, raise events and set
 * red points so the UI can redraw. Chase-dragon replies map message id 3 to SERVERMERGE, 1 to
 * SERVEROPEN and any other id to REGULARITY, and use that to pick one of three per-type info
 * objects. Award flags for the three operational types come from a server notice or from a
 * periodic recheck timer. Whenever any flag is set, a single main-UI notice is queued that opens
 * the highest-priority activity.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Net;
    using message;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public partial class CLogicOperateActivity : CLogicBase
    {
        /// <summary>
        /// Sends a lucky-draw request with no fields set.
        /// </summary>
        public void CheckLuckWheelTime()
        {
            CReqNowLuckDrawMsg1545 obj = new CReqNowLuckDrawMsg1545();
            ATPackage.Instance.SendToServer(obj, this.moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Puts the lucky wheel back to a finished, idle state: free play is off, the CD counter is
        /// zeroed and all EventClickPlay subscribers are dropped.
        /// </summary>
        private void ReleaseLuckWheel()
        {
            this.bFreedPlayLuckWheel = false;
            this.fFreeTimeCDCounting = 0f;
            this.bLuckWheelFinished = true;
            this.fFreeTimeCDCounting = 0f;
            this.EventClickPlay = null;
        }

        /// <summary>
        /// Copies the four shown fields into the existing superVipData object in place rather than
        /// replacing it.
        /// </summary>
        private void HandleSShowSuperVipMsg(SShowSuperVipMsg1550 msg)
        {
            this.superVipData.name = msg.name;
            this.superVipData.photo = msg.photo;
            this.superVipData.q = msg.q;
            this.superVipData.w = msg.w;
        }

        /// <summary>
        /// Binds the three chase-dragon reply handlers. UnRegistChaseDrgonMsg must be called with
        /// the same ids to detach them.
        /// </summary>
        private void RegistChaseDrgonMsg()
        {
            ATPackage.Instance.RegistResponseCallback<SSendTimeLimitTaskActivityListMsg1660>(0x67c, new Action<SSendTimeLimitTaskActivityListMsg1660>(this.SetupChaseDrgonDynamicData));
            ATPackage.Instance.RegistResponseCallback<SGetTimeLimitActivityResultMsg1662>(0x67e, new Action<SGetTimeLimitActivityResultMsg1662>(this.OnRecieveGetChaseDragonAwardMsg));
            ATPackage.Instance.RegistResponseCallback<SRspTimeLimitActDataMsg1683>(0x693, new Action<SRspTimeLimitActDataMsg1683>(this.SetUpChaseDragonStaticData));
        }

        /// <summary>
        /// Each new Action built here compares equal to the registered one because C# delegate
        /// equality goes by target and method, so unregistering works without keeping the original
        /// delegate.
        /// </summary>
        private void UnRegistChaseDrgonMsg()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSendTimeLimitTaskActivityListMsg1660>(0x67c, new Action<SSendTimeLimitTaskActivityListMsg1660>(this.SetupChaseDrgonDynamicData));
            ATPackage.Instance.UnregistResponseCallBack<SGetTimeLimitActivityResultMsg1662>(0x67e, new Action<SGetTimeLimitActivityResultMsg1662>(this.OnRecieveGetChaseDragonAwardMsg));
            ATPackage.Instance.UnregistResponseCallBack<SRspTimeLimitActDataMsg1683>(0x693, new Action<SRspTimeLimitActDataMsg1683>(this.SetUpChaseDragonStaticData));
        }

        /// <summary>
        /// The static-data reply comes back through SetUpChaseDragonStaticData, which files it
        /// under an operational type based on the id the server echoes.
        /// </summary>
        public void AskForChaseDragonStaticData(int _nActivityId)
        {
            CReqTimeLimitActDataMsg1682 obj = new CReqTimeLimitActDataMsg1682();
            obj.id = _nActivityId;
            ATPackage.Instance.SendToServer(obj, this.moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Message id 3 stores the data on the server-merge info, 1 on the server-open info, and
        /// any other id on the regular info. Listeners are then told to redraw.
        /// </summary>
        private void SetUpChaseDragonStaticData(SRspTimeLimitActDataMsg1683 _msg)
        {
            E_OperationalType eOperationalType = E_OperationalType.REGULARITY;
            if (_msg.id == 3)
            {
                eOperationalType = E_OperationalType.SERVERMERGE;
            }
            else if (_msg.id == 1)
            {
                eOperationalType = E_OperationalType.SERVEROPEN;
            }
            this.GetChaseDragonInfoByType(eOperationalType).SetUpChaseDragonStaticData(_msg);
            if (this.EventRefreshDragonDataNotify != null)
            {
                this.EventRefreshDragonDataNotify();
            }
        }

        /// <summary>
        /// Uses the same id-to-type mapping as the static-data handler. After updating that one
        /// info object, it checks all three for claimable awards.
        /// </summary>
        private void SetupChaseDrgonDynamicData(SSendTimeLimitTaskActivityListMsg1660 _msg)
        {
            E_OperationalType eOperationalType = E_OperationalType.REGULARITY;
            if (_msg.id == 3)
            {
                eOperationalType = E_OperationalType.SERVERMERGE;
            }
            else if (_msg.id == 1)
            {
                eOperationalType = E_OperationalType.SERVEROPEN;
            }
            this.GetChaseDragonInfoByType(eOperationalType).SetupChaseDrgonDynamicData(_msg);
            // Red points are only switched on here and never cleared. A type with no claimable
            // award keeps whatever red-point state it already had.
            if (this.m_aServerOpenInfo.IsHaveGetAward())
            {
                this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerOpen, true, false);
            }
            if (this.m_aRegularInfo.IsHaveGetAward())
            {
                this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivity, true, false);
            }
            if (this.m_aServerMergeInfo.IsHaveGetAward())
            {
                this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerMerge, true, false);
            }
            if (this.RedPointAction != null)
            {
                this.RedPointAction();
            }
            if (this.EventRefreshDragonDataNotify != null)
            {
                this.EventRefreshDragonDataNotify();
            }
        }

        /// <summary>
        /// A reply whose result is false is dropped, with no state change and no event.
        /// </summary>
        private void OnRecieveGetChaseDragonAwardMsg(SGetTimeLimitActivityResultMsg1662 _msg)
        {
            if (_msg.result)
            {
                E_OperationalType eOperationalType = E_OperationalType.REGULARITY;
                if (_msg.id == 3)
                {
                    eOperationalType = E_OperationalType.SERVERMERGE;
                }
                else if (_msg.id == 1)
                {
                    eOperationalType = E_OperationalType.SERVEROPEN;
                }
                this.GetChaseDragonInfoByType(eOperationalType).OnRecieveGetChaseDragonAwardMsg(_msg);
                if (this.RedPointAction != null)
                {
                    this.RedPointAction();
                }
                if (this.EventRefreshDragonAwardNotify != null)
                {
                    this.EventRefreshDragonAwardNotify();
                }
            }
        }

        /// <summary>
        /// Any value not matched below, including NONE, falls back to the regular info, so the
        /// result is never one of the other two for an unknown type.
        /// </summary>
        public CChaseDragonActivityInfo GetChaseDragonInfoByType(E_OperationalType _eOperationalType)
        {
            if (_eOperationalType == E_OperationalType.REGULARITY)
            {
                return this.m_aRegularInfo;
            }
            if (_eOperationalType == E_OperationalType.SERVEROPEN)
            {
                return this.m_aServerOpenInfo;
            }
            if (_eOperationalType == E_OperationalType.SERVERMERGE)
            {
                return this.m_aServerMergeInfo;
            }
            return this.m_aRegularInfo;
        }

        /// <summary>
        /// Stores the server's rank and reward countdown as given, then notifies listeners.
        /// </summary>
        private void HandleSNewServerRankInfoMsg2801(SNewServerRankInfoMsg2801 msg)
        {
            this.nNewServerRank = msg.rank;
            this.nNewServerRankCountDown = msg.rewardTime;
            if (this.EventNewServerRankInfoRefresh != null)
            {
                this.EventNewServerRankInfoRefresh();
            }
        }

        /// <summary>
        /// Binds the group-buy list and buy-result handlers. UnRegistGroupBuyMsg removes the same
        /// pair.
        /// </summary>
        private void RegistGroupBuyMsg()
        {
            ATPackage.Instance.RegistResponseCallback<SRspNowGroupBuyList1762>(0x6e2, new Action<SRspNowGroupBuyList1762>(this.OnRecieveGroupBuyList));
            ATPackage.Instance.RegistResponseCallback<SRspGroupBuy1764>(0x6e4, new Action<SRspGroupBuy1764>(this.OnRecieveGroupBuyBuyResult));
        }

        private void UnRegistGroupBuyMsg()
        {
            ATPackage.Instance.UnregistResponseCallBack<SRspNowGroupBuyList1762>(0x6e2, new Action<SRspNowGroupBuyList1762>(this.OnRecieveGroupBuyList));
            ATPackage.Instance.UnregistResponseCallBack<SRspGroupBuy1764>(0x6e4, new Action<SRspGroupBuy1764>(this.OnRecieveGroupBuyBuyResult));
        }

        /// <summary>
        /// Builds a fresh list on every reply and only passes it to listeners, without caching it.
        /// An empty message still raises the event with an empty list.
        /// </summary>
        private void OnRecieveGroupBuyList(SRspNowGroupBuyList1762 _msg)
        {
            List<CSingleGroupInfo> list = new List<CSingleGroupInfo>();
            for (int i = 0; i < _msg.groupBuyInfo.Count; i++)
            {
                CSingleGroupInfo item = new CSingleGroupInfo();
                item.SetupInfo(_msg.groupBuyInfo[i]);
                list.Add(item);
            }
            // Orders the entries by ascending GroupBuyId. For example, ids 5, 2 and 9 come out as
            // 2, 5, 9.
            list.Sort((x, y) => (x.GroupBuyId - y.GroupBuyId));
            if (this.EventRecieveGroupBuyListNotify != null)
            {
                this.EventRecieveGroupBuyListNotify(list);
            }
        }

        /// <summary>
        /// When playerData is missing, args keep only GroupId and the other fields stay at their
        /// defaults.
        /// </summary>
        private void OnRecieveGroupBuyBuyResult(SRspGroupBuy1764 _msg)
        {
            CUpdateGroupInfo args = new CUpdateGroupInfo();
            args.GroupId = _msg.id;
            if (_msg.playerData != null)
            {
                args.nowPrice = _msg.playerData.nowPrice;
                args.playerBuy = _msg.playerData.playerBuy;
                args.totalBuy = _msg.playerData.totalBuy;
            }
            // Result code 2 is never forwarded to listeners, and every other code is passed on
            // with args.
            if ((_msg.rst != 2) && (this.EventRecieveGroupBuyBuyResultNotify != null))
            {
                this.EventRecieveGroupBuyBuyResultNotify(_msg.rst, args);
            }
        }

        /// <summary>
        /// Picks the log id from CurOperationalType: SERVEROPEN gives 79000186, SERVERMERGE gives
        /// 79000212, and anything else gives 79000132. These match the main-function ids used for
        /// the same three types below.
        /// </summary>
        public void SendOperateLog(int operateId = 0)
        {
            int id = (this.CurOperationalType == E_OperationalType.SERVEROPEN) ? 79000186 : ((this.CurOperationalType == E_OperationalType.SERVERMERGE) ? 79000212 : 79000132);
            // cacheStrings is a shared buffer, and each call overwrites its first two slots before
            // reporting.
            this.cacheStrings[0] = id.ToString();
            // An operateId of 0 leaves the second field empty instead of sending "0".
            this.cacheStrings[1] = (operateId == 0) ? "" : operateId.ToString();
            this.moudlePlay.Master.LogReport.CheckSendLogReport(ELogReportType.OprateLog, this.cacheStrings, false);
        }

        public E_OperationalType CurOperationalType { get; private set; }

        public bool BHaveServerOpenActivity { get; private set; }

        public bool BServerOpenRedPointState { get; private set; }

        public bool BHaveServerMergeActivity { get; private set; }

        public bool BServerMergeRedPointState { get; private set; }

        /// <summary>
        /// Type 0 marks a server-open activity and any other type marks a server-merge one. Each
        /// branch sets its flag to true, stores the server's red-point flag and refreshes the
        /// matching main-UI button.
        /// </summary>
        private void HandleSServerOpenOperationNotice1949(SServerOpenOperationNotice1949 _msg)
        {
            CMainFuncinfo mainFuncinfo;
            if (_msg.type == 0)
            {
                this.BHaveServerOpenActivity = true;
                this.BServerOpenRedPointState = _msg.redPointFlag;
                mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(79000186);
                this.moudlePlay.LogicUi.ChangeServerOpenActivityBtn(mainFuncinfo);
            }
            else
            {
                this.BHaveServerMergeActivity = true;
                this.BServerMergeRedPointState = _msg.redPointFlag;
                mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(79000212);
                this.moudlePlay.LogicUi.ChangeServerMergeActivityBtn(mainFuncinfo);
            }
        }

        /// <summary>
        /// Fixed priority: server-open award first, then server-merge, then regular. NONE is
        /// returned only when all three flags are false.
        /// </summary>
        private E_OperationalType GetShouldOpenOperationalType()
        {
            if (this.bHaveServerOpenAward)
            {
                return E_OperationalType.SERVEROPEN;
            }
            if (this.bHaveServerMergeAward)
            {
                return E_OperationalType.SERVERMERGE;
            }
            if (this.bHaveRegularityAward)
            {
                return E_OperationalType.REGULARITY;
            }
            return E_OperationalType.NONE;
        }

        /// <summary>
        /// bNeedCheck ends up false only when the regular award is set together with at least one
        /// of the open or merge awards. For example, R=true, O=false, M=true gives false, and
        /// R=true, O=false, M=false gives true, so the periodic recheck keeps running.
        /// </summary>
        private void HandleSServerNoticeStateMsg(SNoticeNotReceiveOpReward1965 _msg)
        {
            this.bHaveRegularityAward = _msg.normalOpration;
            this.bHaveServerOpenAward = _msg.openServerOperation;
            this.bHaveServerMergeAward = _msg.openHeFuServerOperation;
            this.bNeedCheck = !this.bHaveRegularityAward || (!this.bHaveServerOpenAward && !this.bHaveServerMergeAward);
            // A notice is added only if some award flag is set and at least one of the three main
            // entries is visible. The checks stop at the first visible entry, so this adds at most
            // one notice.
            if ((this.bHaveRegularityAward || this.bHaveServerOpenAward) || this.bHaveServerMergeAward)
            {
                CMainFuncinfo mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(79000132);
                if ((mainFuncinfo != null) && mainFuncinfo.EntryVisible())
                {
                    this.AddOperationNotice();
                    return;
                }
                mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(79000186);
                if ((mainFuncinfo != null) && mainFuncinfo.EntryVisible())
                {
                    this.AddOperationNotice();
                    return;
                }
                mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(79000212);
                if ((mainFuncinfo != null) && mainFuncinfo.EntryVisible())
                {
                    this.AddOperationNotice();
                }
            }
        }

        /// <summary>
        /// Removing any existing notice of this type first keeps only one award notice queued.
        /// </summary>
        private void AddOperationNotice()
        {
            this.moudlePlay.UiMainNoticeLogic.RemoveNotice(RENLABEX.Ui.NoticType.OperationActivityAward);
            // The target type is worked out when the notice completes, not when it is added, so
            // flags that change in between decide which page opens.
            Action onComplete = delegate {
                E_OperationalType shouldOpenOperationalType = this.GetShouldOpenOperationalType();
                if (shouldOpenOperationalType != E_OperationalType.NONE)
                {
                    this.moudlePlay.OpenUiForType(E_UIForType.UI_OperateActivity, 0, (int) shouldOpenOperationalType, "", new object[0]);
                }
            };
            this.moudlePlay.UiMainNoticeLogic.AddNotice(RENLABEX.Ui.NoticType.OperationActivityAward, onComplete, true, 1);
        }

        /// <summary>
        /// Only flags that are currently false are recomputed, and only when their main entry is
        /// visible. A flag that is already true stays true until the server notice resets it.
        /// </summary>
        private void CheckAwardNoticeState()
        {
            if (!this.bHaveRegularityAward)
            {
                CMainFuncinfo mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(79000132);
                if ((mainFuncinfo != null) && mainFuncinfo.EntryVisible())
                {
                    this.CheckNormalActivityAwardState(this.LT_RegularOperateInfo, ref this.bHaveRegularityAward, E_OperationalType.REGULARITY);
                }
            }
            if (!this.bHaveServerOpenAward)
            {
                CMainFuncinfo info2 = this.moudlePlay.LogicUi.GetMainFuncinfo(79000186);
                if ((info2 != null) && info2.EntryVisible())
                {
                    this.CheckNormalActivityAwardState(this.LT_ServerOpenOperateInfo, ref this.bHaveServerOpenAward, E_OperationalType.SERVEROPEN);
                }
            }
            if (!this.bHaveServerMergeAward)
            {
                CMainFuncinfo info3 = this.moudlePlay.LogicUi.GetMainFuncinfo(79000212);
                if ((info3 != null) && info3.EntryVisible())
                {
                    this.CheckNormalActivityAwardState(this.LT_ServerMergeOperateInfo, ref this.bHaveServerMergeAward, E_OperationalType.SERVERMERGE);
                }
            }
            if ((this.bHaveRegularityAward || this.bHaveServerOpenAward) || this.bHaveServerMergeAward)
            {
                this.AddOperationNotice();
            }
        }

        /// <summary>
        /// Clears the flag and then sets it on the first entry found with something claimable. The
        /// inner breaks leave only the innermost loop, so the !_haveaward checks and the test at
        /// the top of the outer loop finish the exit.
        /// </summary>
        private void CheckNormalActivityAwardState(List<OperationActivityInfo> _lt, ref bool _haveaward, E_OperationalType _operationalType)
        {
            _haveaward = false;
            if ((_lt != null) && (_lt.Count != 0))
            {
                for (int i = 0; i < _lt.Count; i++)
                {
                    if (_haveaward)
                    {
                        break;
                    }
                    OperationActivityInfo info = _lt[i];
                    if (info != null)
                    {
                        // A draw entry counts when draw info exists and either the day award has
                        // not been taken or a draw is available.
                        if (info.theType == E_Operate_Activity_Type.Draw)
                        {
                            if ((this.mDrawInfo != null) && (!this.mDrawInfo.bDayAwardState || this.mDrawInfo.GetCanDraw()))
                            {
                                _haveaward = true;
                                break;
                            }
                        }
                        else if (info.theType == E_Operate_Activity_Type.SevenDayTarget)
                        {
                            if (this.bSevenDayTargetTitleRedPoint)
                            {
                                _haveaward = true;
                                break;
                            }
                        }
                        else if (info.theType == E_Operate_Activity_Type.ChaseDragon)
                        {
                            // Chase-dragon entries are checked against the info for the
                            // operational type being scanned, not the current one.
                            if (this.GetChaseDragonInfoByType(_operationalType).IsHaveGetAward())
                            {
                                _haveaward = true;
                                break;
                            }
                        }
                        else
                        {
                            // An unclaimed daily reward counts for every remaining entry type
                            // except ActivityShop.
                            if (!info.isGetTheDaliyReward && (info.theType != E_Operate_Activity_Type.ActivityShop))
                            {
                                _haveaward = true;
                                break;
                            }
                            if (info.dic_theActivityLabIds != null)
                            {
                                foreach (KeyValuePair<int, CActivityUITypeInfo> pair in info.dic_theActivityLabIds)
                                {
                                    if ((pair.Value.ltLabInfo != null) && !_haveaward)
                                    {
                                        for (int j = 0; j < pair.Value.ltLabInfo.Count; j++)
                                        {
                                            theOperationActivityLabInfo item = pair.Value.ltLabInfo[j];
                                            // A sub-item counts only when its state is CanGet and
                                            // its table activity_type is not 6.
                                            if (((item != null) && (item.ThesmalLibData.activity_type != 6)) && (item.theState == TheSmallOperate_Activity_Type.CanGet))
                                            {
                                                _haveaward = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes itself from EventClose so that one close arms the check once. It then starts the
        /// countdown from fConstTimerTime.
        /// </summary>
        private void StartCheckAwardTimer()
        {
            this.moudlePlay.OperateActivityLogic.EventClose -= new RENLABEX.Ui.BomberUiLogicBase.DelegateClose(this.StartCheckAwardTimer);
            this.bNeedCheck = true;
            this.fCheckTimerTime = fConstTimerTime;
        }

        /// <summary>
        /// Meant to be driven every frame. Each time the countdown runs out it resets to
        /// fConstTimerTime and rechecks, and this repeats for as long as bNeedCheck stays true.
        /// </summary>
        private void UpdateCheckAwardTimer(float fDeltaTime)
        {
            if (this.bNeedCheck)
            {
                this.fCheckTimerTime -= fDeltaTime;
                if (this.fCheckTimerTime <= 0f)
                {
                    this.fCheckTimerTime = fConstTimerTime;
                    this.CheckAwardNoticeState();
                }
            }
        }

        /// <summary>
        /// Null when the latest zero-buy info reply carried no entries.
        /// </summary>
        public CZeroBuyInfo mZeroBuyInfo { get; private set; }

        public void RequestGetMaterialReturned(int _id)
        {
            CRewardZeroBuyReturnItem2068 obj = new CRewardZeroBuyReturnItem2068();
            obj.dataid = _id;
            ATPackage.Instance.SendToServer(obj, this.moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Only the first entry whose nId matches is updated, and an unknown id is ignored. A
        /// missing rewardItem is passed on as null.
        /// </summary>
        private void HandleZeroBuyMaterialReturnResult(SRewardZeroBuyItemResult2069 _msg)
        {
            if ((this.mZeroBuyInfo != null) && (this.mZeroBuyInfo.arrData != null))
            {
                for (int i = 0; i < this.mZeroBuyInfo.arrData.Length; i++)
                {
                    CZeroBuyData data = this.mZeroBuyInfo.arrData[i];
                    if (data.nId == _msg.dataid)
                    {
                        RENLABEX.Data.IdAndIntValue _value = null;
                        if (_msg.rewardItem != null)
                        {
                            _value = new RENLABEX.Data.IdAndIntValue();
                            _value.nID = _msg.rewardItem.itemId;
                            _value.nValue = _msg.rewardItem.itemNum;
                        }
                        data.ChangeReceiveItemState(_msg.openServerDay, _msg.rewardDay, _value);
                        // The red point stays on while today's open-server day is absent from the
                        // entry's received list, or when that list is null.
                        this.ChangeZeroBuyRedPoint((data.ltReceiveList == null) || !data.ltReceiveList.Contains(data.nOpenServerDay));
                        if (this.EventRefreshZeroBuyStateNotify != null)
                        {
                            this.EventRefreshZeroBuyStateNotify(data);
                        }
                        return;
                    }
                }
            }
        }

        public void RequestBuyZeroItem(int _id)
        {
            CRequireBuyZeroBuyItem2013 obj = new CRequireBuyZeroBuyItem2013();
            obj.dataid = _id;
            ATPackage.Instance.SendToServer(obj, this.moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Updates only the matching entry with the server's leftDay and notifies listeners with
        /// it. Unmatched ids are ignored.
        /// </summary>
        private void HandleZeroBuyBuyResult(SBuyZeroBuyItemResult2014 _msg)
        {
            if ((this.mZeroBuyInfo != null) && (this.mZeroBuyInfo.arrData != null))
            {
                for (int i = 0; i < this.mZeroBuyInfo.arrData.Length; i++)
                {
                    if (this.mZeroBuyInfo.arrData[i].nId == _msg.dataid)
                    {
                        this.mZeroBuyInfo.arrData[i].ChangeBoughtState(_msg.leftDay);
                        if (this.EventRefreshZeroBuyStateNotify != null)
                        {
                            this.EventRefreshZeroBuyStateNotify(this.mZeroBuyInfo.arrData[i]);
                        }
                        return;
                    }
                }
            }
        }

        public void RequestZeroBuyInfo()
        {
            CRequireZeroBuyInfo2011 obj = new CRequireZeroBuyInfo2011();
            ATPackage.Instance.SendToServer(obj, this.moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// A non-empty reply replaces the cached info, restarts the 30-second one-shot timer tagged
        /// by zerobuytcobj, and reopens a fresh zero-buy UI. An empty or null list clears the info
        /// and locks the zero-buy main entry.
        /// </summary>
        private void HandleSServerZeroBuyMsg(SZeroBuyInfo2012 _msg)
        {
            if ((_msg.datas != null) && (_msg.datas.Count > 0))
            {
                this.mZeroBuyInfo = new CZeroBuyInfo(_msg);
                if (this.zerobuytcobj == null)
                {
                    this.zerobuytcobj = new object();
                }
                // Stopping every callback tagged by the object first keeps repeated replies from
                // stacking several timers.
                TimeCallBack.StopAllSelf(this.zerobuytcobj);
                TimeCallBack.BeginForNormalCallBack(this.zerobuytcobj, 30f, new TimeCallBack.DelegateNormalCallBack(this.UpdateZeroBuyLeftTime), TimeCallBack.E_Style.E_Style_Once);
                // Any open zero-buy UI is closed and dropped before a new one is built around the
                // fresh data.
                if (this.m_UiZeroBuyLogic != null)
                {
                    this.m_UiZeroBuyLogic.Close();
                    this.m_UiZeroBuyLogic = null;
                }
                this.m_UiZeroBuyLogic = new RENLABEX.Ui.UiOperateZeroBuyLogic(this);
                this.m_UiZeroBuyLogic.Open();
                // Red points are set from the entries only on the first reply after
                // IsOpendZeroBuyWindow was false. Later replies leave them to the reward-result
                // handler.
                if (!this.IsOpendZeroBuyWindow)
                {
                    this.IsOpendZeroBuyWindow = true;
                    for (int i = 0; i < this.mZeroBuyInfo.arrData.Length; i++)
                    {
                        CZeroBuyData data2 = this.mZeroBuyInfo.arrData[i];
                        this.ChangeZeroBuyRedPoint((data2.ltReceiveList == null) || !data2.ltReceiveList.Contains(data2.nOpenServerDay));
                    }
                }
            }
            else
            {
                this.mZeroBuyInfo = null;
                TimeCallBack.StopAllSelf(this.zerobuytcobj);
                CMainFuncinfo mainFuncinfo = this.moudlePlay.LogicUi.GetMainFuncinfo(ZeroBuyFunctionID);
                if (mainFuncinfo != null)
                {
                    mainFuncinfo.SetLock();
                    if (this.moudlePlay.LogicUi.EventUpdateMainFunction != null)
                    {
                        this.moudlePlay.LogicUi.EventUpdateMainFunction();
                    }
                }
            }
        }

        /// <summary>
        /// When the info is gone, the timer is stopped and the tag object is released. The next
        /// non-empty info reply creates a new one.
        /// </summary>
        private void UpdateZeroBuyLeftTime(object _obj)
        {
            if (this.mZeroBuyInfo != null)
            {
                this.mZeroBuyInfo.UpateLeftTime();
                // When the time left reaches zero, fresh info is requested, and its reply restarts
                // the timer. Otherwise the one-shot timer is started again for the next tick.
                if (this.mZeroBuyInfo.LeftMSTime <= 0L)
                {
                    this.RequestZeroBuyInfo();
                }
                else
                {
                    TimeCallBack.BeginForNormalCallBack(this.zerobuytcobj, 30f, new TimeCallBack.DelegateNormalCallBack(this.UpdateZeroBuyLeftTime), TimeCallBack.E_Style.E_Style_Once);
                }
            }
            else
            {
                TimeCallBack.StopAllSelf(this.zerobuytcobj);
                this.zerobuytcobj = null;
            }
        }

        private void ChangeZeroBuyRedPoint(bool _bshow)
        {
            this.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ZeroBuy, _bshow, false);
        }

        /// <summary>
        /// Parses a "key:value" pair, and empty pieces are dropped before counting. For example,
        /// "5:10" gives (5,10), "5::10" also gives (5,10), "5" gives (0,0), and "a:10" gives (0,10)
        /// because a failed TryParse leaves 0.
        /// </summary>
        private static KeyValuePair<int, int> PraseStandIntKeyAndIntValue(string _str)
        {
            string[] strArray = _str.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (strArray.Length == 2)
            {
                int result = 0;
                int num2 = 0;
                int.TryParse(strArray[0], out result);
                int.TryParse(strArray[1], out num2);
                return new KeyValuePair<int, int>(result, num2);
            }
            return new KeyValuePair<int, int>(0, 0);
        }

        public CBoxChainInfo BoxChainInfo { get; private set; }

        public void RequestBoxChainWindow(int _itemid)
        {
            CReqBoxChainMainMsg2030 obj = new CReqBoxChainMainMsg2030();
            obj.boxChain = _itemid;
            ATPackage.Instance.SendToServer(obj, this.moudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// The info object is built on the first reply and updated in place after that. The UI
        /// logic is also created once and reused.
        /// </summary>
        private void HandleServerBoxChainMsg(SBoxChainMainMsg2031 _msg)
        {
            if (this.BoxChainInfo == null)
            {
                this.BoxChainInfo = new CBoxChainInfo(_msg);
            }
            else
            {
                this.BoxChainInfo.SetMsgData(_msg);
            }
            if (this.boxChainLogic == null)
            {
                this.boxChainLogic = new RENLABEX.Ui.UiOperateBoxChainLogic(this);
            }
            // A hidden window is opened, while one already showing is only told to refresh.
            if (!this.boxChainLogic.IsShowing)
            {
                this.boxChainLogic.Open();
            }
            else if (this.EventRefreshBoxChainUINotify != null)
            {
                this.EventRefreshBoxChainUINotify();
            }
        }

        /// <summary>
        /// type is 1 for a button click and 0 otherwise. Without idAndIntValue the key/value pair
        /// is sent as 0/0.
        /// </summary>
        public void SendCReqRefreshShopOperation2101(int activityId, bool isClickBtn, RENLABEX.Data.IdAndIntValue idAndIntValue = null)
        {
            CReqRefreshShopOperation2101 obj = new CReqRefreshShopOperation2101();
            obj.gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            obj.pid = CGameMaster.Instance.Account.aLoginInfo.pid;
            obj.opId = activityId;
            obj.type = isClickBtn ? 1 : 0;
            obj.kvv = new IntIntKeyVal();
            obj.kvv.key = (idAndIntValue != null) ? idAndIntValue.nID : 0;
            obj.kvv.value = (idAndIntValue != null) ? idAndIntValue.nValue : 0;
            ATPackage.Instance.SendToServer(obj, this.themaster.NetGame, null);
        }

        /// <summary>
        /// Finds the cached activity entry whose ActivityDataID matches the reply and overwrites
        /// its timing, open and daily-reward fields. It then rebuilds its sub-items grouped by UI
        /// type. Replies for unknown activities are ignored.
        /// </summary>
        private void HandleSResponseRefreshShopOperation2100(SResponseRefreshShopOperation2100 _msg)
        {
            OperationInfo operateInfo = _msg.operateInfo;
            if (operateInfo != null)
            {
                E_OperationalType _eOperationalType;
                List<OperationActivityInfo> infoListByDataId = this.GetInfoListByDataId(operateInfo.operation, out _eOperationalType);
                if (infoListByDataId != null)
                {
                    OperationActivityInfo info2 = infoListByDataId.Find(p => (p.ActivityDataID == operateInfo.operation));
                    if (info2 != null)
                    {
                        info2.activityLeftTime = operateInfo.remainTime;
                        info2.isOpen = operateInfo.isOpen;
                        info2.isGetTheDaliyReward = operateInfo.dailyReward == 1;
                        info2.activityAutoRefreshTime = operateInfo.lastRefreshTime;
                        info2.nBigActivityPara = operateInfo.operationAddPram;
                        // The grouping is cleared before rebuilding, so if libList is null the
                        // entry ends up with no sub-items and theCurValue becomes 0.
                        info2.dic_theActivityLabIds.Clear();
                        if (operateInfo.kvv != null)
                        {
                            info2.shopRefreshCost = new RENLABEX.Data.IdAndIntValue();
                            info2.shopRefreshCost.nID = operateInfo.kvv.key;
                            info2.shopRefreshCost.nValue = operateInfo.kvv.value;
                        }
                        int num = 0;
                        if (operateInfo.libList != null)
                        {
                            for (int i = 0; i < operateInfo.libList.Count; i++)
                            {
                                RENLABEX.Data.TheOperateActivityLibData data2;
                                theOperationActivityLabInfo item = new theOperationActivityLabInfo();
                                // Sub-items whose lib id is not in the table are skipped entirely
                                // and do not affect theCurValue.
                                if (LiteExtra.AData<RENLABEX.Data.TheOperateActivityLibData>.Dict.TryGetValue(operateInfo.libList[i].operationLib, out data2))
                                {
                                    item.ThesmalLibData = data2;
                                    item.theCount = operateInfo.libList[i].count;
                                    item.theLeftCount = operateInfo.libList[i].leftCount;
                                    // theCurValue takes the largest count among the table-known
                                    // sub-items. For example, counts 3, 7 and 5 give 7. This
                                    // includes sub-items without a UI type, even though they are
                                    // not stored.
                                    if (num < operateInfo.libList[i].count)
                                    {
                                        num = operateInfo.libList[i].count;
                                    }
                                    item.theState = (TheSmallOperate_Activity_Type) operateInfo.libList[i].canGet;
                                    if (data2.cUIType != null)
                                    {
                                        if (!info2.dic_theActivityLabIds.ContainsKey(data2.cUIType.nType))
                                        {
                                            CActivityUITypeInfo info3 = new CActivityUITypeInfo {
                                                ltLabInfo = new List<theOperationActivityLabInfo>()
                                            };
                                            info2.dic_theActivityLabIds.Add(data2.cUIType.nType, info3);
                                        }
                                        info2.dic_theActivityLabIds[data2.cUIType.nType].ltLabInfo.Add(item);
                                        if (item.theState == TheSmallOperate_Activity_Type.CanGet)
                                        {
                                            // nRedPointCount counts the CanGet sub-items of each
                                            // UI type.
                                            info2.dic_theActivityLabIds[data2.cUIType.nType].nRedPointCount++;
                                        }
                                    }
                                }
                            }
                            // The dictionary is rebuilt from entries in ascending UI-type order,
                            // and then each group's sub-items are sorted with SortTheLibIDs.
                            info2.dic_theActivityLabIds = info2.dic_theActivityLabIds.OrderBy<KeyValuePair<int, CActivityUITypeInfo>, int>(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                            foreach (KeyValuePair<int, CActivityUITypeInfo> pair in info2.dic_theActivityLabIds)
                            {
                                pair.Value.ltLabInfo.Sort(new Comparison<theOperationActivityLabInfo>(this.SortTheLibIDs));
                            }
                        }
                        info2.theCurValue = num;
                        if (this.RefreshTheSmallAcitivities != null)
                        {
                            this.RefreshTheSmallAcitivities(info2, true);
                        }
                        if (this.RedPointAction != null)
                        {
                            this.RedPointAction();
                        }
                    }
                }
            }
        }

        private void RegistDirectPurchasingMsg()
        {
            ATPackage.Instance.RegistResponseCallback<SSendDirectSellInfoMsg10001>(0x2711, new Action<SSendDirectSellInfoMsg10001>(this.OnDirectSellInfo));
            ATPackage.Instance.RegistResponseCallback<SBuyDirectSellResultMsg10003>(0x2713, new Action<SBuyDirectSellResultMsg10003>(this.OnBuyDirectSellResult));
            ATPackage.Instance.RegistResponseCallback<SUpdateDirectSellMsg10004>(0x2714, new Action<SUpdateDirectSellMsg10004>(this.OnUpdateDirectSellResult));
        }

        private void UnRegistDirectPurchasingMsg()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSendDirectSellInfoMsg10001>(0x2711, new Action<SSendDirectSellInfoMsg10001>(this.OnDirectSellInfo));
            ATPackage.Instance.UnregistResponseCallBack<SBuyDirectSellResultMsg10003>(0x2713, new Action<SBuyDirectSellResultMsg10003>(this.OnBuyDirectSellResult));
            ATPackage.Instance.UnregistResponseCallBack<SUpdateDirectSellMsg10004>(0x2714, new Action<SUpdateDirectSellMsg10004>(this.OnUpdateDirectSellResult));
        }

        /// <summary>
        /// Created on first access, so callers never see null.
        /// </summary>
        public List<RENLABEX.Data.DirectPurchasingData> ltDirectPurchasingData
        {
            get
            {
                if (this.m_ltDirectPurchasingData == null)
                {
                    this.m_ltDirectPurchasingData = new List<RENLABEX.Data.DirectPurchasingData>();
                }
                return this.m_ltDirectPurchasingData;
            }
        }

        /// <summary>
        /// Replaces the whole list with the reply's entries, sorts them with
        /// SortDirectPurchasingData, and then notifies listeners.
        /// </summary>
        private void OnDirectSellInfo(SSendDirectSellInfoMsg10001 msg)
        {
            this.ltDirectPurchasingData.Clear();
            for (int i = 0; i < msg.infos.Count; i++)
            {
                this.ltDirectPurchasingData.Add(new RENLABEX.Data.DirectPurchasingData(msg.infos[i]));
            }
            this.ltDirectPurchasingData.Sort(new Comparison<RENLABEX.Data.DirectPurchasingData>(this.SortDirectPurchasingData));
            if (this.EventRecieveDirectPurchasingListNotify != null)
            {
                this.EventRecieveDirectPurchasingListNotify();
            }
        }
    }
}
