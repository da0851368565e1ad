/*
 * Client logic behind the main function buttons, new-feature notices, shop and mall listings,
 * purchases and server level-cap popups. Create attaches handlers for server replies and a
 * level-up callback, and Release detaches them. In between, server messages rebuild or patch the
 * function list, queue notices and refresh listing caches, then call the delegate fields so UI
 * code can redraw. Listing requests check per-(type, subtype) expiry entries and a global
 * throttle, and reply handlers fill item lists and push expiries forward. Buy methods check limits
 * and currency locally before sending, most only after the player confirms an ask box.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;
using LitJson;
using message;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Game {
    /// <summary>
    /// Owns the function list, notice queue, shop and mall caches and server level state for one
    /// play module. Every delegate invocation in this class checks for null first, so listeners
    /// that were never assigned are simply skipped.
    /// </summary>
    public class CLogicUi : CLogicBase {
        /// <summary>
        /// One cache entry per (type, subtype) listing. m_nLastCacheTime is an expiry tick; 0 means
        /// stale.
        /// </summary>
        private class CShopMallCache {
            /// <summary>
            /// Compared with the sort value passed to the request methods. An entry matches only
            /// when this field and m_iSubType both equal the requested pair.
            /// </summary>
            public int m_iType;

            public int m_iSubType;

            public int m_nLastCacheTime;
        }

        /// <summary>
        /// Server level-cap state. LevelType is cast directly from the server's realState integer,
        /// so the enum values must match the server's numbering.
        /// </summary>
        public class CServerLevelInfo {
            public enum E_ServerLevelType {
                None = 0,
                NormalLevel = 1,
                LevelSeal = 2,
                PeakSeal = 3,
                PeakLevel = 4,
                PeakServerOpen = 5,
                PeakLevelOpen = 6,
            }

            /// <summary>
            /// Stays None (0) until the first 1486 message arrives. Until then OnRecvLevelUpgrade
            /// opens nothing, because neither seal branch matches.
            /// </summary>
            private E_ServerLevelType _levelType;

            /// <summary>
            /// Holds currServerSealLevel from the latest 1486 message, and 0 before any arrives.
            /// OnRecvLevelUpgrade tests the new role level against it for equality, not as a
            /// threshold.
            /// </summary>
            private int _sealLevel;

            /// <summary>
            /// Stored, but nothing in this class reads or sets it.
            /// </summary>
            private long _removeSealTime;

            public E_ServerLevelType LevelType {
                get {
                    return this._levelType;
                }
                set {
                    this._levelType = value;
                }
            }

            public int SealLevel {
                get {
                    return this._sealLevel;
                }
                set {
                    this._sealLevel = value;
                }
            }
        }

        public delegate void DelegateRefreshDivinationInfo(CDivinationInfo info);

        public delegate void DelegateUpdateMainFunction();

        public delegate void DelegateMountSystemStateChange();

        public delegate void DelegateShopMenuUpdate();

        /// <summary>
        /// Receives the type and subtype of the shop listing that is now available, whether it came
        /// from a reply or from a cache entry that is still fresh.
        /// </summary>
        public delegate void DelegateShopListUpdate(int _nType, int _nSubType);

        public delegate void DelegateShopItemUpdate();

        public delegate void DelegateMallMenuUpdate();

        /// <summary>
        /// Receives the buy type, type and subtype of the mall listing now available. For replies
        /// these are the values stored by the latest typed request.
        /// </summary>
        public delegate void DelegateMallListUpdate(int _BuyType, int _nType, int _nSubType);

        public delegate void DelegateMallItemUpdate();

        public delegate void DelegateExecuteBuy();

        /// <summary>
        /// Carries no arguments, so a listener has to re-read MainFunctionIdList to see which
        /// entries changed lock or special state.
        /// </summary>
        public CLogicUi.DelegateUpdateMainFunction EventUpdateMainFunction;

        /// <summary>
        /// Invoked with true when the entry with id 79000144 switches to specially shown, and with
        /// false whenever the hide message arrives.
        /// </summary>
        public Action<bool> EventSuperVipFunBtnShow;

        private CMoudlePlay m_iMoudlePlay;

        private CDivinationInfo m_divinationInfo;

        /// <summary>
        /// Built from the 436 snapshot, patched by 437, 438 and 2587 messages and by the Change
        /// methods. Lookups are linear and the first entry with a given id or UI type wins, so
        /// GetMainFuncinfo never returns a later duplicate.
        /// </summary>
        private List<CMainFuncinfo> m_lMainFunctionIdList = new List<CMainFuncinfo>();

        /// <summary>
        /// Queue of pending notices. It stays null until the first notice is added, and every
        /// method that adds one creates it on demand before appending.
        /// </summary>
        private List<CNewNoticeInfo> m_lNewMainNoticeInfoList;

        private CQuestionnaireManager _questionnaireManager;

        /// <summary>
        /// Holds the same value as the literal id checked by CloseSevenDayBtn,
        /// ChangeSevenDayFuncBtn and both function-list handlers.
        /// </summary>
        public const int SevenDayTargetFuncId = 79000135;

        /// <summary>
        /// Holds the same value as the literal id used by OpenQuestionnaireFunction and
        /// CloseQuestionnaireFunction.
        /// </summary>
        private const int const_QuestionnaireFuncId = 79000106;

        /// <summary>
        /// Fired from HandleSOpenNewFunctionMsg when an unlocked function leads to the mount UI.
        /// </summary>
        public CLogicUi.DelegateMountSystemStateChange EventMountSystemStateChange;

        /// <summary>
        /// Invoked after each full 436 snapshot is built, and when a newly unlocked function leads
        /// to the mount UI.
        /// </summary>
        public Action ChangeTheMountState;

        /// <summary>
        /// Cache lifetime in the units of CTools.TickCount(), used for both the per-(type, subtype)
        /// caches and the global shop and mall request throttles.
        /// </summary>
        private int iCacheInterval = 300000;

        public CLogicUi.DelegateShopMenuUpdate EventShopMenuUpdate;

        public CLogicUi.DelegateShopListUpdate EventShopListUpdate;

        public CLogicUi.DelegateShopItemUpdate EventShopItemUpdate;

        /// <summary>
        /// Flat copy of the latest shop reply, in arrival order. SetCurShopList can swap the list
        /// object itself.
        /// </summary>
        private List<CShopItemInfo> m_ltShopItems = new List<CShopItemInfo>();

        private CShopItems m_aShopItems = new CShopItems();

        /// <summary>
        /// Maps each parent menu type to its subtypes. Each 691 reply rebuilds it from scratch.
        /// </summary>
        private Dictionary<int, List<int>> m_dicShopMenuList = new Dictionary<int, List<int>>();

        /// <summary>
        /// Set only by RequestShopList. Any 208 reply clears it, including replies to
        /// RequestShopListByType.
        /// </summary>
        private bool m_bShopListRequesting;

        /// <summary>
        /// Expiry tick for the shop throttle. HandleShopList writes it as the current tick plus
        /// iCacheInterval.
        /// </summary>
        private int m_nLastShopRequestTime;

        /// <summary>
        /// Holds the pair from the latest RequestShopListByType and is -1 until the first call. A
        /// 208 reply refreshes a cache entry only if one exists for the stored pair.
        /// </summary>
        private int m_nShopType = -1;

        private int m_nShopSubType = -1;

        public CLogicUi.DelegateMallMenuUpdate EventMallMenuUpdate;

        public CLogicUi.DelegateMallListUpdate EventMallListUpdate;

        public CLogicUi.DelegateMallItemUpdate EventMallItemUpdate;

        /// <summary>
        /// Holds one entry per shop (sort, subtype) pair. bNeedUpdate adds entries and nothing here
        /// removes them.
        /// </summary>
        private List<CLogicUi.CShopMallCache> m_ltShopCache = new List<CLogicUi.CShopMallCache>();

        /// <summary>
        /// Mall items for each buy type, merged by data id across replies. The handlers reach these
        /// lists only through GetMallItemListByBuyType.
        /// </summary>
        private List<CMallItemInfo> m_ltMallItemsSilver = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemsHornor = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemsPrestige = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemMedal = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemContribution = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemCoin = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemLuckWheel = new List<CMallItemInfo>();

        private List<CMallItemInfo> m_ltMallItemExchange = new List<CMallItemInfo>();

        /// <summary>
        /// CShopItems containers, one per buy type, filled by HandleMallList alongside the lists
        /// above. A buy type reaches its container there only when GetMallItemListByBuyType also
        /// maps that type.
        /// </summary>
        private CShopItems m_aMallItemsSilver = new CShopItems();

        private CShopItems m_aMallItemsHonor = new CShopItems();

        private CShopItems m_aMallItemsPrestige = new CShopItems();

        private CShopItems m_aMallItemMedal = new CShopItems();

        private CShopItems m_aMallItemContribution = new CShopItems();

        private CShopItems m_aMallItemCoin = new CShopItems();

        private CShopItems m_aMallItemLuckWheel = new CShopItems();

        private CShopItems m_aMallItemExchange = new CShopItems();

        /// <summary>
        /// Mall in-flight flag, set by RequestMallList and RequestMallMenuList.
        /// </summary>
        private bool m_bMallListRequesting;

        /// <summary>
        /// Mall throttle expiry tick. Every 218 reply writes it; title replies leave it unchanged.
        /// </summary>
        private int m_nLastMallRequestTime;

        /// <summary>
        /// Holds only the latest 693 reply, whichever buy type that reply answered.
        /// </summary>
        private Dictionary<int, List<int>> m_dicMallMenuList = new Dictionary<int, List<int>>();

        /// <summary>
        /// Mall caches are keyed first by buy type, then by (type, subtype). The shop uses the
        /// single list m_ltShopCache.
        /// </summary>
        private Dictionary<int, List<CLogicUi.CShopMallCache>> dic_MallCache = new Dictionary<int, List<CLogicUi.CShopMallCache>>();

        /// <summary>
        /// The last requested mall buy type, type and subtype. HandleMallList uses these to decide
        /// which cache entry to refresh, because the reply does not say which request it answers.
        /// If a second request is sent before the first reply arrives, the first reply is filed
        /// under the second request's key.
        /// </summary>
        private int m_nMallBuyType = -1;

        private int m_nMallType = -1;

        private int m_nMallSubType = -1;

        private List<int> ltPropTypes = new List<int>();

        /// <summary>
        /// Created once and updated in place, so a reference obtained from ServerLevelInfo keeps
        /// showing the current state.
        /// </summary>
        private CLogicUi.CServerLevelInfo _serverLevelInfo = new CLogicUi.CServerLevelInfo();

        /// <summary>
        /// Raised by HandleDivinationResult. SetDivinationInfo changes the stored info without
        /// raising it.
        /// </summary>
        public event CLogicUi.DelegateRefreshDivinationInfo EventRefreshDivinationtInfo;

        public CMoudlePlay MoudlePlay {
            get {
                return this.m_iMoudlePlay;
            }
        }

        public CDivinationInfo divinationInfo {
            get {
                return this.m_divinationInfo;
            }
        }

        public List<CMainFuncinfo> MainFunctionIdList {
            get {
                return this.m_lMainFunctionIdList;
            }
        }

        public CQuestionnaireManager QuestionnaireManager {
            get {
                return this._questionnaireManager;
            }
        }

        public Dictionary<int, List<int>> dicShopMenuList {
            get {
                return this.m_dicShopMenuList;
            }
        }

        public CShopItems ShopItems {
            get {
                return this.m_aShopItems;
            }
        }

        public Dictionary<int, List<int>> dicMallMenuList {
            get {
                return this.m_dicMallMenuList;
            }
        }

        public CLogicUi.CServerLevelInfo ServerLevelInfo {
            get {
                return this._serverLevelInfo;
            }
        }

        /// <summary>
        /// Only stores the module and builds the questionnaire manager. No handler is attached
        /// until Create runs.
        /// </summary>
        public CLogicUi(CMoudlePlay iMoudlePlay) {
            this.m_iMoudlePlay = iMoudlePlay;
            this._questionnaireManager = new CQuestionnaireManager();
        }

        /// <summary>
        /// Handlers are attached here rather than in the constructor, so messages reach this object
        /// only between Create and Release. The questionnaire manager is set up after all
        /// subscriptions.
        /// </summary>
        public override void Create() {
            base.Create();
            ATPackage.Instance.RegistResponseCallback<SResponseShopTitleListMsg691>(691, new Action<SResponseShopTitleListMsg691>(this.HandleShopTitleList));
            ATPackage.Instance.RegistResponseCallback<SSendShopListMsg208>(208, new Action<SSendShopListMsg208>(this.HandleShopList));
            ATPackage.Instance.RegistResponseCallback<SSendMallListMsg218>(218, new Action<SSendMallListMsg218>(this.HandleMallList));
            ATPackage.Instance.RegistResponseCallback<SResponseMallTitleListMsg693>(693, new Action<SResponseMallTitleListMsg693>(this.HandleMallTitleList));
            ATPackage.Instance.RegistResponseCallback<SMallItemBuyResultMsg220>(220, new Action<SMallItemBuyResultMsg220>(this.HandleMallBuyResult));
            ATPackage.Instance.RegistResponseCallback<SDivinationResultMsg313>(313, new Action<SDivinationResultMsg313>(this.HandleDivinationResult));
            ATPackage.Instance.RegistResponseCallback<SFunctionOpenedMsg436>(436, new Action<SFunctionOpenedMsg436>(this.HandleSFunctionOpenedMsg));
            ATPackage.Instance.RegistResponseCallback<SOpenNewFunctionMsg437>(437, new Action<SOpenNewFunctionMsg437>(this.HandleSOpenNewFunctionMsg));
            ATPackage.Instance.RegistResponseCallback<SUpdateNewFunctionMsg438>(438, new Action<SUpdateNewFunctionMsg438>(this.HandleSUpdateNewFunctionMsg));
            ATPackage.Instance.RegistResponseCallback<SRoleSkillOpenMsg374>(374, new Action<SRoleSkillOpenMsg374>(this.HandleOpenSkill));
            ATPackage.Instance.RegistResponseCallback<SUpdateServerSealLevelMsg1486>(1486, new Action<SUpdateServerSealLevelMsg1486>(this.HandleServerSealLevel));
            ATPackage.Instance.RegistResponseCallback<SPeakLevelOpenUpdateMsg1487>(1487, new Action<SPeakLevelOpenUpdateMsg1487>(this.HandleServerPeakLevelOpen));
            ATPackage.Instance.RegistResponseCallback<SShowSuperVipMsg1550>(1550, new Action<SShowSuperVipMsg1550>(this.HandleSShowSuperVipMsg));
            ATPackage.Instance.RegistResponseCallback<SHideSuperVipIcon1551>(1551, new Action<SHideSuperVipIcon1551>(this.HandleSHideSuperVipIcon));
            ATPackage.Instance.RegistResponseCallback<SShowVPlusMsg1552>(1552, new Action<SShowVPlusMsg1552>(this.HandleSShowVPlusMsg));
            ATPackage.Instance.RegistResponseCallback<SCloseFunctionMsg2587>(2587, new Action<SCloseFunctionMsg2587>(this.HandleSCloseFunctionMsg2587));
            this.m_iMoudlePlay.LogicNpc.EventStartNpcService += new CLogicNpc.DelegateStartNpcService(this.OnStartNpcService);
            this.m_iMoudlePlay.LogicNpc.EventStopNpcService += new CLogicNpc.DelegateStopNpcService(this.OnStopNpcService);
            // Level changes arrive through the message dispatcher under id 232 rather than as a
            // network reply. OnRecvLevelUpgrade reads a CLevelUpgradeParamater from the payload.
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(232, new MessageDispatcher.DelegateRecevieMsg(this.OnRecvLevelUpgrade), 0);
            this._questionnaireManager.Create();
        }

        /// <summary>
        /// Unregistration mirrors Create. It relies on the library removing handlers by equal
        /// delegate, since new delegate instances are passed.
        /// </summary>
        public override void Release() {
            // The questionnaire manager is released before the handlers are removed. This reverses
            // Create, where it is set up after they are added.
            this._questionnaireManager.Release();
            ATPackage.Instance.UnregistResponseCallBack<SResponseShopTitleListMsg691>(691, new Action<SResponseShopTitleListMsg691>(this.HandleShopTitleList));
            ATPackage.Instance.UnregistResponseCallBack<SSendShopListMsg208>(208, new Action<SSendShopListMsg208>(this.HandleShopList));
            ATPackage.Instance.UnregistResponseCallBack<SSendMallListMsg218>(218, new Action<SSendMallListMsg218>(this.HandleMallList));
            ATPackage.Instance.UnregistResponseCallBack<SResponseMallTitleListMsg693>(693, new Action<SResponseMallTitleListMsg693>(this.HandleMallTitleList));
            ATPackage.Instance.UnregistResponseCallBack<SMallItemBuyResultMsg220>(220, new Action<SMallItemBuyResultMsg220>(this.HandleMallBuyResult));
            ATPackage.Instance.UnregistResponseCallBack<SDivinationResultMsg313>(313, new Action<SDivinationResultMsg313>(this.HandleDivinationResult));
            ATPackage.Instance.UnregistResponseCallBack<SFunctionOpenedMsg436>(436, new Action<SFunctionOpenedMsg436>(this.HandleSFunctionOpenedMsg));
            ATPackage.Instance.UnregistResponseCallBack<SOpenNewFunctionMsg437>(437, new Action<SOpenNewFunctionMsg437>(this.HandleSOpenNewFunctionMsg));
            ATPackage.Instance.UnregistResponseCallBack<SUpdateNewFunctionMsg438>(438, new Action<SUpdateNewFunctionMsg438>(this.HandleSUpdateNewFunctionMsg));
            ATPackage.Instance.UnregistResponseCallBack<SRoleSkillOpenMsg374>(374, new Action<SRoleSkillOpenMsg374>(this.HandleOpenSkill));
            ATPackage.Instance.UnregistResponseCallBack<SUpdateServerSealLevelMsg1486>(1486, new Action<SUpdateServerSealLevelMsg1486>(this.HandleServerSealLevel));
            ATPackage.Instance.UnregistResponseCallBack<SPeakLevelOpenUpdateMsg1487>(1487, new Action<SPeakLevelOpenUpdateMsg1487>(this.HandleServerPeakLevelOpen));
            ATPackage.Instance.UnregistResponseCallBack<SShowSuperVipMsg1550>(1550, new Action<SShowSuperVipMsg1550>(this.HandleSShowSuperVipMsg));
            ATPackage.Instance.UnregistResponseCallBack<SHideSuperVipIcon1551>(1551, new Action<SHideSuperVipIcon1551>(this.HandleSHideSuperVipIcon));
            ATPackage.Instance.UnregistResponseCallBack<SShowVPlusMsg1552>(1552, new Action<SShowVPlusMsg1552>(this.HandleSShowVPlusMsg));
            ATPackage.Instance.UnregistResponseCallBack<SCloseFunctionMsg2587>(2587, new Action<SCloseFunctionMsg2587>(this.HandleSCloseFunctionMsg2587));
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(232, new MessageDispatcher.DelegateRecevieMsg(this.OnRecvLevelUpgrade), 0);
            this.m_iMoudlePlay.LogicNpc.EventStartNpcService -= new CLogicNpc.DelegateStartNpcService(this.OnStartNpcService);
            this.m_iMoudlePlay.LogicNpc.EventStopNpcService -= new CLogicNpc.DelegateStopNpcService(this.OnStopNpcService);
            base.Release();
        }

        private void OnStopNpcService() {
        }

        private void OnStartNpcService() {
        }

        /// <summary>
        /// Replaces the stored divination info with one built from the message, then passes that
        /// same instance to the listener.
        /// </summary>
        private void HandleDivinationResult(SDivinationResultMsg313 msg) {
            this.m_divinationInfo = new CDivinationInfo(msg);
            if (this.m_divinationInfo == null) {
                return;
            }
            if (this.EventRefreshDivinationtInfo != null) {
                this.EventRefreshDivinationtInfo(this.m_divinationInfo);
            }
        }

        /// <summary>
        /// Unlocking also requires the role to be at or above the function's open level; locking
        /// and the update event happen regardless.
        /// </summary>
        public void ChangeFirstRechargeFuncBtn(bool _bOpen) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000119);
            if (mainFuncinfo != null) {
                // For example, with open_level 30 and role level 25, a call with true becomes
                // false and the entry is locked. At role level 30 the same call unlocks it.
                _bOpen = (_bOpen && mainFuncinfo.MainFuncData.open_level <= this.MoudlePlay.RoleInfo.RoleLevel);
                if (_bOpen) {
                    mainFuncinfo.SetUnLock(79000119);
                }
                else {
                    mainFuncinfo.SetLock();
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Works like ChangeFirstRechargeFuncBtn for id 79000214, including the level gate. When
        /// the id has no entry, only the update event fires.
        /// </summary>
        public void ChangeSecondRechargeFuncBtn(bool _bOpen) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000214);
            if (mainFuncinfo != null) {
                _bOpen = (_bOpen && mainFuncinfo.MainFuncData.open_level <= this.MoudlePlay.RoleInfo.RoleLevel);
                if (_bOpen) {
                    mainFuncinfo.SetUnLock(79000214);
                }
                else {
                    mainFuncinfo.SetLock();
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Locks without firing EventUpdateMainFunction; both function handlers that call it fire
        /// the event themselves afterwards. In HandleSOpenNewFunctionMsg the seven-day entry is
        /// first unlocked and then locked here in the same pass, so it ends up locked there as
        /// well.
        /// </summary>
        public void CloseSevenDayBtn(CMainFuncinfo _sevendayfuncinfo) {
            if (_sevendayfuncinfo == null) {
                _sevendayfuncinfo = this.GetMainFuncinfo(79000135);
            }
            if (_sevendayfuncinfo != null) {
                _sevendayfuncinfo.SetLock();
            }
        }

        /// <summary>
        /// Unlike the other Change methods, this one makes no open_level check, so true unlocks the
        /// entry at any role level.
        /// </summary>
        public void ChangeSevenDayFuncBtn(bool _bOpen) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000135);
            if (mainFuncinfo != null) {
                if (_bOpen) {
                    mainFuncinfo.SetUnLock(79000135);
                }
                else {
                    mainFuncinfo.SetLock();
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        public void ChangeLuckWheelFuncBtn(bool _bOpen) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000140);
            if (mainFuncinfo != null) {
                // The same level gate as ChangeFirstRechargeFuncBtn, written as an override.
                // HandleSFunctionOpenedMsg locks this id on arrival and HandleSOpenNewFunctionMsg
                // leaves its lock unchanged, so a call here with true is what unlocks it in this
                // class.
                if (mainFuncinfo.MainFuncData.open_level > this.MoudlePlay.RoleInfo.RoleLevel) {
                    _bOpen = false;
                }
                if (_bOpen) {
                    mainFuncinfo.SetUnLock(79000140);
                }
                else {
                    mainFuncinfo.SetLock();
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// A null argument means look the entry up by id 79000132. The function handlers already
        /// hold the entry and pass it in, which skips the search.
        /// </summary>
        public void ChangeRegularOperateActivityFuncBtn(CMainFuncinfo _info = null) {
            CMainFuncinfo cMainFuncinfo = _info;
            if (cMainFuncinfo == null) {
                cMainFuncinfo = this.GetMainFuncinfo(79000132);
            }
            if (cMainFuncinfo != null) {
                // Both conditions must hold. For example, an open regular activity with open_level
                // 40 and role level 39 still leaves the entry locked.
                if (this.MoudlePlay.LogicOperateActivity.BHaveRegularOperateActivity && cMainFuncinfo.MainFuncData.open_level <= this.MoudlePlay.RoleInfo.RoleLevel) {
                    cMainFuncinfo.SetUnLock(79000132);
                }
                else {
                    cMainFuncinfo.SetLock();
                }
                // Unlike the other Change methods, the event fires only when an entry exists. When
                // HandleSFunctionOpenedMsg calls this, it fires while the list is still being
                // filled, so listeners see only the entries added so far.
                if (this.EventUpdateMainFunction != null) {
                    this.EventUpdateMainFunction();
                }
            }
        }

        /// <summary>
        /// Does not lock or unlock. It sets the special state to the activity flag combined with
        /// MainFuncState, so an entry whose MainFuncState is false is never specially shown. The
        /// red point is pushed only when the special state ends up true, and the update event fires
        /// even for a null argument.
        /// </summary>
        public void ChangeServerOpenActivityBtn(CMainFuncinfo _info) {
            if (_info != null) {
                _info.MainFuncSpecialState = (this.MoudlePlay.LogicOperateActivity.BHaveServerOpenActivity && _info.MainFuncState);
                if (_info.MainFuncSpecialState) {
                    this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerOpen, this.MoudlePlay.LogicOperateActivity.BServerOpenRedPointState, false);
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Mirrors ChangeServerOpenActivityBtn, using the merge activity flag and its own red point
        /// type.
        /// </summary>
        public void ChangeServerMergeActivityBtn(CMainFuncinfo _info) {
            if (_info != null) {
                _info.MainFuncSpecialState = (this.MoudlePlay.LogicOperateActivity.BHaveServerMergeActivity && _info.MainFuncState);
                if (_info.MainFuncSpecialState) {
                    this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.OperateActivityServerMerge, this.MoudlePlay.LogicOperateActivity.BServerMergeRedPointState, false);
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Fires the update event even when the entry is absent.
        /// </summary>
        public void CloseQuestionnaireFunction() {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000106);
            if (mainFuncinfo != null) {
                mainFuncinfo.SetLock();
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Unlocks with no level or activity check, and fires the update event even when the entry
        /// is absent.
        /// </summary>
        public void OpenQuestionnaireFunction() {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000106);
            if (mainFuncinfo != null) {
                mainFuncinfo.SetUnLock(79000106);
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Replaces the whole function list with the server's snapshot. Some ids are locked right
        /// after they are added, whatever state the server sent, and other code unlocks them later;
        /// the lucky-wheel id also asks the server for its draw state. Listeners are notified once,
        /// after the whole list is built.
        /// </summary>
        private void HandleSFunctionOpenedMsg(SFunctionOpenedMsg436 msg) {
            // The list is cleared rather than replaced, so any reference taken from
            // MainFunctionIdList sees the new snapshot.
            if (this.m_lMainFunctionIdList == null) {
                this.m_lMainFunctionIdList = new List<CMainFuncinfo>();
            }
            else {
                this.m_lMainFunctionIdList.Clear();
            }
            // Null items in the snapshot are skipped. Each entry is added before the id branches
            // run, so CloseSevenDayBtn and ChangeRegularOperateActivityFuncBtn can act on it. An
            // entry matches at most one branch of the else-if chain.
            for (int i = 0; i < msg.functionData.Count; i++) {
                if (msg.functionData[i] != null) {
                    CMainFuncinfo cMainFuncinfo = new CMainFuncinfo();
                    cMainFuncinfo.SetMainFuncinfo(msg.functionData[i]);
                    this.m_lMainFunctionIdList.Add(cMainFuncinfo);
                    // Locking here overrides whatever state SetMainFuncinfo took from the server
                    // data. For the lucky-wheel id, one draw-state request is sent each time the
                    // id occurs in the snapshot.
                    if (cMainFuncinfo.MainFuncId == 79000140) {
                        cMainFuncinfo.SetLock();
                        CReqNowLuckDrawMsg1545 cReqNowLuckDrawMsg = new CReqNowLuckDrawMsg1545();
                        ATPackage.Instance.SendToServer(cReqNowLuckDrawMsg, this.MoudlePlay.Master.NetGame, null);
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000153) {
                        cMainFuncinfo.SetLock();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000218 && !CGameMaster.Instance.MoudlePlay.LogicOperateActivity.IsCelebrationOpen) {
                        cMainFuncinfo.SetLock();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000132) {
                        // The lock state of this id comes from the regular activity flag and role
                        // level, not from the server data.
                        this.ChangeRegularOperateActivityFuncBtn(cMainFuncinfo);
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000227) {
                        cMainFuncinfo.SetLock();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000231) {
                        cMainFuncinfo.SetLock();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000275 || cMainFuncinfo.MainFuncId == 79000274) {
                        cMainFuncinfo.SetLock();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000270) {
                        cMainFuncinfo.SetLock();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000135) {
                        this.CloseSevenDayBtn(cMainFuncinfo);
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000213) {
                        // These two ids keep their server state. Only the wing module's red points
                        // are recomputed, each time one of them appears in a snapshot.
                        this.MoudlePlay.LogicWing.ResetWingsRedPoint();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000251) {
                        this.MoudlePlay.LogicWing.ResetSoulFeatherRedPoint();
                    }
                    else if (cMainFuncinfo.MainFuncId == 79000278) {
                        cMainFuncinfo.SetLock();
                        // Locks id 79000278 and sends a request through the rank activity module.
                        this.MoudlePlay.LogicRankActivity.SendRequestAPFActivityInfoMsg2811(false);
                    }
                }
            }
            // The mount-state callback fires after the update event on every snapshot, whether or
            // not the snapshot contains a mount function.
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
            if (this.ChangeTheMountState != null) {
                this.ChangeTheMountState();
            }
        }

        /// <summary>
        /// Unlocks newly opened functions and queues one notice for each id, including ids that are
        /// skipped above. Ids not in the list are ignored for unlocking but still queued. When the
        /// list is null, it is only created and nothing is unlocked. The first queued notice pops
        /// at once.
        /// </summary>
        private void HandleSOpenNewFunctionMsg(SOpenNewFunctionMsg437 msg) {
            if (this.m_lMainFunctionIdList == null) {
                this.m_lMainFunctionIdList = new List<CMainFuncinfo>();
            }
            else {
                // Ids are resolved against the entries left by the last snapshot or 438 update.
                for (int i = 0; i < msg.functionId.Count; i++) {
                    CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(msg.functionId[i]);
                    // Entries without MainFuncData are skipped, because later steps read go_serial
                    // and c_type from it.
                    if (mainFuncinfo != null && mainFuncinfo.MainFuncData != null) {
                        // For the lucky-wheel id this handler only sends a draw-state request; the
                        // entry's lock state is not changed.
                        if (mainFuncinfo.MainFuncId == 79000140) {
                            CReqNowLuckDrawMsg1545 cReqNowLuckDrawMsg = new CReqNowLuckDrawMsg1545();
                            ATPackage.Instance.SendToServer(cReqNowLuckDrawMsg, this.MoudlePlay.Master.NetGame, null);
                        }
                        else if (mainFuncinfo.MainFuncId == 79000218 && !CGameMaster.Instance.MoudlePlay.LogicOperateActivity.IsCelebrationOpen) {
                            mainFuncinfo.SetLock();
                        }
                        else if (mainFuncinfo.MainFuncId == 79000227) {
                            mainFuncinfo.SetLock();
                        }
                        else if (mainFuncinfo.MainFuncId == 79000231) {
                            mainFuncinfo.SetLock();
                        }
                        else if (mainFuncinfo.MainFuncId == 79000270) {
                            mainFuncinfo.SetLock();
                        }
                        else if (mainFuncinfo.MainFuncId == 79000275 || mainFuncinfo.MainFuncId == 79000274) {
                            mainFuncinfo.SetLock();
                        }
                        else if (mainFuncinfo.MainFuncId != 79000153) {
                            mainFuncinfo.SetUnLock(msg.functionId[i]);
                            if (mainFuncinfo.MainFuncId == 79000186) {
                                this.ChangeServerOpenActivityBtn(mainFuncinfo);
                            }
                            else if (mainFuncinfo.MainFuncId == 79000212) {
                                this.ChangeServerMergeActivityBtn(mainFuncinfo);
                            }
                            else if (mainFuncinfo.MainFuncId == 79000132) {
                                this.ChangeRegularOperateActivityFuncBtn(mainFuncinfo);
                            }
                            else if (mainFuncinfo.MainFuncId == 79000135) {
                                this.CloseSevenDayBtn(mainFuncinfo);
                            }
                            // After unlocking, the UI type the function leads to decides which
                            // module recomputes its red points, so a newly opened feature can show
                            // its badge at once.
                            if (mainFuncinfo.MainFuncData.go_serial != null) {
                                // Before the mount state event, the mount branch also fires
                                // ChangeTheMountState and runs several mount red point checks.
                                if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.Ui_Mount) {
                                    if (this.ChangeTheMountState != null) {
                                        this.ChangeTheMountState();
                                    }
                                    this.MoudlePlay.LogicMount.CheckMountPartItem();
                                    this.MoudlePlay.LogicMount.CheckMountSpiritStonePartItem();
                                    this.MoudlePlay.LogicMount.SetMountUpgrateRedPointState();
                                    this.MoudlePlay.LogicMount.SetSpiritMountUpgrateRedPointState();
                                    this.MoudlePlay.LogicMount.SetMountCombineRedPointState();
                                    if (this.EventMountSystemStateChange != null) {
                                        this.EventMountSystemStateChange();
                                    }
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Skill) {
                                    if (this.MoudlePlay.LogicRedPoint.EventSkillRedPoint != null) {
                                        this.MoudlePlay.LogicRedPoint.EventSkillRedPoint();
                                    }
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Talent) {
                                    if (this.MoudlePlay.UiTalentLogic != null) {
                                        this.MoudlePlay.UiTalentLogic.RefreshTalentRedPoint();
                                    }
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Union) {
                                    this.MoudlePlay.LogicRedPoint.CheckUnionInviteRedPoint();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Refining) {
                                    this.MoudlePlay.ItemLogic.RdfiningRedPoint();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Strengthen) {
                                    this.MoudlePlay.ItemLogic.SetStrengThenRedPoint();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Jewel) {
                                    this.MoudlePlay.PartJewelLogic.ReSetRedPosition();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_JewelCombine) {
                                    this.MoudlePlay.PartJewelLogic.ReSetRedPosition();
                                    if (this.MoudlePlay.ItemLogic.EventOnBagUpdate != null) {
                                        this.MoudlePlay.ItemLogic.EventOnBagUpdate(null, E_BagUpdateType.CellAdd);
                                    }
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_DragonTeam) {
                                    this.MoudlePlay.DragonLogic.RefreshDragonTeamRedPoint(true);
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_UnionTechStudy) {
                                    this.MoudlePlay.LogicUnion.UnionTechStudy.CheckStudyRedPoint();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Astrotech) {
                                    this.MoudlePlay.AstrotechLogic.ReSetRedPosition();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_Saintbeast) {
                                    this.MoudlePlay.LogicSaintbeast.SetSaintbeastRedPoint();
                                }
                                else if (mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.UI_NationalTreasure) {
                                    this.MoudlePlay.NationalTreasureLogic.ReSetRedPoint();
                                }
                            }
                            // Entries with c_type 6 carry their own red point setting, which is
                            // checked through the red point module.
                            if (mainFuncinfo.MainFuncData.c_type == 6) {
                                this.MoudlePlay.LogicRedPoint.CheckTempFuncRedPoint(mainFuncinfo.MainFuncData.temp_redPoint);
                            }
                            // For mount functions EventMountSystemStateChange fires a second time
                            // here, after the branch above has already fired it.
                            if (mainFuncinfo.MainFuncData.go_serial != null && mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.Ui_Mount && this.EventMountSystemStateChange != null) {
                                this.EventMountSystemStateChange();
                            }
                        }
                    }
                }
            }
            if (this.m_lNewMainNoticeInfoList == null) {
                this.m_lNewMainNoticeInfoList = new List<CNewNoticeInfo>();
            }
            if (msg.functionId != null) {
                for (int j = 0; j < msg.functionId.Count; j++) {
                    this.m_lNewMainNoticeInfoList.Add(new CNewNoticeInfo(E_NewNoticeType.New_Func, msg.functionId[j], 0, null, null));
                }
            }
            // Only the head of the queue is shown. For example, ids A, B and C make the queue [A,
            // B, C]; this pop shows A and removes it, leaving B and C until the next
            // PopNewMainNotice call.
            this.PopNewMainNotice();
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Adds or overwrites entries without sending notices or events.
        /// </summary>
        private void HandleSUpdateNewFunctionMsg(SUpdateNewFunctionMsg438 msg) {
            // While the list is null this message is dropped, unlike 436 and 437, which create the
            // list.
            if (this.m_lMainFunctionIdList != null) {
                if (msg.functionData != null) {
                    for (int i = 0; i < msg.functionData.Count; i++) {
                        if (msg.functionData[i] != null) {
                            // Matching by functionId keeps one entry per id, and unknown ids are
                            // appended at the end. The forced locks that the 436 handler applies
                            // are not repeated here, so the server state is taken as sent.
                            CMainFuncinfo cMainFuncinfo = this.GetMainFuncinfo(msg.functionData[i].functionId);
                            if (cMainFuncinfo == null) {
                                cMainFuncinfo = new CMainFuncinfo();
                                this.m_lMainFunctionIdList.Add(cMainFuncinfo);
                            }
                            cMainFuncinfo.SetMainFuncinfo(msg.functionData[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skill notices carry the message's skillopen and skillPositionInfo. Their function id and
        /// interest id are both 0.
        /// </summary>
        private void HandleOpenSkill(SRoleSkillOpenMsg374 msg) {
            if (this.m_lNewMainNoticeInfoList == null) {
                this.m_lNewMainNoticeInfoList = new List<CNewNoticeInfo>();
            }
            this.m_lNewMainNoticeInfoList.Add(new CNewNoticeInfo(E_NewNoticeType.New_Skill, 0, 0, msg.skillopen, msg.skillPositionInfo));
            this.PopNewMainNotice();
        }

        /// <summary>
        /// Each listed id that has an entry is locked, and unknown ids are ignored. The update
        /// event fires once per message whenever the id list is not null, even if nothing was
        /// locked.
        /// </summary>
        private void HandleSCloseFunctionMsg2587(SCloseFunctionMsg2587 msg) {
            if (msg.functionId != null) {
                int count = msg.functionId.Count;
                for (int i = 0; i < count; i++) {
                    CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(msg.functionId[i]);
                    if (mainFuncinfo != null) {
                        mainFuncinfo.SetLock();
                    }
                }
                if (this.EventUpdateMainFunction != null) {
                    this.EventUpdateMainFunction();
                }
            }
        }

        /// <summary>
        /// An id of 0 is ignored. Any other id is queued as an interest notice, and a pop is
        /// attempted at once.
        /// </summary>
        public void AddNewInterest(int InterestId) {
            if (InterestId == 0) {
                return;
            }
            if (this.m_lNewMainNoticeInfoList == null) {
                this.m_lNewMainNoticeInfoList = new List<CNewNoticeInfo>();
            }
            this.m_lNewMainNoticeInfoList.Add(new CNewNoticeInfo(E_NewNoticeType.New_Interest, 0, InterestId, null, null));
            this.PopNewMainNotice();
        }

        /// <summary>
        /// Shows only the head of the queue, and removes it. A new-function notice is skipped
        /// recursively when its menu type is not 1, 2 or 4. Skill notices play an animation for
        /// every queued entry, but only the head is removed, so later entries can animate again on
        /// the next pop.
        /// </summary>
        public void PopNewMainNotice() {
            if (this.m_lNewMainNoticeInfoList == null || this.m_lNewMainNoticeInfoList.Count <= 0 || this.m_lNewMainNoticeInfoList[0] == null) {
                return;
            }
            if (E_NewNoticeType.New_Func == this.m_lNewMainNoticeInfoList[0].NewNoticeType) {
                // A new UiNewFunctionLogic is built for each function notice that is popped.
                UiNewFunctionLogic uiNewFunctionLogic = new UiNewFunctionLogic(this.m_iMoudlePlay);
                if (uiNewFunctionLogic == null) {
                    return;
                }
                MeunButtonData meunButtonData = null;
                // When the id has no menu button data, the filter is skipped and the notice opens
                // anyway. For example, a notice with c_type 3 is removed without being shown and
                // the next notice is tried at once, while one with c_type 2 is shown.
                AData<MeunButtonData>.Dict.TryGetValue(this.m_lNewMainNoticeInfoList[0].NewFuncId, out meunButtonData);
                if (meunButtonData != null) {
                    if (meunButtonData.c_type != 1 && meunButtonData.c_type != 2 && meunButtonData.c_type != 4) {
                        this.m_lNewMainNoticeInfoList.RemoveAt(0);
                        this.PopNewMainNotice();
                        return;
                    }
                }
                if (this.m_lNewMainNoticeInfoList.Count > 0) {
                    uiNewFunctionLogic.Open(this.m_lNewMainNoticeInfoList[0].NewFuncId);
                }
            }
            else if (E_NewNoticeType.New_Skill == this.m_lNewMainNoticeInfoList[0].NewNoticeType) {
                // For example, with skill notices S1 and S2 queued, one pop starts animations for
                // both S1 and S2 and removes only S1.
                for (int i = 0; i < this.m_lNewMainNoticeInfoList.Count; i++) {
                    if (this.m_lNewMainNoticeInfoList[i] != null) {
                        this.m_iMoudlePlay.UIMainSkill.StartNewSkillAnimator(this.m_lNewMainNoticeInfoList[i].NewSkillUpdateInfo, this.m_lNewMainNoticeInfoList[i].NewSkillPositionInfo);
                    }
                }
            }
            // Interest notices have no branch above, so one at the head is removed here without
            // this method showing anything.
            if (this.m_lNewMainNoticeInfoList.Count > 0) {
                this.m_lNewMainNoticeInfoList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Searches by the UI type each entry resolves to and returns the first match in list
        /// order. When two functions open the same UI, the earlier one decides.
        /// </summary>
        public CMainFuncinfo GetMainFuncinfo(E_UIForType eType) {
            if (this.m_lMainFunctionIdList == null) {
                return null;
            }
            for (int i = 0; i < this.m_lMainFunctionIdList.Count; i++) {
                CMainFuncinfo cMainFuncinfo = this.m_lMainFunctionIdList[i];
                if (cMainFuncinfo != null && cMainFuncinfo.EMainFuncUiType == eType) {
                    return cMainFuncinfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Null entries are skipped. Returns null when the list is null or holds no such id.
        /// </summary>
        public CMainFuncinfo GetMainFuncinfo(int mainFuncId) {
            if (this.m_lMainFunctionIdList == null) {
                return null;
            }
            for (int i = 0; i < this.m_lMainFunctionIdList.Count; i++) {
                CMainFuncinfo cMainFuncinfo = this.m_lMainFunctionIdList[i];
                if (cMainFuncinfo != null && cMainFuncinfo.MainFuncId == mainFuncId) {
                    return cMainFuncinfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false both when no entry leads to that UI and when the first such entry has
        /// MainFuncState false.
        /// </summary>
        public bool IsOpenFunction(E_UIForType eUiType) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(eUiType);
            return mainFuncinfo != null && mainFuncinfo.MainFuncState;
        }

        /// <summary>
        /// Returns true when the (type, subtype) pair has no cache entry or its expiry tick has
        /// passed. A first lookup adds an entry with expiry 0, so it reports stale at once; that
        /// entry stays stale until RefreshCache runs after a reply. The search is linear; a pair
        /// matches only when both type and subtype are equal.
        /// </summary>
        private bool bNeedUpdate(List<CLogicUi.CShopMallCache> _ltCache, int _Sort, int _SubType) {
            int nIndex = -1;
            for (int i = 0; i < _ltCache.Count; i++) {
                CLogicUi.CShopMallCache cShopMallCache = _ltCache[i];
                if (cShopMallCache.m_iType == _Sort && cShopMallCache.m_iSubType == _SubType) {
                    nIndex = i;
                    break;
                }
            }
            if (nIndex == -1) {
                CLogicUi.CShopMallCache item = new CLogicUi.CShopMallCache {
                    m_iType = _Sort,
                    m_iSubType = _SubType,
                    m_nLastCacheTime = 0
                };
                _ltCache.Add(item);
                return true;
            }
            // m_nLastCacheTime holds an expiry tick, not the time of the last fetch. RefreshCache
            // stores "now + iCacheInterval", so with an interval of 300000 and a refresh at tick
            // 1000000, the listing counts as fresh until tick 1300000.
            return _ltCache[nIndex].m_nLastCacheTime < CTools.TickCount();
        }

        /// <summary>
        /// Pushes the expiry of an existing entry forward by iCacheInterval. A pair with no entry
        /// is ignored and no entry is created, so bNeedUpdate must have run for the same pair
        /// first.
        /// </summary>
        private void RefreshCache(List<CLogicUi.CShopMallCache> _ltCache, int _Sort, int _SubType) {
            int nIndex = -1;
            for (int i = 0; i < _ltCache.Count; i++) {
                CLogicUi.CShopMallCache cShopMallCache = _ltCache[i];
                if (cShopMallCache.m_iType == _Sort && cShopMallCache.m_iSubType == _SubType) {
                    nIndex = i;
                    break;
                }
            }
            if (nIndex != -1) {
                _ltCache[nIndex].m_nLastCacheTime = CTools.TickCount() + this.iCacheInterval;
            }
        }

        /// <summary>
        /// Returns true while throttled: either before m_nLastShopRequestTime or while a request is
        /// in flight. Returns false after sending. The in-flight flag is cleared only by
        /// HandleShopList, so a reply that never arrives blocks all later calls.
        /// </summary>
        public bool RequestShopList() {
            // For example, after a reply at tick 1000000, calls return true until tick 1300000.
            // RequestShopListByType neither checks nor sets this state, yet its 208 replies still
            // move the expiry forward and clear the flag.
            if (this.m_nLastShopRequestTime > CTools.TickCount() || this.m_bShopListRequesting) {
                return true;
            }
            CRequestShopListMsg207 cRequestShopListMsg = new CRequestShopListMsg207();
            ATPackage.Instance.SendToServer(cRequestShopListMsg, this.m_iMoudlePlay.Master.NetGame, null);
            this.m_bShopListRequesting = true;
            return false;
        }

        /// <summary>
        /// Always sends, with no throttle or cache check, and always returns false. The reply
        /// rebuilds dicShopMenuList.
        /// </summary>
        public bool RequestShopMenuList() {
            CRequestShopTitleListMsg690 cRequestShopTitleListMsg = new CRequestShopTitleListMsg690();
            ATPackage.Instance.SendToServer(cRequestShopTitleListMsg, this.m_iMoudlePlay.Master.NetGame, null);
            return false;
        }

        /// <summary>
        /// The dictionary is cleared first, so parent types missing from the reply disappear.
        /// Dictionary.Add throws if the reply names the same parent type twice. Each parent's
        /// subtypes are copied into a new list.
        /// </summary>
        private void HandleShopTitleList(SResponseShopTitleListMsg691 msg) {
            this.dicShopMenuList.Clear();
            for (int i = 0; i < msg.menuInfo.Count; i++) {
                TwoLevelMenu twoLevelMenu = msg.menuInfo[i];
                List<int> list = new List<int>();
                list.AddRange(twoLevelMenu.subType);
                this.dicShopMenuList.Add(twoLevelMenu.patentType, list);
            }
            if (this.EventShopMenuUpdate != null) {
                this.EventShopMenuUpdate();
            }
        }

        /// <summary>
        /// Remembers the requested type and subtype before sending, because HandleShopList uses
        /// them to refresh the cache and to notify listeners. A cached listing only fires
        /// EventShopListUpdate and sends nothing. This method always returns false.
        /// </summary>
        public bool RequestShopListByType(int _Sort, int _SubType) {
            this.m_nShopType = _Sort;
            this.m_nShopSubType = _SubType;
            // The first call for any pair always sends, because bNeedUpdate creates the entry
            // already expired. Until a reply arrives, a repeat call for the same pair sends again,
            // since the entry is still expired.
            if (this.bNeedUpdate(this.m_ltShopCache, _Sort, _SubType)) {
                CRequestShopListMsg207 cRequestShopListMsg = new CRequestShopListMsg207();
                cRequestShopListMsg.sort = _Sort;
                cRequestShopListMsg.subType = _SubType;
                ATPackage.Instance.SendToServer(cRequestShopListMsg, this.m_iMoudlePlay.Master.NetGame, null);
            }
            else if (this.EventShopListUpdate != null) {
                this.EventShopListUpdate(this.m_nShopType, this.m_nShopSubType);
            }
            return false;
        }

        /// <summary>
        /// The global throttle is reset on every reply, including replies with a null item list.
        /// The cache entry is refreshed only when items are present, so a reply without items
        /// leaves the pair stale and the next request sends again.
        /// </summary>
        private void HandleShopList(SSendShopListMsg208 msg) {
            this.m_nLastShopRequestTime = CTools.TickCount() + this.iCacheInterval;
            this.m_bShopListRequesting = false;
            if (msg.item == null) {
                return;
            }
            // Uses the pair stored by the last RequestShopListByType. If no entry exists for that
            // pair, RefreshCache does nothing.
            this.RefreshCache(this.m_ltShopCache, this.m_nShopType, this.m_nShopSubType);
            // Only the flat list is cleared. Items are also inserted into m_aShopItems, which is
            // never cleared here, so it accumulates items across listings.
            this.m_ltShopItems.Clear();
            // After SetCurShopList, the list cleared and filled here is the one that was passed
            // in.
            for (int i = 0; i < msg.item.Count; i++) {
                CShopItemInfo cShopItemInfo = new CShopItemInfo(msg.item[i]);
                this.m_ltShopItems.Add(cShopItemInfo);
                this.m_aShopItems.InsertShopItem(cShopItemInfo, EMallBuyType.None);
            }
            if (this.EventShopListUpdate != null) {
                this.EventShopListUpdate(this.m_nShopType, this.m_nShopSubType);
            }
        }

        /// <summary>
        /// Sets every mall cache entry's expiry to 0, so the next RequestMallListByType for any key
        /// fetches again. The shop cache and the global mall throttle are left alone.
        /// </summary>
        public void ResetMallCacheTime() {
            if (this.dic_MallCache != null) {
                // The keys are copied to an array first and each entry is edited in place. The
                // dictionary itself is not changed.
                int[] array = Enumerable.ToArray<int>(this.dic_MallCache.Keys);
                if (array != null) {
                    for (int i = 0; i < array.Length; i++) {
                        List<CLogicUi.CShopMallCache> list = this.dic_MallCache[array[i]];
                        if (list != null) {
                            for (int j = 0; j < list.Count; j++) {
                                if (list[j] != null) {
                                    list[j].m_nLastCacheTime = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same throttle as RequestShopList, using the mall fields. The flag is cleared in
        /// HandleMallList or HandleMallTitleList.
        /// </summary>
        public bool RequestMallList() {
            if (this.m_nLastMallRequestTime > CTools.TickCount() || this.m_bMallListRequesting) {
                return true;
            }
            CRequestMallListMsg217 cRequestMallListMsg = new CRequestMallListMsg217();
            ATPackage.Instance.SendToServer(cRequestMallListMsg, this.m_iMoudlePlay.Master.NetGame, null);
            this.m_bMallListRequesting = true;
            return false;
        }

        /// <summary>
        /// This method checks neither the mall in-flight flag nor the expiry tick, so it can be
        /// sent while a list request is still pending.
        /// </summary>
        public bool RequestMallMenuList(int _MallBuyType) {
            CRequestMallTitleListMsg692 cRequestMallTitleListMsg = new CRequestMallTitleListMsg692();
            cRequestMallTitleListMsg.itemBuyType = _MallBuyType;
            ATPackage.Instance.SendToServer(cRequestMallTitleListMsg, this.m_iMoudlePlay.Master.NetGame, null);
            // Sets the in-flight flag; the title reply (HandleMallTitleList) or a 218 mall list
            // reply clears it.
            this.m_bMallListRequesting = true;
            return false;
        }

        /// <summary>
        /// Clears the in-flight flag but leaves m_nLastMallRequestTime unchanged. As with the shop
        /// menu, the dictionary is rebuilt from scratch, and a repeated parent type makes
        /// Dictionary.Add throw.
        /// </summary>
        private void HandleMallTitleList(SResponseMallTitleListMsg693 msg) {
            this.m_bMallListRequesting = false;
            this.dicMallMenuList.Clear();
            for (int i = 0; i < msg.menuInfo.Count; i++) {
                TwoLevelMenu twoLevelMenu = msg.menuInfo[i];
                List<int> list = new List<int>();
                list.AddRange(twoLevelMenu.subType);
                this.dicMallMenuList.Add(twoLevelMenu.patentType, list);
            }
            if (this.EventMallMenuUpdate != null) {
                this.EventMallMenuUpdate();
            }
        }

        /// <summary>
        /// Creates the per-buy-type cache list on first use, then follows the same cache-or-notify
        /// pattern as the shop. The request fields are stored before sending so HandleMallList can
        /// key its cache refresh.
        /// </summary>
        public bool RequestMallListByType(int _BuyType, int _Sort, int _SubType) {
            this.m_nMallBuyType = _BuyType;
            this.m_nMallType = _Sort;
            this.m_nMallSubType = _SubType;
            List<CLogicUi.CShopMallCache> list = null;
            // For example, the first call with buy type 3, sort 1 and subtype 2 creates the list
            // for 3, adds entry (1, 2) already expired, and sends. After the reply, calls for the
            // same triple within iCacheInterval ticks only fire EventMallListUpdate.
            if (!this.dic_MallCache.TryGetValue(_BuyType, out list)) {
                list = new List<CLogicUi.CShopMallCache>();
                this.dic_MallCache.Add(_BuyType, list);
            }
            // No in-flight flag or global throttle applies here, so each stale key sends its own
            // request.
            if (this.bNeedUpdate(list, _Sort, _SubType)) {
                CRequestMallListMsg217 cRequestMallListMsg = new CRequestMallListMsg217();
                cRequestMallListMsg.itemBuyType = _BuyType;
                cRequestMallListMsg.sort = _Sort;
                cRequestMallListMsg.subType = _SubType;
                ATPackage.Instance.SendToServer(cRequestMallListMsg, this.m_iMoudlePlay.Master.NetGame, null);
            }
            else if (this.EventMallListUpdate != null) {
                this.EventMallListUpdate(_BuyType, _Sort, _SubType);
            }
            return false;
        }

        /// <summary>
        /// Maps a buy type to its stored item list. Any other type, including None, gives null, and
        /// callers then skip the item.
        /// </summary>
        private List<CMallItemInfo> GetMallItemListByBuyType(EMallBuyType eMallBuyType) {
            // Each buy type mapped here needs a matching case in GetShopItemsByBuyType for
            // HandleMallList to fill both containers.
            if (eMallBuyType == EMallBuyType.Silver) {
                return this.m_ltMallItemsSilver;
            }
            if (eMallBuyType == EMallBuyType.Honor) {
                return this.m_ltMallItemsHornor;
            }
            if (eMallBuyType == EMallBuyType.Prestige) {
                return this.m_ltMallItemsPrestige;
            }
            if (eMallBuyType == EMallBuyType.Medal) {
                return this.m_ltMallItemMedal;
            }
            if (eMallBuyType == EMallBuyType.Contribution) {
                return this.m_ltMallItemContribution;
            }
            if (eMallBuyType == EMallBuyType.Coin) {
                return this.m_ltMallItemCoin;
            }
            if (eMallBuyType == EMallBuyType.LuckWheelCurrency) {
                return this.m_ltMallItemLuckWheel;
            }
            if (eMallBuyType == EMallBuyType.Exchange) {
                return this.m_ltMallItemExchange;
            }
            return null;
        }

        /// <summary>
        /// Public counterpart of the list mapping that returns the CShopItems container. A buy type
        /// with no container gives null.
        /// </summary>
        public CShopItems GetShopItemsByBuyType(EMallBuyType eMallBuyType) {
            if (eMallBuyType == EMallBuyType.Silver) {
                return this.m_aMallItemsSilver;
            }
            if (eMallBuyType == EMallBuyType.Honor) {
                return this.m_aMallItemsHonor;
            }
            if (eMallBuyType == EMallBuyType.Prestige) {
                return this.m_aMallItemsPrestige;
            }
            if (eMallBuyType == EMallBuyType.Medal) {
                return this.m_aMallItemMedal;
            }
            if (eMallBuyType == EMallBuyType.Contribution) {
                return this.m_aMallItemContribution;
            }
            if (eMallBuyType == EMallBuyType.Coin) {
                return this.m_aMallItemCoin;
            }
            if (eMallBuyType == EMallBuyType.LuckWheelCurrency) {
                return this.m_aMallItemLuckWheel;
            }
            if (eMallBuyType == EMallBuyType.Exchange) {
                return this.m_aMallItemExchange;
            }
            return null;
        }

        /// <summary>
        /// The argument is ignored; every mall buy type is reset.
        /// </summary>
        public void ClearShopItemsCache(params EMallBuyType[] arrMallBuyType) {
            this.ResetMallCacheTime();
        }

        /// <summary>
        /// Merges rather than replaces. An item whose nDataId is already in its buy-type list is
        /// removed and re-added at the end, so the list keeps one entry per data id and the
        /// replaced entry moves last. Items whose buy type has no list are dropped. msg.item is
        /// dereferenced with no null check.
        /// </summary>
        private void HandleMallList(SSendMallListMsg218 msg) {
            // Every 218 reply restarts the mall throttle and clears the flag, including replies to
            // RequestMallListByType, which never set either.
            this.m_nLastMallRequestTime = CTools.TickCount() + this.iCacheInterval;
            this.m_bMallListRequesting = false;
            CMallItemInfo cMallItemInfo = null;
            for (int i = 0; i < msg.item.Count; i++) {
                cMallItemInfo = new CMallItemInfo(msg.item[i]);
                // Each item carries its own buy type, so one reply can update several buy-type
                // lists.
                List<CMallItemInfo> mallItemListByBuyType = this.GetMallItemListByBuyType(cMallItemInfo.eMallBuyType);
                if (mallItemListByBuyType != null) {
                    // Stops at the first match, so only one earlier duplicate is removed per
                    // incoming item.
                    for (int j = 0; j < mallItemListByBuyType.Count; j++) {
                        if (mallItemListByBuyType[j] != null && mallItemListByBuyType[j].nDataId == cMallItemInfo.nDataId) {
                            mallItemListByBuyType.RemoveAt(j);
                            break;
                        }
                    }
                    // For example, the list [A(5), B(7), C(9)] with an incoming item of data id 7
                    // becomes [A, C, B], where B is the new object.
                    mallItemListByBuyType.Add(cMallItemInfo);
                    // The CShopItems container is reached only inside this branch, so items whose
                    // buy type has no list are not inserted there either.
                    CShopItems shopItemsByBuyType = this.GetShopItemsByBuyType(cMallItemInfo.eMallBuyType);
                    if (shopItemsByBuyType != null) {
                        shopItemsByBuyType.InsertShopItem(cMallItemInfo, cMallItemInfo.eMallBuyType);
                    }
                }
            }
            // Refreshes the key recorded by the latest RequestMallListByType, not one taken from
            // the reply. If RequestMallList was used alone, this key is -1.
            List<CLogicUi.CShopMallCache> list = null;
            if (!this.dic_MallCache.TryGetValue(this.m_nMallBuyType, out list)) {
                list = new List<CLogicUi.CShopMallCache>();
                this.dic_MallCache.Add(this.m_nMallBuyType, list);
            }
            this.RefreshCache(list, this.m_nMallType, this.m_nMallSubType);
            if (this.EventMallListUpdate != null) {
                this.EventMallListUpdate(this.m_nMallBuyType, this.m_nMallType, this.m_nMallSubType);
            }
        }

        /// <summary>
        /// Updates one cached item in place from the purchase result. It matches on both buy type
        /// and data id; if there is no match, nothing happens and no event fires.
        /// </summary>
        private void HandleMallBuyResult(SMallItemBuyResultMsg220 msg) {
            if (msg.item == null) {
                return;
            }
            // The reply's integer buy type is cast directly, so it must use the same numbering as
            // EMallBuyType.
            EMallBuyType eMallBuyType = (EMallBuyType)msg.item.itemBuyType;
            List<CMallItemInfo> mallItemListByBuyType = this.GetMallItemListByBuyType(eMallBuyType);
            if (mallItemListByBuyType != null) {
                for (int i = 0; i < mallItemListByBuyType.Count; i++) {
                    CMallItemInfo cMallItemInfo = mallItemListByBuyType[i];
                    if (cMallItemInfo != null && cMallItemInfo.nDataId == msg.item.dataId) {
                        // Updating the existing object keeps its position in the list, and
                        // references held elsewhere see the new data.
                        cMallItemInfo.SetupFromServer(msg.item);
                        if (this.EventMallItemUpdate != null) {
                            this.EventMallItemUpdate();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true once the request is sent, not when the sale succeeds. It returns false only
        /// for a missing item, missing model data or a count of 0; a negative count passes these
        /// checks.
        /// </summary>
        public bool Sell(CItemBaseInfo aItemInfo, int nNumber = 1) {
            if (aItemInfo == null || aItemInfo.aModelData == null) {
                return false;
            }
            if (nNumber == 0) {
                return false;
            }
            CMallSellItemMsg221 cMallSellItemMsg = new CMallSellItemMsg221();
            cMallSellItemMsg.itemId = aItemInfo.aModelData.iId;
            cMallSellItemMsg.equipId = aItemInfo.strUid;
            // Convert.ToInt32 turns the bind flag into 1 or 0 for the message.
            cMallSellItemMsg.isBind = Convert.ToInt32(aItemInfo.bIsBind);
            cMallSellItemMsg.itemSellNum = nNumber;
            cMallSellItemMsg.extendLimitTime = aItemInfo.nExLimitTime;
            ATPackage.Instance.SendToServer(cMallSellItemMsg, this.MoudlePlay.Master.NetGame, null);
            return true;
        }

        /// <summary>
        /// Checks run in this order: zero quantity, then Jade balance, then shop-type suitability.
        /// Nothing is sent until the player confirms the ask box.
        /// </summary>
        public void Buy(CShopItemInfo aShopItemInfo, int nNumber) {
            if (this.MoudlePlay == null || aShopItemInfo == null || aShopItemInfo.aItemData == null) {
                return;
            }
            // A quantity of 0 means the purchase limit has been reached. When nTotalNumber is 0,
            // the total (shop-wide) limit message is shown; otherwise the personal limit message.
            // Limit types other than Day or Week return with no notice.
            if (nNumber == 0) {
                if (aShopItemInfo.nTotalNumber == 0) {
                    if (aShopItemInfo.aShopData.eTotalType == E_ShopLimitType.Day) {
                        this.MoudlePlay.ShowNotice(90090383, 0);
                    }
                    else if (aShopItemInfo.aShopData.eTotalType == E_ShopLimitType.Week) {
                        this.MoudlePlay.ShowNotice(90090384, 0);
                    }
                }
                else if (aShopItemInfo.eLimitType == E_ShopLimitType.Day) {
                    this.MoudlePlay.ShowNotice(90090390, 0);
                }
                else if (aShopItemInfo.eLimitType == E_ShopLimitType.Week) {
                    this.MoudlePlay.ShowNotice(90090391, 0);
                }
                return;
            }
            // The cost check uses the discounted price. For example, 3 items at nDisCountPrice 40
            // need 120 Jade.
            int nTotalPrice = nNumber * aShopItemInfo.nDisCountPrice;
            if (nTotalPrice > this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true)) {
                // The amount passed to the exchange or recharge screen uses the undiscounted
                // nPrice, so it can exceed the cost checked above.
                this.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, nNumber * aShopItemInfo.nPrice, false);
                return;
            }
            // The confirmation text is filled with the total price, currency name, count and item
            // id, in that order. Both text ids take the same argument list.
            string str = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90100619, new object[] {
                nTotalPrice,
                aShopItemInfo.GetConsumeMoneyName(),
                nNumber,
                aShopItemInfo.aItemData.iId
            }));
            // A shop-type mismatch does not block the purchase. It only swaps the confirmation
            // text.
            if (!this.IsCanBuyGoodItemByShopType(aShopItemInfo.aShopData.arrShopTypes)) {
                str = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90100645, new object[] {
                    nTotalPrice,
                    aShopItemInfo.GetConsumeMoneyName(),
                    nNumber,
                    aShopItemInfo.aItemData.iId
                }));
            }
            // The send happens in the confirm callback, which captures aShopItemInfo and nNumber.
            // The last argument is another looked-up text passed to the ask box.
            this.MoudlePlay.UiMessageBoxLogic.OpenAskBox(str, delegate {
                if (aShopItemInfo != null) {
                    CBuyShopItemSMsg209 cBuyShopItemSMsg = new CBuyShopItemSMsg209();
                    cBuyShopItemSMsg.dataId = aShopItemInfo.nDataId;
                    cBuyShopItemSMsg.itemId = aShopItemInfo.aItemData.iId;
                    cBuyShopItemSMsg.itemBuyNum = nNumber;
                    ATPackage.Instance.SendToServer(cBuyShopItemSMsg, this.MoudlePlay.Master.NetGame, null);
                }
            }, CTools.GetTextByStrID(90096008));
        }

        /// <summary>
        /// Like Buy, but priced in an item (moneyItemId) rather than Jade. It returns silently when
        /// that item has no data entry, and sends battleShopType in the request.
        /// </summary>
        public void BattleShopBuy(CShopItemInfo aShopItemInfo, int nNumber, int battleShopType, int moneyItemId) {
            if (this.MoudlePlay == null || aShopItemInfo == null || aShopItemInfo.aItemData == null) {
                return;
            }
            ItemBaseData itemBaseData = null;
            // The money item's data supplies the name shown in the notice and the ask box. Without
            // it, nothing is shown or sent.
            AData<ItemBaseData>.Dict.TryGetValue(moneyItemId, out itemBaseData);
            if (itemBaseData == null) {
                return;
            }
            if (nNumber == 0) {
                if (aShopItemInfo.nTotalNumber == 0) {
                    if (aShopItemInfo.aShopData.eTotalType == E_ShopLimitType.Day) {
                        this.MoudlePlay.ShowNotice(90090383, 0);
                    }
                    else if (aShopItemInfo.aShopData.eTotalType == E_ShopLimitType.Week) {
                        this.MoudlePlay.ShowNotice(90090384, 0);
                    }
                }
                else if (aShopItemInfo.eLimitType == E_ShopLimitType.Day) {
                    this.MoudlePlay.ShowNotice(90090390, 0);
                }
                else if (aShopItemInfo.eLimitType == E_ShopLimitType.Week) {
                    this.MoudlePlay.ShowNotice(90090391, 0);
                }
                return;
            }
            int nTotalPrice = nNumber * aShopItemInfo.nDisCountPrice;
            // The balance is read from ItemLogic for moneyItemId. A shortfall shows a notice
            // naming the item and, unlike Buy, does not open the exchange or recharge screen.
            if (nTotalPrice > this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(moneyItemId, true)) {
                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077, new object[] {
                    itemBaseData.name
                }), 0, true, false);
                return;
            }
            string str = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90100619, new object[] {
                nTotalPrice,
                itemBaseData.name,
                nNumber,
                aShopItemInfo.aItemData.iId
            }));
            if (!this.IsCanBuyGoodItemByShopType(aShopItemInfo.aShopData.arrShopTypes)) {
                str = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90100645, new object[] {
                    nTotalPrice,
                    itemBaseData.name,
                    nNumber,
                    aShopItemInfo.aItemData.iId
                }));
            }
            this.MoudlePlay.UiMessageBoxLogic.OpenAskBox(str, delegate {
                if (aShopItemInfo != null) {
                    CBuyShopItemSMsg209 cBuyShopItemSMsg = new CBuyShopItemSMsg209();
                    // Only this path sets shopType; Buy leaves the field at its default.
                    cBuyShopItemSMsg.shopType = battleShopType;
                    cBuyShopItemSMsg.dataId = aShopItemInfo.nDataId;
                    cBuyShopItemSMsg.itemId = aShopItemInfo.aItemData.iId;
                    cBuyShopItemSMsg.itemBuyNum = nNumber;
                    ATPackage.Instance.SendToServer(cBuyShopItemSMsg, this.MoudlePlay.Master.NetGame, null);
                }
            }, CTools.GetTextByStrID(90096008));
        }

        /// <summary>
        /// Quick-buy has no zero-quantity limit check. nGoodsId is sent as the data id, and
        /// eventExecuteBuy runs only after the request is sent from the confirm callback.
        /// </summary>
        public void Buy(QuickBuyItemInfoModel aShopItemInfo, int nNumber, CLogicUi.DelegateExecuteBuy eventExecuteBuy = null) {
            if (this.MoudlePlay == null || aShopItemInfo == null || aShopItemInfo.aItemData == null) {
                return;
            }
            // For example, 2 items at nItemPrice 50 need 100 Jade, and the same 100 is passed to
            // the exchange or recharge screen, because nItemPrice is used for both.
            int nTotalPrice = nNumber * aShopItemInfo.nItemPrice;
            if (nTotalPrice > this.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true)) {
                this.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, nNumber * aShopItemInfo.nItemPrice, false);
                return;
            }
            string str = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90100619, new object[] {
                nTotalPrice,
                aShopItemInfo.GetConsumeMoneyName(),
                nNumber,
                aShopItemInfo.aItemData.iId
            }));
            if (!this.IsCanBuyGoodItemByShopType(aShopItemInfo.aShopData.arrShopTypes)) {
                str = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90100645, new object[] {
                    nTotalPrice,
                    aShopItemInfo.GetConsumeMoneyName(),
                    nNumber,
                    aShopItemInfo.aItemData.iId
                }));
            }
            this.MoudlePlay.UiMessageBoxLogic.OpenAskBox(str, delegate {
                if (aShopItemInfo != null) {
                    CBuyShopItemSMsg209 cBuyShopItemSMsg = new CBuyShopItemSMsg209();
                    // The data id sent is the quick-buy model's nGoodsId.
                    cBuyShopItemSMsg.dataId = aShopItemInfo.nGoodsId;
                    cBuyShopItemSMsg.itemId = aShopItemInfo.aItemData.iId;
                    cBuyShopItemSMsg.itemBuyNum = nNumber;
                    ATPackage.Instance.SendToServer(cBuyShopItemSMsg, this.MoudlePlay.Master.NetGame, null);
                    if (eventExecuteBuy != null) {
                        eventExecuteBuy();
                    }
                }
            }, CTools.GetTextByStrID(90096008));
        }

        /// <summary>
        /// Runs in order: buy-limit requirement, zero-quantity limit notice, currency check,
        /// shop-type check, then send, with confirmation depending on buy_confirm. A shop-type
        /// mismatch blocks the purchase here without a notice, unlike in the shop Buy methods.
        /// </summary>
        public void Buy(CMallItemInfo aMallItemInfo, int nNumber) {
            if (aMallItemInfo == null) {
                return;
            }
            // The notice shown when the player's value is below the limit. Each limit branch sets
            // it together with nPlayerValue.
            int nNoticeId = 0;
            if (aMallItemInfo.aMallData != null && aMallItemInfo.aMallData.aBuyLimit != null) {
                MallData.CBuyLimit aBuyLimit = aMallItemInfo.aMallData.aBuyLimit;
                // The player's value for the limit; -1 when it cannot be found. For Grading, if
                // the ladder model is missing it stays -1 and fails any limit of 0 or more.
                int nPlayerValue = -1;
                // Limit types other than GloryScore, Grading, Level and VIP leave nPlayerValue at
                // -1 and nNoticeId at 0. Any limit value of 0 or more then fails with notice id 0.
                if (aBuyLimit.eBuyLimitType != E_BuyLimit_Type.None) {
                    E_BuyLimit_Type eBuyLimitType = aBuyLimit.eBuyLimitType;
                    if (eBuyLimitType != E_BuyLimit_Type.GloryScore) {
                        if (eBuyLimitType != E_BuyLimit_Type.Grading) {
                            if (eBuyLimitType != E_BuyLimit_Type.Level) {
                                if (eBuyLimitType == E_BuyLimit_Type.VIP) {
                                    if (this.MoudlePlay.RoleInfo == null) {
                                        this.MoudlePlay.ShowNotice(90099633, 0);
                                        return;
                                    }
                                    nPlayerValue = this.MoudlePlay.RoleInfo.VipLevel;
                                    nNoticeId = 90200501;
                                }
                            }
                            else {
                                if (this.MoudlePlay.RoleInfo == null) {
                                    this.MoudlePlay.ShowNotice(90099633, 0);
                                    return;
                                }
                                // Limit values above 60 are compared against peak level plus
                                // 1000000. For example, peak level 5 gives 1000005, which passes
                                // any limit up to that. Values of 60 or below compare against
                                // ordinary role level.
                                if (aBuyLimit.nValue > 60) {
                                    nPlayerValue = this.MoudlePlay.RoleInfo.RolePeakLevel + 1000000;
                                }
                                else {
                                    nPlayerValue = this.MoudlePlay.RoleInfo.RoleLevel;
                                }
                                nNoticeId = 90200500;
                            }
                        }
                        else {
                            // Grading reads the 5v5 ladder level. Unlike the other branches, which
                            // show notice 90099633 and return when their data is missing, this
                            // branch carries on.
                            LadderTeamModel ladderTeamModel = this.MoudlePlay.LogicLadder.GetLadderPattern(ELadderType.Ladder_5v5) as LadderTeamModel;
                            if (ladderTeamModel != null) {
                                nPlayerValue = ladderTeamModel.LadderLevel;
                            }
                            nNoticeId = 90099324;
                        }
                    }
                    else {
                        if (this.MoudlePlay.RoleInfo == null || this.MoudlePlay.RoleInfo.DragonGroupMajorInfo == null || this.MoudlePlay.RoleInfo.DragonGroupMajorInfo.aGloryInfo == null) {
                            this.MoudlePlay.ShowNotice(90099633, 0);
                            return;
                        }
                        MyDragonGroupMajorInfo.CTouchGoldSmallTeamGloryInfo aGloryInfo = this.MoudlePlay.RoleInfo.DragonGroupMajorInfo.aGloryInfo;
                        // Glory-score limits are refused outright while fights are still needed to
                        // unlock the glory function, whatever the score.
                        if (aGloryInfo.nUnlockGloryFuncNeedFightCount > 0) {
                            this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90099317, new object[] {
                                aGloryInfo.nUnlockGloryFuncNeedFightCount
                            }), 0, true, false);
                            return;
                        }
                        nPlayerValue = aGloryInfo.nGloryScore;
                        nNoticeId = 90099324;
                    }
                    // For example, a VIP limit of 5 with VIP level 3 shows notice 90200501 and
                    // stops, while VIP level 5 passes.
                    if (nPlayerValue < aBuyLimit.nValue) {
                        this.MoudlePlay.ShowNotice(nNoticeId, 0);
                        return;
                    }
                }
            }
            // Same meaning as in the shop Buy methods, with the Life limit added. aMallData is
            // dereferenced here with no null check, although the limit block above tolerated null.
            if (nNumber == 0) {
                if (aMallItemInfo.nTotalNumber == 0) {
                    if (aMallItemInfo.aMallData.eTotalType == E_ShopLimitType.Day) {
                        this.MoudlePlay.ShowNotice(90090383, 0);
                    }
                    else if (aMallItemInfo.aMallData.eTotalType == E_ShopLimitType.Week) {
                        this.MoudlePlay.ShowNotice(90090384, 0);
                    }
                    else if (aMallItemInfo.aMallData.eTotalType == E_ShopLimitType.Life) {
                        this.MoudlePlay.ShowNotice(90200507, 0);
                    }
                }
                else if (aMallItemInfo.eLimitType == E_ShopLimitType.Day) {
                    this.MoudlePlay.ShowNotice(90090390, 0);
                }
                else if (aMallItemInfo.eLimitType == E_ShopLimitType.Week) {
                    this.MoudlePlay.ShowNotice(90090391, 0);
                }
                else if (aMallItemInfo.eLimitType == E_ShopLimitType.Life) {
                    this.MoudlePlay.ShowNotice(90200506, 0);
                }
                return;
            }
            int nOwnCount = 0;
            // The total cost is nRealPrice times quantity. For example, 4 items at nRealPrice 25
            // cost 100 of the matching currency.
            int nTotalCost = aMallItemInfo.nRealPrice * nNumber;
            string text = null;
            // Each currency branch reads the held count of the matching currency id and picks the
            // shortfall text. The count is compared with nTotalCost after the switch.
            switch (aMallItemInfo.eMallBuyType) {
            case EMallBuyType.Honor:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Honor), true);
                text = CTools.GetTextByStrID(90090216);
                break;
            case EMallBuyType.Prestige:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Prestige), true);
                text = CTools.GetTextByStrID(90090217);
                break;
            case EMallBuyType.Silver:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Silver), true);
                text = CTools.GetTextByStrID(90090215);
                break;
            case EMallBuyType.Medal:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Medal), true);
                text = CTools.GetTextByStrID(90190212);
                break;
            case EMallBuyType.Contribution:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Contribution), true);
                text = CTools.GetTextByStrID(90190213);
                break;
            case EMallBuyType.Coin:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.Gold), true);
                text = CTools.GetTextByStrID(90090214);
                break;
            case EMallBuyType.LuckWheelCurrency:
                nOwnCount = this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CTools.GetCurrencyId(E_CoinType.LuckWheelCurrency), true);
                text = CTools.GetTextByStrID(90161178);
                break;
            // Exchange items are paid with several items. Each pair must have nItemNum times
            // quantity in stock; the first shortfall shows a notice and stops the purchase.
            case EMallBuyType.Exchange:
                if (aMallItemInfo.ltItemPricePair != null) {
                    for (int i = 0; i < aMallItemInfo.ltItemPricePair.Count; i++) {
                        if (this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aMallItemInfo.ltItemPricePair[i].nItemID, true) < aMallItemInfo.ltItemPricePair[i].nItemNum * nNumber) {
                            text = CTools.GetTextByStrID(90162017);
                            this.MoudlePlay.ShowNotice(text, 0, true, false);
                            return;
                        }
                    }
                }
                break;
            }
            // text is null for buy types missing from the switch. For those types nOwnCount stays 0, so
            // any positive cost fails with a null notice.
            if (aMallItemInfo.eMallBuyType != EMallBuyType.Exchange && nOwnCount < nTotalCost) {
                this.MoudlePlay.ShowNotice(text, 0, true, false);
                // Only Silver and Coin shortfalls open the exchange or recharge screen, with the
                // full cost.
                if (aMallItemInfo.eMallBuyType == EMallBuyType.Silver || aMallItemInfo.eMallBuyType == EMallBuyType.Coin) {
                    E_CoinType tagCoinType = E_CoinType.Silver;
                    if (aMallItemInfo.eMallBuyType == EMallBuyType.Coin) {
                        tagCoinType = E_CoinType.Gold;
                    }
                    this.MoudlePlay.OpenExchangeOrRecharge(tagCoinType, nTotalCost, false);
                }
                return;
            }
            if (!this.IsCanBuyGoodItemByShopType(aMallItemInfo.aMallData.arrShopTypes)) {
                return;
            }
            // buy_confirm 1 asks for confirmation only for LuckWheel and Exchange items and buys
            // other types at once. buy_confirm 2 always asks and shows the cost. Any other value
            // buys without asking.
            if (aMallItemInfo.aMallData.buy_confirm == 1) {
                if (aMallItemInfo.eMallBuyType == EMallBuyType.LuckWheelCurrency) {
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90171360, new object[] {
                        TxtData.GetItemNameFormatedByQuality(aMallItemInfo.aItemData.quality, aMallItemInfo.aItemData.name),
                        nNumber
                    }), delegate {
                        if (aMallItemInfo != null) {
                            CBuyMallItemMsg219 cBuyMallItemMsg = new CBuyMallItemMsg219();
                            cBuyMallItemMsg.dataId = aMallItemInfo.nDataId;
                            cBuyMallItemMsg.itemBuyNum = nNumber;
                            cBuyMallItemMsg.itemId = aMallItemInfo.aItemData.iId;
                            cBuyMallItemMsg.itemBuyType = (int)aMallItemInfo.eMallBuyType;
                            ATPackage.Instance.SendToServer(cBuyMallItemMsg, this.MoudlePlay.Master.NetGame, null);
                        }
                    }, "");
                    return;
                }
                if (aMallItemInfo.eMallBuyType == EMallBuyType.Exchange) {
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90171361, new object[] {
                        TxtData.GetItemNameFormatedByQuality(aMallItemInfo.aItemData.quality, aMallItemInfo.aItemData.name),
                        nNumber
                    }), delegate {
                        if (aMallItemInfo != null) {
                            CBuyMallItemMsg219 cBuyMallItemMsg = new CBuyMallItemMsg219();
                            cBuyMallItemMsg.dataId = aMallItemInfo.nDataId;
                            cBuyMallItemMsg.itemBuyNum = nNumber;
                            cBuyMallItemMsg.itemId = aMallItemInfo.aItemData.iId;
                            cBuyMallItemMsg.itemBuyType = (int)aMallItemInfo.eMallBuyType;
                            ATPackage.Instance.SendToServer(cBuyMallItemMsg, this.MoudlePlay.Master.NetGame, null);
                        }
                    }, "");
                    return;
                }
                if (aMallItemInfo != null) {
                    CBuyMallItemMsg219 cBuyMallItemMsg = new CBuyMallItemMsg219();
                    cBuyMallItemMsg.dataId = aMallItemInfo.nDataId;
                    cBuyMallItemMsg.itemBuyNum = nNumber;
                    cBuyMallItemMsg.itemId = aMallItemInfo.aItemData.iId;
                    cBuyMallItemMsg.itemBuyType = (int)aMallItemInfo.eMallBuyType;
                    ATPackage.Instance.SendToServer(cBuyMallItemMsg, this.MoudlePlay.Master.NetGame, null);
                    return;
                }
            }
            else {
                if (aMallItemInfo.aMallData.buy_confirm == 2) {
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90172798, new object[] {
                        nTotalCost,
                        TxtData.GetItemNameFormatedByQuality(aMallItemInfo.aItemData.quality, aMallItemInfo.aItemData.name),
                        nNumber
                    }), delegate {
                        if (aMallItemInfo != null) {
                            CBuyMallItemMsg219 cBuyMallItemMsg = new CBuyMallItemMsg219();
                            cBuyMallItemMsg.dataId = aMallItemInfo.nDataId;
                            cBuyMallItemMsg.itemBuyNum = nNumber;
                            cBuyMallItemMsg.itemId = aMallItemInfo.aItemData.iId;
                            cBuyMallItemMsg.itemBuyType = (int)aMallItemInfo.eMallBuyType;
                            ATPackage.Instance.SendToServer(cBuyMallItemMsg, this.MoudlePlay.Master.NetGame, null);
                        }
                    }, "");
                    return;
                }
                if (aMallItemInfo != null) {
                    CBuyMallItemMsg219 cBuyMallItemMsg = new CBuyMallItemMsg219();
                    cBuyMallItemMsg.dataId = aMallItemInfo.nDataId;
                    cBuyMallItemMsg.itemBuyNum = nNumber;
                    cBuyMallItemMsg.itemId = aMallItemInfo.aItemData.iId;
                    cBuyMallItemMsg.itemBuyType = (int)aMallItemInfo.eMallBuyType;
                    ATPackage.Instance.SendToServer(cBuyMallItemMsg, this.MoudlePlay.Master.NetGame, null);
                }
            }
        }

        /// <summary>
        /// Returns false when any configured shop type names a sex, or a job id above 0, that
        /// differs from the role's. An empty or null list, and ids with no data entry, count as
        /// suitable.
        /// </summary>
        public bool IsCanBuyGoodItemByShopType(int[] ltShopTypeCondition) {
            // Every listed type is checked, and a single mismatch is enough to fail. For example,
            // a type with nRecommendSex -1 and nRecommendJobID 0 passes any role, while
            // nRecommendSex 0 fails for a role whose Sex casts to 1.
            if (ltShopTypeCondition != null && ltShopTypeCondition.Length != 0) {
                ShopTypeData shopTypeData = null;
                // The role is read from CGameMaster's module, not from the module passed to this
                // object's constructor.
                CRoleInfo roleInfo = CGameMaster.Instance.MoudlePlay.RoleInfo;
                for (int i = 0; i < ltShopTypeCondition.Length; i++) {
                    if (AData<ShopTypeData>.Dict.TryGetValue(ltShopTypeCondition[i], out shopTypeData) && shopTypeData != null) {
                        if (shopTypeData.nRecommendSex != -1 && shopTypeData.nRecommendSex != (int)roleInfo.Sex) {
                            return false;
                        }
                        if (shopTypeData.nRecommendJobID > 0 && shopTypeData.nRecommendJobID != roleInfo.JobID) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A first argument of -1 selects every property group; otherwise only groups whose
        /// nShowIdx is listed. No arguments returns null. Each group is sorted by showturn_in_role.
        /// Groups with no resolvable properties are still added as empty lists. ltPropTypes is a
        /// shared field, so this method is not reentrant.
        /// </summary>
        public List<List<PropertyData>> GetRoleInfoWndPropertyGroup(params int[] propTypes) {
            this.ltPropTypes.Clear();
            this.ltPropTypes.AddRange(propTypes);
            if (this.ltPropTypes.Count == 0) {
                return null;
            }
            // Only the first argument is tested for -1. For example, (2, -1) selects just the
            // groups whose nShowIdx is 2 or -1.
            bool flag = this.ltPropTypes[0] == -1;
            GameConfigData.PropertyShow[] arrPropertyShow = GameConfigData.Get().arrPropertyShow;
            if (arrPropertyShow != null) {
                List<List<PropertyData>> list = new List<List<PropertyData>>();
                for (int i = 0; i < arrPropertyShow.Length; i++) {
                    // Groups come out in arrPropertyShow order, not in the order of the arguments.
                    if (flag || this.ltPropTypes.Contains(arrPropertyShow[i].nShowIdx)) {
                        List<PropertyData> list2 = new List<PropertyData>();
                        int[] arrProperty = arrPropertyShow[i].arrProperty;
                        if (arrProperty != null) {
                            for (int j = 0; j < arrProperty.Length; j++) {
                                PropertyData propertyData = null;
                                // Property ids with no data entry are skipped.
                                if (AData<PropertyData>.Dict.TryGetValue(arrProperty[j], out propertyData) && propertyData != null) {
                                    list2.Add(propertyData);
                                }
                            }
                        }
                        if (list2.Count > 1) {
                            list2.Sort(new Comparison<PropertyData>(this.Compare));
                        }
                        list.Add(list2);
                    }
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Sorts ascending by showturn_in_role. List.Sort is not stable, so properties with equal
        /// values may come out in either order.
        /// </summary>
        private int Compare(PropertyData a, PropertyData b) {
            if (a.showturn_in_role > b.showturn_in_role) {
                return 1;
            }
            if (a.showturn_in_role < b.showturn_in_role) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The tooltip opens after a 0.2 s delay. HideRoleInfoAttrDesc stops every timer owned by
        /// this object, so a pending show is cancelled when the pointer leaves before the delay
        /// ends.
        /// </summary>
        public void ShowRoleInfoAttrDesc(PropertyData aData, Vector3 v3Pos) {
            // The closure captures aData and v3Pos, and each call schedules its own one-shot
            // timer.
            TimeCallBack.DelegateNormalCallBack ptrCallFunc = delegate (object oTarget) {
                if (this.MoudlePlay != null) {
                    this.MoudlePlay.ShowMiniWindow(aData, v3Pos);
                }
            };
            TimeCallBack.BeginForNormalCallBack(this, 0.2f, ptrCallFunc, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Stops every timer registered with this object as owner, then hides the window, so it
        /// works whether or not the delayed show has already fired.
        /// </summary>
        public void HideRoleInfoAttrDesc() {
            TimeCallBack.StopAllSelf(this);
            if (this.MoudlePlay != null) {
                this.MoudlePlay.HideMiniWindow();
            }
        }

        /// <summary>
        /// Sets the stored info without raising EventRefreshDivinationtInfo.
        /// </summary>
        public void SetDivinationInfo(CDivinationInfo info) {
            this.m_divinationInfo = info;
        }

        /// <summary>
        /// Replaces the list reference. HandleShopList later clears and refills whatever list was
        /// set here.
        /// </summary>
        public void SetCurShopList(List<CShopItemInfo> _ShopItemList) {
            this.m_ltShopItems = _ShopItemList;
        }

        /// <summary>
        /// The popup appears only on the first message and at or above the configured level; the
        /// main window view refreshes every time.
        /// </summary>
        private void HandleServerSealLevel(SUpdateServerSealLevelMsg1486 msg) {
            // Both values are stored before the popup decision, so the view refresh and later
            // level-up checks see the new state.
            this._serverLevelInfo.LevelType = (CLogicUi.CServerLevelInfo.E_ServerLevelType)msg.realState;
            this._serverLevelInfo.SealLevel = msg.currServerSealLevel;
            int roleLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
            // For example, with exp_stuck_show_leve 50, a first message at role level 49 opens
            // nothing, while at level 50 it opens the popup for the seal type. Types other than
            // PeakSeal and LevelSeal open none.
            if (msg.isFirst && roleLevel >= GameConfigData.Get().exp_stuck_show_leve) {
                if (this._serverLevelInfo.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.PeakSeal) {
                    CGameMaster.Instance.MoudlePlay.TopGradeLogic.uiTopGradeLogic.OpenWithAutoFlag(true);
                }
                else if (this._serverLevelInfo.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.LevelSeal) {
                    new UiCurrentServerLevelLogic().Open();
                }
            }
            this.m_iMoudlePlay.UIMainWnd.MakeServerLevelView();
        }

        /// <summary>
        /// The message contents are not read. Every 1487 message opens the top grade UI with the
        /// auto flag set.
        /// </summary>
        private void HandleServerPeakLevelOpen(SPeakLevelOpenUpdateMsg1487 obj) {
            CGameMaster.Instance.MoudlePlay.TopGradeLogic.uiTopGradeLogic.OpenWithAutoFlag(true);
        }

        /// <summary>
        /// Each pair sets one function's special state: propVal 1 shows it and any other value
        /// hides it. Unknown ids are ignored, and the update event fires once after all pairs.
        /// </summary>
        private void HandleSShowVPlusMsg(SShowVPlusMsg1552 msg) {
            for (int i = 0; i < msg.iconIsShow.Count; i++) {
                CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(msg.iconIsShow[i].propId);
                if (mainFuncinfo != null) {
                    mainFuncinfo.MainFuncSpecialState = (msg.iconIsShow[i].propVal == 1);
                }
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
        }

        /// <summary>
        /// Unlike HandleSShowSuperVipMsg, both events fire every time, even when the entry is
        /// missing or already hidden.
        /// </summary>
        private void HandleSHideSuperVipIcon(SHideSuperVipIcon1551 msg) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000144);
            if (mainFuncinfo != null) {
                mainFuncinfo.MainFuncSpecialState = false;
            }
            if (this.EventUpdateMainFunction != null) {
                this.EventUpdateMainFunction();
            }
            if (this.EventSuperVipFunBtnShow != null) {
                this.EventSuperVipFunBtnShow(false);
            }
        }

        /// <summary>
        /// Does nothing when the state is already shown, so repeated messages fire no events.
        /// </summary>
        private void HandleSShowSuperVipMsg(SShowSuperVipMsg1550 msg) {
            CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(79000144);
            if (mainFuncinfo != null && !mainFuncinfo.MainFuncSpecialState) {
                mainFuncinfo.MainFuncSpecialState = true;
                if (this.EventUpdateMainFunction != null) {
                    this.EventUpdateMainFunction();
                }
                if (this.EventSuperVipFunBtnShow != null) {
                    this.EventSuperVipFunBtnShow(true);
                }
            }
        }

        /// <summary>
        /// Reacts only to real level changes. Under LevelSeal it opens when the new level equals
        /// SealLevel; under PeakSeal, at exactly level 60. The parameter is cast with "as" and is
        /// not null-checked.
        /// </summary>
        private void OnRecvLevelUpgrade(Delegram delegram) {
            // For example, under LevelSeal with SealLevel 80, rising from 79 to 80 opens the seal
            // UI, but a jump from 78 to 81 does not, because only equality is tested.
            if (this.ServerLevelInfo == null) {
                return;
            }
            CRoleInfo.CLevelUpgradeParamater cLevelUpgradeParamater = delegram.ObjPara as CRoleInfo.CLevelUpgradeParamater;
            if (cLevelUpgradeParamater.nNewLevel != cLevelUpgradeParamater.nOldLevel) {
                if (this.ServerLevelInfo.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.LevelSeal) {
                    if (cLevelUpgradeParamater.nNewLevel == this.ServerLevelInfo.SealLevel) {
                        new UiLevelSealLogic().Open();
                    }
                }
                else if (this.ServerLevelInfo.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.PeakSeal && cLevelUpgradeParamater.nNewLevel == 60) {
                    CGameMaster.Instance.MoudlePlay.TopGradeLogic.uiTopGradeLogic.Open();
                }
            }
        }
    }
}
