/*
 * Client-side logic for operational activities: it registers network response handlers, keeps the
 * server-open, server-merge and regular activity lists plus the fashion-buy data, and drives red
 * points and UI events from them. Create binds the play module and registers every handler,
 * Release unregisters them and clears each list and window it owns, and Update ticks the
 * per-activity countdowns each frame. Server messages such as 1262, 1264 and 1330 resolve an
 * activity through GetInfoListByDataId, update its sub-entries and red-point counters, then raise
 * events for the UI. Request methods build packets and send them through ATPackage on the game
 * connection.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Net;
using message;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity:CLogicBase
    {
        #region 时装购买活动
        /// <summary>
        /// Replaces the stored fashion-buy data with the server list. A null or empty list locks
        /// the main-function entry for fashionBuyFunctionId, raises EventUpdateMainFunction and
        /// returns early, leaving FashionBuyData and the red point unchanged.
        /// </summary>
        void OnReciveSResponseFashionBuyMsg2460(SResponseFashionBuyMsg2460 msg)
        {
            if (msg.fashionBuyList == null || msg.fashionBuyList.Count == 0)
            {
                CMainFuncinfo fashBuyMain = moudlePlay.LogicUi.GetMainFuncinfo(fashionBuyFunctionId);
                if (fashBuyMain != null)
                {
                    fashBuyMain.SetLock();
                    if (moudlePlay.LogicUi.EventUpdateMainFunction != null)
                        moudlePlay.LogicUi.EventUpdateMainFunction();
                }
                return;
            }
            // The old count decides whether OpenFashionBuyWindowNofity is raised. While the window
            // is hidden it stays 0, so any non-empty list raises it. While the window is shown
            // with no prior data it is -1, so it always raises. Otherwise only a longer list
            // raises it, for example 3 entries before and 4 now.
            int nOldFashionBuyCount = 0;
            if (UiFashionBuy.IsShowing)
                nOldFashionBuyCount = FashionBuyData != null ? FashionBuyData.fashionBuyList.Count : -1;
            FashionBuyData = msg;
            for (int idx = 0; idx < FashionBuyData.fashionBuyList.Count; idx++)
            {
                // Each entry's four text fields are overwritten in place with their
                // current-language strings before anything else reads the new data.
                FashionBuyData.fashionBuyList[idx].tabTxt = RENLABEX.Data.StringByCurLanguage.GetCurLanguageStr(FashionBuyData.fashionBuyList[idx].tabTxt);
                FashionBuyData.fashionBuyList[idx].displayNameUrl = RENLABEX.Data.StringByCurLanguage.GetCurLanguageStr(FashionBuyData.fashionBuyList[idx].displayNameUrl);
                FashionBuyData.fashionBuyList[idx].messageUrl = RENLABEX.Data.StringByCurLanguage.GetCurLanguageStr(FashionBuyData.fashionBuyList[idx].messageUrl);
                FashionBuyData.fashionBuyList[idx].titleUrl = RENLABEX.Data.StringByCurLanguage.GetCurLanguageStr(FashionBuyData.fashionBuyList[idx].titleUrl);
            }
            // Keeps entries in ascending fashionBuyId order, so ids 5, 2, 9 become 2, 5, 9.
            FashionBuyData.fashionBuyList.Sort(delegate(FashionBuyInfo x, FashionBuyInfo y) { return x.fashionBuyId - y.fashionBuyId; });
            if (OpenFashionBuyWindowNofity != null && FashionBuyData.fashionBuyList.Count > nOldFashionBuyCount)
                OpenFashionBuyWindowNofity();
            // Recomputed after the data swap because the red point depends on each entry's
            // buyState, recharge id and cost.
            CheckRedPoint();
        }

        /// <summary>
        /// Applies one entry's new buyState. Only the first entry with the matching id is changed.
        /// The refresh event and the red-point check still run when no data is loaded or no entry
        /// matches.
        /// </summary>
        void OnReciveSFashionBuyActbuyStateUpdateMsg2462(SFashionBuyActbuyStateUpdateMsg2462 msg)
        {
            if (FashionBuyData != null)
            {
                for (int idx = 0; idx < FashionBuyData.fashionBuyList.Count; idx++)
                {
                    if (FashionBuyData.fashionBuyList[idx].fashionBuyId == msg.fashionBuyId)
                    {
                        FashionBuyData.fashionBuyList[idx].buyState = msg.buyState;
                        break;
                    }
                }
            }
            if (RefreshFashionBuyStateNotify != null)
            {
                RefreshFashionBuyStateNotify(msg.lastDay, msg.fashionBuyId, msg.buyState);
            }
            CheckRedPoint();
        }

        /// <summary>
        /// Only Jade changes are handled because CheckRedPoint compares the Jade balance against
        /// entry costs.
        /// </summary>
        void OnCoinChanged(E_CoinType e_CoinType, int old, int now)
        {
            if (e_CoinType == E_CoinType.Jade)
                CheckRedPoint();
        }

        /// <summary>
        /// Turns the fashion-buy red point on at the first entry that qualifies and returns. It is
        /// turned off only after every entry fails. State 2 always qualifies. State 0 qualifies
        /// when the entry has no recharge id (null or 0) and the Jade balance covers
        /// costItem.itemNum. It also qualifies when the local setting keyed by role id and entry id
        /// is not set. Other states never qualify. With no data loaded, the red point is left as it
        /// is.
        /// </summary>
        void CheckRedPoint()
        {
            if (FashionBuyData == null)
                return;
            foreach (FashionBuyInfo info in FashionBuyData.fashionBuyList)
            {
                if (info.buyState == 2)
                {
                    moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FashBuy, true, false);
                    return;
                }
                else if (info.buyState == 0)
                {
                    if (info.rechangeInfo == null || info.rechangeInfo.rechargeId == 0)
                    {
                        if (moudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true) >= info.costItem.itemNum)
                        {
                            moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FashBuy, true, false);
                            return;
                        }
                    }
                    // The key joins role id, the text fashionbuy and entry id, so each role tracks
                    // each entry on its own. Role 1001 and entry 7 give 1001fashionbuy7.
                    if (!LocalSettingHelper.GetBool(moudlePlay.RoleInfo.RoleId + "fashionbuy" + info.fashionBuyId))
                    {
                        moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FashBuy, true, false);
                        return;
                    }
                }
            }
            moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FashBuy, false, false);
        }

        /// <summary>
        /// The request object is created once and resent on later calls.
        /// </summary>
        public void RequestFashionBuy()
        {
            if (request2459 == null)
            {
                request2459 = new CRequestFashionBuyMsg2459();
            }
            ATPackage.Instance.SendToServer(request2459, moudlePlay.Master.NetGame);
        }

        /// <summary>
        /// With type 1, an entry with this id that has a nonzero recharge id starts a payment
        /// through ChargePay instead of contacting the server. Every other case fills the cached
        /// 2461 request with id and type and sends it. This includes type 1 for an entry without a
        /// recharge id, or for an unknown id. Nothing is sent before fashion-buy data has arrived.
        /// </summary>
        public void RequestBuyOrGetFashionBuy(int id, int type)
        {
            if (FashionBuyData == null)
                return;
            if (type == 1)//请求充值充钱
            {
                for (int idx = 0; idx < FashionBuyData.fashionBuyList.Count; idx++)
                {
                    FashionBuyInfo info = FashionBuyData.fashionBuyList[idx];
                    if (info.fashionBuyId == id)
                    {
                        if (info.rechangeInfo != null && info.rechangeInfo.rechargeId != 0)
                        {
                            moudlePlay.ChargePay(info.rechangeInfo.rechargeId, 0, E_RechargeType.RechargeOne, id, info.rechangeInfo.rechargeEx);
                            return;
                        }
                    }
                }
            }

            if (request2461 == null)
            {
                request2461 = new CBuyFashionOnFashionBuyActMsg2461();
            }
            // The cached request is shared between calls, so both fields are overwritten each time
            // before sending.
            request2461.fashionBuyId = id;
            request2461.buyType = type;
            ATPackage.Instance.SendToServer(request2461, moudlePlay.Master.NetGame);
        }
        #endregion  
    
        #region 初始化
        /// <summary>
        /// Assigned in Create from the game master and read by nearly every handler below.
        /// </summary>
        public CMoudlePlay moudlePlay { get; private set; }

        /// <summary>
        /// Resets the server-open and server-merge red-point flags and binds the game master and
        /// play module. It then registers the response handlers and sub-activity listeners, and
        /// calls the base Create last. moudlePlay is assigned before any handler is registered.
        /// </summary>
        public override void Create()
        {
            
            BServerOpenRedPointState = false;
            BServerMergeRedPointState = false;
            bNeedCheck = true;
            themaster = CGameMaster.Instance;
            moudlePlay = CGameMaster.Instance.MoudlePlay;
            // Must stay paired with the SetTheEventListener(false) call in Release.
            SetTheEventListener(true);
            CheckLuckWheelTime();
            RegistChaseDrgonMsg();
            RegistGroupBuyMsg();
            RegistDirectPurchasingMsg();//先只监听协议
            //zero buy.
            IsOpendZeroBuyWindow = false;
            ChangeZeroBuyRedPoint(true);
            
            SetDrawCardUpdateListener();//绑定抽卡监听函数

            base.Create();
        }

        /// <summary>
        /// Undoes Create. It unregisters the same handlers, empties the three activity lists, and
        /// closes and nulls each open sub-window logic. It also stops the zero-buy timers, resets
        /// flags and counters, and calls base Release last.
        /// </summary>
        public override void Release()
        {
            m_bHaveFirstLoadOperatData = false;
            SetTheEventListener(false);
            UnRegistChaseDrgonMsg();
            UnRegistGroupBuyMsg();
            UnRegistDirectPurchasingMsg();
            
            // The lists are cleared rather than replaced, so a caller still holding a list from
            // GetCurInfoList sees it empty.
            LT_RegularOperateInfo.Clear();
            LT_ServerOpenOperateInfo.Clear();
            LT_ServerMergeOperateInfo.Clear();
            if (mDrawResultLogic != null)
            {
                mDrawResultLogic.Close();
                mDrawResultLogic = null;
            }
            RleaseSevenDayTarget();
            ReleaseLuckWheel();

            bHaveRegularityAward = false;
            bHaveServerOpenAward = false;
            bHaveServerMergeAward = false;
            BHaveRegularOperateActivity = false;

            // Restores the award-check timer to its full interval and turns checking off until
            // Create sets bNeedCheck again.
            fCheckTimerTime = fConstTimerTime;
            bNeedCheck = false;

            nNewServerRank = 0;
            nNewServerRankCountDown = 0;

            mZeroBuyInfo = null;
            TimeCallBack.StopAllSelf(zerobuytcobj);
            IsOpendZeroBuyWindow = false;
            if(m_UiZeroBuyLogic != null)
            {
                m_UiZeroBuyLogic.Close();
                m_UiZeroBuyLogic = null;
            }

            if(boxChainLogic != null)
            {
                boxChainLogic.Close();
                boxChainLogic = null;
            }

            //庆典
            m_aServerOpenInfo = new CChaseDragonActivityInfo();
            m_aRegularInfo = new CChaseDragonActivityInfo();
            m_aServerMergeInfo = new CChaseDragonActivityInfo();
            m_bIsCelebrationOpen = false;
            m_fireworkCelebrationInfo = null;
            if (m_celebrationLogic != null)
            {
                m_celebrationLogic.Close();
                m_celebrationLogic = null;
            }

            if (m_celebrationRankLogic != null)
            {
                m_celebrationRankLogic.Close();
                m_celebrationRankLogic = null;
            }
            if (m_celebrationGetMutiItemLogic != null)
            {
                m_celebrationGetMutiItemLogic.Close();
                m_celebrationGetMutiItemLogic = null;
            }

            m_YlylcdInfo = null;
            // Removes the bag-update subscription. The null check skips this when the item logic
            // is already gone.
            if (moudlePlay.ItemLogic != null)
                moudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            if(m_YlylcdLogic != null)
            {
                m_YlylcdLogic.Close();
                m_YlylcdLogic = null;
            }
            if(m_YlylcdResultLogic != null)
            {
                m_YlylcdResultLogic.Close();
                m_YlylcdResultLogic = null;
            }

            m_treasureMapInfo = null;
            if(m_treasureMapLogic != null)
            {
                m_treasureMapLogic.Close();
                m_treasureMapLogic = null;
            }

            ReleaseOverseasFunction();
            ReleasePeriodictiy();
            base.Release();
        }

        /// <summary>
        /// The base update runs first, then the luck-wheel timer, the two activity countdowns and
        /// the award-check timer, each with the same frame delta.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            UpdateLuckWheelLiveTime(fDeltaTime);
            UpdateAllLeftTime(fDeltaTime);
            UpdateAllMergeLeftTime(fDeltaTime);
            UpdateCheckAwardTimer(fDeltaTime);
        }

        /// <summary>
        /// Counts each server-open activity's remaining time down once per second of accumulated
        /// frame time. When timeSpace reaches 0 or below, 1 is added to it, so overshoot carries
        /// over: -0.02 becomes 0.98. Every activity with time left then loses 1000, in the unit of
        /// CurServerTimeMS it is added to. This happens only if its end lies within 365 days of
        /// server time, so far-off end times do not tick. Once no activity has time left, the flags
        /// are cleared, the button is refreshed, and later calls return at once while
        /// bServerOpenAllEnd stays true.
        /// </summary>
        void UpdateAllLeftTime(float fDeltaTime)
        {
            if (LT_ServerOpenOperateInfo == null || LT_ServerOpenOperateInfo.Count == 0 || bServerOpenAllEnd)
                return;
            if (timeSpace <= 0)
            {
                timeSpace = 1f + timeSpace;
                bServerOpenAllEnd = true;
                for (int i = 0; i < LT_ServerOpenOperateInfo.Count; i++)
                {
                    if( LT_ServerOpenOperateInfo[i].activityLeftTime > 0)
                    {
                        bServerOpenAllEnd = false;
                        DateTime serverTime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                        if ((CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS + LT_ServerOpenOperateInfo[i].activityLeftTime) - serverTime).Days <= 365)
                        {
                            LT_ServerOpenOperateInfo[i].activityLeftTime -= 1000;
                        }
                    }
                }
                if (bServerOpenAllEnd)
                {
                    BHaveServerOpenActivity = false;
                    BServerOpenRedPointState = false;
                    CMainFuncinfo btnInfo = moudlePlay.LogicUi.GetMainFuncinfo(79000186);
                    moudlePlay.LogicUi.ChangeServerOpenActivityBtn(btnInfo);
                }
            }
            else
            {
                timeSpace -= fDeltaTime;
            }
        }

        /// <summary>
        /// Same one-second countdown as UpdateAllLeftTime, applied to the server-merge list. It
        /// uses its own accumulator timeSpaceMerge and end flag, and refreshes the server-merge
        /// button when all entries reach zero.
        /// </summary>
        void UpdateAllMergeLeftTime(float fDeltaTime)
        {
            if (LT_ServerMergeOperateInfo == null || LT_ServerMergeOperateInfo.Count == 0 || bServerMergeAllEnd)
                return;
            if (timeSpaceMerge <= 0)
            {
                timeSpaceMerge = 1f + timeSpaceMerge;
                bServerMergeAllEnd = true;
                for (int i = 0; i < LT_ServerMergeOperateInfo.Count; i++)
                {
                    if (LT_ServerMergeOperateInfo[i].activityLeftTime > 0)
                    {
                        bServerMergeAllEnd = false;
                        DateTime serverTime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                        if ((CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS + LT_ServerMergeOperateInfo[i].activityLeftTime) - serverTime).Days <= 365)
                        {
                            LT_ServerMergeOperateInfo[i].activityLeftTime -= 1000;
                        }
                    }
                }
                if (bServerMergeAllEnd)
                {
                    BHaveServerMergeActivity = false;
                    BServerMergeRedPointState = false;
                    CMainFuncinfo btnInfo = moudlePlay.LogicUi.GetMainFuncinfo(79000212);
                    moudlePlay.LogicUi.ChangeServerMergeActivityBtn(btnInfo);
                }
            }
            else
            {
                timeSpaceMerge -= fDeltaTime;
            }
        }

        /// <summary>
        /// true registers and false unregisters the same message ids with the same handlers. A
        /// handler added to one branch needs its counterpart in the other, or it stays registered
        /// after Release.
        /// </summary>
        void SetTheEventListener(bool isListen)
        {
            if (isListen)
            {
                ATPackage.Instance.RegistResponseCallback<SResponseOperation1262>(1262, OnReciveTheMsgCallback);
                ATPackage.Instance.RegistResponseCallback<SRspOpRewardResult1264>(1264, OnSRspOpRewardResult);
                //节日活动注册
                ATPackage.Instance.RegistResponseCallback<SDrawInfo1269>(1269, OnSetDrawInfo);
                ATPackage.Instance.RegistResponseCallback<SBuyDrawRst1271>(1271, OnActiveResult);
                ATPackage.Instance.RegistResponseCallback<SDoDrawRst1273>(1273, OnDrawResult);
                ATPackage.Instance.RegistResponseCallback<SReceiveDrawDailyReward1275>(1275, OnGetDayAward);


                ATPackage.Instance.RegistResponseCallback<SUpdateOperationMsg1330>(1330, OnSUpdateOperationMsg1330);
                ATPackage.Instance.RegistResponseCallback<SSendSevenGoalInfoMsg1379>(1379, OnRecieveDailyTargetData);
                ATPackage.Instance.RegistResponseCallback<SSevenGoalTakeResultMsg1388>(1388, OnRecieveGetDailyTargetAwardResult);
                ATPackage.Instance.RegistResponseCallback<SBuySevenGoalGiftResultMsg1390>(1390, OnRecieveBuyDailyGiftResult);
                ATPackage.Instance.RegistResponseCallback<SUpdateSevenGoalsMsg1444>(1444, OnRefreshDailyTargetState);
                ATPackage.Instance.RegistResponseCallback<SRspNowLuckDrawMsg1546>(1546, OnRecieveLuckWheelFucnState);

                ATPackage.Instance.RegistResponseCallback<SShowSuperVipMsg1550>(1550, HandleSShowSuperVipMsg);
                ATPackage.Instance.RegistResponseCallback<SServerOpenOperationNotice1949>(1949, HandleSServerOpenOperationNotice1949);
                ATPackage.Instance.RegistResponseCallback<SNoticeNotReceiveOpReward1965>(1965, HandleSServerNoticeStateMsg);

                //zero
                ATPackage.Instance.RegistResponseCallback<SZeroBuyInfo2012>(2012, HandleSServerZeroBuyMsg);
                ATPackage.Instance.RegistResponseCallback<SBuyZeroBuyItemResult2014>(2014, HandleZeroBuyBuyResult);
                ATPackage.Instance.RegistResponseCallback<SRewardZeroBuyItemResult2069>(2069, HandleZeroBuyMaterialReturnResult);

                ATPackage.Instance.RegistResponseCallback<SBoxChainMainMsg2031>(2031, HandleServerBoxChainMsg);
                ATPackage.Instance.RegistResponseCallback<SResponseRefreshShopOperation2100>(2100, HandleSResponseRefreshShopOperation2100);
                ATPackage.Instance.RegistResponseCallback<SNewServerRankInfoMsg2801>(2801, HandleSNewServerRankInfoMsg2801);
                RegisterOverseasMsg();//海外国情活动
                RegistFashionBuyMsg();
            }
            else
            {
                ATPackage.Instance.UnregistResponseCallBack<SResponseOperation1262>(1262, OnReciveTheMsgCallback);
                ATPackage.Instance.UnregistResponseCallBack<SRspOpRewardResult1264>(1264, OnSRspOpRewardResult);
                //节日活动
                ATPackage.Instance.UnregistResponseCallBack<SDrawInfo1269>(1269, OnSetDrawInfo);
                ATPackage.Instance.UnregistResponseCallBack<SBuyDrawRst1271>(1271, OnActiveResult);
                ATPackage.Instance.UnregistResponseCallBack<SDoDrawRst1273>(1273, OnDrawResult);
                ATPackage.Instance.UnregistResponseCallBack<SReceiveDrawDailyReward1275>(1275, OnGetDayAward);

                ATPackage.Instance.UnregistResponseCallBack<SUpdateOperationMsg1330>(1330, OnSUpdateOperationMsg1330);
                ATPackage.Instance.UnregistResponseCallBack<SSendSevenGoalInfoMsg1379>(1379, OnRecieveDailyTargetData);
                ATPackage.Instance.UnregistResponseCallBack<SSevenGoalTakeResultMsg1388>(1388, OnRecieveGetDailyTargetAwardResult);
                ATPackage.Instance.UnregistResponseCallBack<SBuySevenGoalGiftResultMsg1390>(1390, OnRecieveBuyDailyGiftResult);
                ATPackage.Instance.UnregistResponseCallBack<SUpdateSevenGoalsMsg1444>(1444, OnRefreshDailyTargetState);
                ATPackage.Instance.UnregistResponseCallBack<SRspNowLuckDrawMsg1546>(1546, OnRecieveLuckWheelFucnState);


                ATPackage.Instance.UnregistResponseCallBack<SShowSuperVipMsg1550>(1550, HandleSShowSuperVipMsg);
                ATPackage.Instance.UnregistResponseCallBack<SServerOpenOperationNotice1949>(1949, HandleSServerOpenOperationNotice1949);
                ATPackage.Instance.UnregistResponseCallBack<SNoticeNotReceiveOpReward1965>(1965, HandleSServerNoticeStateMsg);

                //zerobuy
                ATPackage.Instance.UnregistResponseCallBack<SZeroBuyInfo2012>(2012, HandleSServerZeroBuyMsg);
                ATPackage.Instance.UnregistResponseCallBack<SBuyZeroBuyItemResult2014>(2014, HandleZeroBuyBuyResult);
                ATPackage.Instance.UnregistResponseCallBack<SRewardZeroBuyItemResult2069>(2069, HandleZeroBuyMaterialReturnResult);

                ATPackage.Instance.UnregistResponseCallBack<SBoxChainMainMsg2031>(2031, HandleServerBoxChainMsg);
                ATPackage.Instance.UnregistResponseCallBack<SResponseRefreshShopOperation2100>(2100, HandleSResponseRefreshShopOperation2100);
                ATPackage.Instance.UnregistResponseCallBack<SNewServerRankInfoMsg2801>(2801, HandleSNewServerRankInfoMsg2801);
                ReleaseOverseasMsg();//海外国情活动
                UnRegistFashionBuyMsg();
            }
        }

        /// <summary>
        /// A new request is built on each call, carrying gid and pid from the current login info.
        /// </summary>
        public void CRequestOperation()
        {
            CRequestOperation1261 request = new CRequestOperation1261();
            request.gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            request.pid = CGameMaster.Instance.Account.aLoginInfo.pid;
            ATPackage.Instance.SendToServer(request, themaster.NetGame);
        }

        /// <summary>
        /// Decides whether the activity tables must be downloaded, and keeps the message in
        /// theCurMessage. An unparseable local version becomes -1. If it equals the server version
        /// and both local files pass isHaveTheDataFile, loading finishes from disk with the current
        /// version. If those files fail, they are fetched again for that version. If the versions
        /// differ, the new version is cached in theActiveVerion_cache before the download starts.
        /// </summary>
        void OnReciveTheMsgCallback(SResponseOperation1262 theMsg)
        {
            theCurMessage = theMsg;
            int _theCurVersion = 0;
            if (!int.TryParse(ActiveVerion, out _theCurVersion))
                _theCurVersion = -1;
            if (_theCurVersion == theMsg.operationVersion)//本地版本号和历史拉取的版本相等
            {
                if (isHaveTheDataFile(theMsg.operationVersion.ToString()))
                {
                    UpdateCSVFinish(ActiveVerion, true);
                    return;
                }
                GetTheFullDownloadPath(theMsg.cdn, theMsg.operationVersion.ToString());
                //下载地址有了，下载文件
            }
            else
            {
                theActiveVerion_cache = theMsg.operationVersion.ToString();//缓存版本号
                GetTheFullDownloadPath(theMsg.cdn, theMsg.operationVersion.ToString());
            }

        }

        /// <summary>
        /// Both table files must exist and pass CheckLocalFile for the given version. The first
        /// failure returns false without checking the second file.
        /// </summary>
        bool isHaveTheDataFile(string _theveion)
        {
            string theFileFullPath = theCSVSaveFilePath + theActivityCSVData;
            if (!System.IO.File.Exists(theFileFullPath) || !CheckLocalFile(theFileFullPath, theActivityCSVData, _theveion))
                return false;
            theFileFullPath = theCSVSaveFilePath + theActivityLibCSVData;
            if (!System.IO.File.Exists(theFileFullPath) || !CheckLocalFile(theFileFullPath, theActivityLibCSVData, _theveion))
                return false;
            return true;
        }

        /// <summary>
        /// Builds a fresh 1263 request on each call, carrying activity id, reward type and
        /// sub-entry id, and sends it on the game connection.
        /// </summary>
        public void CReqOpReward(int _theAcitvityID, int _theRewardtype, int _theAcitvityLibID)
        {
            CReqOpReward1263 request = new CReqOpReward1263();
            request.opration = _theAcitvityID;
            request.rewardType = _theRewardtype;
            request.operationLib = _theAcitvityLibID;
            ATPackage.Instance.SendToServer(request, themaster.NetGame);
        }

        public void SendCSystemConditionOperation2237(int operationId)
        {
            CSystemConditionOperation2237 request = new CSystemConditionOperation2237();
            request.info = operationId;
            ATPackage.Instance.SendToServer(request,themaster.NetGame);
        }

        /// <summary>
        /// Maps an activity config id to the list that holds its runtime info, using the
        /// classification in TheOperateAcivityData. An id absent from the config, or a
        /// classification other than server-open, server-merge or regular, returns null and sets
        /// the out parameter to NONE.
        /// </summary>
        public List<OperationActivityInfo> GetInfoListByDataId(int _dataid, out E_OperationalType _Type)
        {
            if (LiteExtra.AData<TheOperateAcivityData>.Dict.ContainsKey(_dataid))
            {
                _Type = (E_OperationalType)LiteExtra.AData<TheOperateAcivityData>.Dict[_dataid].classification;
                if(_Type == E_OperationalType.SERVEROPEN)
                {
                    return LT_ServerOpenOperateInfo;
                }
                else if(_Type == E_OperationalType.SERVERMERGE)
                {
                    return LT_ServerMergeOperateInfo;
                }
                else if(_Type == E_OperationalType.REGULARITY)
                {
                    return LT_RegularOperateInfo;
                }
            }
            _Type = E_OperationalType.NONE;
            return null;
        }

        /// <summary>
        /// Sorts the list for CurOperationalType in place by ActivityTabId and returns that same
        /// list, so the stored order changes on each call. Any other type returns null.
        /// </summary>
        public List<OperationActivityInfo> GetCurInfoList()
        {
            if(CurOperationalType == E_OperationalType.SERVEROPEN)
            {
                LT_ServerOpenOperateInfo.Sort((OperationActivityInfo a, OperationActivityInfo b) => 
                {
                    return a.ActivityTabId.CompareTo(b.ActivityTabId);
                }
                    );
                return LT_ServerOpenOperateInfo;
            }
            else if(CurOperationalType == E_OperationalType.SERVERMERGE)
            {
                LT_ServerMergeOperateInfo.Sort((OperationActivityInfo a, OperationActivityInfo b) =>
                {
                    return a.ActivityTabId.CompareTo(b.ActivityTabId);
                }
                    );
                return LT_ServerMergeOperateInfo;
            }
            else if(CurOperationalType == E_OperationalType.REGULARITY)
            {
                LT_RegularOperateInfo.Sort((OperationActivityInfo a, OperationActivityInfo b) =>
                {
                    return a.ActivityTabId.CompareTo(b.ActivityTabId);
                }
                    );
                return LT_RegularOperateInfo;
            }
            return null;
        }

        /// <summary>
        /// Applies a reward-claim result, doing nothing if the activity id maps to no list. On
        /// success, reward type 0 marks the daily reward taken. Type 1 marks the matching sub-entry
        /// HaveGet, lowers its group's red-point count and re-sorts the group. RedPointAction then
        /// fires.
        /// </summary>
        void OnSRspOpRewardResult(SRspOpRewardResult1264 msg)
        {
            E_OperationalType theType;
            List<OperationActivityInfo> lt_theInfo = GetInfoListByDataId(msg.opration, out theType);
            if (lt_theInfo == null)
                return;
            OperationActivityInfo theInfo = lt_theInfo.Find(delegate(OperationActivityInfo p)
            {
                return p.ActivityDataID == msg.opration;
            });
            if(theInfo != null && msg.rst)//领取成功
            {
                if (msg.rewardType == 0)
                {
                    theInfo.isGetTheDaliyReward = true;

                }
                else if (msg.rewardType == 1)
                {
                    if (LiteExtra.AData<TheOperateActivityLibData>.Dict.ContainsKey(msg.operationLib))
                    {
                        TheOperateActivityLibData tatheData = LiteExtra.AData<TheOperateActivityLibData>.Dict[msg.operationLib];
                        if (tatheData.cUIType != null)
                        {
                            // Sub-entries are grouped by the UI type of their config, and a
                            // sub-entry whose group is not present is ignored.
                            if (theInfo.dic_theActivityLabIds.ContainsKey(tatheData.cUIType.nType))
                            {
                                theOperationActivityLabInfo tat_labinfo = theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].ltLabInfo.Find(delegate(theOperationActivityLabInfo p)
                                {
                                    return p.ThesmalLibData.iId == msg.operationLib;
                                });
                                if (tat_labinfo != null)
                                {
                                    tat_labinfo.theState = TheSmallOperate_Activity_Type.HaveGet;
                                    theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].nRedPointCount--;//红点变化
                                }
                                // The group is re-sorted even when no sub-entry matched.
                                theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].ltLabInfo.Sort(SortTheLibIDs);
                                // The argument is false only for activity_type 6 with refresh_type
                                // strictly between 1000000 and 10000000. Type 6 with 2000000 gives
                                // false; type 6 with 1000000, or type 5 with 2000000, gives true.
                                if (RefreshTheRewardOrderFinish != null)
                                    RefreshTheRewardOrderFinish(tatheData.activity_type != 6 || !(tatheData.refresh_type > 1000000 && tatheData.refresh_type < 10000000));
                            }
                        }
                    }
                }
                //刷新红点
                if (RedPointAction != null)
                    RedPointAction();
            }

            // Raised for every result whose activity id resolves to a list, whether rst is true or
            // false and even when the activity itself was not found.
            if(GetRewardNotice != null)
            {
                GetRewardNotice(msg.rst, msg.opration, msg.rewardType, msg.operationLib);
            }
        }

        /// <summary>
        /// Applies a server update to one activity, first storing operationAddPram in
        /// nBigActivityPara. For each reported sub-entry found in its UI group, it updates state,
        /// count and left count and re-sorts that group. Unknown config ids, groups and entries are
        /// skipped. RefreshTheSmallAcitivities and RedPointAction fire afterwards.
        /// </summary>
        void OnSUpdateOperationMsg1330(SUpdateOperationMsg1330 msg)
        {
            E_OperationalType theType;
            List<OperationActivityInfo> lt_theInfo = GetInfoListByDataId(msg.operation, out theType);
            if (lt_theInfo != null && lt_theInfo.Count > 0)
            {
                OperationActivityInfo theInfo = lt_theInfo.Find(delegate (OperationActivityInfo p)
                {
                    return p.ActivityDataID == msg.operation;
                });
                if(theInfo != null)
                {
                    theInfo.nBigActivityPara = msg.operationAddPram;
                    bool bNeedShowClear = false;
                    for (int i = 0; i < msg.libData.Count; i++)
                    {
                        OperationLibInfo signActivityLabInfo = msg.libData[i];
                        if (LiteExtra.AData<TheOperateActivityLibData>.Dict.ContainsKey(signActivityLabInfo.operationLib))
                        {
                            TheOperateActivityLibData tatheData = LiteExtra.AData<TheOperateActivityLibData>.Dict[signActivityLabInfo.operationLib];
                            if (tatheData.cUIType != null)
                            {
                                if (theInfo.dic_theActivityLabIds.ContainsKey(tatheData.cUIType.nType))
                                {
                                    theOperationActivityLabInfo tat_labinfo = theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].ltLabInfo.Find(delegate (theOperationActivityLabInfo p)
                                    {
                                        return p.ThesmalLibData.iId == signActivityLabInfo.operationLib;
                                    });
                                    if (tat_labinfo != null)
                                    {
                                        // The counter changes only on transitions, treating canGet
                                        // 1 as CanGet. Entering that state adds one and leaving it
                                        // subtracts one. An unchanged state leaves the counter
                                        // alone, so a repeated update is not counted twice.
                                        if (tat_labinfo.theState != TheSmallOperate_Activity_Type.CanGet && signActivityLabInfo.canGet == 1)
                                        {
                                            theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].nRedPointCount++;
                                        }
                                        if (tat_labinfo.theState == TheSmallOperate_Activity_Type.CanGet && signActivityLabInfo.canGet != 1)
                                        {
                                            theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].nRedPointCount--;
                                        }


                                        // The new state is cast directly from canGet.
                                        tat_labinfo.theState = (TheSmallOperate_Activity_Type)(signActivityLabInfo.canGet);
                                        // A claimable entry switches on the red point for its
                                        // activity category. This handler only ever switches red
                                        // points on.
                                        if (tat_labinfo.theState == TheSmallOperate_Activity_Type.CanGet)
                                        {
                                            if(theType == E_OperationalType.REGULARITY)
                                            {
                                                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivity, true, false);
                                            }
                                            else if(theType == E_OperationalType.SERVEROPEN)
                                            {
                                                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerOpen, true, false);
                                            }
                                            else if(theType == E_OperationalType.SERVERMERGE)
                                            {
                                                moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerMerge, true, false);
                                            }
                                            

                                        }
                                        tat_labinfo.theCount = signActivityLabInfo.count;
                                        tat_labinfo.theLeftCount = signActivityLabInfo.leftCount;
                                        theInfo.dic_theActivityLabIds[tatheData.cUIType.nType].ltLabInfo.Sort(SortTheLibIDs);
                                    }
                                }
                                // Set by any reported entry whose refresh_type is strictly between
                                // 1000000 and 10000000, even if its group or entry was not found.
                                if (!bNeedShowClear && tatheData.refresh_type > 1000000 && tatheData.refresh_type < 10000000)
                                    bNeedShowClear = true;
                            }

                        }
                    }
                    // The argument is false only for an ExchargeItem activity that had such an
                    // entry.
                    if (RefreshTheSmallAcitivities != null)
                        RefreshTheSmallAcitivities(theInfo, !(theInfo.theType == E_Operate_Activity_Type.ExchargeItem && bNeedShowClear));
                    //刷新红点
                    if (RedPointAction != null)
                        RedPointAction();
                }
            }
        }

        /// <summary>
        /// Only this class sets it, and Release resets it to false.
        /// </summary>
        public bool BHaveRegularOperateActivity { get; private set; }
        #endregion

    }
}
