/*
 * Drives a popup for one cargo item of a union order: when showing finishes it fills the item
 * panel, the name label, the submit and help button states and a reward list from the offer info
 * held by the UiUnionFundedCargoLogic. Init subscribes RefreshSelfOrderInfo to the order's
 * use-index event and RefreshUnionUseOrderInfo to the item logic's material event, and Release
 * removes both, so the two calls must be paired. SetUseBtnState derives m_aUnioinCargoData from
 * the stored offer info, and the reward list, item tip and later refreshes all read it. Button
 * clicks are forwarded to the logic's send and close methods.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Every use of a serialized reference is null-checked, so an unassigned one skips that part of
    /// the display instead of throwing.
    /// </summary>
    public class UiUnionOrderCargoDesigner : NGUIDesignerBase
    {
        //状态控制
        //提交货物
        [SerializeField]
        [Tooltip("物资信息")]
        private UiUnionOrderItemPanel m_uiUnionOrderItemPanel;

        [SerializeField]
        [Tooltip("物资name")]
        private UILabel m_uiLabelCargoName;

        //求助按钮
        [SerializeField]
        [Tooltip("求助按钮")]
        private UIButton m_uiBtnHelp;

        [SerializeField]
        [Tooltip("求助按钮bg")]
        private RenlabexUISprite m_uiSpriteHelpBtnBg;

        //提交货物按钮
        [SerializeField]
        [Tooltip("提交货物按钮")]
        private UIButton m_uiBtnSubmit;

        [SerializeField]
        [Tooltip("提交货物按钮bg")]
        private RenlabexUISprite m_uiSpriteSubmitBtnBg;

        //奖励区
        //奖励，确定，取消
        [SerializeField]
        [Tooltip("奖励table")]
        private UITable m_uiTableReward;

		//关闭按钮
        [SerializeField]
        [Tooltip("关闭按钮")]
        private UIButton m_uiBtnClose;
        //状态控制
        //提交货物
		//求助
        [SerializeField]
        [Tooltip("为集齐root")]
        private Transform m_traNotGatheredRoot;

        [SerializeField]
        [Tooltip("帮助name")]
        private UILabel m_uiLabelHelpName;
        [SerializeField]
        [Tooltip("物品特效")]
        private Transform m_traOrderCargoEffect;

        /// <summary>
        /// Only ever passed by ref to LoadUiEffect and RemoveUiEffect with the same effect ID; this
        /// class never reads it directly.
        /// </summary>
        private bool OrderCargoEffectKey;
        //数据相关
        private UiUnionFundedCargoLogic m_iUiLogic; //面板的UILogic，界面出问题第一个看的地方

        //选中的货物
        private CAdventureSupportOfferItemInfo m_aUnionOrderCargoItemInfo;
        /// <summary>
        /// Assigned only in SetUseBtnState and cleared in Release; while it is null, OnClickItem
        /// and SetCargoRewards do nothing.
        /// </summary>
        private UnionOrderCargoData m_aUnioinCargoData;

        /// <summary>
        /// Reward cells made by ToolsForUI.AddPanelList; RemoveItemList clears them before each
        /// rebuild and on Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCommonItemPanel;

        public override void Init()
        {
            // The cast expects the base UiLogic to be a UiUnionFundedCargoLogic; without a logic
            // no events are subscribed and m_iUiLogic stays null, which the click handlers check
            // for.
            if (base.UiLogic != null)
            {
                //注册事件
                m_iUiLogic = (UiUnionFundedCargoLogic)base.UiLogic;
                CUnionOrder aUnionOrder = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder;
                // Delegate.Combine appends this handler to existing subscribers instead of
                // replacing them; Release removes it with Delegate.Remove, which matches a
                // delegate by target and method.
                aUnionOrder.EventRefreshOrderUseIndex = (CUnionOrder.DelegateRefreshOrderUseIndex)Delegate.Combine(aUnionOrder.EventRefreshOrderUseIndex, new CUnionOrder.DelegateRefreshOrderUseIndex(this.RefreshSelfOrderInfo));

                CLogicItem aItemLogic = m_iUiLogic.MoudlePlay.ItemLogic;
                aItemLogic.EventUpdateMaterial = (CLogicItem.DelegateUpdateMaterial)Delegate.Combine(aItemLogic.EventUpdateMaterial, new CLogicItem.DelegateUpdateMaterial(this.RefreshUnionUseOrderInfo));
            }
            
            if (null != m_uiBtnHelp)
            {
                ToolsForUI.AddClickEvent(m_uiBtnHelp.gameObject, OnClickHelp);
            }

            if (null != m_uiBtnSubmit)
            {
                ToolsForUI.AddClickEvent(m_uiBtnSubmit.gameObject, OnClickSubmit);
            }

            if (null != m_uiBtnClose)
            {
                ToolsForUI.AddClickEvent(m_uiBtnClose.gameObject, OnClickClose);
            }

            if (null != m_uiUnionOrderItemPanel)
            {
                // The child panel gets this panel's logic before its own Init is called.
                m_uiUnionOrderItemPanel.UiLogic = base.UiLogic;
                m_uiUnionOrderItemPanel.Init();
            }
            //初始化private
            if (null != m_traNotGatheredRoot)
            {
                // The not-gathered root, helper name and effect start hidden; SetupCargoItem and
                // RefreshSelfOrderInfo show them when the offer state calls for it.
                m_traNotGatheredRoot.gameObject.SetActive(false);
            }
            if (null != m_traNotGatheredRoot)
            {
                m_traNotGatheredRoot.gameObject.SetActive(false);
            }
            //提供物资人名
            if (null != m_uiLabelHelpName)
            {
                m_uiLabelHelpName.gameObject.SetActive(false);
            }
            //提交物品特效
            if (null != m_traOrderCargoEffect)
            {
                m_traOrderCargoEffect.gameObject.SetActive(false);
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            // Filling happens when showing finishes, so each showing reads the logic's current
            // aUnionOrderOfferItemInfo.
            SetOrderCargoInfo();
            base.ShowFinished();
        }

        /// <summary>
        /// If the offer info is null, SetupCargoItem leaves m_aUnioinCargoData unchanged, so
        /// SetOrderRewards rebuilds from the previous data or, on a first showing, builds nothing.
        /// </summary>
        private void SetOrderCargoInfo()
        {
            if (null != m_uiUnionOrderItemPanel)
            {
                // OnClickItem is handed over as the item click callback, with index 0.
                m_uiUnionOrderItemPanel.SetupCargoItem(m_iUiLogic.aUnionOrderOfferItemInfo, 0, OnClickItem);
            }
            //打开窗口->OneData and OnClick
            SetupCargoItem(m_iUiLogic.aUnionOrderOfferItemInfo);
            //在Data里，所以有时序性
            SetOrderRewards();
        }

        //刷新panel
        private void SetupCargoItem(CAdventureSupportOfferItemInfo aUnionOrderOfferItemInfo)
        {
            if (null != m_iUiLogic)
            {
                // The stored info is also what RefreshSelfOrderInfo checks before reacting to
                // order events.
                m_aUnionOrderCargoItemInfo = aUnionOrderOfferItemInfo;

                if (null != m_aUnionOrderCargoItemInfo)
                {  
                    //物品数量
                    SetUseBtnState();
                    //任务状态
                    if (null != m_traNotGatheredRoot)
                    {
                        // The not-gathered root is visible exactly while the cargo has not been
                        // offered.
                        m_traNotGatheredRoot.gameObject.SetActive(!m_aUnionOrderCargoItemInfo.bIsOffered);
                    }
                    // The flag holds bIsOffered as read, so the helper name appears only once the
                    // cargo has been offered and has a non-empty offer name.
                    bool bIsNotOffered = m_aUnionOrderCargoItemInfo.bIsOffered;
                    if (bIsNotOffered && !string.IsNullOrEmpty(m_aUnionOrderCargoItemInfo.strOfferName) && null != m_uiLabelHelpName)
                    {
                        m_uiLabelHelpName.gameObject.SetActive(true);
                        // The offer name is placed into the format text returned by
                        // CTools.GetTextByStrID.
                        m_uiLabelHelpName.text = string.Format(CTools.GetTextByStrID(90097178), m_aUnionOrderCargoItemInfo.strOfferName);
                    }
                }

            }
        }

        private void OnClickItem(int nIndex)
        {
            // The tip is opened for the cargo cost item rather than anything chosen by nIndex, so
            // every click shows the single required item.
            if (null != m_iUiLogic && null != m_aUnioinCargoData && null != m_aUnioinCargoData.arrCargoCosts)
            {

                int i = m_aUnioinCargoData.arrCargoCosts.nItemd;
                ItemBaseData aData = AData<ItemBaseData>.Dict[i];
                m_iUiLogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(aData, m_iUiLogic, null, false, false, true, false, 1);
            }

        }

        /// <summary>
        /// Derives both button states. Submit is enabled when GetItemCountIgnoreBind reaches the
        /// required nItemNum: needing 5 with 7 held enables it, with 3 held greys it.
        /// </summary>
        private void SetUseBtnState()
        {
            if (null != m_aUnionOrderCargoItemInfo)
            {
                m_aUnioinCargoData = m_aUnionOrderCargoItemInfo.UnionOrderCargoData;

                if (null != m_aUnioinCargoData && null != m_aUnioinCargoData.arrCargoCosts)
                {
                    int i = m_aUnioinCargoData.arrCargoCosts.nItemd;
                    int j = m_aUnioinCargoData.arrCargoCosts.nItemNum;
                    ItemBaseData aData = AData<ItemBaseData>.Dict[i];

                    if (null != m_uiLabelCargoName && null != aData)
                    {
                        m_uiLabelCargoName.text = TxtData.GetItemNameFormatedByQuality(aData.quality, aData.name);
                    }
                    int nHaveNum = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(i, true);
                    bool bIsTrue = nHaveNum >= j;
                    SetBtnGray(m_uiBtnSubmit, m_uiSpriteSubmitBtnBg, bIsTrue);

                }
                // The help check runs even when the cargo data is missing, since it reads the
                // order info instead.
                CUnionOrderInfo aOrderInfo = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo;
                if (null != aOrderInfo && null != aOrderInfo.UnionOrderTempData)
                {
                    int nHelpNum = aOrderInfo.aUnionAdventureOrderInfo.nReqHelpNum; //t_help_num
                    // Help stays enabled while nReqHelpNum is below seek_help_num plus the VIP
                    // eachadven_forhelp bonus: with 2 plus 1 allowed, a count of 2 enables it and
                    // 3 greys it.
                    int nUnionNum = aOrderInfo.UnionOrderTempData.seek_help_num + CTools.GetVipPrivilege().eachadven_forhelp;
                    bool bIsTrue = nHelpNum >= nUnionNum;
                    SetBtnGray(m_uiBtnHelp, m_uiSpriteHelpBtnBg, !bIsTrue);
                }
            }
        }

        private void SetOrderRewards()
        {
            // Old cells are cleared first so each showing does not stack a second set of rewards
            // under the table.
            RemoveItemList();
            SetCargoRewards();
        }

        //奖励适配
        private void SetCargoRewards()
        {
            if (null != m_uiTableReward && null != m_aUnioinCargoData)
            {
                if (null != m_aUnioinCargoData.arrCargoRewards)
                {
                    // One small item cell is created per reward, and OnSetOrderCargoItem fills
                    // each one by its index.
                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(
                        ref m_ltCommonItemPanel,
                         base.UiLogic,
                         m_aUnioinCargoData.arrCargoRewards.Length,
                         "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",
                         m_uiTableReward.transform,OnSetOrderCargoItem);
                }
                // Reposition runs even with no rewards, laying out whatever children the table
                // holds.
                m_uiTableReward.Reposition();
            }
        }
        //没有逻辑，很频繁
        //监听某物品的数量变化而发送的事件
        //监听物品的数量，刷新选中物品
        private void RefreshUnionUseOrderInfo(int nIndex)
        {
            // Material events arrive for every item change, and nIndex here is an item ID; only a
            // match with the cargo cost item updates the count and the buttons.
            if (null != m_uiUnionOrderItemPanel && null != m_uiUnionOrderItemPanel.aUnionOrderCargoData && null != m_uiUnionOrderItemPanel.aUnionOrderCargoData.arrCargoCosts)
            {
                int nItemId = m_uiUnionOrderItemPanel.aUnionOrderCargoData.arrCargoCosts.nItemd;
                if (nItemId == nIndex)
                {
                    m_uiUnionOrderItemPanel.SetItemCount(nIndex);
                    SetUseBtnState();
                }
            }
        }

        /// <summary>
        /// True enables the collider so clicks reach the button and removes the grey tint; false
        /// does the reverse. The UIButton component itself is left enabled.
        /// </summary>
        private void SetBtnGray(UIButton uiBtn, RenlabexUISprite uiSpriteBg, bool IsTrue)
        {
            if (null != uiBtn)
            {
                Collider aBoxCollider = uiBtn.GetComponent<Collider>();
                if (null != aBoxCollider)
                {
                    aBoxCollider.enabled = IsTrue;
                }
            }
            if (null != uiSpriteBg)
            {
                uiSpriteBg.gray = !IsTrue;
            }
        }
        private void OnSetOrderCargoItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            // The length check stops a callback index beyond the reward array.
            if (null != aPanel && null != m_aUnioinCargoData && null != m_aUnioinCargoData.arrCargoRewards && m_aUnioinCargoData.arrCargoRewards.Length > nIndex)
            {
                aPanel.UiLogic = base.UiLogic;
                aPanel.Init();

                int i = m_aUnioinCargoData.arrCargoRewards[nIndex].nItemd;
                int j = m_aUnioinCargoData.arrCargoRewards[nIndex].nItemNum;
                ItemBaseData aData = AData<ItemBaseData>.Dict[i];

                // Each cell shows reward amount j, with the role's nWeight passed under
                // E_WeightOrLevel.Weight.
                aPanel.SetNomalItemNums(E_WeightOrLevel.Weight, m_iUiLogic.MoudlePlay.RoleInfo.nWeight, aData, j);
            }
        }
        private void RemoveItemList()
        {
            if (null != m_iUiLogic && null != m_ltCommonItemPanel)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonItemPanel, m_iUiLogic);
                // Nulling the list makes a second call do nothing until the list is rebuilt.
                m_ltCommonItemPanel = null;
            }
        }

        //监听求助区域的订单信息
        private void RefreshSelfOrderInfo(int nIndex)
        {
            // nIndex is a position in the order's offer list; only an entry whose nOrderCargoId
            // equals the shown cargo's iId re-renders this panel.
            if (null != m_aUnionOrderCargoItemInfo && null != m_uiUnionOrderItemPanel && null != m_uiUnionOrderItemPanel.aUnionOrderCargoData)
            {
                int nOrderCargoId = m_uiUnionOrderItemPanel.aUnionOrderCargoData.iId;
                List<CAdventureSupportOfferItemInfo> ltOfferItemInfo = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo.aUnionAdventureOrderInfo.ltOfferItemInfo;

                if (null != ltOfferItemInfo && ltOfferItemInfo.Count > nIndex)
                {
                    // A matching entry updates the item panel and this panel from the new offer
                    // info and shows the effect once offered; any other entry only re-checks
                    // button states and hides the effect.
                    if (nOrderCargoId == ltOfferItemInfo[nIndex].nOrderCargoId)
                    {
                        m_uiUnionOrderItemPanel.SetOrderCargoState(ltOfferItemInfo[nIndex]);
                        SetupCargoItem(ltOfferItemInfo[nIndex]);
                        if (null != m_traOrderCargoEffect)
                        {
                            if (ltOfferItemInfo[nIndex].bIsOffered)
                            {
                                // Release passes the same effect ID and key to RemoveUiEffect.
                                LoadUiEffect(91101087, m_traOrderCargoEffect.transform, ref OrderCargoEffectKey);
                                m_traOrderCargoEffect.gameObject.SetActive(true);
                            }
                            else
                            {
                                m_traOrderCargoEffect.gameObject.SetActive(false);
                            }
                        }

                    }
                    else
                    {
                        SetUseBtnState();
                        if (null != m_traOrderCargoEffect)
                        {
                            m_traOrderCargoEffect.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 求助
        /// </summary>
        private void OnClickHelp(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                // The panel is not changed here; it updates only if one of the subscribed events
                // fires.
                m_iUiLogic.SendUnionOrderHelp();
            }
        }
        ///<summary>
        /// 提交
        /// </summary>
        private void OnClickSubmit(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                // The submit button state is not changed here; it is recomputed when the material
                // or order event fires.
                m_iUiLogic.SendUseCargo();
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.Close();
            }

        }
        /// <summary>
        /// Undoes Init: handlers are removed while m_iUiLogic is still set, because unsubscribing
        /// reads the logic's modules; the cached data and logic are nulled only afterwards, before
        /// base.Release.
        /// </summary>
        public override void Release()
        {

            RemoveItemList();

                if (null != m_iUiLogic)
                {
                    CUnionOrder aUnionOrder = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder;
                    aUnionOrder.EventRefreshOrderUseIndex = (CUnionOrder.DelegateRefreshOrderUseIndex)Delegate.Remove(aUnionOrder.EventRefreshOrderUseIndex, new CUnionOrder.DelegateRefreshOrderUseIndex(this.RefreshSelfOrderInfo));

                    CLogicItem aItemLogic = m_iUiLogic.MoudlePlay.ItemLogic;
                    aItemLogic.EventUpdateMaterial = (CLogicItem.DelegateUpdateMaterial)Delegate.Remove(aItemLogic.EventUpdateMaterial, new CLogicItem.DelegateUpdateMaterial(this.RefreshUnionUseOrderInfo));
                }
                if (null != m_uiUnionOrderItemPanel)
                {
                    m_uiUnionOrderItemPanel.Release();
                }
                if (null != m_traOrderCargoEffect)
                {
                    RemoveUiEffect(91101087, m_traOrderCargoEffect.transform, ref OrderCargoEffectKey);
                }
            m_aUnioinCargoData = null;

            m_aUnionOrderCargoItemInfo = null;

                    m_iUiLogic = null;
            base.Release();
        }
    }
}
