/*
 * Drives the item tooltip panel. It fills a header and a property list from the item held by its
 * UiItemTipsLogic, sizes the scrolling detail area by item kind, builds the action button row, and
 * may show a rotatable 3D preview of the item's appearance. Init subscribes to the logic's events
 * and records the background settings. ShowFinished reparents the panel and runs the first
 * SetupDetial. Release undoes every subscription, destroys the preview model and restores the
 * recorded host transforms and background flags. SetupDetial ends by scheduling SetPosition a
 * frame or two later, which repositions the root table so OnRootTableReposition can fit the
 * background sprite to the content.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System.Collections.Generic;
    using RENLABEX.Game;
    using System;
    using System.Linq;
    using RENLABEX.Engine;
    using RENLABEX.Data;
    using LiteExtra;
    using LiteCommon;

    /// <summary>
    /// The serialized fields are the panel's anchors in the prefab. m_iLogic is the typed cast of
    /// base UiLogic; it is null before Init and after Release, which is why most handlers check it
    /// first.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiItemTipsDesigner : NGUIDesignerBase
    {
        /// <summary> 获取列表的挂点 </summary>
        [SerializeField]
        [Tooltip("获取列表的挂点")]
        private Transform m_traGetItem;
        /// <summary> 绑定root </summary>
        [SerializeField]
        [Tooltip("绑定root")]
        private Transform m_traBindRoot;
        /// <summary> 更多按钮挂点 </summary>
        [SerializeField]
        [Tooltip("更多按钮挂点")]
        private LiteExtra.RENLABEXPopupList m_MorePopUpList;
        /// <summary> buttonRoot挂点 </summary>
        [SerializeField]
        [Tooltip("buttonRoot挂点")]
        private Transform m_traBtuttonRoot;
        /// <summary>
        /// SetupDetial shows or hides this group for each item kind. For equipment it follows
        /// whether the item is equipped, or it is forced on together with the self-or-other label
        /// when another player's item is viewed.
        /// </summary>
        public GameObject m_objEquipedGroup;
        /// <summary> 显示自己或他人装备label </summary>
        [SerializeField]
        [Tooltip("显示自己或他人装备label")]
        private UILabel m_uiLabelSelfOrOtherLabel;
        /// <summary> 龙纹特效挂点 </summary>
        [SerializeField]
        [Tooltip("龙纹特效挂点")]
        private Transform m_traDragonsRoot;
        /// <summary> 神器觉醒等级挂点 </summary>
        [SerializeField]
        [Tooltip("神器觉醒等级挂点")]
        private UILabel m_traAmuletEquipAwakenLevel;
        /// <summary>
        /// Outer layout table. Its onReposition handler measures the table's bounds to resize
        /// m_uiBackground.
        /// </summary>
        public UITable rootTable;
        /// <summary>
        /// Table that holds the buttons. Every reposition of it cascades into rootTable.Reposition
        /// through OnButtonTableReposition.
        /// </summary>
        public UITable m_uiTableMidRightBtnGroup;
        /// <summary>
        /// Init and most SetupDetial branches hide this object. ShowEffect shows it again once an
        /// appraisal result is revealed.
        /// </summary>
        public GameObject m_uiEffects;
        public GameObject m_uiSussessEffects;
        public UILabel m_uiLabelRPDesc;
        public UILabel m_uiLabelPrice;
        /// <summary>
        /// The header and property sub-panels receive this designer's UiLogic and are initialised
        /// in InitDetialAndSetContentSize before the first fill. Release releases them.
        /// </summary>
        public UiItemHeadInfoPanel m_aUiItemHeadInfo;
        public UiEquipmentPropListPanel m_aUiEquipPropList;
        /// <summary>
        /// 装备详细信息内容
        /// </summary>
        public UiCommonChangePositionPanel m_uiItemTipsPanel;
        /// <summary>
        /// OnRootTableReposition sets the height of this sprite from the root table's measured
        /// bounds.
        /// </summary>
        public UISprite m_uiBackground;
        /// <summary>
        /// 公会兑换物品Root
        /// </summary>
        [SerializeField]
        [Header("公会兑换Root挂点")]
        private Transform m_traExchangeRoot;
        /// <summary>
        /// 公会兑换按键
        /// </summary>
        [SerializeField]
        [Tooltip("公会兑换按键挂点")]
        private GameObject m_objExchangeBtn;
        /// <summary>
        /// 公会兑换按键文字
        /// </summary>
        [SerializeField]
        [Tooltip("公会兑换按键文字挂点")]
        private UILabel m_lableExchangeBtn;
        /// <summary>
        /// 公会兑换存入/兑换文字
        /// </summary>
        [SerializeField]
        [Tooltip("公会兑换存入/兑换文字")]
        private UILabel m_lableExchangeType;
        /// <summary>
        /// 公会兑换价格
        /// </summary>
        [SerializeField]
        [Tooltip("公会兑换价格")]
        private UILabel m_lableExchangeNum;
        /// <summary>
        /// 装备突破
        /// </summary>
        [SerializeField]
        [Tooltip("装备突破")]
        private UILabel m_lableEquipBreakThroughLevel;
        /// <summary>
        /// 外显区Root
        /// </summary>
        [SerializeField]
        [Header("外显区Root挂点")]
        private GameObject m_objAppearanceRoot;
        /// <summary>
        /// 外显区座驾Light
        /// </summary>
        [SerializeField]
        [Tooltip("外显区座驾Light挂点")]
        private GameObject m_objLightRoot;
        /// <summary>
        /// 外显区其他模型Light
        /// </summary>
        [SerializeField]
        [Tooltip("外显区其他模型Light挂点")]
        private GameObject m_objLightOtherRoot;
        /// <summary>
        /// 外显背景
        /// </summary>
        [SerializeField]
        [Tooltip("外显BG")]
        private UISprite m_uiModelBg;
        /// <summary>
        /// 角色模型挂点
        /// </summary>
        [SerializeField]
        [Tooltip("角色模型挂点")]
        private Transform m_traHostRole;
        /// <summary>
        /// 鬼宠模型挂点
        /// </summary>
        [SerializeField]
        [Tooltip("鬼宠模型挂点")]
        private Transform m_traHostPet;
        /// <summary>
        /// 魂器模型挂点
        /// </summary>
        [SerializeField]
        [Tooltip("魂器模型挂点")]
        private Transform m_traHostWing;
        /// <summary>
        /// 坐骑模型挂点
        /// </summary>
        [SerializeField]
        [Tooltip("坐骑模型挂点")]
        private Transform m_traHostRide;
        /// <summary>
        /// 足迹模型挂点
        /// </summary>
        [SerializeField]
        [Tooltip("足迹模型挂点")]
        private Transform m_traHostFoot;
        /// <summary>
        /// 模型旋转
        /// </summary>
        [SerializeField]
        [Tooltip("模型旋转")]
        private CompUITouchSpinNew m_uiSpin;
        /// <summary>
        /// 滑动区域的最大高度
        /// </summary>
        private int m_nScrollViewMaxHeight = 350;
        /// <summary>
        /// 八卦的滑动区域的高度
        /// </summary>
        private int m_nScrollViewEightDiagramHeight = 260;
        /// <summary>
        /// Frame-delay timer that runs SetPosition after SetupDetial. It is stopped before each
        /// restart, so only one relayout is pending at a time.
        /// </summary>
        private TimeCallBack.Timer m_uiItemTipsTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Timer for the delayed appraisal animation that follows the dragon effect. It is stopped
        /// before each restart and in Release.
        /// </summary>
        private TimeCallBack.Timer m_DragonsTimer = new TimeCallBack.Timer();
        /// <summary>
        /// 对应于龙纹特效
        /// </summary>
        private bool DragonsEffectKey = false;
        /// <summary>
        /// Typed view of base.UiLogic. Init sets it and Release clears it.
        /// </summary>
        private UiItemTipsLogic m_iLogic;
        /// <summary>
        /// Builds the mid-right button row and the more-popup from the type, red-point and click
        /// lists that GetLtBtnDesc prepares.
        /// </summary>
        private UiItemParamBtnControl m_uiBtnParPanel;
        /// <summary>
        /// Background type and black-background flag as they were before Init changed them for
        /// unparented tips. Release writes both back.
        /// </summary>
        private BomberUiLogicBase.E_BackGroundType m_uiEBackgroundTypeRcord;
        private bool m_bShowBlackBackgroundRcord;
        private bool showSrc = false;
        /// <summary>
        /// Current preview model. It is destroyed before a new one is built and in Release.
        /// </summary>
        private CSpriteModel m_aSpriteModel;
        /// <summary>
        /// Item template the preview model is built from. SetUpModel returns early while it is
        /// null.
        /// </summary>
        private ItemBaseData m_itemdata;
        /// <summary>
        /// Original localPosition and localScale of each model host, stored as a two-element array
        /// in that order, so ItemExtendData overrides can be undone.
        /// </summary>
        private Dictionary<Transform, Vector3[]> m_dicModelHostTranform = new Dictionary<Transform, Vector3[]>();

        /// <summary>
        /// Reveals the effect root and the button row that were hidden during identification, then
        /// tells the logic the appraisal has ended. It runs from the property list's
        /// EventShowEffect and from SetIdentify. After Release has cleared m_iLogic it does
        /// nothing.
        /// </summary>
        public void ShowEffect()
        {
            if (this.m_iLogic != null)
            {
                if (this.m_uiEffects != null)
                {
                    this.m_uiEffects.gameObject.SetActive(true);
                }
                if (this.m_traBtuttonRoot != null)
                {
                    this.m_traBtuttonRoot.gameObject.SetActive(true);
                }
                m_iLogic.AppraisalEnd();
            }
        }

        /// <summary>
        /// Hooks this panel to its logic before base.Init runs. The logic's equip-update,
        /// bag-update and preview-model events are wired to this panel, and Release removes each of
        /// them. The two table reposition handlers chain a button-table relayout into the
        /// background resize.
        /// </summary>
        public override void Init()
        {
            if (this.m_uiEffects != null)
            {
                this.m_uiEffects.gameObject.SetActive(false);
            }

            // The button controller is created before the cast below. Both SetupDetial overloads
            // take their button-building branch whenever this field is non-null.
            m_uiBtnParPanel = new UiItemParamBtnControl(UiLogic, m_uiTableMidRightBtnGroup, m_MorePopUpList);

            if (this.m_uiSussessEffects != null)
            {
                this.m_uiSussessEffects.gameObject.SetActive(false);
            }
            if (this.m_aUiEquipPropList != null)
            {
                this.m_aUiEquipPropList.EventShowEffect += this.ShowEffect;
            }

            if (null != m_traAmuletEquipAwakenLevel)
            {
                m_traAmuletEquipAwakenLevel.gameObject.SetActive(false);
            }

            if (base.UiLogic != null)
            {
                this.m_iLogic = (UiItemTipsLogic)base.UiLogic;
                UiItemTipsLogic iLogic = this.m_iLogic;
                // Delegate.Combine appends OnEquipUpdate to any handlers already on the field. The
                // matching Delegate.Remove in Release takes off one instance.
                iLogic.EventEquipUpdate = (UiItemTipsLogic.DelegateEquipUpdate)Delegate.Combine(iLogic.EventEquipUpdate, new UiItemTipsLogic.DelegateEquipUpdate(this.OnEquipUpdate));
                m_iLogic.EventRefreshItemPreviewModel += SetUpModel;

                // The original background settings are saved before the override below may change
                // them, so Release can restore them. A tip without a TrsParent is not reparented
                // in InitDetialAndSetContentSize, and it gets the normal background type with the
                // black backing shown.
                m_uiEBackgroundTypeRcord = m_eBackgroundType;
                m_bShowBlackBackgroundRcord = m_bShowBlackBackground;
                if (this.m_iLogic != null && null == m_iLogic.TrsParent)
                {
                    m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.eBGT_Normal;
                    m_bShowBlackBackground = true;
                }

                UiItemTipsLogic itemlogic = this.m_iLogic;
                itemlogic.EventUpdateBagInfo = (UiItemTipsLogic.DelegateUpdateBagInfo)Delegate.Combine(itemlogic.EventUpdateBagInfo, new UiItemTipsLogic.DelegateUpdateBagInfo(this.UpdateBagInfo));
            }

            if (m_uiTableMidRightBtnGroup != null)
            {
                // Any relayout of the button table triggers a root table relayout, which in turn
                // resizes the background.
                m_uiTableMidRightBtnGroup.onReposition += OnButtonTableReposition;
            }
            if (rootTable != null)
            {
                rootTable.onReposition += OnRootTableReposition;
            }

            //设置动画播放默认隐藏
            if (this.m_traDragonsRoot != null)
            {
                // The dragon effect root starts hidden. OnEquipUpdate shows it only while an
                // identify effect plays.
                this.m_traDragonsRoot.gameObject.SetActive(false);
            }

            base.Init();
        }

        /// <summary>
        /// Called through the logic's EventUpdateBagInfo with an item id. It refreshes the count
        /// shown in the header for that id.
        /// </summary>
        void UpdateBagInfo(int nItemId)
        {
            if (this.m_iLogic != null && this.m_aUiItemHeadInfo != null)
            {
                this.m_aUiItemHeadInfo.SetNomalCount(this.m_iLogic.MoudlePlay, nItemId);
            }
        }

        /// <summary>
        /// The content is built only after the base show has completed.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            InitDetialAndSetContentSize();
        }

        /// <summary>
        ///  初始化装备物品信息和刷新tip背景大小
        /// </summary>
        private void InitDetialAndSetContentSize()
        {
            // The order matters here. The sub-panels get the logic and are initialised before
            // SetupDetial fills them, and OnInited is reported only after that first fill.
            if (this.m_iLogic != null)
            {
                if (this.m_aUiItemHeadInfo != null)
                {
                    this.m_aUiItemHeadInfo.UiLogic = base.UiLogic;
                    this.m_aUiItemHeadInfo.Init();
                }
                if (this.m_aUiEquipPropList != null)
                {
                    this.m_aUiEquipPropList.UiLogic = base.UiLogic;
                    this.m_aUiEquipPropList.Init();
                }
                if (this.m_iLogic.TrsParent != null)
                {
                    // Reparenting under the logic's TrsParent places the tip inside another
                    // transform. The local transform is then reset in either case, so the panel
                    // lands at the parent's origin with no rotation and unit scale.
                    base.gameObject.transform.parent = this.m_iLogic.TrsParent;
                }
                base.gameObject.transform.localRotation = Quaternion.identity;
                base.gameObject.transform.localScale = Vector3.one;
                base.gameObject.transform.localPosition = Vector3.zero;
                // Passing IsCompleteFinish false requests a full layout: the height is reset, the
                // button table is repositioned and the delayed SetPosition is scheduled.
                this.SetupDetial(this.m_iLogic.ItemInfo, false);
                this.m_iLogic.OnInited();
            }
        }

        /// <summary>
        /// Tears down roughly in the reverse order of set-up. The preview hosts are restored before
        /// the model is destroyed. The amulet handler is detached unconditionally; for a plain
        /// delegate event, removing a handler that was never added does nothing. The background
        /// settings recorded in Init are written back.
        /// </summary>
        public override void Release()
        {
            CTools.SetActive(m_objAppearanceRoot, false);
            ResetModelHostTranforms();
            if (null != m_aSpriteModel)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
            m_itemdata = null;

            CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.EventGetAmuletEquipInfo -= AmuletEquipInfoCallBack;

            m_eBackgroundType = this.m_uiEBackgroundTypeRcord;
            m_bShowBlackBackground = this.m_bShowBlackBackgroundRcord;
            if (this.m_traDragonsRoot != null)
            {
                // The effect key is passed by ref, so the remove call can update the same flag
                // that LoadUiEffect set in OnEquipUpdate.
                this.RemoveUiEffect(91101120, this.m_traDragonsRoot.transform, ref this.DragonsEffectKey);
            }
            if (this.m_aUiEquipPropList != null)
            {
                this.m_aUiEquipPropList.EventShowEffect -= this.ShowEffect;
            }
            if (this.m_aUiItemHeadInfo != null)
            {
                this.m_aUiItemHeadInfo.Release();
            }
            if (this.m_aUiEquipPropList != null)
            {
                this.m_aUiEquipPropList.Release();
            }

            if (null != m_uiBtnParPanel)
            {
                m_uiBtnParPanel.Release();
            }

            // Each Delegate.Remove mirrors a Combine in Init. m_iLogic is cleared afterwards, so
            // later callbacks that check it do nothing.
            if (null != m_iLogic)
            {
                UiItemTipsLogic iLogic = this.m_iLogic;
                iLogic.EventEquipUpdate = (UiItemTipsLogic.DelegateEquipUpdate)Delegate.Remove(iLogic.EventEquipUpdate, new UiItemTipsLogic.DelegateEquipUpdate(this.OnEquipUpdate));

                UiItemTipsLogic itemlogic = this.m_iLogic;
                itemlogic.EventUpdateBagInfo = (UiItemTipsLogic.DelegateUpdateBagInfo)Delegate.Remove(itemlogic.EventUpdateBagInfo, new UiItemTipsLogic.DelegateUpdateBagInfo(this.UpdateBagInfo));
                m_iLogic.EventRefreshItemPreviewModel -= SetUpModel;
                this.m_iLogic = null;
            }

            if (m_uiTableMidRightBtnGroup != null)
            {
                m_uiTableMidRightBtnGroup.onReposition -= OnButtonTableReposition;
            }
            if (rootTable != null)
            {
                rootTable.onReposition -= OnRootTableReposition;
            }

            //释放计时器资源
            TimeCallBack.StopAllSelf(m_uiItemTipsTimer);
            TimeCallBack.StopAllSelf(m_DragonsTimer);

            // RefreshUnionExchangeShow may have disabled this widget while the exchange area was
            // shown. It is re-enabled here so that a reused panel starts with the widget active.
            if (null != m_traBtuttonRoot)
            {
                UIWidget widget = m_traBtuttonRoot.GetComponent<UIWidget>();
                if (null != widget)
                {
                    widget.enabled = true;
                }
            }
            base.Release();
        }

        /// <summary>
        /// 单纯模型数据的初始化
        /// </summary>
        private void SetupDetial(ItemBaseData aModelData)
        {
            // Template-only fill, used when the logic has no CItemBaseInfo. It sizes the detail
            // area by the template's type and offers at most an Acquire button. m_itemdata is
            // stored first because SetUpModel reads it at the end.
            m_itemdata = aModelData;
            if (aModelData != null)
            {
                if (this.m_traBtuttonRoot != null)
                {
                    this.m_traBtuttonRoot.gameObject.SetActive(false);
                }
                if (this.m_aUiItemHeadInfo != null)
                {
                    m_aUiItemHeadInfo.Setup(m_iLogic.MoudlePlay, aModelData, true, m_iLogic.strItemName);
                }
                if (this.m_aUiEquipPropList != null)
                {
                    this.m_aUiEquipPropList.Setup(m_iLogic.MoudlePlay.ItemLogic, aModelData, this.OnLongPressProp);
                }
                if (this.m_traBindRoot != null)
                {
                    this.m_traBindRoot.gameObject.SetActive(false);
                }
                // System boxes and antiques get the fixed 350 height, eight-diagram items the
                // shorter 260, and every other type an automatic height between 150 and 350. Each
                // branch also hides the equipped marker.
                if (aModelData.type == (int)EItemType.ITEMTYPE_SYSTEM_BOX)
                {
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                    if (this.m_uiTableMidRightBtnGroup != null)
                    {
                        this.m_uiTableMidRightBtnGroup.Reposition();
                    }
                    if (this.m_uiEffects != null)
                    {
                        this.m_uiEffects.gameObject.SetActive(false);
                    }
                    if (this.m_uiSussessEffects != null)
                    {
                        this.m_uiSussessEffects.gameObject.SetActive(false);
                    }
                }
                else if (aModelData.type == (int)EItemType.ITEMTYPE_SYSTEM_ANTIQUE)
                {
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                    if (this.m_uiTableMidRightBtnGroup != null)
                    {
                        this.m_uiTableMidRightBtnGroup.Reposition();
                    }
                    if (this.m_uiEffects != null)
                    {
                        this.m_uiEffects.gameObject.SetActive(false);
                    }
                    if (this.m_uiSussessEffects != null)
                    {
                        this.m_uiSussessEffects.gameObject.SetActive(false);
                    }
                }
                else if (aModelData.type == (int)EItemType.E_EightDiagram)
                {
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewEightDiagramHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                    if (this.m_uiTableMidRightBtnGroup != null)
                    {
                        this.m_uiTableMidRightBtnGroup.Reposition();
                    }
                    if (this.m_uiEffects != null)
                    {
                        this.m_uiEffects.gameObject.SetActive(false);
                    }
                    if (this.m_uiSussessEffects != null)
                    {
                        this.m_uiSussessEffects.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetAutoHeight(150, 350);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                    if (aModelData != null && this.m_uiTableMidRightBtnGroup != null)
                    {
                        this.m_uiTableMidRightBtnGroup.Reposition();
                    }
                }
            }

            if (null != m_uiBtnParPanel)
            {
                List<E_BtnType> ltBtnType = null;
                List<UiCommonalityBtnPanel.DelegateOnClick> ltBtnEvent = null;
                // With confirm-tip data the only button is Acquire. Otherwise both lists stay
                // null, so the button root and the popup are hidden below.
                if (aModelData.HaveComformTip)
                {
                    List<bool> ltBtnRedPoint = new List<bool>();
                    GetLtBtnDesc(out ltBtnType, out ltBtnEvent, out ltBtnRedPoint, E_BtnType.Acquire);

                    m_uiBtnParPanel.SetUp(ltBtnType, ltBtnRedPoint, ltBtnEvent, (ItemType)aModelData.sort);
                }
                if (this.m_traBtuttonRoot != null)
                {
                    // The row is shown when there is at least one click handler. The more-popup
                    // appears only beyond two buttons: three types turn it on, two leave it off.
                    this.m_traBtuttonRoot.gameObject.SetActive(ltBtnEvent != null && ltBtnEvent.Count > 0);
                }
                if (this.m_MorePopUpList != null)
                {
                    this.m_MorePopUpList.gameObject.SetActive(ltBtnType != null && ltBtnType.Count > 2);
                }
            }
            else if (this.m_MorePopUpList != null)
            {
                this.m_MorePopUpList.gameObject.SetActive(!this.m_iLogic.HiddenButton);
            }

            if (aModelData != null)
            {
                if (this.m_uiLabelRPDesc != null && aModelData.rpdes != null)
                {
                    this.m_uiLabelRPDesc.text = aModelData.rpdes;
                }
                if (this.m_uiLabelPrice != null)
                {
                    this.m_uiLabelPrice.text = aModelData.sell.ToString();
                }
            }

            TimeCallBack.StopAllSelf(this.m_uiItemTipsTimer);
            // Two frames later, SetPosition relayouts the tables and refits the background to the
            // new content.
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this.m_uiItemTipsTimer, 2, SetPosition);

            RefreshUnionExchangeShow();

            // When a compare background logic owns this tip, the preview is not built here. The
            // logic can request it later through EventRefreshItemPreviewModel, which is wired to
            // SetUpModel.
            if (null == this.m_iLogic.m_aUiItemCompareDiffBackgroundLogic)
            {
                SetUpModel();
            }
        }

        /// <summary>
        /// Timer callback. It stops the timer so it fires only once, then runs the same relayout as
        /// a button table reposition.
        /// </summary>
        private void SetPosition(object iTarget)
        {
            TimeCallBack.StopAllSelf(this.m_uiItemTipsTimer);
            this.OnButtonTableReposition();
        }

        /// <summary>
        /// 显示物品详情
        /// </summary>
        private void SetupDetial(CItemBaseInfo info, bool IsCompleteFinish = false)
        {
            // Main fill path for a concrete item. The break-through label and the dragon effect
            // are hidden first, so nothing from a previous item stays visible. A null info falls
            // back to the template overload with the logic's ItemData. IsCompleteFinish is true on
            // OnEquipUpdate's effect path; it keeps the current height, skips the table reposition
            // and the deferred SetPosition, and keeps the button row hidden.
            CommonDesigner.SetObjectVisable(m_lableEquipBreakThroughLevel, false);
            if (this.m_traDragonsRoot != null)
            {
                this.m_traDragonsRoot.gameObject.SetActive(false);
            }
            if (info == null)
            {
                SetupDetial(m_iLogic.ItemData);
                return;
            }

            // Stored for SetUpModel, which builds the preview from the template data rather than
            // from the instance.
            m_itemdata = info.aModelData;

            bool bIsHeroOther = false;
            if (info != null)
            {
                if (this.m_aUiItemHeadInfo != null)
                {
                    this.m_aUiItemHeadInfo.Setup(m_iLogic.MoudlePlay, info, true, m_iLogic.strItemName);
                }
                if (this.m_aUiEquipPropList != null)
                {
                    if (info is CEquipItemInfo)
                    {
                        CEquipItemInfo equip = info as CEquipItemInfo;
                        if (equip.IsAmuletEquip() && !m_iLogic.IsOther)
                        {
                            // Removing the handler before adding it keeps at most one
                            // subscription, however many times SetupDetial runs. The subscription
                            // is made only for the viewer's own amulet equipment, and Release
                            // removes it.
                            CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.EventGetAmuletEquipInfo -= AmuletEquipInfoCallBack;
                            CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.EventGetAmuletEquipInfo += AmuletEquipInfoCallBack;
                        }
                    }

                    this.m_aUiEquipPropList.Setup(m_iLogic.MoudlePlay.ItemLogic, info, this.OnLongPressProp, m_iLogic.IsCompare, IsCompleteFinish);
                }
                if (this.m_traBindRoot != null)
                {
                    this.m_traBindRoot.gameObject.SetActive(info.bIsBind);
                }
                // Each branch sets the detail height and the equipped marker for one item kind.
                if (info.GetItemType() == ItemType.Normal)
                {
                    CNormalItemInfo normalInfo = (CNormalItemInfo)info;
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetAutoHeight(150, 350);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                }
                else if (info.GetItemType() == ItemType.Equip)
                {
                    CEquipItemInfo equipInfo = (CEquipItemInfo)info;
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        if (!IsCompleteFinish)
                        {
                            this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                        }
                    }
                    if (equipInfo != null)
                    {
                        if (null != m_lableEquipBreakThroughLevel)
                        {
                            // Shows the break-through level as a plus sign and number; for
                            // example, nDevourLevel 3 gives "+3". Zero or less hides the label.
                            if (equipInfo.nDevourLevel > 0)
                            {
                                CommonDesigner.SetObjectVisable(m_lableEquipBreakThroughLevel, true);
                                m_lableEquipBreakThroughLevel.text = "+" + equipInfo.nDevourLevel;
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(m_lableEquipBreakThroughLevel, false);
                            }
                        }

                        // When the compare logic is not checking the viewer's own item, the
                        // equipped group is forced on and the label shows one of two texts chosen
                        // by IsSelfByEquipId. Otherwise the group mirrors bIsEquiped.
                        bool bIsSelf = m_iLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf;
                        if (!bIsSelf)
                        {
                            if (this.m_objEquipedGroup != null)
                            {
                                this.m_objEquipedGroup.SetActive(!bIsSelf);
                            }
                            if (m_uiLabelSelfOrOtherLabel != null)
                            {
                                bIsHeroOther = m_iLogic.MoudlePlay.ItemLogic.IsSelfByEquipId(equipInfo);
                                if (bIsHeroOther)
                                {
                                    m_uiLabelSelfOrOtherLabel.text = CTools.GetTextByStrID(90190163);
                                }
                                else
                                {
                                    m_uiLabelSelfOrOtherLabel.text = CTools.GetTextByStrID(90190164);
                                }
                            }
                        }
                        else
                        {
                            if (this.m_objEquipedGroup != null)
                            {
                                this.m_objEquipedGroup.SetActive(equipInfo.bIsEquiped);
                            }
                        }
                    }
                    // Only the equipment branch resets the two effect roots here, so a newly shown
                    // equipment tip starts without the appraisal effects.
                    this.m_uiEffects.gameObject.SetActive(false);
                    if (this.m_uiSussessEffects != null)
                    {
                        this.m_uiSussessEffects.gameObject.SetActive(false);
                    }
                }
                else if (info.GetItemType() == ItemType.EquipRefit)
                {
                    CMountPartItemInfo mountPartItem = info as CMountPartItemInfo;
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        // Mount parts, spirit stones and eight-diagram items ask the logic whether
                        // they are equipped, instead of reading a flag on the info.
                        this.m_objEquipedGroup.SetActive(this.m_iLogic.IsEquip(mountPartItem));
                    }
                }
                else if (info.GetItemType() == ItemType.EquipMountSpiritStone)
                {
                    CMountSpiritStonePartItemInfo mountPartItem = info as CMountSpiritStonePartItemInfo;
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(this.m_iLogic.IsEquip(mountPartItem));
                    }
                }
                else if (info.GetItemType() == ItemType.Antique)
                {
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                }
                else if (info.GetItemType() == ItemType.EightDiagram)
                {
                    CEightDiagramEquipInfo equipInfo = info as CEightDiagramEquipInfo;
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewEightDiagramHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(this.m_iLogic.IsEquip(equipInfo));
                    }
                }
                else
                {
                    if (this.m_uiItemTipsPanel != null)
                    {
                        this.m_uiItemTipsPanel.gameObject.SetActive(true);
                        this.m_uiItemTipsPanel.SetHeight(this.m_nScrollViewMaxHeight);
                    }
                    if (this.m_objEquipedGroup != null)
                    {
                        this.m_objEquipedGroup.SetActive(false);
                    }
                }

                // The button row is hidden and the popup cleared before the list is rebuilt. The
                // row is shown again further down only if buttons remain.
                if (!IsCompleteFinish && this.m_uiTableMidRightBtnGroup != null)
                {
                    this.m_uiTableMidRightBtnGroup.Reposition();
                }
                if (this.m_traBtuttonRoot != null)
                {
                    this.m_traBtuttonRoot.gameObject.SetActive(false);
                }
                if (this.m_MorePopUpList != null)
                {
                    this.m_MorePopUpList.Clear();
                }

                if (null != m_uiBtnParPanel)
                {
                    List<E_BtnType> ltBtnType = null;
                    List<E_BtnType> ltBtnType_Out = new List<E_BtnType>();
                    List<UiCommonalityBtnPanel.DelegateOnClick> ltBtnEvent = null;
                    bool bIsEquip = false;
                    // ltBtnType_Out collects button types in list order, and Acquire, when
                    // present, comes first. The HiddenButton check skips every type-specific
                    // button but keeps Acquire.
                    bool HaveComformTip = info.aModelData.HaveComformTip;
                    if (HaveComformTip)
                    {
                        ltBtnType_Out.Add(E_BtnType.Acquire);
                    }
                    if (!this.m_iLogic.HiddenButton)
                    {
                        if (info.GetItemType() == ItemType.Equip)
                        {
                            CEquipItemInfo equipInfo = (CEquipItemInfo)info;

                            // Equipment whose authenticate type is not AppraisaRoyalExistence is
                            // offered only break-down (when it is unequipped and not an amulet)
                            // and Appraisal. The wider equip actions below apply only to
                            // AppraisaRoyalExistence equipment.
                            if (AuthenticateType.AppraisaRoyalExistence != equipInfo.eAuthenticateType)
                            {
                                if (equipInfo != null && !equipInfo.bIsEquiped && !equipInfo.IsAmuletEquip())
                                {
                                    ltBtnType_Out.Add(E_BtnType.EquipBreakDown);
                                }
                                if (null != equipInfo)
                                {
                                    ltBtnType_Out.Add(E_BtnType.Appraisal);
                                }
                            }
                            else
                            {
                                if (null != equipInfo)
                                {
                                    if (equipInfo.bIsEquiped)
                                    {
                                        // Equipped items get UnEquip, then optional upgrades:
                                        // Strengthen outside compare mode, EquipRefinery unless
                                        // refining is at the top or the item is an amulet,
                                        // JewelInlay when the equipped cell of the same sub-type
                                        // has jewels open, and AmuletAwake for amulets.
                                        ltBtnType_Out.Add(E_BtnType.UnEquip);
                                        if (null != equipInfo && !m_iLogic.IsCompare)
                                        {
                                            ltBtnType_Out.Add(E_BtnType.Strengthen);
                                        }
                                        if (null != equipInfo && !m_iLogic.IsTopByRefining() && !equipInfo.IsAmuletEquip())
                                        {
                                            ltBtnType_Out.Add(E_BtnType.EquipRefinery);
                                        }
                                        if (null != equipInfo)
                                        {
                                            CEquipItemCell _svrEquipItemCell = m_iLogic.MoudlePlay.ItemLogic.GetEquipCellByType(equipInfo.nSubType, string.Empty);
                                            if (m_iLogic.IsOpenByJewel(_svrEquipItemCell))
                                            {
                                                ltBtnType_Out.Add(E_BtnType.JewelInlay);
                                            }
                                        }
                                        if (equipInfo.IsAmuletEquip())
                                        {
                                            ltBtnType_Out.Add(E_BtnType.AmuletAwake);
                                        }
                                    }
                                    else
                                    {
                                        if (equipInfo.IsAmuletEquip())
                                        {
                                            ltBtnType_Out.Add(E_BtnType.AmuletAwake);
                                        }
                                        // bIsEquip is the negation of GetIsUp. It is passed to the
                                        // button controller together with the list.
                                        bIsEquip = !GetIsUp(this.m_iLogic.MoudlePlay, equipInfo);
                                        if (null != equipInfo && !equipInfo.bIsEquiped && !equipInfo.IsAmuletEquip())
                                        {
                                            ltBtnType_Out.Add(E_BtnType.EquipBreakDown);
                                        }
                                        // Equip is offered only when the item logic's career check
                                        // passes for this equipment.
                                        if (m_iLogic.MoudlePlay.ItemLogic.CompareCareer(equipInfo))
                                        {
                                            ltBtnType_Out.Add(E_BtnType.Equip);
                                        }
                                    }
                                }
                            }
                        }
                        else if (info.GetItemType() == ItemType.EquipRefit)
                        {
                            CMountPartItemInfo mountPartItem = info as CMountPartItemInfo;
                            if (null != mountPartItem)
                            {
                                if (this.m_iLogic.IsEquip(mountPartItem))
                                {
                                    ltBtnType_Out.Add(E_BtnType.UnEquip);
                                }
                                else
                                {
                                    ltBtnType_Out.Add(E_BtnType.Equip);
                                    ltBtnType_Out.Add(E_BtnType.EquipBreakDown);
                                }
                            }
                        }
                        else if (info.GetItemType() == ItemType.EquipMountSpiritStone)
                        {
                            CMountSpiritStonePartItemInfo _MountPartItem = info as CMountSpiritStonePartItemInfo;
                            if (null != _MountPartItem)
                            {
                                if (this.m_iLogic.IsEquip(_MountPartItem))
                                {
                                    ltBtnType_Out.Add(E_BtnType.UnEquip);
                                }
                                else
                                {
                                    ltBtnType_Out.Add(E_BtnType.Equip);
                                }
                            }
                        }
                        else if (info.GetItemType() == ItemType.Antique)
                        {
                            CAntiqueItemInfo _info = info as CAntiqueItemInfo;
                            if (null != _info)
                            {
                                bool _bIsOpen = false;
                                // Antique buttons: AntiqueAppraisal once appraisal is complete,
                                // AntiqueCollect when the package red point exists for this uid,
                                // and AntiqueDeal for a real item not yet checked up while the
                                // treasure-bowl function is open. Sell is added when the logic
                                // allows selling.
                                _bIsOpen = _info.VislbleDegressInfo.nComplateState == (int)AntiqueAppraisalState.Complate;
                                if (_bIsOpen)
                                {
                                    ltBtnType_Out.Add(E_BtnType.AntiqueAppraisal);
                                }

                                _bIsOpen = m_iLogic.MoudlePlay.LogicAntique.IsExistAntiqueRedPoint((int)EAntiqueRedPointIndex.REDINDEX_Package, info.strUid);
                                if (_bIsOpen)
                                {
                                    ltBtnType_Out.Add(E_BtnType.AntiqueCollect);
                                }

                                _bIsOpen = _info.nRealOrFake == (int)E_AntiqueIdentify.Real && _info.VislbleDegressInfo.nComplateState == (int)AntiqueAppraisalState.NotCheckup;
                                if (_bIsOpen && m_iLogic.MoudlePlay.IsOpenFunction(E_UIForType.EActiveId_TreasureBowl, false))
                                {
                                    ltBtnType_Out.Add(E_BtnType.AntiqueDeal);
                                }

                                if (this.m_iLogic != null && this.m_iLogic.bIsSell)
                                {
                                    ltBtnType_Out.Add(E_BtnType.Sell);
                                }
                            }
                        }
                        else if (info.GetItemType() == ItemType.EightDiagram)
                        {
                            CEightDiagramEquipInfo _equipInfo = info as CEightDiagramEquipInfo;
                            if (null != _equipInfo)
                            {
                                if (this.m_iLogic.IsEquip(_equipInfo))
                                {
                                    ltBtnType_Out.Add(E_BtnType.UnEquip);
                                }
                                else
                                {
                                    ltBtnType_Out.Add(E_BtnType.Equip);
                                    ltBtnType_Out.Add(E_BtnType.EquipBreakDown);
                                }
                            }
                        }
                        else
                        {
                            if (this.m_iLogic != null && this.m_iLogic.bIsSell)
                            {
                                ltBtnType_Out.Add(E_BtnType.Sell);
                            }

                            // Other items get Sell when selling is allowed. They get Use when the
                            // item logic says the item can be used, except for experience cards.
                            bool bUsed = this.m_iLogic.MoudlePlay.ItemLogic.CheckItemUse(info.aModelData);
                            if (bUsed)
                            {
                                if (info.aModelData.type != (int)EItemType.ITEMTYPE_EXPCARD)
                                {
                                    ltBtnType_Out.Add(E_BtnType.Use);
                                }
                            }
                        }

                        // Pet card debris adds the compound button unless its para5 is -1.
                        if (info.aModelData.type == (int)EItemType.ITEMTYPE_CARDDEBRIS_PET && info.aModelData.para5 != -1)
                        {
                            ltBtnType_Out.Add(E_BtnType.PetDebrisCompound);
                        }

                        //实效性(直接显示出售按钮)
                        if (!info.IsCanUse)
                        {
                            // An item that can no longer be used replaces the whole list, Acquire
                            // included, with a single Sell button.
                            ltBtnType_Out = new List<E_BtnType>()
                            {
                                E_BtnType.Sell
                            };
                        }
                    }

                    //公会兑换优先显示
                    if (GetIsShowUnionExchange())
                    {
                        // The union-exchange area takes the place of all buttons, so the list is
                        // emptied whatever was collected above.
                        ltBtnType_Out = new List<E_BtnType>();
                    }

                    List<bool> ltBtnRedPoint = new List<bool>();
                    // The red-point and click lists come back parallel to the types, one entry per
                    // button and in the same order.
                    GetLtBtnDesc(out ltBtnType, out ltBtnEvent, out ltBtnRedPoint, ltBtnType_Out.ToArray());
                    this.m_uiBtnParPanel.SetUp(ltBtnType_Out, ltBtnRedPoint, ltBtnEvent, info.GetItemType(), bIsEquip);

                    if (null != ltBtnType_Out && null != this.m_MorePopUpList)
                    {
                        // The popup is shown only for three or more buttons, the same threshold as
                        // in the template overload.
                        this.m_MorePopUpList.gameObject.SetActive((ltBtnType_Out.Count > 2));
                    }
                    if (this.m_traBtuttonRoot != null)
                    {
                        // The row is shown only when at least one button exists, this is a full
                        // refresh rather than the effect path, and no compare logic asks to hide
                        // every button.
                        bool bHiddenAll = (null != m_iLogic.m_aUiItemCompareDiffBackgroundLogic
                                          && m_iLogic.m_aUiItemCompareDiffBackgroundLogic.HiddenAllButtonAndJewelProp);
                        this.m_traBtuttonRoot.gameObject.SetActive(ltBtnType != null && ltBtnType.Count > 0 && !IsCompleteFinish && !bHiddenAll);
                    }
                }
                else if (this.m_MorePopUpList != null)
                {
                    this.m_MorePopUpList.gameObject.SetActive(!this.m_iLogic.HiddenButton);
                }

                RefreshUnionExchangeShow();
            }

            if (info != null && info.aModelData != null)
            {
                if (this.m_uiLabelRPDesc != null && info.aModelData.rpdes != null)
                {
                    // The description is the combined-role text when the equipment has a combine
                    // role name, and the template's rpdes otherwise. A non-zero nExLimitTime
                    // replaces it with a time-limit text; an item that can no longer be used gets
                    // a fixed text instead.
                    string str = string.Empty;
                    if (info.GetItemType() == ItemType.Equip)
                    {
                        CEquipItemInfo cEquip = info as CEquipItemInfo;
                        if (cEquip != null && !string.IsNullOrEmpty(cEquip.strCombineRoleName))
                        {
                            str = CTools.GetTextByStrID(90190165, new object[] { cEquip.strCombineRoleName });
                        }
                        else
                        {
                            str = info.aModelData.rpdes;
                        }
                    }
                    else
                        str = info.aModelData.rpdes;

                    if (info.nExLimitTime != 0)
                    {
                        if (info.IsCanUse)
                        {
                            // Both times are milliseconds converted to DateTime. TimeSpan.Days
                            // truncates: an expiry 3 days and 5 hours ahead gives 3 and the
                            // absolute-time text, built from nExLimitTime divided by 1000, that is
                            // seconds. An expiry 23 hours ahead gives 0 and the countdown text.
                            DateTime TimeNow = CTools.ConvertIntMsDateTime((long)(CGameMaster.Instance.CurServerTimeMS));
                            DateTime Extime = CTools.ConvertIntMsDateTime(info.nExLimitTime);
                            TimeSpan differenceTime = Extime - TimeNow;//计算差值
                            int dayCount = differenceTime.Days;
                            if (dayCount > 0)
                            {
                                str = CTools.GetTextByStrID(90175395, new object[] { CTools.GetBJNowRealTime(info.nExLimitTime / 1000) });
                            }
                            else
                            {
                                // The countdown uses the raw millisecond difference; for example,
                                // 5 hours left is 18,000,000.
                                int restTime = (int)(info.nExLimitTime - CGameMaster.Instance.CurServerTimeMS);
                                str = CTools.GetTextByStrID(90175395, new object[] { CTools.GetTimeFormatForItemLimitedtimeForTips(restTime) });
                            }
                        }
                        else
                            str = CTools.GetTextByStrID(90175394);
                    }

                    this.m_uiLabelRPDesc.text = str;
                }
                if (this.m_uiLabelPrice != null)
                {
                    this.m_uiLabelPrice.text = info.aModelData.sell.ToString();
                }
            }

            // The effect path skips the deferred relayout and leaves the current layout in place
            // while the effect plays.
            if (!IsCompleteFinish)
            {
                TimeCallBack.StopAllSelf(this.m_uiItemTipsTimer);
                TimeCallBack.BeginForHowManyFramesAfterCallBack(this.m_uiItemTipsTimer, 1, SetPosition);
            }

            if (null == this.m_iLogic.m_aUiItemCompareDiffBackgroundLogic)
            {
                SetUpModel();
            }
        }

        /// <summary>
        /// Handler for the button table's onReposition and for the SetPosition timer. Repositioning
        /// the root table makes NGUI raise the root table's onReposition, which resizes the
        /// background.
        /// </summary>
        void OnButtonTableReposition()
        {
            if (rootTable != null)
            {
                rootTable.Reposition();
            }
        }

        void OnRootTableReposition()
        {
            if (rootTable != null)
            {
                bool bIsActive = false;
                // The button root is switched on briefly so the measured bounds include it even
                // while it is hidden, then switched off again. The nested Reposition raises this
                // handler once more, but the root is already active by then, so the inner call
                // measures and returns without going deeper.
                if (!m_traBtuttonRoot.gameObject.activeSelf)
                {
                    m_traBtuttonRoot.gameObject.SetActive(true);
                    if (rootTable != null)
                    {
                        rootTable.Reposition();
                    }
                    bIsActive = true;
                }

                Bounds bd = NGUIMath.CalculateRelativeWidgetBounds(rootTable.transform);
                if (m_uiBackground != null)
                {
                    // The height is the bounds height rounded up, plus 15, capped at 600. Bounds
                    // of 412.3 give 413 + 15 = 428, while bounds of 700 give 600.
                    int _height = Mathf.CeilToInt(bd.size.y) + 15;

                    if (_height > 600)
                    {
                        _height = 600;
                    }

                    m_uiBackground.height = _height;
                }
                if (bIsActive)
                {
                    m_traBtuttonRoot.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Long-press callback handed to the property list. It shows the attribute description at
        /// the last touch position while pressed and hides it on release. Props whose id is absent
        /// from PropertyData are ignored.
        /// </summary>
        private void OnLongPressProp(bool bShow, CEquipItemPropInfo aInfo)
        {
            if (AData<PropertyData>.Dict.ContainsKey(aInfo.nPropId))
            {
                if (bShow)
                {
                    this.m_iLogic.MoudlePlay.LogicUi.ShowRoleInfoAttrDesc(AData<PropertyData>.Dict[aInfo.nPropId], UICamera.lastWorldPosition);
                }
                else
                {
                    this.m_iLogic.MoudlePlay.LogicUi.HideRoleInfoAttrDesc();
                }
            }
        }

        /// <summary>
        /// Reacts to the logic's equipment update only when the tip holds equipment whose uid
        /// matches ItemLogic.StrEquipInfo. The data-only update type just refreshes and redraws.
        /// Any other type, when a dragon root exists, redraws with IsCompleteFinish and plays the
        /// dragon effect. For E_HaveEffect it also starts the identify sequence, which ends through
        /// SetIdentify.
        /// </summary>
        private void OnEquipUpdate(E_EquipPropUpdateType eEquipPropUpdateType)
        {
            if (m_iLogic == null || m_iLogic.ItemInfo == null)
                return;
            CEquipItemInfo aEquip = m_iLogic.ItemInfo as CEquipItemInfo;
            if (aEquip == null)
                return;
            if (aEquip.strUid != m_iLogic.MoudlePlay.ItemLogic.StrEquipInfo)
                return;

            if (this.m_traBtuttonRoot != null)
            {
                this.m_traBtuttonRoot.gameObject.SetActive(false);
            }

            if (eEquipPropUpdateType == E_EquipPropUpdateType.E_OnlyRefreshDataAndArt)
            {
                m_iLogic.UpdateItemInfo();
                this.SetupDetial(m_iLogic.ItemInfo);
            }
            else if (this.m_traDragonsRoot != null)
            {
                // The lambda captures this variable rather than its current value, so it sees the
                // random index assigned below when the timer fires.
                int fastCount = 0;

                //这里做特效表现
                TimeCallBack.StopAllSelf(this.m_DragonsTimer);

                TimeCallBack.DelegateNormalCallBack delegateCallBack = iTarget =>
                {
                    TimeCallBack.StopAllSelf(this.m_DragonsTimer);
                    if (m_aUiEquipPropList != null && eEquipPropUpdateType == E_EquipPropUpdateType.E_HaveEffect)
                    {
                        m_aUiEquipPropList.PlayAppraisalAni(fastCount);
                    }
                };

                this.m_traDragonsRoot.gameObject.SetActive(false);

                if (null == m_iLogic.MoudlePlay.ItemLogic.StrEquipInfo
                    || null == m_iLogic
                    || null == m_iLogic.MoudlePlay.ItemLogic)
                    return;
                
                if (aEquip.strUid == m_iLogic.MoudlePlay.ItemLogic.StrEquipInfo)
                {
                    m_iLogic.UpdateItemInfo();
                    // With IsCompleteFinish true the buttons stay hidden and no relayout happens
                    // during the effect.
                    this.SetupDetial(m_iLogic.ItemInfo, true);

                    if (m_aUiEquipPropList != null && eEquipPropUpdateType == E_EquipPropUpdateType.E_HaveEffect)
                    {
                        // Picks a random index into the template's prop_rndnum array. The property
                        // list plays its appraisal animation with this index.
                        fastCount = CTools.RandomIndexInArray(aEquip.aModelData.equip.prop_rndnum);
                    }
                }
                // Loads effect 91101120 under the dragon root. DragonsEffectKey is passed by ref
                // so that Release can remove the same effect.
                this.LoadUiEffect(91101120, this.m_traDragonsRoot.transform, ref this.DragonsEffectKey);
                this.m_traDragonsRoot.gameObject.SetActive(true);
                if (eEquipPropUpdateType == E_EquipPropUpdateType.E_HaveEffect && (this.UiLogic is UiItemTipsLogic))
                {
                    UiItemTipsLogic iLogic = (UiItemTipsLogic)this.UiLogic;
                    // Marks the logic as identifying and gives it SetIdentify, so the logic can
                    // end the sequence. The property values stay hidden until then.
                    iLogic.IsIdentifyIng = true;
                    iLogic.SetIdentify = this.SetIdentify;
                    this.SetPropHide();
                }

                // The callback stops this timer before it plays the animation, so the animation
                // starts once.
                TimeCallBack.BeginForNormalCallBack(this.m_DragonsTimer, 1, delegateCallBack);
            }
        }

        /// <summary>
        /// Hides the property values in the list while an identify effect is running.
        /// </summary>
        public void SetPropHide()
        {
            if (this.UiLogic is UiItemTipsLogic && this.m_aUiEquipPropList != null)
            {
                this.m_aUiEquipPropList.SetPropHide();
            }
        }

        /// <summary>
        /// The logic calls this with false when identification ends. It hides the dragon effect,
        /// passes the state on to the property list, and then ShowEffect restores the effects and
        /// buttons and reports AppraisalEnd. A true value does nothing.
        /// </summary>
        private void SetIdentify(bool obj)
        {
            if (!obj && (this.UiLogic is UiItemTipsLogic))
            {
                this.m_traDragonsRoot.gameObject.SetActive(false);
                if (this.m_aUiEquipPropList != null)
                {
                    this.m_aUiEquipPropList.SetIdentify(obj);
                    this.ShowEffect();

                }
            }
        }

        /// <summary>
        /// Appraisal button. It is ignored once the logic reports the appraisal finished, or when
        /// the equipment already has the AppraisaRoyalExistence type. Otherwise it opens a window
        /// when an authenticate item exists for the equipment, or checks the equipment up directly.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickCheckup(object obj)
        {
            if (m_iLogic != null && m_iLogic.ItemInfo is CEquipItemInfo)
            {
                CEquipItemInfo equipInfo = m_iLogic.ItemInfo as CEquipItemInfo;
                if (null != equipInfo)
                {
                    if (m_iLogic.bIsAppraisalFinish || equipInfo.eAuthenticateType == AuthenticateType.AppraisaRoyalExistence)
                    {
                        return;
                    }
                    else
                    {
                        if (m_iLogic.IsExistAuthenticateItem(equipInfo))
                        {
                            m_iLogic.OpenWindow(equipInfo);
                        }
                        else
                        {
                            m_iLogic.CheckupItem(equipInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Use button, forwarded to the logic.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickUse(object obj)
        {
            if (this.m_iLogic != null)
            {
                this.m_iLogic.PutOnUse();
            }
        }

        /// <summary>
        /// Selling is refused on the battle server with notice 90099269, and many handlers below
        /// begin with the same guard.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickSell(object obj)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (this.m_iLogic != null)
            {
                this.m_iLogic.SellItem();
            }
        }

        /// <summary>
        /// Equip button. It dispatches on the concrete info type to the matching put-on call; only
        /// the eight-diagram branch applies the battle-server guard here.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickEquip(object obj)
        {
            if (this.m_iLogic != null)
            {
                if (this.m_iLogic.ItemInfo is CEquipItemInfo)
                {
                    this.m_iLogic.PutOnEquip();
                }
                else if (this.m_iLogic.ItemInfo is CMountPartItemInfo)
                {
                    this.m_iLogic.PutOnMountRefit();
                }
                else if (this.m_iLogic.ItemInfo is CMountSpiritStonePartItemInfo)
                {
                    this.m_iLogic.PutOnMountSpiritStone();
                }
                else if (this.m_iLogic.ItemInfo is CEightDiagramEquipInfo)
                {
                    if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                        return;
                    }
                    this.m_iLogic.PutOnEightDiagram();
                }
            }
        }

        /// <summary>
        /// Unequip button. The battle-server guard runs first, then the put-off call that matches
        /// the info type.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickUnEquip(object obj)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (this.m_iLogic != null)
            {
                if (this.m_iLogic.ItemInfo is CEquipItemInfo)
                {
                    this.m_iLogic.PutOffEquip();
                }
                else if (this.m_iLogic.ItemInfo is CMountPartItemInfo)
                {
                    this.m_iLogic.PutOffMountRefit();
                }
                else if (this.m_iLogic.ItemInfo is CMountSpiritStonePartItemInfo)
                {
                    this.m_iLogic.PutOffMountSpiritStone();
                }
            }
        }

        /// <summary>
        /// Calls the logic's add-button callback when one is set.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickAdd()
        {
            if (null != m_iLogic
                && null != m_iLogic.EventAddBtnCallBack)
            {
                 m_iLogic.EventAddBtnCallBack();
            }
        }

        /// <summary>
        /// Acquire button. It passes the get-list anchor and the logic's quick-buy count.
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickGet(object obj)
        {
            if (this.m_iLogic != null)
            {
                this.m_iLogic.OnClickGet(this.m_traGetItem, this.m_iLogic.QuickBuyNum);
            }
        }

        /// <summary>
        /// CreateBtnDesc maps E_BtnType.Modified to this handler.
        /// </summary>
        private void OnClickModified(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.OpenMountModified();
            }
        }

        private void OnClickMountRelease(object param)
        {

        }

        /// <summary>
        /// The antique, refinery, jewel, pet, gift and amulet handlers share one form: the
        /// battle-server guard, then opening the matching UI or sending a request through the
        /// logic's module.
        /// </summary>
        private void OnClickAntiqueAppraisal(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.EUIForType_Antique_Identify);
            }
        }

        private void OnClickAntiqueCollect(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.E_UIForType_Antique_Collect);
            }
        }

        private void OnClickAntiqueDeal(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.EActiveId_TreasureBowl);
            }
        }

        private void OnClickEquipBreakDown(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.OnClickEquipBreakDown();
            }
        }

        private void OnClickEquipInfinery(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.EUIForType_Infinery);
            }
        }

        private void OnClickJewelInlay(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                // Opens the jewel UI on its inlay panel.
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.E_UIForType_JewelInlayAndPull, (int)E_JewelInlayType.InlayPanel);
            }
        }

        private void OnClickPetDebrisCompound(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null)
            {
                // Sends the compound request with the tip item's model id.
                m_iLogic.MoudlePlay.PetLogic.SendPetCompositeByPetCardDebrisId(m_iLogic.ItemInfo.nModelId);
            }
        }

        private void OnClickGiftSend(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null && m_iLogic.ItemInfo != null)
            {
                m_iLogic.MoudlePlay.GiftLogic.OpenGiftSendLogic(m_iLogic.ItemInfo.nModelId);
            }
        }

        private void OnClickAmuletAwake(object param)
        {
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null && m_iLogic.ItemInfo != null)
            {
                m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_NationalTreasure);
            }
        }

        /// <summary> 强化装备 </summary>
        public void OnClickStrengthen(object obj)
        {
            // Strengthen has an effect only when the tip holds equipment.
            if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                return;
            }
            if (m_iLogic != null && m_iLogic.ItemInfo is CEquipItemInfo)
            {
                //强化装备
                m_iLogic.StrengthenEquipItem((CEquipItemInfo)m_iLogic.ItemInfo);
            }
        }

        /// <summary>
        /// Compares the item's nGSValue with each equipped piece of the same part, using the item
        /// logic's calculated version of each equipped piece. For parts 7 and 8, fewer than two
        /// equipped cells return true at once. A null cell array sets nRet to 1, and a non-null
        /// empty array leaves it at 0.
        /// </summary>
        private Boolean GetIsUp(CMoudlePlay aMoudlePlay, CEquipItemInfo aAEquipItemInfo)
        {
            CItemBaseCell[] _taCellArr = aMoudlePlay.ItemLogic.GetEquipedByPart((E_EquipType)aAEquipItemInfo.EquipPart);
            Boolean bSelf = false;
            if (aAEquipItemInfo.EquipPart == 7 || aAEquipItemInfo.EquipPart == 8)
            {
                if (_taCellArr == null || (_taCellArr != null && _taCellArr.Length < 2))
                {
                    return true;
                }
            }
            int nRet = 0;
            if (_taCellArr != null)
            {
                for (int i = 0; i < _taCellArr.Length; ++i)
                {
                    CEquipItemCell _ce = _taCellArr[i] as CEquipItemCell;
                    if (_ce != null)
                    {
                        //比较物品的uid,决定是否是自身
                        CEquipItemInfo _tcCellEquipInfo = _taCellArr[i].Meta as
                            CEquipItemInfo;
                        if (_tcCellEquipInfo != null)
                        {
                            bSelf = bSelf && _tcCellEquipInfo.strUid == aAEquipItemInfo.strUid;

                            if (!bSelf)
                            {
                                CEquipItemInfo _ceiInfo = CGameMaster.Instance.MoudlePlay.ItemLogic.GetCaculatedEquip(_tcCellEquipInfo, -1);

                                // nRet keeps only the last comparison (1, -1 or 0), and the loop
                                // breaks on the first 1. Equipped values 500 then 300 against 400
                                // give -1 then 1, so the result can be true; 500 then 450 end at
                                // -1.
                                nRet = aAEquipItemInfo.nGSValue > _ceiInfo.nGSValue
                                    ? 1
                                    : (aAEquipItemInfo.nGSValue < _ceiInfo.nGSValue ? -1 : 0);

                                if (nRet > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                nRet = 1;
            }

            return nRet > 0 && !bSelf;
        }

        /// <summary>
        /// 设置BtnArray按钮类型和事件
        /// </summary>
        public bool GetLtBtnDesc(out List<E_BtnType> ltOutType, out List<UiCommonalityBtnPanel.DelegateOnClick> ltEvent, out List<bool> RedPoint, params E_BtnType[] ltType)
        {
            // Builds the three parallel lists the button controller needs from the requested
            // types, keeping their order. Red points are false except for Equip. The click list
            // holds CreateBtnDesc's handler for each type, and null for Buy and for unmapped
            // types.
            ltOutType = new List<E_BtnType>(ltType);
            RedPoint = new List<bool>();
            for (int i = 0; i < ltOutType.Count; i++)
            {
                
                // The Equip red point needs a compare logic and a role level of at least
                // level_limited. Parts 7 and 8 with at most two tips, or any part with at most
                // one, are lit. Otherwise it is lit when any compared equipment has a lower
                // nGSValue; tips valued 300 and 400 against 400 light it.
                if (ltOutType[i] == E_BtnType.Equip )
                {
                    if (null == m_iLogic.m_aUiItemCompareDiffBackgroundLogic)
                    {
                        RedPoint.Add(false);
                    }
                    else
                    {
                        bool bIsStronge = false;
                        if (m_iLogic.ItemInfo is CEquipItemInfo)
                        {
                            CEquipItemInfo aCEquipItemInfo = m_iLogic.ItemInfo as CEquipItemInfo;
                            if (aCEquipItemInfo.aModelData.level_limited <= m_iLogic.MoudlePlay.RoleInfo.RoleLevel)
                            {
                                if (aCEquipItemInfo.EquipPart == 7 || aCEquipItemInfo.EquipPart == 8)
                                {
                                    if (m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips.Count <= 2)
                                    {
                                        RedPoint.Add(true);
                                        // continue skips the general count check below, so this
                                        // type still adds exactly one red-point entry.
                                        continue;
                                    }
                                }
                                if (m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips.Count <= 1)
                                {
                                    RedPoint.Add(true);
                                }
                                else
                                {
                                    for (int n = 0; n < m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips.Count; n++)
                                    {
                                        if (m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips[n].ItemInfo is CEquipItemInfo)
                                        {
                                            CEquipItemInfo aLTEquipItemInfo = m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips[n].ItemInfo as CEquipItemInfo;
                                            if (aLTEquipItemInfo.nGSValue < aCEquipItemInfo.nGSValue)
                                            {
                                                bIsStronge = true;
                                            }
                                        }
                                    }
                                    RedPoint.Add(bIsStronge);
                                }
                            }
                            else
                            {
                                RedPoint.Add(bIsStronge);
                            }
                        }
                        else
                        {
                            RedPoint.Add(bIsStronge);
                        }
                    }
                }
                else
                {
                    RedPoint.Add(false);
                }
            }

            ltEvent = new List<UiCommonalityBtnPanel.DelegateOnClick>();
            for (int i = 0; i < ltType.Length; i++)
            {
                ltEvent.Add(CreateBtnDesc(ltType[i]));
            }
            // The return value is false without an equipment item or a compare logic, and for
            // parts 7 and 8 with at most two tips. Otherwise it is false with at most one tip or
            // when any tip has a lower nGSValue, and true only when none does.
            bool bIsBetter = false;
            if (ltOutType.Contains(E_BtnType.Equip))
            {
                bIsBetter = true;
                CEquipItemInfo aCEquipItemInfo = m_iLogic.ItemInfo as CEquipItemInfo;
                if (null == aCEquipItemInfo || null == m_iLogic.m_aUiItemCompareDiffBackgroundLogic)
                {
                    return false;
                }
                if (aCEquipItemInfo.EquipPart == 7 || aCEquipItemInfo.EquipPart == 8)
                {
                    if (m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips.Count <= 2)
                    {
                        return false;
                    }
                }
                if (m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips.Count <= 1)
                {
                    bIsBetter = false;
                }
                else
                {
                    for (int n = 0; n < m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips.Count; n++)
                    {
                        if (m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips[n].ItemInfo is CEquipItemInfo)
                        {
                            CEquipItemInfo aLTEquipItemInfo = m_iLogic.m_aUiItemCompareDiffBackgroundLogic.m_ltTips[n].ItemInfo as CEquipItemInfo;
                            if (aLTEquipItemInfo.nGSValue < aCEquipItemInfo.nGSValue)
                            {
                                bIsBetter = false;
                            }
                        }
                    }
                }
            }
            return bIsBetter;
        }

        /// <summary>
        /// Maps each button type to its click handler. Buy and unlisted types get null.
        /// </summary>
        private UiCommonalityBtnPanel.DelegateOnClick CreateBtnDesc(E_BtnType type)
        {
            switch (type)
            {
                case E_BtnType.Appraisal:
                    return OnClickCheckup;
                case E_BtnType.Acquire:
                    return OnClickGet;
                case E_BtnType.Equip:
                    return OnClickEquip;
                case E_BtnType.UnEquip:
                    return OnClickUnEquip;
                case E_BtnType.Strengthen:
                    return OnClickStrengthen;
                case E_BtnType.Buy:
                    return null;
                case E_BtnType.Use:
                    return OnClickUse;
                case E_BtnType.Sell:
                    return OnClickSell;
                case E_BtnType.Modified:
                    return OnClickModified;
                case E_BtnType.AntiqueAppraisal:
                    return OnClickAntiqueAppraisal;
                case E_BtnType.AntiqueCollect:
                    return OnClickAntiqueCollect;
                case E_BtnType.AntiqueDeal:
                    return OnClickAntiqueDeal;
                case E_BtnType.EquipBreakDown:
                    return OnClickEquipBreakDown;
                case E_BtnType.EquipRefinery:
                    return OnClickEquipInfinery;
                case E_BtnType.JewelInlay:
                    return OnClickJewelInlay;
                case E_BtnType.PetDebrisCompound:
                    return OnClickPetDebrisCompound;
                case E_BtnType.GiftSend:
                    return OnClickGiftSend;
                case E_BtnType.AmuletAwake:
                    return OnClickAmuletAwake;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 神器等级回调
        /// </summary>
        void AmuletEquipInfoCallBack(CAmuletEquipInfo amuletEquipInfo)
        {
            // Shows the awakening-level label when the national treasure logic reports amulet
            // info: a prefix text followed by levelValue.
            if (null != m_traAmuletEquipAwakenLevel)
            {
                CTools.SetActive(m_traAmuletEquipAwakenLevel.gameObject, true);
                m_traAmuletEquipAwakenLevel.text = CTools.GetTextByStrID(90172254) + amuletEquipInfo.levelValue;
            }
        }

        #region 公会兑换  特殊需求
        /// <summary>
        /// 是否显示批发功能
        /// 存入、兑换
        /// </summary>
        bool GetIsShowUnionExchange()
        {                  
            // True only when a compare background logic exists and its exchange type is not None.
            if (null != m_iLogic.m_aUiItemCompareDiffBackgroundLogic && m_iLogic.m_aUiItemCompareDiffBackgroundLogic.UnionExchangeType != UiItemCompareDiffBackgroundLogic.E_UnionExchangeType.None)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 刷新批发的显示
        /// </summary>
        void RefreshUnionExchangeShow()
        {        
            // Shown only for the host's own item while an exchange mode is set. The button root's
            // widget is disabled while the exchange area shows, and Release re-enables it.
            bool bIsShow = GetIsShowUnionExchange() && m_iLogic.IsHostItem;
            CommonDesigner.SetObjectVisable(m_traExchangeRoot, bIsShow);            
            if (m_traBtuttonRoot != null)
            {
                UIWidget _widget = m_traBtuttonRoot.GetComponent<UIWidget>();
                if (null != _widget)
                {
                    _widget.enabled = !bIsShow;
                }
            }

            if (bIsShow)
            {
                ToolsForUI.AddClickEvent(m_objExchangeBtn, OnClickUnionExchangeBtn);
                bool bIsBuy = m_iLogic.m_aUiItemCompareDiffBackgroundLogic.UnionExchangeType == UiItemCompareDiffBackgroundLogic.E_UnionExchangeType.Buy;
                // Buy and deposit each select one text id, which is used for both the button and
                // the type label.
                int nTextId = bIsBuy ? 90171248 : 90171241;
                SetLabelText(m_lableExchangeBtn, nTextId);
                SetLabelText(m_lableExchangeType, nTextId);

                if (null != m_iLogic.SrcItemInfo)
                {
                    UnionExchangeItemData exchangeData = UnionExchangeItemData.GetDataByItemId(m_iLogic.SrcItemInfo.nModelId);
                    if (null != exchangeData)
                    {
                        // The price comes from GetUnionExchangePrice. An item missing from the
                        // exchange table is logged, and the price label keeps its previous text.
                        int price = GetUnionExchangePrice(bIsBuy);
                        SetLabelText(m_lableExchangeNum, price.ToString());
                    }
                    else
                    {
                        BLog.E("此物品不在公会兑换表中：" + m_iLogic.SrcItemInfo.nModelId);
                    }
                }
            }
        }

        /// <summary>
        /// Rechecks the visibility condition, then asks for confirmation unless the player has
        /// hidden the tip for this direction. The confirm dialog calls SendExchangeMsg; without the
        /// dialog it is called directly. An already open dialog is closed first so the new text and
        /// callback take effect.
        /// </summary>
        void OnClickUnionExchangeBtn(GameObject go)
        {
            bool bIsShow = GetIsShowUnionExchange() && m_iLogic.IsHostItem;
            if (!bIsShow)
            {
                return;
            }

            if (null != m_iLogic.SrcItemInfo)
            {                             
                UnionExchangeItemData exchangeData = UnionExchangeItemData.GetDataByItemId(m_iLogic.SrcItemInfo.nModelId);
                if (null != exchangeData)
                {
                    CUnionExchange exchange = CGameMaster.Instance.MoudlePlay.LogicUnion.CUnionExchange;
                    //1是买，2是卖
                    bool bIsBuy = m_iLogic.m_aUiItemCompareDiffBackgroundLogic.UnionExchangeType == UiItemCompareDiffBackgroundLogic.E_UnionExchangeType.Buy;//买，取
                    bool bShow = (bIsBuy && !exchange.IsHideGetTip) || (!bIsBuy && !exchange.IsHidePawnTip);
                    if (bShow)
                    {
                        int nPrice = GetUnionExchangePrice(bIsBuy);
                        string str = CTools.GetTextByStrID(bIsBuy ? 90173168 : 90173167, new object[] { m_iLogic.SrcItemInfo.aModelData.name, nPrice });
                        if (exchange.UnionStoreConfirmLogic.IsShowing)
                        {
                            exchange.UnionStoreConfirmLogic.Close();
                        }
                        exchange.UnionStoreConfirmLogic.OpenWithClickCallback(CGameMaster.Instance.MoudlePlay.LogicUnion, bIsBuy ? UiUnionStoreOperateLogic.EOperateType.Take : UiUnionStoreOperateLogic.EOperateType.Save, str, SendExchangeMsg);
                    }
                    else
                    {
                        SendExchangeMsg();
                    }
                }
            }
        }

        /// <summary>
        /// Buy maps to E_UnionExchangeType.Get and deposit to Pawn. A buy first compares the count
        /// of item 50000207, bind ignored, with the buy price; holding 80 against a price of 100
        /// shows notice 90173165 and sends nothing. The request carries the source item's model id,
        /// count and uid, and then the compare background closes.
        /// </summary>
        void SendExchangeMsg()
        {
            if (null == m_iLogic
                || null == m_iLogic.m_aUiItemCompareDiffBackgroundLogic)
            {
                return;
            }
            bool bIsBuy = m_iLogic.m_aUiItemCompareDiffBackgroundLogic.UnionExchangeType == UiItemCompareDiffBackgroundLogic.E_UnionExchangeType.Buy;//买，取
            E_UnionExchangeType eType = bIsBuy ? E_UnionExchangeType.Get : E_UnionExchangeType.Pawn;
            if (bIsBuy)
            {
                UnionExchangeItemData exchangeData = UnionExchangeItemData.GetDataByItemId(m_iLogic.SrcItemInfo.nModelId);
                int nContribution = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000207, true);//物品剩余数量
                if (nContribution < GetUnionExchangePrice(true))
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90173165);
                    return;
                }
            }
            CUnionExchange exchange = CGameMaster.Instance.MoudlePlay.LogicUnion.CUnionExchange;
            exchange.SendCPawnGoods2209(eType, m_iLogic.SrcItemInfo.nModelId, m_iLogic.SrcItemInfo.nCount, m_iLogic.SrcItemInfo.strUid);

            m_iLogic.m_aUiItemCompareDiffBackgroundLogic.Close();
        }

        /// <summary>
        /// Equipment-only price, indexed by the source item's nDevourLevel and clamped to the last
        /// entry: with four prices, level 2 picks index 2 and level 6 picks index 3. Both price
        /// arrays must be present. An empty array gives index -1 and the result 0, as do
        /// non-equipment items and missing table rows.
        /// </summary>
        int GetUnionExchangePrice(bool bIsBuy)
        {
            if (null != m_iLogic.SrcItemInfo && m_iLogic.SrcItemInfo is CEquipItemInfo)
            {
                UnionExchangeItemData exchangeData = UnionExchangeItemData.GetDataByItemId(m_iLogic.SrcItemInfo.nModelId);
                if (null != exchangeData && null != exchangeData.exchange_price && null != exchangeData.deposit_price)
                {
                    int[] ltPrice = bIsBuy ? exchangeData.exchange_price : exchangeData.deposit_price;
                    int nDevourLevel = (m_iLogic.SrcItemInfo as CEquipItemInfo).nDevourLevel;

                    int nIndex = nDevourLevel < ltPrice.Length ? nDevourLevel : ltPrice.Length - 1;
                    if (ltPrice.Length > nIndex && nIndex >= 0)
                    {
                        return ltPrice[nIndex];
                    }
                }
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// On reconnect the dragon effect is hidden, the buttons are shown again and the logic is
        /// closed.
        /// </summary>
        public override void ReconnectRefresh()
        {
            if (m_traDragonsRoot != null)
            {
                m_traDragonsRoot.gameObject.SetActive(false);
            }
            if (m_traBtuttonRoot != null)
            {
                m_traBtuttonRoot.gameObject.SetActive(true);
            }
            if (null != m_iLogic)
            {
                m_iLogic.Close();
            }
            base.ReconnectRefresh();
        }

        private void Update()
        {
        }

        #region 模型预览区
        /// <summary>
        /// 创建3D渲染的模型
        /// </summary>
        void SetUpModel()
        {
            // Builds the 3D preview for m_itemdata. Nothing is built without item data or while
            // the panel sits on the preload UI layer. The appearance data id picks the host
            // transform and either an avatar id or an art source id. A non-zero art source id
            // builds the model from a resource path instead of an avatar.
            if (null == m_itemdata || gameObject.layer == (int)DefinePlayer.LAYER_PRELOADUI)
            {
                return;
            }

            // A data id of zero or less means there is no appearance to show, so the whole area
            // and both lights are switched off.
            int nDataId = CGameMaster.Instance.MoudlePlay.LogicBackWing.GetAppearanceDataIdByItemId(m_itemdata.iId);

            CTools.SetActive(m_objAppearanceRoot, nDataId > 0);
            if (nDataId <= 0)
            {
                CTools.SetActive(m_objLightRoot, false);
                CTools.SetActive(m_objLightOtherRoot, false);
                return;
            }

            if (null != m_uiModelBg)
            {
                m_uiModelBg.UpdateAnchors();
            }

            Transform trsModelRoot = m_traHostRole;
            int _nArtSourceId = 0;
            CAvatar theAvatar = new CAvatar();
            theAvatar.aBody = new CAvatarPart();
            theAvatar.aBody.thePart_Type = TheAvatarType.TheAvatar_1_Body;

            EItemType curItemType = (EItemType)m_itemdata.type;
            // The table that holds the id overrides the item's own type, checked in the order
            // wings, weapon, fashion. An id present in both the wings and fashion tables is
            // treated as wings.
            if (AData<WingsData>.Dict.ContainsKey(nDataId))
            {
                curItemType = EItemType.EItemType_WING;
            }
            else if (AData<WeaponData>.Dict.ContainsKey(nDataId))
            {
                curItemType = EItemType.EItemType_WEAPON;
            }
            else if (AData<FashionData>.Dict.ContainsKey(nDataId))
            {
                curItemType = EItemType.EItemType_FASHION;
            }

            // Mount previews use their own light; every other kind uses the other light.
            CTools.SetActive(m_objLightRoot, curItemType == EItemType.EItemType_MOUNT);
            CTools.SetActive(m_objLightOtherRoot, curItemType != EItemType.EItemType_MOUNT);
            switch (curItemType)
            {
                case EItemType.EItemType_FASHION:  //外装
                    trsModelRoot = m_traHostRole;
                    theAvatar.aBody.m_nAcatarID = nDataId;
                    break;
                case EItemType.EItemType_WEAPON: //武器
                    trsModelRoot = m_traHostRole;
                    // A weapon is shown on a body. The body uses the first guise clothes of the
                    // weapon's profession for the role's sex, and the weapon part takes the data
                    // id.
                    E_Sex eSex = CGameMaster.Instance.MoudlePlay.RoleInfo.Sex;
                    WeaponData _weaponData = null;
                    if (AData<WeaponData>.Dict.TryGetValue(nDataId, out _weaponData))
                    {
                        RoleBase _roleData = null;
                        if (AData<RoleBase>.Dict.TryGetValue(_weaponData.profession, out _roleData))
                        {
                            theAvatar.aBody.m_nAcatarID
                                = (eSex == E_Sex.E_Sex_Boy)
                                ? _roleData.guise_clothes[0].theClothesID
                                : _roleData.guise_clothes_w[0].theClothesID;
                        }
                    }
                    if (theAvatar.ltWeapons == null)
                    {
                        theAvatar.ltWeapons = new CAvatarPart();
                        theAvatar.ltWeapons.thePart_Type = TheAvatarType.TheAvatar_2_Weapon;
                        theAvatar.ltWeapons.m_nAcatarID = nDataId;
                    }
                    break;
                case EItemType.EItemType_MOUNT: //座驾
                    // Mounts, pets and footmarks set an art source id instead of an avatar id.
                    // When their data row is found, they take the resource-path branch below.
                    trsModelRoot = m_traHostRide;
                    MountBaseData _data = null;
                    if (AData<MountBaseData>.Dict.TryGetValue(nDataId, out _data))
                    {
                        _nArtSourceId = _data.mod_HD_id;
                    }
                    break;
                case EItemType.EItemType_PET:  //鬼宠
                case EItemType.ITEMTYPE_CARDDEBRIS_PET:  //鬼宠
                    trsModelRoot = m_traHostPet;
                    PetInfoData _tcPetInfo = null;
                    if (AData<PetInfoData>.Dict.TryGetValue(nDataId, out _tcPetInfo))
                    {
                        _nArtSourceId = _tcPetInfo.nPetModelHight;
                    }
                    break;
                case EItemType.EItemType_FOOTMARK:  //足迹
                    trsModelRoot = m_traHostFoot;
                    FootMarkData footData = null;
                    if (AData<FootMarkData>.Dict.TryGetValue(nDataId, out footData))
                    {
                        _nArtSourceId = footData.effects_id;
                    }
                    break;
                case EItemType.EItemType_WING:  //魂器

                    // The wing host is chosen only when the wing data row exists; otherwise the
                    // role host stays selected.
                    WingsData theWingsData = null;
                    if (AData<WingsData>.Dict.TryGetValue(nDataId, out theWingsData))
                    {
                        trsModelRoot = m_traHostWing;
                        theAvatar.aBody.m_nAcatarID = theWingsData.nFullLevelSourceIntermId;
                    }
                    break;
            }

            if (trsModelRoot == null)
            {
                return ;
            }

            if (null != m_uiSpin)
            {
                m_uiSpin.target = trsModelRoot;
            }

            // The hosts are snapshotted before ItemExtendData overrides them. A zero vector means
            // the prefab's position or scale is kept.
            InitModelHostTranforms();
            if (null != m_itemdata.ItemExtendData)
            {
                if (m_itemdata.ItemExtendData.position_display != Vector3.zero)
                {
                    trsModelRoot.localPosition = m_itemdata.ItemExtendData.position_display;
                }
                if (m_itemdata.ItemExtendData.zoom_display != Vector3.zero)
                {
                    trsModelRoot.localScale = m_itemdata.ItemExtendData.zoom_display;
                }
            }    

            // The previous model is destroyed before a new one is built, so only one preview
            // exists at a time.
            if (null != m_aSpriteModel)
            {
                m_aSpriteModel.Destroy();
            }
            m_aSpriteModel = new CSpriteModel(null);
            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.PersistantLv2;
            m_aSpriteModel.EventOnModelFinish += OnModelFinish;

            // An art source id of zero builds an avatar, coloured from the first two tone_initial
            // entries of its fashion row when that row exists. Otherwise the model loads from the
            // SourceData path when that row is found.
            if (_nArtSourceId == 0)
            {
                //创建纯粹模型
                FashionData _tcFashionData = null;
                if (AData<FashionData>.Dict.TryGetValue(theAvatar.aBody.m_nAcatarID, out _tcFashionData))
                {
                    if (null != _tcFashionData && null != _tcFashionData.tone_initial)
                    {
                        if (_tcFashionData.tone_initial.Length > 0)
                        {
                            theAvatar.aBody.ThePart_1_ID = _tcFashionData.tone_initial[0];
                        }
                        if (_tcFashionData.tone_initial.Length > 1)
                        {
                            theAvatar.aBody.ThePart_2_ID = _tcFashionData.tone_initial[1];
                        }
                    }
                }
                m_aSpriteModel.Create("PreviewModel", true);
                CAvatar.ChangeAvatar(m_aSpriteModel, theAvatar);
            }
            else
            {
                //创建特效
                SourceData _source = null;
                if (AData<SourceData>.Dict.TryGetValue(_nArtSourceId, out _source))
                {
                    m_aSpriteModel.Create("PreviewModel", _source.SourcePath);
                }
            }
            // Attaching ties the model to this panel's logic and to the chosen host transform.
            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, trsModelRoot);
        }

        /// <summary>
        /// Runs when the model finishes loading. Once the model has a body, the handler detaches
        /// itself and, for pet and pet-debris items, adds each non-empty pet effect path to the
        /// model.
        /// </summary>
        void OnModelFinish()
        {
            if (null != m_aSpriteModel
                && m_aSpriteModel.HaveBody)
            {
                m_aSpriteModel.EventOnModelFinish -= OnModelFinish;

                if (null != m_itemdata)
                {
                    EItemType curItemType = (EItemType)m_itemdata.type;

                    if (curItemType == EItemType.EItemType_PET
                        || curItemType == EItemType.ITEMTYPE_CARDDEBRIS_PET)
                    {
                        int nDataId = CGameMaster.Instance.MoudlePlay.LogicBackWing.GetAppearanceDataIdByItemId(m_itemdata.iId);
                        PetInfoData _tcPetInfo = null;
                        if (AData<PetInfoData>.Dict.TryGetValue(nDataId, out _tcPetInfo))
                        {
                            string[] strPath = _tcPetInfo.arrPetModelHightEffectPath;
                            if (null != strPath)
                            {
                                for (int i = 0; i < strPath.Length; i++)
                                {
                                    if (!string.IsNullOrEmpty(strPath[i]))
                                    {
                                        m_aSpriteModel.AddArtEffect(strPath[i], 0, new Vector3());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the original local position and scale of each non-null host once. A non-empty
        /// dictionary means a snapshot is already held, so later SetUpModel calls do not overwrite
        /// it with overridden values. The five host fields must be distinct transforms, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        void InitModelHostTranforms()
        {
            if (m_dicModelHostTranform.Count > 0)
            {
                return;
            }

            if (null != m_traHostRole)
            {
                m_dicModelHostTranform.Add(m_traHostRole, new Vector3[] { m_traHostRole.localPosition, m_traHostRole.localScale });
            }

            if (null != m_traHostPet)
            {
                m_dicModelHostTranform.Add(m_traHostPet, new Vector3[] { m_traHostPet.localPosition, m_traHostPet.localScale });
            }

            if (null != m_traHostWing)
            {
                m_dicModelHostTranform.Add(m_traHostWing, new Vector3[] { m_traHostWing.localPosition, m_traHostWing.localScale });
            }

            if (null != m_traHostRide)
            {
                m_dicModelHostTranform.Add(m_traHostRide, new Vector3[] { m_traHostRide.localPosition, m_traHostRide.localScale });
            }

            if (null != m_traHostFoot)
            {
                m_dicModelHostTranform.Add(m_traHostFoot, new Vector3[] { m_traHostFoot.localPosition, m_traHostFoot.localScale });
            }
        }

        /// <summary>
        /// Restores every host from the snapshot and then clears it, so the next SetUpModel takes a
        /// fresh snapshot.
        /// </summary>
        void ResetModelHostTranforms()
        {
            if (0 == m_dicModelHostTranform.Count)
            {
                return;
            }

            ResetOneModelHost(m_traHostRole);
            ResetOneModelHost(m_traHostPet);
            ResetOneModelHost(m_traHostWing);
            ResetOneModelHost(m_traHostRide);
            ResetOneModelHost(m_traHostFoot);

            m_dicModelHostTranform.Clear();
        }

        /// <summary>
        /// Applies a stored entry only when it exists and holds exactly two vectors, position first
        /// and scale second.
        /// </summary>
        void ResetOneModelHost(Transform hostTransform)
        {
            if (null != hostTransform)
            {
                Vector3[] value = null;
                m_dicModelHostTranform.TryGetValue(hostTransform, out value);
                if (null != value && 2 == value.Length)
                {
                    hostTransform.localPosition = value[0];
                    hostTransform.localScale = value[1];
                }
            }
        }

        #endregion
    }
}
