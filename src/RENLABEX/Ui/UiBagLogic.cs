/*
 * Runs the character bag window. Open queues the window and template prefabs, subscribes four
 * item-logic callbacks and registers a handler for server response 446. Close removes all of these
 * and resets the selection, the first-sort mask, the appraisal flag and the tab. The item-logic
 * callbacks are passed on through the public events the view listens to, and most actions forward
 * to CMoudlePlay.ItemLogic after a null check. Single-item appraisal runs in order: Create caches
 * the equipment and its appraisal cost list, OpenWindow shows a confirmation box for the first
 * cost entry, and AppraisaSuccess checks the owned count before sending the appraisal request.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>
    /// 角色背包
    /// </summary>
    public class UiBagLogic : UiFrameViewLogic
    {
        /// <summary>
        /// 设计器资源
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_Backpack_mainWindow.prefab";

        /// <summary>
        /// 普通背包每格预制体
        /// </summary>
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/BackpackWindow_itemModel.prefab";

        /// <summary>
        /// 古董背包每格预制体
        /// </summary>
        public const string const_strAntiqueItemPanelParh = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ItemTips_AntiqueInfo.prefab";

        /// <summary>
        /// 货币项预制体
        /// </summary>
        public const string const_strCurrencyListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Backpack_CurrencyListModel.prefab";

        /// <summary>
        /// 货币模块预制体
        /// </summary>
        public const string const_strCurrencyModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Backpack_CurrencyModel.prefab";

        /// <summary>
        /// 卡牌模块预制体
        /// </summary>
        public const string const_strRoleParamModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/RoleInfo_RoleInfoModel.prefab";

        /// <summary>
        /// 游戏逻辑管理器
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 背包信息更新
        /// </summary>
        public UiBagLogic.DelegateBagInfoUpdate EventBagInfoUpdate;

        /// <summary>
        /// 装备更新
        /// </summary>
        public UiBagLogic.DelegateEquipUpdate EventEquipUpdate;

        /// <summary>
        /// 使用物品cd时间
        /// </summary>
        public UiBagLogic.DelegateNormalItemCDTimeUpdate EventNormalItemCDTimeUpdate;

        /// <summary>
        /// Raised by HandleEquipQualityUpdate after a successful 446 result, once AllIdentifyLogic
        /// has been opened with that result.
        /// </summary>
        public UiBagLogic.DelegateIdentifyEquipQuality EventIdentifyEquipQuality;

        /// <summary>
        /// 选择的物品索引ID
        /// </summary>
        private int m_nSelectItemID;

        /// <summary>
        /// 选择的物品数量
        /// </summary>
        private int m_nSelectItemCount;

        /// <summary>
        /// Set only by GetBagType and passed as the parameter of the all-appraisal window in
        /// AllAppraisaWindow; it is separate from LastType, which drives the current tab.
        /// </summary>
        private E_BagType BagType;

        /// <summary>
        /// Equipment stored by Create; AppraisaSuccess later sends this same object to
        /// CheckupEquip, so Create must run before the confirmation box is answered.
        /// </summary>
        public CEquipItemInfo m_Info;
        /// <summary>
        /// Filled by Create from the equipment config; OpenWindow and AppraisaSuccess read only
        /// index 0 (required item id and required count), so both need a prior Create for an
        /// equipment whose list has at least one entry.
        /// </summary>
        public List<EquipBaseData.AppraisalData> m_ltAppraisalData;

        /// <summary>
        /// 第一次进入时，进行排序
        /// </summary>
        private int m_nFristSort;

        /// <summary>
        /// 游戏逻辑管理器
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 物品操作类
        /// </summary>
        public CLogicItem ItemLogic
        {
            // Reads straight through m_iMoudlePlay with no null check, so it requires a non-null
            // play module.
            get { return m_iMoudlePlay.ItemLogic; }
        }

        /// <summary>
        /// 选择的物品索引ID
        /// </summary>
        public int SelectItemID
        {
            get
            {
                return m_nSelectItemID;
            }

            set
            {
                m_nSelectItemID = value;
            }
        }

        /// <summary>
        /// 选择的物品数量
        /// </summary>
        public int SelectItemCount
        {
            get
            {
                return m_nSelectItemCount;
            }

            set
            {
                m_nSelectItemCount = value;
            }
        }

        /// <summary>
        /// 背包当前类型
        /// </summary>
        private E_BagType m_eLastType = E_BagType.Weapons;

        /// <summary>
        /// 背包当前类型
        /// </summary>
        public E_BagType LastType
        {
            get
            {
                return m_eLastType;
            }

            set
            {
                m_eLastType = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="moudlePlay">游戏逻辑管理器</param>
        public UiBagLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// 界面打开
        /// </summary>
        public override void Open()
        {
            // The window prefab is queued as EUi and the five item, antique, currency and card
            // templates as EPanel, all before base.Open runs.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strAntiqueItemPanelParh, TUiResourceType.EPanel);
            AddNeedResources(const_strCurrencyListModelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strCurrencyModelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strRoleParamModelPath, TUiResourceType.EPanel);


            // Close removes these same four handlers; because += on a delegate adds another copy
            // each time, every Open must be paired with a Close or each callback would run more
            // than once.
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_iMoudlePlay.ItemLogic.EventNewItem += OnNewItem;
            m_iMoudlePlay.ItemLogic.EventUpdateEquip += OnEquipUpdate;
            m_iMoudlePlay.ItemLogic.EventNormalItemUseCDTimeUpdate += OnNormalItemCDTimeUpdate;

            // The message id 446 and its result type must match the pair passed to
            // UnregistResponseCallBack in Close, or the handler stays registered after the window
            // closes.
            ATPackage.Instance.RegistResponseCallback<SAuthenticateMoreEquipResult446>(446, HandleEquipQualityUpdate);

            base.Open();
        }

        /// <summary>
        /// nPara1 is taken as an E_BagType tab index, and nPara2 is otherwise not read here. For
        /// example, (2, 0) sets LastType to (E_BagType)2, while (0, 0) leaves the current tab so
        /// the window can simply refresh.
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);

            if ((nPara1 == 0) && (nPara2 == 0))
            {
                // 当 打开界面时传值为 0 时，不做处理， 这样可以做 界面刷新
                return;
            }

            LastType = (E_BagType)nPara1;
        }

        /// <summary>
        /// 界面关闭
        /// </summary>
        public override void Close()
        {
            // Clearing m_nFristSort means that, after the next Open, each tab is re-sorted the
            // first time ResortItems is called for it.
            m_nSelectItemCount = 0;
            m_nSelectItemID = 0;
            m_nFristSort = 0;

            // The null check guards only the unsubscription; the appraisal flag, the 446 handler
            // and the tab are reset regardless.
            if (m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
                m_iMoudlePlay.ItemLogic.EventNewItem -= OnNewItem;
                m_iMoudlePlay.ItemLogic.EventUpdateEquip -= OnEquipUpdate;
                m_iMoudlePlay.ItemLogic.EventNormalItemUseCDTimeUpdate -= OnNormalItemCDTimeUpdate;
            }

            m_bIsAppraisalFinish = false;
            ATPackage.Instance.UnregistResponseCallBack<SAuthenticateMoreEquipResult446>(446, HandleEquipQualityUpdate);

            // Weapons matches the field initializer, so a reopened window without parameters
            // starts on the same tab as a fresh one.
            m_eLastType = E_BagType.Weapons;

            base.Close();
        }

        /// <summary>
        /// On a successful result this opens the identify window with the full result and then
        /// notifies listeners. Whether or not it succeeded, the result flag is also passed to the
        /// all-appraisal window if that window is currently showing.
        /// </summary>
        private void HandleEquipQualityUpdate(SAuthenticateMoreEquipResult446 result)
        {
            if (result.result == true)
            {
                m_iMoudlePlay.AllIdentifyLogic.Open(result);

                if (EventIdentifyEquipQuality != null)
                {
                    EventIdentifyEquipQuality.Invoke();
                }
            }

            if (this.MoudlePlay.AllAppraisaLogic != null && this.MoudlePlay.AllAppraisaLogic.IsShowing)
            {
                this.MoudlePlay.AllAppraisaLogic.AppraisaResult(result.result);
            }
        }

        /// <summary>
        /// 断线重连刷新
        /// </summary>
        public override void ReconnectRefresh()
        {
            // A reconnect drops the appraisal-finished flag, because the pending appraisal state
            // is no longer known.
            m_bIsAppraisalFinish = false;
            base.ReconnectRefresh();
        }

        /// <summary>
        /// 背包物品更新回调
        /// </summary>
        /// <param name="bagInfo">背包</param>
        /// <param name="eType">更新类型</param>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Relays the bag and update type unchanged; with no subscriber the update is dropped
            // here.
            if (EventBagInfoUpdate != null)
            {
                EventBagInfoUpdate(bagInfo, eType);
            }
        }

        /// <summary>
        /// 新物品回调
        /// </summary>
        /// <param name="nItemModelId">新物品modelId</param>
        /// <param name="bIsBind">是否绑定</param>
        private void OnNewItem(int nItemModelId, bool bIsBind)
        {
        }

        /// <summary>
        /// 装备更新回调
        /// </summary>
        /// <param name="eEquipPropUpdateType">装备更新类型</param>
        private void OnEquipUpdate(E_EquipPropUpdateType eEquipPropUpdateType)
        {

            // All three steps happen only while a view is subscribed: the appraisal flag is
            // cleared and the item message box is closed before the view gets the update type.
            if (EventEquipUpdate != null)
            {
                m_bIsAppraisalFinish = false;
                m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                EventEquipUpdate(eEquipPropUpdateType);
            }
        }

        /// <summary>
        /// 使用普通物品的cd时间回调
        /// </summary>
        /// <param name="nType">普通物品类型</param>
        /// <param name="nTime">cd时间</param>
        private void OnNormalItemCDTimeUpdate(int nType, int nTime)
        {
            // nType and nTime are not forwarded; subscribers read the remaining time themselves
            // through GetNormalItemCDTimeByTypeOrId.
            if (EventNormalItemCDTimeUpdate != null)
            {
                EventNormalItemCDTimeUpdate();
            }
        }

        /// <summary>
        /// 鉴定结束
        /// </summary>
        public void AppraisalEnd()
        {
            // Schedules addCount once, one second from now, which then closes the all-appraisal
            // frame.
            TimeCallBack.BeginForNormalCallBack(this, 1f, addCount, TimeCallBack.E_Style.E_Style_Once);
        }

        private void addCount(object iTarget)
        {
            m_iMoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_AllAppraisa);
        }

        /// <summary>
        /// 取得普通物品数量
        /// </summary>
        /// <param name="nNormalItemModelId">普通物品model</param>
        /// <param name="bIsBind">是否绑定</param>
        /// <returns>如果为-1，代表物品不存在；如果为-2，代表数据错误</returns>
        public int NormalItemCount(int nNormalItemModelId, bool bIsBind)
        {
            // Passes 0 as the third argument. When the play module or item logic is missing it
            // returns 0, which callers cannot tell apart from an empty stack, unlike the -1 and -2
            // codes.
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                return m_iMoudlePlay.ItemLogic.NormalItemCount(nNormalItemModelId, bIsBind, 0);
            }

            return 0;
        }

        /// <summary>
        /// 重新整理
        /// </summary>
        /// <param name="bNeaten"></param>
        public void ResortItems(E_BagType eType, bool bNeaten = false)
        {
            // None has no bit in the sort mask and no bag to sort, so it is ignored.
            if (eType == E_BagType.None)
            {
                return;
            }

            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                // m_nFristSort holds one bit per bag type (1 << type), giving distinct positive
                // bits for type values 0 to 30, and bIsFrist is true once that tab has been
                // sorted. For type 3: the first call sets bit 8 and sorts; later calls with
                // bNeaten false do nothing; a call with bNeaten true sorts again.
                bool bIsFrist = (m_nFristSort & (1 << (int)eType)) > 0;
                if (bIsFrist == false)
                {
                    m_nFristSort |= (1 << (int)eType);
                }

                if (bNeaten || bIsFrist == false)
                {
                    // In every case that reaches this call, the second argument works out to
                    // bNeaten: the automatic first sort passes false and an explicit tidy passes
                    // true.
                    m_iMoudlePlay.ItemLogic.ReSortBag((int)eType, bNeaten || bIsFrist);
                }
            }
        }

        /// <summary>
        /// 使用
        /// </summary>
        /// <param name="info">物品</param>
        public void UseItem(CNormalItemInfo info, int nCount = 1)
        {
            // Does nothing when the play module or item logic is missing, so the view gets no
            // feedback in that case.
            if (m_iMoudlePlay == null || m_iMoudlePlay.ItemLogic == null)
            {
                return;
            }
            m_iMoudlePlay.ItemLogic.UseNormalItem(info, nCount);
        }

        public void CheckupItem(CEquipItemInfo info)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.CheckupEquip(info);
            }

        }

        /// <summary>
        /// Does not reopen the detail dialog if it is already showing. The sell option comes from
        /// the item model's CanSell, and m_iMoudlePlay is used without a null check.
        /// </summary>
        public void OpenDetialDialog(CItemBaseInfo info)
        {
            UiItemCompareDiffBackgroundLogic dialog = m_iMoudlePlay.ItemCompareDiffBackgroundLogic;
            if (dialog.IsShowing)
            {
                return;
            }
            dialog.OpenWithItemInfo(info, true, false, false, info.aModelData.CanSell);
        }

        /// <summary>
        /// 查看所有装备
        /// </summary>
        /// <param name="eType">装备分类</param>
        public void CheckupAll(E_BagType eType)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.CheckupAll(eType);
            }

        }

        /// <summary>
        /// Stores eType into BagType, which AllAppraisaWindow later passes on; it returns nothing.
        /// </summary>
        public void GetBagType(E_BagType eType)
        {
            BagType = eType;
        }

        /// <summary>
        /// 穿上装备
        /// </summary>
        /// <param name="info">装备</param>
        public void EquipItem(CEquipItemInfo info)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.PutOnEquip(info);
            }
        }

        /// <summary>
        /// For mount parts this opens the mount refit window instead of sending an equip request;
        /// the part itself is not passed on.
        /// </summary>
        public void EquipItem(CMountPartItemInfo info)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_MountRefit);
            }
        }

        /// <summary>
        /// 强化装备
        /// </summary>
        /// <param name="info">装备</param>
        public void StrengthenEquipItem(CEquipItemInfo info)
        {
            // Opens the strengthen function without passing the selected equipment.
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.OpenFunction(E_UIForType.UI_Strengthen);
            }
        }

        /// <summary>
        /// 打开合体
        /// </summary>
        /// <param name="aItemData"></param>
        public void OpenCombine(ItemBaseData aItemData)
        {
            // OpenFunction reports whether the function opened. Only then, and only when the
            // parent is a UiMainFrameLogic, the parent gets true, UI_Package and the item's sort
            // and subtype.
            if (m_iMoudlePlay.OpenFunction(79000014, new int[] { aItemData.sort, aItemData.subtype }))
            {
                if (ParentLogic != null && ParentLogic is UiMainFrameLogic)
                {
                    (ParentLogic as UiMainFrameLogic).SetupParas(new object[] { true, E_UIForType.UI_Package, aItemData.sort, aItemData.subtype });
                }
            }
        }

        /// <summary>
        /// 比较战斗力
        /// </summary>
        /// <param name="aEquipInfo">装备</param>
        public bool ComparePowerWithEquiped(CEquipItemInfo aEquipInfo)
        {
            // Forwards without a null check, so ItemLogic must exist.
            return m_iMoudlePlay.ItemLogic.ComparePowerWithEquiped(aEquipInfo);
        }

        /// <summary>
        /// Callback handed to the sale counter dialog, which supplies the count the player chose
        /// and performs the actual sale.
        /// </summary>
        private void _SellNormalItem(CNormalItemInfo info, int nCount)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.SellNormalItem(info, nCount);
            }
        }

        /// <summary>
        /// 普通物品出售
        /// </summary>
        public void SellNormalItem(CNormalItemInfo info, int nCount)
        {
            // The amount sold is chosen in the counter dialog, which calls _SellNormalItem. Items
            // that fail CheckItemSell only get a notice.
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                if (m_iMoudlePlay.ItemLogic.CheckItemSell(info))
                {
                    UiSaleItemCounterLogic dialog = new UiSaleItemCounterLogic();
                    dialog.OpenWithItemInfo(info, _SellNormalItem);
                }
                else
                {
                    m_iMoudlePlay.ShowNotice(90090426, 0);
                }
            }
        }

        /// <summary>
        /// 装备出售
        /// </summary>
        /// <param name="info">物品</param>
        public void SellEquipItem(CEquipItemInfo info)
        {
            // Equipment is sold directly, with no counter dialog or confirmation step.
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.SellEquipItem(info);
            }
        }

        #region New 状态

        /// <summary>
        /// 改变物品New状态
        /// </summary>
        /// <param name="aItemInfo">物品信息</param>
        /// <param name="bIsBind">是否绑定</param>
        /// <param name="bIsNew">是否New</param>
        public void ChangeItemNewTip(CItemBaseInfo aItemInfo, bool bIsBind, bool bIsNew)
        {
            // aItemInfo is not null-checked here, unlike in IsNewItem, so callers must pass an
            // item.
            if (m_iMoudlePlay == null || m_iMoudlePlay.ItemLogic == null)
            {
                return;
            }
            // Equipment, antiques, mount parts and amulets are tracked per instance by strUid;
            // every other item type is tracked by model id, so all stacks of one model share one
            // New flag for a given bind state.
            if (aItemInfo is CEquipItemInfo || aItemInfo is CAntiqueItemInfo || aItemInfo is CMountPartItemInfo || aItemInfo is CAmuletItemInfo)
            {
                m_iMoudlePlay.ItemLogic.ChangeItemNewTip(aItemInfo.strUid, bIsBind, bIsNew);
            }
            else
            {
                m_iMoudlePlay.ItemLogic.ChangeItemNewTip(aItemInfo.nModelId, bIsBind, bIsNew);
            }
        }

        /// <summary>
        /// 获得物品是否为New
        /// </summary>
        /// <param name="aItemInfo">物品信息</param>
        /// <param name="bIsBind">是否绑定</param>
        /// <returns>true 为通知物品</returns>
        public bool IsNewItem(CItemBaseInfo aItemInfo, bool bIsBind)
        {
            // A null item or missing item logic counts as not new.
            if (aItemInfo == null || m_iMoudlePlay == null || m_iMoudlePlay.ItemLogic == null)
            {
                return false;
            }
            // Uses the same split between per-instance strUid and per-model nModelId keys as
            // ChangeItemNewTip, so both methods read and write the same entries.
            if (aItemInfo is CEquipItemInfo || aItemInfo is CAntiqueItemInfo || aItemInfo is CMountPartItemInfo || aItemInfo is CAmuletItemInfo)
            {
                return m_iMoudlePlay.ItemLogic.IsNewItem(aItemInfo.strUid, bIsBind);
            }
            return m_iMoudlePlay.ItemLogic.IsNewItem(aItemInfo.nModelId, bIsBind);
        }

        #endregion

        /// <summary>
        /// 取得普通物品使用cd总时间
        /// </summary>
        /// <param name="nType">物品类型</param>
        /// <param name="nTotalTime">总时间</param>
        /// <param name="bAloneCd">是否是独立cd</param>
        /// <returns>使用cd时间</returns>
        public CNormalItemCDTime GetNormalItemCDTimeByTypeOrId(int nType, bool bAloneCd, int nItemId, int nTotalTime = 0)
        {
            // Returns null when item logic is unavailable, so callers must check before reading
            // the cooldown.
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                return m_iMoudlePlay.ItemLogic.GetNormalItemUseCDTime(nType, bAloneCd, nItemId, nTotalTime);
            }

            return null;
        }

        /// <summary>
        /// Returns 0 pieces when item logic is unavailable.
        /// </summary>
        public int GetSuitEquipedCount(int nSuitId)
        {
            if (null != m_iMoudlePlay && null != m_iMoudlePlay.ItemLogic)
            {
                return m_iMoudlePlay.ItemLogic.GetSuitEquipedCount(nSuitId);
            }
            return 0;
        }

        /// <summary>
        /// Returns null rather than an empty list when item logic is unavailable.
        /// </summary>
        public List<CEquipItemInfo> GetSuitEquiped(int nSuitId)
        {
            if (null != m_iMoudlePlay && null != m_iMoudlePlay.ItemLogic)
            {
                return m_iMoudlePlay.ItemLogic.GetSuitEquiped(nSuitId);
            }
            return null;
        }

        //**********************************************************************************
        //鉴定
        //**********************************************************************************
        public void Create(CEquipItemInfo info)
        {
            // If the equipment id is not in EquipBaseData, m_ltAppraisalData keeps whatever an
            // earlier Create left there, while m_Info is still replaced. A config entry with a
            // null list gives an empty list.
            if (AData<EquipBaseData>.Dict.ContainsKey(info.aModelData.equip.iId))
            {
                m_ltAppraisalData = new List<EquipBaseData.AppraisalData>();
                if (AData<EquipBaseData>.Dict[info.aModelData.equip.iId].authenticate_itemId != null)
                {
                    m_ltAppraisalData.AddRange(AData<EquipBaseData>.Dict[info.aModelData.equip.iId].authenticate_itemId);
                }
            }
            m_Info = info;
        }

        /// <summary>
        /// Builds a cancel and an OK button plus one display entry for the first appraisal
        /// requirement. It then shows the item message box at pop-up level and raises
        /// EventTips(true).
        /// </summary>
        public void OpenWindow()
        {
            UiMessageBoxWithItemLogic.BtnDesc buttonCancel = new UiMessageBoxWithItemLogic.BtnDesc();
            UiMessageBoxWithItemLogic.BtnDesc buttonOk = new UiMessageBoxWithItemLogic.BtnDesc();
            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> aListDisplayItems = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
            UiMessageBoxWithItemLogic.ItemDisplayInfo ItemDisplayInfo = new UiMessageBoxWithItemLogic.ItemDisplayInfo();

            buttonCancel.strBtnText = CTools.GetTextByStrID(90090047);
            buttonOk.strBtnText = CTools.GetTextByStrID(90090296);

            if (AData<ItemBaseData>.Dict[m_ltAppraisalData[0].m_itemId] != null)
            {
                ItemDisplayInfo.aItem = AData<ItemBaseData>.Dict[m_ltAppraisalData[0].m_itemId];
            }
            ItemDisplayInfo.eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn;
            ItemDisplayInfo.nNeed = m_ltAppraisalData[0].m_strAppraisalCount;
            // The owned count ignores bind state (true flag), so bound and unbound copies are
            // added together against the required count.
            ItemDisplayInfo.nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_ltAppraisalData[0].m_itemId, true);
            aListDisplayItems.Add(ItemDisplayInfo);

            // OK leads to AppraisaSuccess, which re-checks the count, and cancel just closes the
            // shared item message box.
            if (buttonOk.EventCallback == null)
                buttonOk.EventCallback += AppraisaSuccess;

            if (buttonCancel.EventCallback == null)
                buttonCancel.EventCallback += m_iMoudlePlay.MessageBoxWithItemLogic.Close;

            // The body text is formatted with the required item's name, looked up again by the
            // same first-entry id.
            m_iMoudlePlay.ShowMessageWithItems_String(CTools.GetTextByStrID(90090294),
                String.Format(CTools.GetTextByStrID(90090292),
                AData<ItemBaseData>.Dict[m_ltAppraisalData[0].m_itemId].name),
                CTools.GetTextByStrID(90090293),
                aListDisplayItems.ToArray(), buttonCancel, buttonOk, E_UIWindow_Level.E_UIWindow_Level_PopUI);

            if (EventTips != null)
            {
                EventTips(true);
            }
        }

        /// <summary>
        /// Raised by OpenWindow with true after the confirmation box is shown.
        /// </summary>
        public UiBagLogic.DelegateTips EventTips;
        /// <summary>
        /// True only after AppraisaSuccess has sent CheckupEquip. It is cleared at the start of
        /// AppraisaSuccess, by Close, ReconnectRefresh and OnEquipUpdate (when a view is
        /// subscribed), and through the public setter.
        /// </summary>
        private bool m_bIsAppraisalFinish = false;
        public bool IsAppraisalFinish
        {
            get { return m_bIsAppraisalFinish; }
            set { m_bIsAppraisalFinish = value; }
        }

        /// <summary>
        /// Clears the flag first, so a shortfall leaves it false. Example: 3 required and 2 owned
        /// shows the notice naming the item; 3 owned sends CheckupEquip for m_Info and sets the
        /// flag.
        /// </summary>
        public void AppraisaSuccess()
        {
            m_bIsAppraisalFinish = false;

            if (m_ltAppraisalData[0].m_strAppraisalCount <= m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_ltAppraisalData[0].m_itemId, true))
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
                {
                    m_iMoudlePlay.ItemLogic.CheckupEquip(m_Info);
                    m_bIsAppraisalFinish = true;
                }
            }
            else
            {
                m_iMoudlePlay.ShowNotice(String.Format(CTools.GetTextByStrID(90090254), AData<ItemBaseData>.Dict[m_ltAppraisalData[0].m_itemId].name), 0);
            }

        }

        /// <summary>
        /// Opens the all-appraisal window with the tab stored by GetBagType, cast to int.
        /// </summary>
        public void AllAppraisaWindow()
        {
            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_AllAppraisa, (int)BagType);
        }

        public void AllAppraisaTisp()
        {
            if (MoudlePlay != null)
            {
                MoudlePlay.ShowNotice(90090291, 0);
            }
        }


        /// <summary>
        /// Maps the currency item id to quick-use window parameters: 50000010 opens with (2, 0),
        /// 50000023 with (2, 1) and 0 with (0); any other id opens nothing.
        /// </summary>
        public void OpenAddCurrencyWindow(int nItemId = 0)
        {
            switch (nItemId)
            {
                case 50000010:
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_QuickUse, 2, 0);
                    break;
                case 50000023:
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_QuickUse, 2, 1);
                    break;
                case 0:
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_QuickUse, 0);
                    break;
            }
        }

        #region UI 接口方法

        /// <summary>
        /// 返回界面类型
        /// </summary>
        /// <returns>界面类型</returns>
        public override E_UIForType UIType()
        {
            // Identifies this logic as UI_Package, the same value OpenCombine passes to the main
            // frame.
            return E_UIForType.UI_Package;
        }

        #endregion

        #region Logic

        /// <summary>
        /// 设计器资源加载完成
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        #endregion

        #region 回调

        /// <summary>
        /// 背包更新回调
        /// </summary>
        /// <param name="bagInfo">背包</param>
        public delegate void DelegateBagInfoUpdate(CBagInfo bagInfo, E_BagUpdateType eType);

        /// <summary>
        /// 装备更新回调
        /// </summary>
        /// <param name="eEquipPropUpdateType">装备更新类型</param>
        public delegate void DelegateEquipUpdate(E_EquipPropUpdateType eEquipPropUpdateType);

        public delegate void DelegateIdentifyEquipQuality();

        /// <summary>
        /// 使用物品cd时间更新回调
        /// </summary>
        public delegate void DelegateNormalItemCDTimeUpdate();

        /// <summary>
        /// OpenWindow passes true when the appraisal confirmation box appears.
        /// </summary>
        public delegate void DelegateTips(bool bIsShow);

        #endregion
    }
}
