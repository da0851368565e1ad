/*
 * Drives an item tooltip window: callers open it either with a concrete item instance or with
 * template item data, and the open call stores display flags plus, for equipment, a recalculated
 * copy of the item's stats. Open queues the window and sub-panel prefabs, subscribes to item-logic
 * and comparison-background events, and forwards those events through the public delegates to the
 * view code. Close undoes all of this and resets the per-open flags, so the two must stay paired.
 * The action methods (equip, use, sell, decompose, mount parts, appraisal) pass requests to the
 * game module and usually close the parent logic afterwards. Two child panels, item origin and
 * use-more, are swapped so that only one of them is shown at a time.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Holds the data and actions for one tooltip; the view reads its flags and subscribes to its
    /// delegates after it opens.
    /// </summary>
    public class UiItemTipsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Loaded in Open as the single EUi resource; every other path constant here is loaded as
        /// an EPanel sub-panel, and those are public so the view can instantiate them by path.
        /// </summary>
        private const string const_strDetialPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ui_CommonItemTipsWindow.prefab"; //详细对比面板
        public const string const_strPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_BasisModel.prefab"; //基本属性 一般物品 有类型的就显示类型
        public const string const_strPropItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab"; //属性项
        public const string const_strSuitPropItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SuitModel.prefab"; //套装item
        public const string const_strItemDescPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/item_des.prefab"; //描述信息
        public const string const_strItemParamBtnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ItemTips_Detail_buttonModel.prefab"; //按钮panel
        public const string const_strTipsJewelPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_JeweModel.prefab";
        public const string const_StrTipsJewelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/AttributeList_JeweModel.prefab";
        public const string const_StrTipsIntervalItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/xian.prefab";
        public const string const_strAntiqueItemPanelParh = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/ItemTips_AntiqueInfo.prefab";
        public const string const_strEquipInCompletePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_NoDataModel.prefab";
        public const string const_strAmuletEquipInfoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_SkillModel.prefab";
        
        /// <summary>
        /// Game module used for every lookup and request in this class; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public UiItemTipsLogic(CMoudlePlay moudlePlay) { m_iMoudlePlay = moudlePlay; }

        public delegate void DelegateBagInfoUpdate(CBagInfo bagInfo);
        public delegate void DelegateEquipUpdate(E_EquipPropUpdateType eEquipPropUpdateType);
        public delegate void DelegateInited(BomberUiLogicBase logic);
        public delegate void DelegateAddBtnCallBack();
        public delegate void DelegateUpdateBagInfo(int nItemId);
        public delegate void DelegateSetItemTipsPos();
        public delegate void DelegateRefreshPropertyTable(object iTarget);
        /// <summary>
        /// Raw item exactly as passed to the ItemInfo setter, kept so UpdateItemInfo can
        /// recalculate from it later.
        /// </summary>
        private CItemBaseInfo m_itemSrcInfo;
        public CItemBaseInfo SrcItemInfo { get { return m_itemSrcInfo; } }
        /// <summary>
        /// Cleared by Close, so a caller must set it again after every reopen.
        /// </summary>
        private bool isOther;
        public bool IsOther { set { isOther = value; } get { return isOther; } }

        /// <summary>
        /// Item the tooltip displays; for equipment this is the recalculated copy produced in the
        /// setter, otherwise the same object as m_itemSrcInfo.
        /// </summary>
        private CItemBaseInfo m_itemInfo;
        /// <summary>
        /// Reset to false by Close, like isOther and strItemName.
        /// </summary>
        public bool bShowAntiqueUnObtain { get; set; }
        public CItemBaseInfo ItemInfo
        {
            get { return m_itemInfo; }
            // Private so only the open paths and equip refresh can change the item; assigning null
            // clears both the raw and the displayed item.
            private set
            {
                m_itemSrcInfo = value;
                if (m_itemSrcInfo is RENLABEX.Game.CEquipItemInfo)
                {
                    RENLABEX.Game.CEquipItemInfo equipInfo = m_itemSrcInfo as CEquipItemInfo;
                    // Own-equipment path, taken when the comparison background checks the player's
                    // own gear or no other player's info is loaded; the else branch handles
                    // viewing another player.
                    if (m_iMoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf || m_iMoudlePlay.SocialLogic.OtherPlayerBasicInfo == null)
                    {
                        // -1 is passed through when no equipped item in the same part is found,
                        // and also when the item itself is already equipped.
                        int strengthenLevel = -1;
                        if (!equipInfo.bIsEquiped)
                        {
                            CEquipItemCell curequipitem = null;
                            // For an unequipped item, the strengthen level comes from the equipped
                            // slot of the same part, so the tooltip shows the item as it would be
                            // if it replaced that gear.
                            CItemBaseCell[] equipcells = MoudlePlay.ItemLogic.GetEquipedByPart((E_EquipType)equipInfo.EquipPart);
                            if (equipcells != null)
                            {
                                for (int index = 0; index < equipcells.Length; index++)
                                {
                                    CEquipItemCell mequipinfo = equipcells[index] as CEquipItemCell;
                                    // A cell with no Meta is an empty slot that still carries a
                                    // strengthen level; that level is used only if no cell with
                                    // equipment is found, because the check after the loop
                                    // overwrites it.
                                    if (mequipinfo.Meta == null)
                                    {
                                        strengthenLevel = mequipinfo.strengthenLevel;
                                    }
                                    else if (mequipinfo.Meta is CEquipItemInfo)
                                    {
                                        // Keeps the equipped item with the lowest nOriginGSValue.
                                        // Example: cells with GS 500 at strengthen 3 and GS 300 at
                                        // strengthen 5 leave the 300 cell selected, so
                                        // strengthenLevel becomes 5.
                                        if (curequipitem == null || (curequipitem.Meta as CEquipItemInfo).nOriginGSValue > (mequipinfo.Meta as CEquipItemInfo).nOriginGSValue)
                                        {
                                            curequipitem = mequipinfo;
                                        }
                                    }
                                }
                            }
                            if (curequipitem != null)
                            {
                                strengthenLevel = curequipitem.strengthenLevel;
                            }
                        }
                        m_itemInfo = MoudlePlay.ItemLogic.GetCaculatedEquip(m_itemSrcInfo as CEquipItemInfo, strengthenLevel);
                    }
                    else
                    {
                        if (equipInfo != null)
                        {
                            // Even while viewing another player, an equipment id that belongs to
                            // the local player is calculated from local data; otherwise the other
                            // player's calculation is used.
                            if (m_iMoudlePlay.ItemLogic.IsSelfByEquipId(equipInfo))
                            {
                                m_itemInfo = m_iMoudlePlay.ItemLogic.GetCaculatedEquip(equipInfo);
                            }
                            else
                            {
                                m_itemInfo = m_iMoudlePlay.ItemLogic.GetOtherCaculatedEquip(equipInfo);

                            }
                        }
                    }
                }
                else
                {
                    // Non-equipment items, including null, are shown as given with no
                    // recalculation.
                    m_itemInfo = value;
                }
            }
        }

        /// <summary>
        /// Template data for the item; set directly by OpenWithItemData, or taken from the
        /// displayed item's aModelData by OpenWithItemInfo.
        /// </summary>
        private ItemBaseData m_aItemData;
        public ItemBaseData ItemData { get { return m_aItemData; } }
        /// <summary>
        /// View-facing delegates; Close clears EventInited, EventRefreshTable and
        /// EventAddBtnCallBack but leaves EventBagInfoUpdate, EventEquipUpdate, EventUpdateBagInfo
        /// and EventSetItemTipsPos assigned.
        /// </summary>
        public DelegateBagInfoUpdate EventBagInfoUpdate;
        public DelegateInited EventInited;
        public DelegateEquipUpdate EventEquipUpdate;
        public DelegateAddBtnCallBack EventAddBtnCallBack;
        /// <summary>
        /// Child panels are created lazily, closed and dropped by Close, so each open of the
        /// tooltip builds fresh instances.
        /// </summary>
        private UiQuickItemOriginLogic m_aQuickItemOriginLogic;
        private UiQuickItemUseMoreLogic m_aQuickItemUseMorelogic;
        public UiItemCompareDiffBackgroundLogic m_aUiItemCompareDiffBackgroundLogic;
        public DelegateUpdateBagInfo EventUpdateBagInfo;
        public DelegateSetItemTipsPos EventSetItemTipsPos;
        public DelegateRefreshPropertyTable EventRefreshTable;
        /// <summary>
        /// Whether the use-more panel opens with the tooltip; Close restores it to true, and Open
        /// keeps the value across its internal Close.
        /// </summary>
        bool m_bUseMore = true;

        private bool m_isIdentifyIng;
        /// <summary>
        /// The setter calls SetIdentify on every assignment, including when the value does not
        /// change.
        /// </summary>
        public bool IsIdentifyIng { get { return m_isIdentifyIng; } set { m_isIdentifyIng = value; if (SetIdentify != null) { SetIdentify(m_isIdentifyIng); } }}
        public bool IsHostItem = false ;
        /// <summary>
        /// False from the start of Open until DesignerLoadFinish runs, so view code can tell
        /// whether the prefabs are ready.
        /// </summary>
        public bool bLoadFinsh { get; private set; }
        /// <summary>
        /// Transform the tooltip is positioned against; SetCurTipsPos can replace it and Close sets
        /// it to null.
        /// </summary>
        Transform m_trsParent;
        public Transform TrsParent { get { return m_trsParent; } }
        /// <summary>
        /// Logic that opened the tooltip; most actions close it after sending their request, which
        /// in turn closes this tooltip.
        /// </summary>
        BomberUiLogicBase m_iLogicParent;
        bool m_bIsCompare;
        public bool IsCompare { get { return m_bIsCompare; } }
        bool m_bHiddenButton;
        public bool HiddenButton { get { return m_bHiddenButton; } }
        bool m_bIsShowArrow = false;
        public bool ShowArrow { get { return m_bIsShowArrow; } }
        bool m_bShowObtain;
        public bool ShowObtain { get { return m_bShowObtain; } }
        bool m_bIsSell;
        public bool bIsSell { get { return m_bIsSell; } }
        /// <summary>
        /// Quantity forwarded to the item-origin panel; only the template-data open path sets it,
        /// and Close restores it to 1.
        /// </summary>
        int m_QuickBuyNum = 1;
        public int QuickBuyNum { get { return m_QuickBuyNum; } }
        public string strItemName { get; set; }
        /// <summary>
        /// Set true by CheckupItem after an appraisal request and cleared by equip updates,
        /// reconnects, Close and the start of the appraisal button callback.
        /// </summary>
        private bool m_bIsAppraisalFinish;
       
        public Action<bool> SetIdentify;
        
        /// <summary>
        /// If already showing, the tooltip is closed first so event subscriptions are not doubled.
        /// That Close would reset the parent transform, use-more flag and quick-buy count, so those
        /// three are saved and restored. The other flags set by the OpenWith methods survive
        /// because Close does not touch them, but delegates cleared by Close, isOther and
        /// strItemName are lost on a reopen.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Transform trsParent = m_trsParent;
                bool bUseMore = m_bUseMore;
                int nQuickBuyNum = m_QuickBuyNum;
                Close();
                m_trsParent = trsParent;
                m_bUseMore = bUseMore;
                m_QuickBuyNum = nQuickBuyNum;
            }

            // Every resource is queued before base.Open, which presumably starts loading them;
            // DesignerLoadFinish sets this back to true.
            bLoadFinsh = false;
            AddNeedResources(const_strDetialPanelPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_strPropPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strPropItemPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strSuitPropItemPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strItemDescPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strItemParamBtnPanel, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strAntiqueItemPanelParh, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strTipsJewelPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTipsJewelItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_StrTipsIntervalItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strEquipInCompletePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_strAmuletEquipInfoPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            
            #region 订阅
            // Each handler added here is removed in Close, so every Open needs a matching Close to
            // avoid duplicate calls.
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_iMoudlePlay.ItemLogic.EventUpdateEquip += OnEquipUpdate;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial += UpdateBag;
            m_iMoudlePlay.ItemCompareDiffBackgroundLogic.EventSetItemTipsPos += SetTipsPos;            
            #endregion

            // The use-more panel opens before base.Open, using whichever of ItemInfo or ItemData
            // the open call stored.
            if (m_bUseMore)
                OpenQuickItemUseMoreLogic();
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            bLoadFinsh = true;
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// Records the comparison background as this tooltip's parent logic as well as keeping the
        /// reference.
        /// </summary>
        public void SetItemCompareDiffBackgroundLogic(UiItemCompareDiffBackgroundLogic aItemCompareDiffBackgroundLogic)
        {
            m_aUiItemCompareDiffBackgroundLogic = aItemCompareDiffBackgroundLogic;
            SetParentLogic(m_aUiItemCompareDiffBackgroundLogic);
        }

        /// <summary>
        /// Forwards a material update only when it concerns the item this tooltip shows; any id is
        /// ignored when no item data is set.
        /// </summary>
        private void UpdateBag(int nItemId)
        {
            if (ItemData == null || ItemData.iId != nItemId)
                return;
            if (EventUpdateBagInfo != null)
                EventUpdateBagInfo(nItemId);
        }

        /// <summary>
        /// 不传item时，直接传itemdata
        /// </summary>
        /// <param name="parentLogic"></param>
        /// <param name="trsParent"></param>
        public void OpenWithItemInfo(CItemBaseInfo itemInfo, BomberUiLogicBase parentLogic = null, Transform trsParent = null, bool bIsCompare = false, bool bHiddenButton = false, bool bShowArrolw = false, bool bIsSell = false, bool _bUseMore = true)
        {
            if (itemInfo != null)
            {
                    ItemInfo = itemInfo;
                    m_aItemData = ItemInfo.aModelData;
                    m_iLogicParent = parentLogic;
                    m_trsParent = trsParent;
                    m_bIsCompare = bIsCompare;
                    m_bHiddenButton = bHiddenButton;
                    m_bIsShowArrow = bShowArrolw;
                    m_bShowObtain = false;
                    m_bIsSell = bIsSell;
                    m_bUseMore = _bUseMore;
                    Open();
            }
        }
        /// <summary>
        /// Template-data path with no item instance: ItemInfo is cleared, so the use-more panel and
        /// the action methods work only from ItemData.
        /// </summary>
        public void OpenWithItemData(ItemBaseData aItemData, BomberUiLogicBase parentLogic = null, Transform trsParent = null, bool bIsCompare = false, bool bHiddenButton = true, bool bShowObtain = false, bool bIsSell = false,int _QuickBuyNum=1)
        {
            if (aItemData != null)
            {
                // Items with a nonzero preview type, opened from any parent other than the bag UI,
                // send a box-preview request and return without opening; with no parent the
                // tooltip opens directly.
                if (null != aItemData.ItemExtendData && aItemData.ItemExtendData.nPreviewType != 0 && parentLogic != null && !(parentLogic is UiBagLogic))
                {
                    m_iMoudlePlay.ItemLogic.SendCRequestBoxPreviewMsg2799(aItemData.iId);
                    return;//请求预览 返回信息后再打开tips
                }
                ItemInfo = null;
                m_aItemData = aItemData;
                m_iLogicParent = parentLogic;
                m_trsParent = trsParent;
                m_bIsCompare = bIsCompare;
                m_bHiddenButton = bHiddenButton;
                m_bShowObtain = bShowObtain;
                // No comparison arrow on this path, whatever was set before.
                m_bIsShowArrow = false;
                m_bIsSell = bIsSell;
                m_QuickBuyNum = _QuickBuyNum;
                Open();
            }
        }
        /// <summary>
        /// Looks up the template by id; an unknown id opens nothing and gives no notice.
        /// </summary>
        public void OpenWithItemData(int aItemDataID, BomberUiLogicBase parentLogic = null, Transform trsParent = null, bool bIsCompare = false, bool bHiddenButton = true, bool bShowObtain = false, bool bIsSell = false,int _QuickBuyNum=1)
        {
            ItemBaseData aItemData = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(aItemDataID, out aItemData))
            {
                OpenWithItemData(aItemData, parentLogic, trsParent, bIsCompare, bHiddenButton, bShowObtain, bIsSell, _QuickBuyNum);
            }
        }
        #region OpenQuick
        /// <summary>
        /// Toggles the item-origin panel: a second click while it is showing closes it, and nothing
        /// happens without item data.
        /// </summary>
        public void OnClickGet(Transform trans = null,int _quickBuyNum=1)
        {
            if (m_aItemData != null)
            {
                if (m_aQuickItemOriginLogic != null && m_aQuickItemOriginLogic.IsShowing)
                {
                    CloseQuickItemOriginLogic();
                }
                else
                {
                    OpenQuickItemOriginLogic(trans,_quickBuyNum);
                }
            }
        }

        /// <summary>
        /// Runs when the origin panel closes: it removes itself, since it is re-added on every
        /// origin open, and brings the use-more panel back if that is enabled.
        /// </summary>
        private void OnQuickItemOriginLogicClose()
        {
            m_aQuickItemOriginLogic.EventClose -= OnQuickItemOriginLogicClose;
            if (m_bUseMore)
                OpenQuickItemUseMoreLogic();
        }

        /// <summary>
        /// The close handler is added on each open and removed only when the panel closes, so the
        /// two stay balanced as long as each open ends in a close. The use-more panel is closed
        /// last so that only the origin panel stays visible.
        /// </summary>
        private void OpenQuickItemOriginLogic(Transform trans = null, int nNum = 1)
        {
            if (m_aQuickItemOriginLogic == null)
                m_aQuickItemOriginLogic = new UiQuickItemOriginLogic(m_iMoudlePlay);
            m_aQuickItemOriginLogic.EventClose += OnQuickItemOriginLogicClose;
            m_aQuickItemOriginLogic.OpenByItemId(m_aItemData.iId, trans, nNum);
            m_aQuickItemOriginLogic.SetParentLogic(this);
            CloseQuickItemUseMoreLogic();
        }

        /// <summary>
        /// ItemInfo takes priority over ItemData; when both are null nothing is opened, but the
        /// parent logic is still set.
        /// </summary>
        private void OpenQuickItemUseMoreLogic(Transform trans = null)
        {
            if (m_aQuickItemUseMorelogic == null)
                m_aQuickItemUseMorelogic = new UiQuickItemUseMoreLogic(m_iMoudlePlay, this);
            if (ItemInfo != null)
                m_aQuickItemUseMorelogic.OpenByItemId(ItemInfo, trans);
            else if (ItemData != null)
                m_aQuickItemUseMorelogic.OpenByItemId(ItemData, trans);
            m_aQuickItemUseMorelogic.SetParentLogic(this);
        }

        private void CloseQuickItemOriginLogic()
        {
            if (m_aQuickItemOriginLogic != null)
                m_aQuickItemOriginLogic.Close();
        }

        private void CloseQuickItemUseMoreLogic()
        {
            if (m_aQuickItemUseMorelogic != null)
                m_aQuickItemUseMorelogic.Close();
        }
        #endregion
        /// <summary>
        /// Handler for the comparison background's position event; it moves the tooltip to its
        /// cached show position.
        /// </summary>
        private void SetTipsPos()
        {
            SetCacheShowPosition();
        }
        public void SetCurTipsPos(Transform traTips)
        {            
            m_trsParent = traTips;
        }
        /// <summary>
        /// Resets every per-open flag to its default, closes and drops both child panels, and
        /// removes the subscriptions made in Open before base.Close runs.
        /// </summary>
        public override void Close()
        {
            isOther = false;
            bShowAntiqueUnObtain = false;
            strItemName = null;
            CloseQuickItemOriginLogic();
            CloseQuickItemUseMoreLogic();
            m_aQuickItemOriginLogic = null;
            m_aQuickItemUseMorelogic = null;
            EventInited = null;
            m_trsParent = null;

            #region 去订阅
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_iMoudlePlay.ItemLogic.EventUpdateEquip -= OnEquipUpdate;
            m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateBag;
            m_iMoudlePlay.ItemCompareDiffBackgroundLogic.EventSetItemTipsPos -= SetTipsPos;            
            #endregion

            EventRefreshTable = null;
            EventAddBtnCallBack = null;
            EventRefreshItemPreviewModel = null;
            m_bIsAppraisalFinish = false;

            m_bUseMore = true;
            m_QuickBuyNum = 1;
            IsHostItem = false ;
            base.Close();
        }

        /// <summary>
        /// Recalculates the displayed equipment from the raw item with strengthen level -1,
        /// bypassing the setter, so the equipped-slot strengthen lookup is not repeated;
        /// non-equipment items are left unchanged.
        /// </summary>
        public void UpdateItemInfo()
        {
            if(m_itemSrcInfo is CEquipItemInfo)
                m_itemInfo = MoudlePlay.ItemLogic.GetCaculatedEquip(m_itemSrcInfo as CEquipItemInfo, -1);
        }
        /// <summary>
        /// Passes the item logic's count through, with zero and negative results both returned as
        /// 0.
        /// </summary>
        public int NormalItemCount(int nNormalItemModelId,bool bIsBind)
        {
            int num = m_iMoudlePlay.ItemLogic.NormalItemCount(nNormalItemModelId, bIsBind);
            if (num <= 0) return 0;
            return num;
        }

        /// <summary>
        /// Forwards every bag update to the view regardless of the update type.
        /// </summary>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (EventBagInfoUpdate != null)
                EventBagInfoUpdate(bagInfo);
        }

        /// <summary>
        /// Does nothing unless the view subscribed to EventEquipUpdate. It first closes any item
        /// message box, such as the appraisal dialog from OpenWindow.
        /// </summary>
        private void OnEquipUpdate(E_EquipPropUpdateType eEquipPropUpdateType)
        {
            if (EventEquipUpdate != null)
            {
                m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                if (ItemInfo != null)
                {
                    CEquipItemInfo info = ItemInfo as CEquipItemInfo;
                    // An equipment item with an empty, non-null added-property list is fetched
                    // again by uid through the setter, so it is recalculated before the view
                    // refreshes.
                    if (info != null && info.ltPropAdd != null && info.ltPropAdd.Count <= 0)
                    {
                        ItemInfo = m_iMoudlePlay.ItemLogic.GetEquipItemInfo(info.strUid);
                    }
                }

                m_bIsAppraisalFinish = false;
                EventEquipUpdate(eEquipPropUpdateType);
            }
        }


        /// <summary>
        /// Only shows a notice.
        /// </summary>
        public void AppraisalEnd()
        {
            m_iMoudlePlay.ShowNotice(90090253);
        }


        /// <summary>
        /// Called by the view once it is initialised; since Close clears EventInited, handlers must
        /// be added after each open.
        /// </summary>
        public void OnInited()
        {
            if (EventInited != null)
                EventInited(this);
        }

        /// <summary>
        /// Works only for mount parts while mount part info is loaded. para4 of the item's model
        /// data selects the hole. If the hole exists, the refit window gets that hole's data before
        /// it opens; the parent logic is closed whether or not the hole was found.
        /// </summary>
        public void OpenMountModified()
        {
            CMountPartItemInfo data = ItemInfo as CMountPartItemInfo;
            if (data != null && m_iMoudlePlay != null && m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
            {
                int hole = ItemInfo.aModelData.para4;
                CMountHoleInfo holeInfo = m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(hole);
                if (holeInfo != null)
                {
                    BomberUiLogicBase uiLogic = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_MountsRefitComponent);
                    if (uiLogic == null)
                        return;
                    UiMountsRefitComponentWindowLogic logic = uiLogic as UiMountsRefitComponentWindowLogic;
                    if (logic == null)
                        return;
                    logic.SetData(holeInfo);
                    logic.Open();                
                }
                if (m_iLogicParent != null)
                    m_iLogicParent.Close();                
            }
        }

        /// <summary>
        /// Looks up the data for the next strengthen level. A upgrade_lim above 1000000 is compared
        /// against the peak level after 1000000 is subtracted; for example 1000050 gives true when
        /// RolePeakLevel is below 50. For limits at or below 1000000 the role-level comparison is
        /// computed but the method still returns false, and it also returns false when the
        /// strengthen UI is not in its open state or no data exists.
        /// </summary>
        public bool IsTopByStrengthen(int nstrengthenLevel)
        {
            if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Strengthen))
                return false;

            RENLABEX.Data.EquipStrengthData data = EquipStrengthData.GetStrengthData(nstrengthenLevel + 1);
            if (data != null)
            {
                bool bRes = false;
                if (data.upgrade_lim > 1000000)
                {
                    bRes = m_iMoudlePlay.RoleInfo.RolePeakLevel < data.upgrade_lim - 1000000;
                }
                else
                {
                    bRes = m_iMoudlePlay.RoleInfo.RoleLevel < data.upgrade_lim;
                }
               
                if (bRes && data.upgrade_lim > 1000000)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns false; the open-state check result does not affect it.
        /// </summary>
        public bool IsTopByRefining()
        {
            m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Refining);
            return false;
        }

        /// <summary>
        /// True only when the jewel UI passes its open-state check and the cell has at least one
        /// inlay position; a null cell gives false.
        /// </summary>
        public bool IsOpenByJewel(CEquipItemCell aEquipCell)
        {
            if (aEquipCell != null)
            {
                if (!m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_Jewel))
                    return false;

                if (aEquipCell.InlayPosInfo != null && aEquipCell.InlayPosInfo.Count > 0)
                    return true;
            }
            
            return false;
        }

        /// <summary>
        /// Only equipment is sent to be equipped; the parent closes after the request is sent,
        /// without waiting for a reply.
        /// </summary>
        public void PutOnEquip()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null && ItemInfo != null && ItemInfo is CEquipItemInfo)
            {
                m_iMoudlePlay.ItemLogic.PutOnEquip(ItemInfo as CEquipItemInfo);
                if (m_iLogicParent != null)
                    m_iLogicParent.Close();
            }
        }

        /// <summary>
        /// Checks, in order, that the refit function is open, that the target hole is open (when
        /// mount part info is loaded) and that the role meets the level limit, showing a notice and
        /// stopping at the first check that fails. The hole comes from para4 of the model data.
        /// </summary>
        public void PutOnMountRefit()
        {
            if (m_iMoudlePlay != null)
            {
                if (!m_iMoudlePlay.IsOpenFunction(E_UIForType.Ui_MountRefit))
                {
                    m_iMoudlePlay.ShowNotice(90091002);
                    return;
                }
                CMountPartItemInfo itemInfo = ItemInfo as CMountPartItemInfo;
                if (null != m_iMoudlePlay.LogicMount && m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
                {
                    CMountHoleInfo holdInfo = m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(itemInfo.aModelData.para4);
                    if (holdInfo != null && !holdInfo.Open)
                    {
                        m_iMoudlePlay.ShowNotice(90098220);
                        return;
                    }
                }
                
                if (!m_iMoudlePlay.RoleInfo.ComparisonLevel(itemInfo.aModelData.level_limited))
                {
                    m_iMoudlePlay.ShowNotice(90090499);
                    return;
                }
                if (itemInfo != null)
                {
                    m_iMoudlePlay.LogicMount.SendPutOrOffMountEquipMsg(E_MountEquptPutType.PutOn, itemInfo.aModelData.para4, itemInfo);
                }
                if (m_iLogicParent != null)
                    m_iLogicParent.Close();
            }
        }
        /// <summary>
        /// Sends the unequip request only for mount parts, but closes the parent logic for any
        /// item.
        /// </summary>
        public void PutOffMountRefit()
        {
            CMountPartItemInfo itemInfo = ItemInfo as CMountPartItemInfo;
            if (itemInfo != null)
            {
                m_iMoudlePlay.LogicMount.SendPutOrOffMountEquipMsg(E_MountEquptPutType.PutOff, itemInfo.aModelData.para4, itemInfo);
            }
            if (m_iLogicParent != null)
                m_iLogicParent.Close();
        }

        /// <summary>
        /// Same check order as PutOnMountRefit, but the hole comes from the item data's hole
        /// string; int.Parse throws FormatException if that string is not an integer.
        /// </summary>
        public void PutOnMountSpiritStone()
        {
            if (m_iMoudlePlay != null)
            {
                if (!m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_MountSpiritStone))
                {
                    m_iMoudlePlay.ShowNotice(90091002);
                    return;
                }
                CMountSpiritStonePartItemInfo itemInfo = ItemInfo as CMountSpiritStonePartItemInfo;
                if (null != m_iMoudlePlay.LogicMount)
                {
                    CMountSpiritStoneHoleInfo holdInfo = m_iMoudlePlay.LogicMount.GetHole(int.Parse(itemInfo.Data.hole));
                    if (holdInfo != null && !holdInfo.Open)
                    {
                        m_iMoudlePlay.ShowNotice(90098220);
                        return;
                    }
                }
                
                if (!m_iMoudlePlay.RoleInfo.ComparisonLevel(itemInfo.aModelData.level_limited))
                {
                    m_iMoudlePlay.ShowNotice(90090499);
                    return;
                }
                if (itemInfo != null)
                {
                    m_iMoudlePlay.LogicMount.SendCPutOnOffSpiritStoneEquipMsg(E_MountEquptPutType.PutOn, int.Parse(itemInfo.Data.hole), itemInfo);
                }
                if (m_iLogicParent != null)
                    m_iLogicParent.Close();
            }
        }
        /// <summary>
        /// Sends the unequip request only for spirit stone parts, but closes the parent logic for
        /// any item.
        /// </summary>
        public void PutOffMountSpiritStone()
        {
            CMountSpiritStonePartItemInfo itemInfo = ItemInfo as CMountSpiritStonePartItemInfo;
            if (itemInfo != null)
            {
                m_iMoudlePlay.LogicMount.SendCPutOnOffSpiritStoneEquipMsg(E_MountEquptPutType.PutOff, int.Parse(itemInfo.Data.hole), itemInfo);
            }
            if (m_iLogicParent != null)
                m_iLogicParent.Close();
        }

        public bool IsEquip(CMountPartItemInfo aMountPathInfo)
        {
            return m_iMoudlePlay.LogicMount.IsEquip(aMountPathInfo);
        }

        public bool IsEquip(CMountSpiritStonePartItemInfo aMountPathInfo)
        {
            return m_iMoudlePlay.LogicMount.IsEquip(aMountPathInfo);
        }

        /// <summary>
        /// Does not equip anything itself; it opens the eight diagram UI once that function is
        /// open, or shows a notice if it is not.
        /// </summary>
        public void PutOnEightDiagram()
        {
            if (m_iMoudlePlay != null)
            {
                if (!m_iMoudlePlay.LogicUi.IsOpenFunction(E_UIForType.UI_EightDiagram))
                {
                    m_iMoudlePlay.ShowNotice(90091002);
                    return;
                }
                m_iMoudlePlay.OpenUiForType(E_UIForType.UI_EightDiagram);                
            }
        }

        public bool IsEquip(CEightDiagramEquipInfo aEightDiagramPathInfo)
        {
            return m_iMoudlePlay.LogicEightDiagram.IsEquip(aEightDiagramPathInfo);
        }

        /// <summary>
        /// Opens the strengthen function.
        /// </summary>
        public void StrengthenEquipItem(CEquipItemInfo info)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.OpenFunction(E_UIForType.UI_Strengthen);                
            }
        }

        /// <summary>
        /// Picks the decompose type from the item type, then lets a nonzero refining id override
        /// it. The -= before += keeps exactly one confirm handler even after repeated clicks.
        /// </summary>
        public void OnClickEquipBreakDown()
        {
            if (ItemInfo == null)
            {
                BLog.E("分解物品为空 分解失败");
                return;
            }
            MoudlePlay.UiQuickDecomposeLogic.EventOnSureDecompose -= OnsureDecompose;
            MoudlePlay.UiQuickDecomposeLogic.EventOnSureDecompose += OnsureDecompose;
            CItemBaseCell itemCell = new CItemBaseCell(ItemInfo);
            if (ItemInfo.GetItemType()== ItemType.Equip)
            {
                MoudlePlay.UiQuickDecomposeLogic.EDecomposeType = E_DecomposeType.E_Equip;
            }
            else if (ItemInfo.GetItemType() == ItemType.MountPart)
            {
                MoudlePlay.UiQuickDecomposeLogic.EDecomposeType = E_DecomposeType.E_MountPart;
            }else if (ItemInfo.GetItemType() == ItemType.EightDiagramEquip)
            {
                MoudlePlay.UiQuickDecomposeLogic.EDecomposeType = E_DecomposeType.E_EightDiagramEquip;
            }
            if (ItemInfo.aModelData.nRefiningID != 0)
            {
                MoudlePlay.UiQuickDecomposeLogic.EDecomposeType = E_DecomposeType.E_Refining;
                // When the bag selected this refining item, the selected count is used as the
                // decompose quantity and the selection is cleared, so it is used only once.
                if (MoudlePlay.UIBagLogic.SelectItemID == ItemInfo.nModelId)
                {
                    itemCell.Count = MoudlePlay.UIBagLogic.SelectItemCount;
                    MoudlePlay.UIBagLogic.SelectItemID = 0;
                    MoudlePlay.UIBagLogic.SelectItemCount = 0;
                }
            }
            MoudlePlay.UiQuickDecomposeLogic.OnClickDecompose(new List<CItemBaseCell>() { itemCell });

        }

        /// <summary>
        /// Confirm handler, which removes itself; closing the parent logic is preferred, and only a
        /// tooltip without a parent closes itself.
        /// </summary>
        void OnsureDecompose()
        {
            MoudlePlay.UiQuickDecomposeLogic.EventOnSureDecompose -= OnsureDecompose;
            if (m_iLogicParent != null)
                m_iLogicParent.Close();
            else
                Close();
        }

        public void PutOnUse()
        {
            UseItem(1, false);
        }
        /// <summary>
        /// 使用物品
        /// </summary>
        /// <param name="count"></param>
        /// <param name="bindFirst">是否优先消耗绑定物品</param>
        public void UseItem(int count = 1, bool bindFirst = false)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null && ItemInfo != null && ItemInfo is CNormalItemInfo)
            {
				// 战斗服下判断能否使用该道具
                if (m_iMoudlePlay.bInBattleServer) {
				    if (GameConfigData.Get().DicBattleServerCanUse != null && !GameConfigData.Get().DicBattleServerCanUse.ContainsKey(ItemInfo.nModelId)) {
				        m_iMoudlePlay.ShowNotice(90099269);
				        return;
				    }
                }


                m_iMoudlePlay.ItemLogic.UseNormalItem(ItemInfo as CNormalItemInfo, count, bindFirst);
                if (m_iLogicParent != null)
                    m_iLogicParent.Close();
            }
        }

        /// <summary>
        /// Does not sell directly: antiques open the appraisal UI, and every other item opens the
        /// mall with the argument 5.
        /// </summary>
        public void SellItem()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null && ItemInfo != null)
            {
                if (ItemInfo is CAntiqueItemInfo)
                {
                    m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Appraisal);
                }
                else
                {
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Mall, 5);
                }
            }
        }

        public void PutOffEquip()
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null && ItemInfo != null && ItemInfo is CEquipItemInfo)
            {
                m_iMoudlePlay.ItemLogic.PutOffEquip(ItemInfo as CEquipItemInfo);
                if (m_iLogicParent != null)
                    m_iLogicParent.Close();
            }
        }

        /// <summary>
        /// Falls back to 0 when the module or item logic is missing.
        /// </summary>
        public int GetSuitEquipedCount(int nSuitId)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
                return m_iMoudlePlay.ItemLogic.GetSuitEquipedCount(nSuitId);
            return 0;
        }

        /// <summary>
        /// Falls back to null, not an empty list, when the module or item logic is missing.
        /// </summary>
        public List<CEquipItemInfo> GetSuitEquiped(int nSuitId)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
                return m_iMoudlePlay.ItemLogic.GetSuitEquiped(nSuitId);
            return null;
        }

        /// <summary>
        /// Marks appraisal as finished as soon as the request is sent; the flag is cleared again by
        /// equip updates, reconnects and Close.
        /// </summary>
        public void CheckupItem(CEquipItemInfo info)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                m_iMoudlePlay.ItemLogic.CheckupEquip(info);
                m_bIsAppraisalFinish = true;
            }
        }

        public bool bIsAppraisalFinish { get { return m_bIsAppraisalFinish; } }

        /// <summary>
        /// True only when the equipment data lists at least one authenticate item and the first
        /// entry has a nonzero item id.
        /// </summary>
        public bool IsExistAuthenticateItem(CEquipItemInfo info)
        {
            bool bInterActived = false;
            
            EquipBaseData aEquipData = info.aModelData.equip;
            if (aEquipData != null && aEquipData.authenticate_itemId != null && aEquipData.authenticate_itemId.Length > 0 && aEquipData.authenticate_itemId[0].m_itemId != 0)
            {
                bInterActived = true;
            }

            return bInterActived;
        }


        /// <summary>
        /// Builds a confirmation box showing only the first authenticate item, with its required
        /// count and the owned count ignoring bind state. The Dict indexer throws
        /// KeyNotFoundException if that item id is not in the table. The owned count is read when
        /// the box opens and read again when the confirm button is clicked.
        /// </summary>
        public void OpenWindow(CEquipItemInfo info)
        {
            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> ltDisplayInfo = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
            UiMessageBoxWithItemLogic.ItemDisplayInfo infoTemp = new UiMessageBoxWithItemLogic.ItemDisplayInfo();

            EquipBaseData aEquipData = info.aModelData.equip;
            if (aEquipData != null && aEquipData.authenticate_itemId != null && aEquipData.authenticate_itemId.Length > 0)
            {
                int nItemId = aEquipData.authenticate_itemId[0].m_itemId;
                int nCount = aEquipData.authenticate_itemId[0].m_strAppraisalCount;
                ItemBaseData aNeedItemData = AData<ItemBaseData>.Dict[nItemId];

                infoTemp.aItem = aNeedItemData;
                infoTemp.eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn;
                infoTemp.nNeed = nCount;
                infoTemp.nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true);

                ltDisplayInfo.Add(infoTemp);

                UiMessageBoxWithItemLogic.BtnDesc beginBtn = new UiMessageBoxWithItemLogic.BtnDesc
                {
                    strBtnText = CTools.GetTextByStrID(90090296),
                    EventCallback = () =>
                    {
                        // The flag is cleared before the owned count is checked again, so it
                        // becomes true again only if CheckupItem actually runs.
                        m_bIsAppraisalFinish = false;
                        if (nCount <= m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true))
                        {
                            //开始鉴定
                            CheckupItem(info);
                        }
                        else
                        {
                            //材料不足 各种弹窗提醒
                            if (nItemId == CTools.GetCurrencyId(E_CoinType.Silver)
                                || nItemId == CTools.GetCurrencyId(E_CoinType.Gold)
                                || nItemId == CTools.GetCurrencyId(E_CoinType.NoBindGold)
                                || nItemId == CTools.GetCurrencyId(E_CoinType.Jade))
                            {
                                // Currency requirements go to the exchange or recharge flow for
                                // the needed amount; any other missing material shows a notice
                                // with that item's name.
                                m_iMoudlePlay.OpenExchangeOrRecharge(CTools.GetCurrencyType(nItemId), nCount);
                            }
                            else
                            {
                                m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090254), aNeedItemData.name), 0, true, false);
                            }
                        }
                    }
                };

                UiMessageBoxWithItemLogic.BtnDesc cancelBtn = new UiMessageBoxWithItemLogic.BtnDesc
                {
                    strBtnText = CTools.GetTextByStrID(90090047),
                    EventCallback = () =>
                    {
                        if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
                        {
                            m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                        }
                    }
                };

                // The cancel button is passed before the confirm button.
                m_iMoudlePlay.ShowMessageWithItems_String(CTools.GetTextByStrID(90090294), string.Format(CTools.GetTextByStrID(90090292), aNeedItemData.name)
                    , CTools.GetTextByStrID(90090293), ltDisplayInfo.ToArray(), cancelBtn, beginBtn);
            }
        }
        

        #region 重连
        /// <summary>
        /// Clears the appraisal flag because after reconnecting the finished state from before is
        /// no longer known.
        /// </summary>
        public override void ReconnectRefresh()
        {
            m_bIsAppraisalFinish = false;
            base.ReconnectRefresh();
        }
        #endregion

        #region 时装预览特殊处理

        /// <summary>
        /// 用于刷新装备模型展示区域 由于可能在tips里面打开 而底层会关闭所有窗口踢回主城
        /// </summary>
        public Action EventRefreshItemPreviewModel;

        /// <summary>
        /// Invokes the preview refresh delegate if one is assigned; Close clears it, so it must be
        /// set again after each open.
        /// </summary>
        public void RefreshItemPreviewModelShow()
        {
            if (EventRefreshItemPreviewModel != null)
            {
                EventRefreshItemPreviewModel();
            }
        }

        #endregion
    }
}      
