/*
 * Keeps the client copy of every collection system, builds and sends the collection requests, and
 * applies the server's replies. Create registers the reply handlers. The full-list reply rebuilds
 * all systems and hooks bag, coin and level events. Every other reply finds one suit by collection
 * type and suit id, updates it, and raises the matching event. For the Equip type, each change
 * runs SetEuipCollectionSysRedPoint, which first recomputes every equip suit's SuitState and then
 * sets two red points from it. Release unregisters the handlers, closes the UI logic and drops the
 * data.
 */
using RENLABEX.Net;
using System;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    public class CLogicCollectionSystem : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Holds one entry per collection type. The full-list reply replaces its contents, and
        /// ReleaseAllSystemInfo sets it to null.
        /// </summary>
        private List<CCollectionSystem> m_allCollectionSystem;
        private UiEquipCollectionFieldGuideLogic m_uiEquipCollectionFieldGuideLogic;
        private UiEquipCollectionSystemLogic m_uiEquipCollectionSystemLogic;
        private UiSuitPropTipsLogic m_uiSuitPropTipsLogic;
        private UiEquipCollectionSystemBagLogic m_uiEquipCollectionSystemBagLogic;
        private UiEquipQuickCollectMainScreenLogic uiEquipQuickCollectMainScreenLogic;
        /// <summary>
        /// Grows by one entry for each item the server reports as newly collected. Nothing in this
        /// class clears it.
        /// </summary>
        private List<CCollectionItem> ltCollectionItems = new List<CCollectionItem>();
        /// <summary>
        /// The bool is passed as false by every handler here. Each of these events is raised after
        /// the suit's fields have already been updated.
        /// </summary>
        public Action<List<CCollectionSystemSuitItem>,bool> EventRefreshSuitList;
        public Action<CCollectionSystemSuitItem> EventSuitUnLock;
        public Action<CCollectionSystemSuitItem, bool> EventSuitUpgrade;
        public Action<CCollectionSystemSuitItem> EventSuitDevour;
        public Action<CCollectionSystemSuitItem> EventSuitActivateProp;
        public Action<CCollectionSystemSuitItem> EventSuitRecast;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public CLogicCollectionSystem(CMoudlePlay aMoudlePlay)
        {
            this.m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Creates an empty list on first read, so lookups made before any server data arrives find
        /// nothing instead of failing.
        /// </summary>
        public List<CCollectionSystem> AllCollectionSystem
        {
            get
            {
                if (m_allCollectionSystem == null)
                {
                    m_allCollectionSystem = new List<CCollectionSystem>();
                }
                return m_allCollectionSystem;
            }
        }

        /// <summary>
        /// Each UI logic getter creates its object on first use with the shared play module. Once
        /// ReleaseAllUILogic has set a field to null, the next read builds a fresh object.
        /// </summary>
        public UiEquipCollectionFieldGuideLogic UiEquipCollectionFieldGuideLogic
        {
            get
            {
                if (m_uiEquipCollectionFieldGuideLogic == null)
                {
                    m_uiEquipCollectionFieldGuideLogic = new UiEquipCollectionFieldGuideLogic(this.MoudlePlay);
                }
                return m_uiEquipCollectionFieldGuideLogic;
            }
        }

        public UiEquipCollectionSystemLogic UiEquipCollectionSystemLogic
        {
            get
            {
                if (m_uiEquipCollectionSystemLogic == null)
                {
                    m_uiEquipCollectionSystemLogic = new UiEquipCollectionSystemLogic(this.MoudlePlay);
                }
                return m_uiEquipCollectionSystemLogic;
            }
        }

        public UiSuitPropTipsLogic UiSuitPropTipsLogic
        {
            get
            {
                if (m_uiSuitPropTipsLogic == null)
                {
                    m_uiSuitPropTipsLogic = new UiSuitPropTipsLogic(this.MoudlePlay);
                }
                return m_uiSuitPropTipsLogic;
            }
        }

        public UiEquipCollectionSystemBagLogic UiEquipCollectionSystemBagLogic
        {
            get
            {
                if (m_uiEquipCollectionSystemBagLogic == null)
                {
                    m_uiEquipCollectionSystemBagLogic = new UiEquipCollectionSystemBagLogic(this.MoudlePlay);
                }
                return m_uiEquipCollectionSystemBagLogic;
            }
        }

        public UiEquipQuickCollectMainScreenLogic UiEquipQuickCollectMainScreenLogic
        {
            get
            {
                if (uiEquipQuickCollectMainScreenLogic == null)
                {
                    uiEquipQuickCollectMainScreenLogic = new UiEquipQuickCollectMainScreenLogic(MoudlePlay);
                }
                return uiEquipQuickCollectMainScreenLogic;
            }
        }

        /// <summary>
        /// Registers one handler per reply message type. Replies that arrive before Create runs are
        /// not routed to this class.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SEmboitementDevour2310>(2310, HandleSSEmboitementDevourMsg);
            ATPackage.Instance.RegistResponseCallback<SAllEmboitements2308>(2308, HandleSAllEmboitementsMsg);
            ATPackage.Instance.RegistResponseCallback<SEmboitementUpLevel2306>(2306, HandleSEmboitementUpLevelMsg);
            ATPackage.Instance.RegistResponseCallback<SEmboitementItem2304>(2304, HandleSEmboitementItemMsg);
            ATPackage.Instance.RegistResponseCallback<SActivateEmboitementProperty2312>(2312, HandleSActivatePropMsg);
            ATPackage.Instance.RegistResponseCallback<SEmboitementRecast2442>(2442, HandleSEmboitementRecastMsg);

            base.Create();
        }

        /// <summary>
        /// Unregisters the same six handlers that Create added, so no reply can reach this class
        /// after its data is released.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SEmboitementDevour2310>(2310, HandleSSEmboitementDevourMsg);
            ATPackage.Instance.UnregistResponseCallBack<SAllEmboitements2308>(2308, HandleSAllEmboitementsMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEmboitementUpLevel2306>(2306, HandleSEmboitementUpLevelMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEmboitementItem2304>(2304, HandleSEmboitementItemMsg);
            ATPackage.Instance.UnregistResponseCallBack<SActivateEmboitementProperty2312>(2312, HandleSActivatePropMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEmboitementRecast2442>(2442, HandleSEmboitementRecastMsg);

            // UI logic is closed before the data is dropped, and ReleaseAllSystemInfo also removes
            // the bag, coin and level subscriptions.
            ReleaseAllUILogic();
            ReleaseAllSystemInfo();
            base.Release();
        }

        #region Send
        /// <summary>
        /// The send methods below share one pattern: copy the collection type as an int and the
        /// suit id into a request, then send it through the play module's network game. Their
        /// results come back through the Receive handlers.
        /// </summary>
        public void SendCEmboitementRecast2441(Collection_Type type, int suitId)
        {
            CEmboitementRecast2441 msg = new CEmboitementRecast2441();
            msg.emboitementType = (int)type;
            msg.emboitementId = suitId;
            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendCEmboitementActivateProp2311(Collection_Type type, int suitId)
        {
            CActivateEmboitementProperty2311 msg = new CActivateEmboitementProperty2311();
            msg.emboitementType = (int)type;
            msg.emboitementId = suitId;
            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }
        public void SendCEmboitementUpLevel2305(Collection_Type type, int suitId)
        {
            CEmboitementUpLevel2305 msg = new message.CEmboitementUpLevel2305();
            msg.emboitementType = (int)type;
            msg.emboitementId = suitId;
            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }

        public void SendCEmboitementDevour2309(Collection_Type type, int suitId, List<string> consumeItemId)
        {
            // A null or empty list returns without sending anything, so the server never receives
            // a devour request that consumes no items.
            if (consumeItemId == null || consumeItemId.Count == 0)
            {
                return;
            }
            CEmboitementDevour2309 msg = new CEmboitementDevour2309();
            msg.emboitementType = (int)type;
            msg.emboitementId = suitId;
            for (int i = 0; i < consumeItemId.Count; i++)
            {
                msg.itemId.Add(consumeItemId[i]);
            }
            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }
        #endregion
        #region Receive
        /// <summary>
        /// A null allEmboitements leaves the current systems and subscriptions untouched. Otherwise
        /// every system is rebuilt from scratch, so a suit object held by the UI from an earlier
        /// list no longer matches what this class holds.
        /// </summary>
        public void HandleSAllEmboitementsMsg(SAllEmboitements2308 msg)
        {
            if (msg.allEmboitements != null)
            {
                if(m_allCollectionSystem == null)
                {
                    m_allCollectionSystem = new List<CCollectionSystem>();
                }
                // Clearing before adding means a repeated full list replaces the old one instead
                // of adding duplicate types.
                m_allCollectionSystem.Clear();
                for(int i=0;i<msg.allEmboitements.Count;i++)
                {
                    CCollectionSystem ccs = new CCollectionSystem(msg.allEmboitements[i]);
                    m_allCollectionSystem.Add(ccs);
                }
                // Runs once after the rebuild so suit states and red points match the new data
                // before any event fires.
                SetEuipCollectionSysRedPoint();
                //每次刷新背包更自己的红点状态
                this.MoudlePlay.ItemLogic.EventOnBagUpdate-= SetEquipCollectionSysRedPoint;
                // Each subscription is removed before it is added. Since removing a handler that
                // is absent does nothing, repeated full lists leave exactly one subscription of
                // each.
                this.MoudlePlay.ItemLogic.EventOnBagUpdate += SetEquipCollectionSysRedPoint;
                this.MoudlePlay.EventCoinNumChanged-= OnCoinChange;
                this.MoudlePlay.EventCoinNumChanged += OnCoinChange;
                this.MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate-= OnRoleLevelUpdate;
                this.MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnRoleLevelUpdate;
                this.MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate-= OnRoleLevelUpdate;
                this.MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += OnRoleLevelUpdate;
            }
        }

        /// <summary>
        /// Updates the matched suit's star level and exp, then refreshes red points if it is the
        /// Equip type. It then raises the list refresh event followed by EventSuitDevour. A suit id
        /// that is not found changes nothing and raises no event.
        /// </summary>
        public void HandleSSEmboitementDevourMsg(SEmboitementDevour2310 msg)
        {
            CCollectionSystem system = GetCCollectionSystemByType((Collection_Type)msg.emboitement.emboitementType);
            for (int i = 0; i < system.CollectionSystemSuitList.Count; i++)
            {
                if (system.CollectionSystemSuitList[i].SuitId == msg.emboitement.emboitemId)
                {
                    CCollectionSystemSuitItem targetSuit = system.CollectionSystemSuitList[i];
                    // Star level and exp are taken as given from the server, replacing the local
                    // values rather than adding to them.
                    targetSuit.SuitStar = msg.emboitement.emboitementLevel;
                    targetSuit.EmboitementExp = msg.emboitement.emboitementExp;
                    if (system.SystemType == Collection_Type.Equip)
                    {
                        SetEuipCollectionSysRedPoint();
                    }
                    if (EventRefreshSuitList != null)
                    {
                        EventRefreshSuitList(system.CollectionSystemSuitList,false);
                    }
                    if (EventSuitDevour != null)
                    {
                        EventSuitDevour(targetSuit);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Follows the same path as the devour reply, but ends by raising EventSuitUpgrade with
        /// true.
        /// </summary>
        public void HandleSEmboitementUpLevelMsg(SEmboitementUpLevel2306 msg)
        {
            CCollectionSystem system = GetCCollectionSystemByType((Collection_Type)msg.emboitement.emboitementType);
            for (int i=0;i<system.CollectionSystemSuitList.Count;i++)
            {
                if(system.CollectionSystemSuitList[i].SuitId==msg.emboitement.emboitemId)
                {
                    CCollectionSystemSuitItem targetSuit = system.CollectionSystemSuitList[i];
                    targetSuit.SuitStar = msg.emboitement.emboitementLevel;
                    targetSuit.EmboitementExp = msg.emboitement.emboitementExp;
                    if (system.SystemType == Collection_Type.Equip)
                    {
                        SetEuipCollectionSysRedPoint();
                    }
                    if (EventRefreshSuitList != null)
                    {
                        EventRefreshSuitList(system.CollectionSystemSuitList,false);
                    }
                    if (EventSuitUpgrade != null)
                    {
                        EventSuitUpgrade(targetSuit, true);
                    }
                    return;
                }
            }

        }

        /// <summary>
        /// Stores the server's property progress on the matched suit, refreshes red points for
        /// Equip, and raises the refresh and activate events.
        /// </summary>
        public void HandleSActivatePropMsg(SActivateEmboitementProperty2312 msg)
        {
            CCollectionSystem system = GetCCollectionSystemByType((Collection_Type)msg.emboitement.emboitementType);
            for (int i = 0; i < system.CollectionSystemSuitList.Count; i++)
            {
                if (system.CollectionSystemSuitList[i].SuitId == msg.emboitement.emboitemId)
                {
                    CCollectionSystemSuitItem targetSuit = system.CollectionSystemSuitList[i];
                    targetSuit.ActivatePropProgress =msg.emboitement.currentPropertySchedule;
                    if(system.SystemType==Collection_Type.Equip)
                    {
                        SetEuipCollectionSysRedPoint();
                    }
                    if (EventRefreshSuitList != null)
                    {
                        EventRefreshSuitList(system.CollectionSystemSuitList, false);
                    }
                    if (EventSuitActivateProp!=null)
                    {
                        EventSuitActivateProp(targetSuit);
                    }
                    // The devour window opens only when this reply completes the suit's properties
                    // and it is the only fully activated suit in its system.
                    if(!targetSuit.IsAllActivateProp)
                    {
                        return;
                    }
                    // The count stops once it passes 1, because only the exact value 1 matters.
                    // For example, if this suit is fully activated and no other suit is, num ends
                    // at 1 and the devour window opens. If two suits are, the loop stops at 2 and
                    // nothing opens.
                    int num = 0;
                    for (int j=0;j<system.CollectionSystemSuitList.Count;j++)
                    {
                        if(system.CollectionSystemSuitList[j].IsAllActivateProp)
                        {
                            num++;
                        }
                        if(num>1)
                        {
                            break;
                        }
                    }
                    if(num==1)
                    {
                        OpenCollection(E_UIForType.Ui_EquipCollectionDevourWnd);
                        return;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Copies the server's recast flag onto the matched suit. The flag is used later in
        /// SetCollectionSuitState, where a false value yields CollectAll_UnLockDevour. The handler
        /// then refreshes red points for Equip and raises the refresh and recast events.
        /// </summary>
        private void HandleSEmboitementRecastMsg(SEmboitementRecast2442 msg)
        {
            CCollectionSystem system = GetCCollectionSystemByType((Collection_Type)msg.emboitement.emboitementType);
            for (int i = 0; i < system.CollectionSystemSuitList.Count; i++)
            {
                if (system.CollectionSystemSuitList[i].SuitId == msg.emboitement.emboitemId)
                {
                    CCollectionSystemSuitItem targetSuit = system.CollectionSystemSuitList[i];
                    targetSuit.IsRecast = msg.emboitement.isRecast;
                    if (system.SystemType == Collection_Type.Equip)
                    {
                        SetEuipCollectionSysRedPoint();
                    }
                    if (EventRefreshSuitList != null)
                    {
                        EventRefreshSuitList(system.CollectionSystemSuitList, false);
                    }
                    if (EventSuitRecast != null)
                    {
                        EventSuitRecast(targetSuit);
                    }
                    return;
                }
            }
        }

        public List<CCollectionItem> LtCollectionItems { get => ltCollectionItems; set => ltCollectionItems = value; }

        /// <summary>
        /// This reply names its type, suit and item at the top level of the message. The handler
        /// first finds the suit, then the item inside it. If either is missing, it returns without
        /// changes.
        /// </summary>
        public void HandleSEmboitementItemMsg(SEmboitementItem2304 msg)
        {
            CCollectionSystem system = GetCCollectionSystemByType((Collection_Type)msg.emboitementType);
            for (int i=0;i<system.CollectionSystemSuitList.Count;i++)
            {
                if(system.CollectionSystemSuitList[i].SuitId==msg.emboitementId)
                {
                    CCollectionSystemSuitItem targetSuit = system.CollectionSystemSuitList[i];
                    for (int j = 0; j < targetSuit.CCollectionItemList.Count; j++)
                    {
                        if (targetSuit.CCollectionItemList[j].ItemId == msg.item.emboitementItemId)
                        {
                            // The item's SuitID is set here, so items reported as collected carry
                            // the suit id of the suit that matched.
                            targetSuit.CCollectionItemList[j].IsCollected = true;
                            targetSuit.CCollectionItemList[j].SuitID = targetSuit.SuitId;
                            if (system.SystemType == Collection_Type.Equip)
                            {
                                SetEuipCollectionSysRedPoint();
                            }
                            if (EventRefreshSuitList != null)
                            {
                                EventRefreshSuitList(system.CollectionSystemSuitList, false);
                            }
                            // The collected item is queued in LtCollectionItems before
                            // ShowQuickTips runs, so the quick-collect display can read it.
                            LtCollectionItems.Add(targetSuit.CCollectionItemList[j]);
                            // The getter creates the quick-collect logic when it is null, so
                            // reaching this line means ShowQuickTips runs for every matched item.
                            if (UiEquipQuickCollectMainScreenLogic != null)
                            {
                                UiEquipQuickCollectMainScreenLogic.ShowQuickTips();
                            }
                            return;
                        }
                    }
                    return;
                }
            }
        }
        #endregion

        #region 红点
        /// <summary>
        /// The three handlers below adapt the bag, coin and level event signatures to the single
        /// red point refresh. Their arguments are ignored, except the level comparison.
        /// </summary>
        public void SetEquipCollectionSysRedPoint(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            SetEuipCollectionSysRedPoint();
        }

        private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
        {
            SetEuipCollectionSysRedPoint();
        }

        /// <summary>
        /// Only a change in level triggers a refresh. For example, old 10 and new 10 with exp
        /// rising from 100 to 200 does nothing, while 10 to 11 refreshes.
        /// </summary>
        private void OnRoleLevelUpdate(int nOldlevel, int nNewlevel, int nOldexp, int nNewexp)
        {
            if (nOldlevel != nNewlevel)
            {
                SetEuipCollectionSysRedPoint();
            }
        }
        #endregion

       
        /// <summary>
        /// Closes and clears the collection system, prop tips and bag logics. The field guide and
        /// quick-collect logics are left as they are.
        /// </summary>
        public void ReleaseAllUILogic()
        {
            if(m_uiEquipCollectionSystemLogic!=null)
            {
                m_uiEquipCollectionSystemLogic.Close();
                m_uiEquipCollectionSystemLogic = null;
            }
            if (m_uiSuitPropTipsLogic !=null)
            {
                m_uiSuitPropTipsLogic.Close();
                m_uiSuitPropTipsLogic = null;
            }
            if(m_uiEquipCollectionSystemBagLogic !=null)
            {
                m_uiEquipCollectionSystemBagLogic.Close();
                m_uiEquipCollectionSystemBagLogic = null;
            }
        }

        /// <summary>
        /// Returns the first system whose type matches, or null when none does, including before
        /// the first full list arrives.
        /// </summary>
        public CCollectionSystem GetCCollectionSystemByType(Collection_Type type)
        {
            for (int i=0;i< this.AllCollectionSystem.Count;i++)
            {
                if(this.AllCollectionSystem[i].SystemType == type)
                {
                    return this.AllCollectionSystem[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Releases every suit through the list, then the system itself, then drops the whole list.
        /// Afterwards AllCollectionSystem starts again from an empty list.
        /// </summary>
        public void ReleaseAllSystemInfo()
        {
            if(m_allCollectionSystem!=null)
            {
                for (int i = 0; i < m_allCollectionSystem.Count; i++)
                {
                    if(m_allCollectionSystem[i].CollectionSystemSuitList!=null)
                    {
                        for (int j = 0; j < m_allCollectionSystem[i].CollectionSystemSuitList.Count; j++)
                        {
                            if(m_allCollectionSystem[i].CollectionSystemSuitList[j]!=null)
                            {
                                m_allCollectionSystem[i].CollectionSystemSuitList[j].Release();
                            }
                        }
                        // This call runs only for systems whose suit list was still set, and it
                        // sets that list to null.
                        m_allCollectionSystem[i].Release();
                    }
                }
                m_allCollectionSystem.Clear();
                m_allCollectionSystem = null;
            }
            // Removes the subscriptions made by the full-list handler. This is needed because the
            // play module outlives the released data.
            this.MoudlePlay.ItemLogic.EventOnBagUpdate-= SetEquipCollectionSysRedPoint;
            this.MoudlePlay.EventCoinNumChanged-= OnCoinChange;
            this.MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate-= OnRoleLevelUpdate;
            this.MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate-= OnRoleLevelUpdate;
        }
        /// <summary>
        /// 打开对应的集合系统界面
        /// </summary>
        /// <param name="uiType"></param>
        public void OpenCollection(E_UIForType uiType,int suitId=0)
        {
            // suitId defaults to 0 when a caller opens a window without naming a suit.
            MoudlePlay.OpenUiForType(uiType,suitId);
        }

        /// <summary>
        /// 装备集合系统
        /// </summary>
        public CCollectionSystem EquipSystemInfo
        {
            get
            {
                return GetCCollectionSystemByType(Collection_Type.Equip);
            }
        }
        #region 装备集合系统红点
        /// <summary>
        /// Order matters here: suit states must be recomputed first, because both red point checks
        /// read the per-suit flags that come from those states.
        /// </summary>
        public void SetEuipCollectionSysRedPoint()
        {
            SetCollectionSuitState();
            SetEuipCollectionRedPoint();
            SetEuipCollectionDevourRedPoint();
        }

        public void SetEuipCollectionRedPoint()
        {
            // When the collection window's function is not open, the red point is forced off
            // whatever the suit data says.
            bool result=this.MoudlePlay.IsOpenFunction(E_UIForType.Ui_EquipCollectionWnd);
            if (result == false)
            {
                this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipCollectionSystem, false);
                return;
            }
            // The red point is on if at least one equip suit reports CollectSuitIsRed. An empty or
            // absent suit list leaves it off.
            bool isEquipCollectionSysRed = false;
            if(EquipSystemInfo!=null)
            {
                if(EquipSystemInfo.CollectionSystemSuitList!=null)
                {
                    for (int i = 0; i < EquipSystemInfo.CollectionSystemSuitList.Count; i++)
                    {
                        if(EquipSystemInfo.CollectionSystemSuitList[i].CollectSuitIsRed)
                        {
                            isEquipCollectionSysRed = true;
                            break;
                        }
                        else
                        {
                            isEquipCollectionSysRed = false;
                        }
                    }
                }
            }
            this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipCollectionSystem, isEquipCollectionSysRed);
        }

        public void SetEuipCollectionDevourRedPoint()
        {
            // Applies the same rule as SetEuipCollectionRedPoint, but gated on the devour window's
            // function and reading DevourSuitIsRed.
            bool result = this.MoudlePlay.IsOpenFunction(E_UIForType.Ui_EquipCollectionDevourWnd);
            if (result == false)
            {
                this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipCollectionDevour, false);
                return;
            }
            bool isDevourRed = false;
            if (EquipSystemInfo != null)
            {
                if (EquipSystemInfo.CollectionSystemSuitList != null)
                {
                    for (int i = 0; i < EquipSystemInfo.CollectionSystemSuitList.Count; i++)
                    {
                        if (EquipSystemInfo.CollectionSystemSuitList[i].DevourSuitIsRed)
                        {
                            isDevourRed = true;
                            break;
                        }
                        else
                        {
                            isDevourRed = false;
                        }
                    }
                }
            }
            this.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipCollectionDevour, isDevourRed);
            
        }
        #endregion

        /// <summary>
        /// Gives each equip suit one SuitState by checking the cases in a fixed priority order.
        /// Locked suits get None. Unlocked suits that are not fully collected get
        /// Collecting_CanActive or Collecting. Fully collected suits fall through a chain of checks
        /// in order: activatable, full level, level requirement, recast flag, exp threshold, and
        /// devourable bag items.
        /// </summary>
        public void SetCollectionSuitState()
        {
            if (EquipSystemInfo != null)
            {
                if (EquipSystemInfo.CollectionSystemSuitList != null)
                {
                    for (int i = 0; i < EquipSystemInfo.CollectionSystemSuitList.Count; i++)
                    {
                       if(EquipSystemInfo.CollectionSystemSuitList[i].IsUnLock)
                        {
                            if(EquipSystemInfo.CollectionSystemSuitList[i].IsAllCollected)
                            {
                                // A pending property activation outranks every other state of a
                                // fully collected suit, including full level.
                                if (CheckHasCanActive(EquipSystemInfo.CollectionSystemSuitList[i]))
                                {
                                    EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.Collecting_CanActive;
                                }
                                else if (EquipSystemInfo.CollectionSystemSuitList[i].IsFullLevel)
                                {
                                    EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.FullLevel;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < EquipSystemInfo.CollectionSystemSuitList[i].SuitData.suit_eat[0] || CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < EquipSystemInfo.CollectionSystemSuitList[i].SuitData.suit_eat[1])
                                {
                                    // suit_eat[0] is compared with the role level and suit_eat[1]
                                    // with the peak level. Falling short on either one locks
                                    // devouring. For example, requirements [50, 0] with role level
                                    // 45 give CollectAll_LockDevour.
                                    EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.CollectAll_LockDevour;
                                }
                                else if(EquipSystemInfo.CollectionSystemSuitList[i].IsRecast==false)
                                {//集齐装备又满足等级需求吞噬又未开启时显示
                                    // Reached only when the suit is fully collected, not full
                                    // level, and both level requirements are met, but its recast
                                    // flag is false.
                                    EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.CollectAll_UnLockDevour;
                                }
                                else if (EquipSystemInfo.CollectionSystemSuitList[i].EmboitementExp >= EquipSystemInfo.CollectionSystemSuitList[i].SuitData.RongLianNeedExp(EquipSystemInfo.CollectionSystemSuitList[i].SuitStar))
                                {
                                    // The exp check passes when the suit's exp is at least
                                    // RongLianNeedExp for its current star. When it passes, the
                                    // state depends only on whether the upgrade goods are in
                                    // stock.
                                    if (EquipSystemInfo.CollectionSystemSuitList[i].JudgeUpgradeNeedGoodsIsEnough())
                                    {
                                        EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.CanUpGrade;
                                    }
                                    else
                                    {
                                        EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.CanUpGrade_None;
                                    }
                                }
                                else if (GetCanDevourItemBagList(EquipSystemInfo.CollectionSystemSuitList[i]) != null && GetCanDevourItemBagList(EquipSystemInfo.CollectionSystemSuitList[i]).Count > 0)
                                {
                                    // When exp is still short, the state depends on whether the
                                    // bag holds at least one equipment item this suit can devour.
                                    EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.CanDevour;
                                }
                                else
                                {
                                    EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.CanDevour_None;
                                }
                            }
                            else if (CheckHasCanActive(EquipSystemInfo.CollectionSystemSuitList[i]))
                            {
                                EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.Collecting_CanActive;
                            }
                            else
                            {
                                EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.Collecting;
                            }
                            
                        }
                        else
                        {
                            EquipSystemInfo.CollectionSystemSuitList[i].SuitState = CollecionSuit_State.None;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false once every property is activated. Otherwise, the suit_reward keys in
        /// enumeration order act as collected-count thresholds, and ActivatePropProgress picks the
        /// next one. For example, keys 2, 4, 6 with progress 1 give a threshold of 4, so a
        /// CollectedCount of 5 returns true and 3 returns false.
        /// </summary>
        public bool CheckHasCanActive(CCollectionSystemSuitItem suitItem)
        {
            if (suitItem.IsAllActivateProp)
            {
                return false;
            }
            List<int> keyList = new List<int>();
            foreach(int key in suitItem.SuitData.suit_reward.Keys)
            {
                keyList.Add(key);
            }
            if(suitItem.CollectedCount>= keyList[suitItem.ActivatePropProgress])
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获得可以吞噬的装备列表
        /// </summary>
        /// <param name="suitItemInfo"></param>
        /// <returns></returns>
        public List<CItemBaseCell> GetCanDevourItemBagList(CCollectionSystemSuitItem suitItemInfo)
        {
            // Returns null only when the suit or its data is missing. In every other case the
            // result is a list, and it may be empty.
            if (suitItemInfo == null || suitItemInfo.SuitData == null)
            {
                return null;
            }
            List<CItemBaseCell> equipsBagList = GetEquipsBagList();
            List<CItemBaseCell> canDevourBagEquipList = new List<CItemBaseCell>();
            // An absent collection_exp gives an empty result. For each quality key, a bag
            // equipment item matches when its quality equals the key and its base-data weight
            // equals any nID in that key's list.
            if (suitItemInfo.SuitData.collection_exp != null && equipsBagList != null)
            {
                #region 符合吞噬的品质的装备
                foreach (KeyValuePair<int, List<IdAndIntValue>> pair in suitItemInfo.SuitData.collection_exp)
                {
                    for (int i = 0; i < equipsBagList.Count; i++)
                    {
                        if (equipsBagList[i] != null&& equipsBagList[i].Meta != null&& equipsBagList[i].Meta is CEquipItemInfo&&equipsBagList[i].Meta.nQuality == pair.Key)
                        {
                            for (int j = 0; j < pair.Value.Count; j++)
                            {
                                EquipBaseData tmp = null;
                                // Items whose equip_id has no EquipBaseData entry are skipped and
                                // never match.
                                if (AData<EquipBaseData>.Dict.TryGetValue(equipsBagList[i].Meta.aModelData.equip_id, out tmp))
                                {
                                    if (tmp.weight == pair.Value[j].nID)
                                    {
                                        canDevourBagEquipList.Add(equipsBagList[i]);
                                        // Leaving the inner loop once an nID matches adds each
                                        // item at most once for a given quality key.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            return canDevourBagEquipList;
        }
        /// <summary>
        /// 获得装备背包，未装备
        /// </summary>
        /// <returns></returns>
        public List<CItemBaseCell> GetEquipsBagList()
        {
            // Keeps every cell that GetAllItem(false) returns, except null cells and cells without
            // Meta. It returns an empty list rather than null when nothing is found.
            List<CItemBaseCell> items = new List<CItemBaseCell>();
            CItemBaseCell[] tmps = this.MoudlePlay.ItemLogic.GetAllItem(false);
            if (tmps != null)
            {
                for (int i = 0; i < tmps.Length; i++)
                {
                    if (tmps[i] != null && tmps[i].Meta != null)
                    {
                        items.Add(tmps[i]);
                    }
                }
            }
            return items;
        }
    }
}
