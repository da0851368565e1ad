/*
 * Drives the upgrade view for the currently selected FaQi item. It lists the item's properties, a
 * row of ten stars and the items an upgrade needs, and it offers upgrade, automatic-upgrade and
 * cancel buttons. ShowPanel captures the selected item and fills the view through
 * ShowItemUpgradePanel, which the logic's EventFaQiUpgrade also calls, so the view refreshes after
 * an upgrade. Both upgrade buttons end in DoUpgrate, which checks for full level and enough items
 * before sending the request. Automatic mode keeps calling DoUpgrate through TimeCallBack under
 * the m_OneKey owner until the item is full, items run short or the player cancels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFaQiUpgradePanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("法器名字")]
        UILabel m_uiLabelFootMarkName;

        [SerializeField]
        [Tooltip("属性挂点")]
        private UITable m_uiTabProps;

        [SerializeField]
        [Tooltip("star挂点")]
        private UITable m_uiTabStars;

        [SerializeField]
        [Tooltip("升级道具Table")]
        UITable m_uiTabUpgradeGoods;

        [SerializeField]
        [Tooltip("升级按钮")]
        GameObject m_objUpgrade;

        [SerializeField]
        [Tooltip("一键升级按钮")]
        GameObject m_objAutoUpgrade;

        [SerializeField]
        [Tooltip("取消升级按钮")]
        GameObject m_objUnUpgrade;

        [SerializeField]
        [Tooltip("红点")]
        GameObject m_objRedTip;

        [SerializeField]
        [Tooltip("等级满了的界面")]
        GameObject m_objNone;
       
        private UiFaQiMainLogic m_uiLogic;

        /// <summary>
        /// Snapshot of the selected item taken in ShowPanel. Only SetPropPanel reads it, while the
        /// other steps read CurSelectFaQiItem directly, so ShowPanel must run before the first
        /// refresh.
        /// </summary>
        FaQiItemInfo FaqiInfo;

        List<UiFaQiUpgradeStarPanel> m_starPanel = null;
        List<UiFaQiUpgradePropListPanel> m_PropPanel = null;
        List< UiCommonSmallItemPanel> m_SmallItemPanel = null;
        /// <summary>
        /// Reused buffer of property id/value pairs. The row callback in SetPropPanel reads it by
        /// index, so it must not change while the rows are being built.
        /// </summary>
        List<IdAndIntValue> lt_RewardIds = new List<IdAndIntValue>();

        /// <summary>
        /// True while automatic upgrading runs; it is exposed through AutoState.
        /// </summary>
        private bool m_bIsAutoUpgrate = false;

        /// <summary>
        /// Owner key for the TimeCallBack timer. Calling StopAllSelf with this key cancels the
        /// repeating DoUpgrate calls.
        /// </summary>
        object m_OneKey = new object();

        public override void Init()
        {
            m_uiLogic = UiLogic as UiFaQiMainLogic;
            // Each subscription made here is removed in Release.
            m_uiLogic.LogicFaQi.EventFaQiUpgrade += ShowItemUpgradePanel;
            m_uiLogic.EventUpdateGoosItem += SetRedTipState;

            ToolsForUI.AddClickEvent(m_objAutoUpgrade, TryAutoUpgrade);
            ToolsForUI.AddClickEvent(m_objUpgrade, TryUpgrade);
            ToolsForUI.AddClickEvent(m_objUnUpgrade, UnUpgrade);
            base.Init();
        }

        public override void Release()
        {
            m_uiLogic.LogicFaQi.EventFaQiUpgrade -= ShowItemUpgradePanel;
            m_uiLogic.EventUpdateGoosItem -= SetRedTipState;

            // Stops any automatic-upgrade timer before the rows are cleared, so DoUpgrate is not
            // called on a released panel.
            UnUpgrade(null);

            ToolsForUI.ClearPanelList(ref m_PropPanel, m_uiLogic);
            ToolsForUI.ClearPanelList(ref m_starPanel, m_uiLogic);
            ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_uiLogic);

            FaqiInfo = null;
            lt_RewardIds.Clear();
            base.Release();
        }

        //取消升级
        public void UnUpgrade(GameObject go)
        {
            // Clears the flag, stops the timer and restores the upgrade and automatic buttons. The
            // go argument is not read, which lets Release call this with null.
            m_bIsAutoUpgrate = false;

            TimeCallBack.StopAllSelf(m_OneKey);

            SetUpgrateBtnActive(false);
            SetRedTipState();
        }

        void TryUpgrade(GameObject go)
        {
            DoUpgrate(null);
        }

        void TryAutoUpgrade(GameObject go)
        {
            // Shows only the cancel button while automatic mode runs. It then registers DoUpgrate
            // in repeat style with a 0.3 argument, and each DoUpgrate call can stop the timer
            // itself.
            m_bIsAutoUpgrate = true;
            SetUpgrateBtnActive(true);

            TimeCallBack.BeginForNormalCallBack(m_OneKey, 0.3f, DoUpgrate, TimeCallBack.E_Style.E_Style_Repeat);
           
        }


        /// <summary>
        /// 批量设置面板数据
        /// </summary>
        public void ShowItemUpgradePanel(bool isShow = false)
        {
            //属性面板
            SetPropPanel(isShow);

            //star panel
            SetStarPanel();

            //需求面板
            SetNeedItemPanel();

            //表格刷新
            TableRespotion();

            SetRedTipState();
        }

        /// <summary>
        /// Lays out each table after its rows are rebuilt. A table not assigned in the inspector is
        /// skipped.
        /// </summary>
        public void TableRespotion()
        {
            if (this.m_uiTabProps != null)
            {
                this.m_uiTabProps.Reposition();
            }

            if (this.m_uiTabStars != null)
            {
                this.m_uiTabStars.Reposition();
            }

            if (this.m_uiTabUpgradeGoods != null)
            {
                this.m_uiTabUpgradeGoods.Reposition();
            }
        }

        public void ShowPanel()
        {
            // With no item selected nothing is refreshed, and the previous content stays on
            // screen.
            FaqiInfo = m_uiLogic.CurSelectFaQiItem;

            if (this.FaqiInfo == null)
            {
                return;
            }
            FaQiEquipData faqiData;
            // If the item id has no FaQiEquipData row, the name label keeps its old text.
            if(FaQiEquipData.Dict.TryGetValue(FaqiInfo.m_faqiID,out faqiData))
            {
                if (this.m_uiLabelFootMarkName != null)
                {
                    this.m_uiLabelFootMarkName.text = CTools.GetTextByStrID(faqiData.fq_name);
                }
            }

            // At full level all three buttons are hidden and m_objNone is shown. Otherwise the
            // non-automatic button set is shown.
            bool b = m_uiLogic.IsFullLevel(m_uiLogic.CurSelectFaQiItem) ;
            this.SetUpgrateBtnActive(false, b);
            ShowItemUpgradePanel();
        }

        /// <summary>
        /// 属性
        /// </summary>
        private void SetPropPanel(bool isShow = false)
        {
            if (this.m_uiTabProps != null)
            {
                ToolsForUI.ClearPanelList(ref m_PropPanel, m_uiLogic);

                lt_RewardIds.Clear();
                // Copies the item's properties into the buffer and sorts them by property id, so
                // rows appear in ascending id order whatever order m_faqiProp yields. An empty
                // property set creates no rows.
                foreach (var item in FaqiInfo.m_faqiProp)
                {
                    IdAndIntValue iv = new IdAndIntValue();
                    iv.nID = item.Key;
                    iv.nValue = item.Value;
                    lt_RewardIds.Add(iv);
                }
                if (lt_RewardIds.Count != 0)
                {
                    lt_RewardIds.Sort(FaQiPropSort);
                    ToolsForUI.AddPanelList(ref m_PropPanel, m_uiLogic, lt_RewardIds.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_StrengthenModel.prefab", this.m_uiTabProps.transform,
                        (UiFaQiUpgradePropListPanel item, int idx) =>
                        {
                            item.UiLogic = m_uiLogic;
                            item.Init();
                            // isShow is passed on so each row can show or hide its increment
                            // label.
                            item.SetData(lt_RewardIds[idx].nID, lt_RewardIds[idx].nValue, isShow);
                        });
                }
            }
        }

        /// <summary>
        /// Orders by nID, ascending. For ids 7 and 3 it returns 1, which puts 3 first; equal ids
        /// return 0.
        /// </summary>
        public int FaQiPropSort(IdAndIntValue a, IdAndIntValue b)
        {
            if (a.nID > b.nID)
            {
                return 1;
            }
            else if (a.nID < b.nID)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// 升级需求
        /// </summary>
        private void SetNeedItemPanel()
        {
            if (this.m_uiTabUpgradeGoods != null && this.m_uiLogic.CurSelectFaQiItem != null)
            {
                ToolsForUI.ClearPanelList(ref this.m_SmallItemPanel, this.m_uiLogic);

                FaQiEquipUpgradeData upgradeData;
                // Requirements come from the upgrade row keyed by the item's current level. With
                // no row, or with an empty list, the table stays empty.
                if (FaQiEquipUpgradeData.Dict.TryGetValue(m_uiLogic.CurSelectFaQiItem.m_faqiLevel, out upgradeData))
                {

                    List<IdAndIntValue> UpdateNeedItem = upgradeData.lt_UpNeed;
                    if (UpdateNeedItem != null && UpdateNeedItem.Count != 0)
                    {
                        ToolsForUI.AddPanelList(ref this.m_SmallItemPanel, this.m_uiLogic, UpdateNeedItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", this.m_uiTabUpgradeGoods.transform,
                        (UiCommonSmallItemPanel item, int idx) =>
                        {
                            item.UiLogic = m_uiLogic;
                            item.Init();
                            ItemBaseData itemBaseData = null;
                            // An item id that is missing from ItemBaseData passes null to
                            // SetItemData, together with the required count.
                            ItemBaseData.Dict.TryGetValue(UpdateNeedItem[idx].nID, out itemBaseData);
                            item.SetItemData(itemBaseData, UpdateNeedItem[idx].nValue);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// star 升级
        /// </summary>
        private void SetStarPanel()
        {
            if (this.m_uiTabStars != null)
            {
                ToolsForUI.ClearPanelList(ref this.m_starPanel, m_uiLogic);
                if (this.m_uiLogic.CurSelectFaQiItem != null)
                {

                    int nStarCount = 0;

                    FaQiEquipUpgradeData fqUpdata = null;
                    // Stars show progress within a block of ten levels. Full level lights all ten
                    // and level 0 lights none. Otherwise the row's level % 10 is used, with 0
                    // mapped to 10, so level 23 lights 3 and level 20 lights 10. With no upgrade
                    // row the count stays 0.
                    if (FaQiEquipUpgradeData.Dict.TryGetValue(m_uiLogic.CurSelectFaQiItem.m_faqiLevel, out fqUpdata))
                    {
                        if (m_uiLogic.IsFullLevel(this.m_uiLogic.CurSelectFaQiItem))
                        {
                            nStarCount = 10;
                        }
                        else if (fqUpdata.level == 0)
                        {
                            nStarCount = 0;
                        }
                        else
                        {
                            nStarCount = (fqUpdata.level % 10);
                            if (nStarCount == 0)
                            {
                                nStarCount = 10;
                            }
                        }
                    }

                    // Always builds ten stars. Star idx is lit when nStarCount >= idx + 1, so a
                    // count of 3 lights indices 0 to 2.
                    ToolsForUI.AddPanelList(ref this.m_starPanel, this.m_uiLogic, 10, 
						"Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_StrengthenStarModel.prefab",
						this.m_uiTabStars.transform,
                        (UiFaQiUpgradeStarPanel item, int idx) =>
                        {
                            item.UiLogic = m_uiLogic;
                            item.Init();
                            item.SetStarData(nStarCount >= idx + 1);
                        });
                }
            }
        }

        /// <summary>
        /// 升级按钮状态
        /// </summary>
        private void SetUpgrateBtnActive(bool bIsAuto,bool isMax = false)
        {
            // isMax takes precedence: it hides all three buttons and returns before bIsAuto is
            // read. In automatic mode only cancel is shown; otherwise upgrade and automatic are
            // shown and cancel is hidden.
            CTools.SetActive(m_objNone, isMax);

            if(isMax)
            {
                m_objUpgrade.gameObject.SetActive(false);
                m_objAutoUpgrade.gameObject.SetActive(false);
                m_objUnUpgrade.gameObject.SetActive(false);

                return;
            }
            if (bIsAuto)
            {
                m_objUpgrade.gameObject.SetActive(false);
                m_objAutoUpgrade.gameObject.SetActive(false);
                m_objUnUpgrade.gameObject.SetActive(true);
            }
            else
            {
                m_objUpgrade.gameObject.SetActive(true);
                m_objAutoUpgrade.gameObject.SetActive(true);
                m_objUnUpgrade.gameObject.SetActive(false);
            }
        }

        private void SetStarEffect()
        {

        }

        /// <summary>
        /// Shows the red tip only when the item is below full level, an upgrade row exists for its
        /// level, and every required count is met by the held count read with
        /// GetItemCountIgnoreBind. A need of 5 with 3 held hides the tip, and an empty requirement
        /// list leaves it shown. The id argument is not read; its signature lets the method handle
        /// EventUpdateGoosItem.
        /// </summary>
        private void SetRedTipState(int id = 0)
        {
            bool b = true;

            if(m_uiLogic.IsFullLevel(this.m_uiLogic.CurSelectFaQiItem))
            {
                b = false;
            }
            else
            {
                FaQiEquipUpgradeData upgradeData;
                FaQiEquipUpgradeData.Dict.TryGetValue(m_uiLogic.CurSelectFaQiItem.m_faqiLevel, out upgradeData);
                if(upgradeData == null)
                {
                    b = false;
                }
                else
                {
                    List<IdAndIntValue> lt = upgradeData.lt_UpNeed;
                    for (int i = 0; i < lt.Count; i++)
                    {
                        int iValue = m_uiLogic.LogicFaQi.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(lt[i].nID, true);
                        if (iValue < lt[i].nValue)
                        {
                            b = false;
                            break;
                        }
                    }
                }
                
            }
            CTools.SetActive(m_objRedTip, b);
        }

       

        public bool AutoState
        {
            get { return m_bIsAutoUpgrate; }
        }

        /// <summary>
        /// The iTarget argument is not read. The signature fits the TimeCallBack callback, and
        /// TryUpgrade passes null.
        /// </summary>
        private void DoUpgrate(object iTarget)
        {
            if (m_uiLogic == null)
            {
                return;
            }

            // At full level this shows a notice, switches to the full-level view and ends
            // automatic mode.
            if (this.m_uiLogic.IsFullLevel(this.m_uiLogic.CurSelectFaQiItem))
            {
                this.m_uiLogic.LogicFaQi.MoudlePlay.ShowNotice(90092164, 0);
                this.SetUpgrateBtnActive(false, true);
                SetRedTipState();
                m_bIsAutoUpgrate = false;
                TimeCallBack.StopAllSelf(m_OneKey);
                return;
            }

            // When enough items are held, only the request is sent. The view refreshes when
            // EventFaQiUpgrade fires, and automatic mode keeps its timer for the next attempt.
            bool b  = m_uiLogic.CheckEnough();
            if(b)
            {
                m_uiLogic.SendUpdateMsg(m_uiLogic.CurSelectFaQiItem.m_faqiID);
            }
            else
            {
                // Running short of items ends automatic mode, restores the buttons and shows a
                // notice.
                SetUpgrateBtnActive(false);
                SetRedTipState();
                m_bIsAutoUpgrate = false;
                TimeCallBack.StopAllSelf(m_OneKey);

                this.m_uiLogic.LogicFaQi.MoudlePlay.ShowNotice(90090148,0);
            }
        }
    }
}
