/*
 * Shows a message box that lists item panels, keeps their bag counts current and can press the
 * left button after a countdown. Init copies title, content and button texts from
 * UiMessageBoxWithItemLogic, then builds one small item panel for each non-null entry in Items and
 * in ArrItemDisplay, all under m_trsCostItems. While the box is open, the logic's
 * EventUpdateBagInfo drives UpdateBagItem, which refreshes the counts of the panels that match.
 * The countdown value is the logic's own m_DownTime: Update lowers it and fires LeftBtnClick when
 * it crosses zero. Release removes the panels and unsubscribes, and button presses run the
 * EventCallback of LeftBtnDesc or RightBtnDesc.
 */
using System.Collections.Generic;
using RENLABEX;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer for a box listing needed or shown items with live bag counts, an optional countdown
    /// and a red background.
    /// </summary>
    [BomberUiPanelEditor()]
    public class UiMessageBoxWithItemDesigner : NGUIDesignerBase
    {
        //--------------------- Editor Start ---------------------------------
        UiMessageBoxWithItemLogic m_myLogic = null;

        public UILabel m_uiLabelTitle;
        public UILabel m_uiLabelContent;

        public UILabel m_uiLabelCostTitle;

        public UILabel m_uiLabelLeftBtn;
        public UILabel m_uiLabelRightBtn;
        public UILabel m_uiLabelBottom;

        /// <summary>
        /// Repositioned once after each item loop in Init, so it lays out every panel added up to
        /// that point.
        /// </summary>
        public UITable m_uiTableCostItems;

        /// <summary>
        /// Parent for the panels from both item loops, so needed items come first and display items
        /// follow in the same table.
        /// </summary>
        public Transform m_trsCostItems;

        public Transform m_trsTipsItems;

        /// <summary>
        /// Its active state follows the logic's m_bIsShow, set once in Init.
        /// </summary>
        public GameObject m_tispBtn;

        public GameObject m_objLeftBtn;
        public GameObject m_objRightBtn;
        public UITable m_aBtnTable;

        /// <summary>
        /// Toggled in ShowFinished from the logic's ShowRedBg.
        /// </summary>
        public GameObject m_objRedBg;
        //--------------------- Editor End ---------------------------------

        [SerializeField]
        [Header("倒计时")]
        private UILabel m_DownTime;

        public UiMessageBoxWithItemDesigner()
            : base()
        {
        }

        /// <summary>
        /// Holds every item panel created in Init, in creation order; UpdateBagItem scans it and
        /// Release empties it.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltItemPanels = new List<UiCommonSmallItemPanel>();

        public override void Init()
        {
            base.Init();
            // With no UiLogic, nothing past base.Init runs, and the labels and buttons keep their
            // prefab state.
            if (UiLogic != null)
            {
                m_myLogic = (UiMessageBoxWithItemLogic)UiLogic;
                if (m_myLogic != null)
                {
                    // Subscribed here and removed in Release, so bag changes refresh the counts
                    // only while the box is open.
                    m_myLogic.EventUpdateBagInfo += UpdateBagItem;
                    if (m_tispBtn != null)
                    {
                        m_tispBtn.gameObject.SetActive(m_myLogic.m_bIsShow);
                    }
                    if (m_uiLabelTitle != null)
                    {
                        m_uiLabelTitle.text = m_myLogic.TitleStr;
                    }
                    if (m_uiLabelContent != null)
                    {
                        m_uiLabelContent.text = m_myLogic.ContentStr;
                    }
                    if (m_uiLabelCostTitle != null)
                    {
                        m_uiLabelCostTitle.text = m_myLogic.ItemsTitleStr;
                    }

                    if (m_uiLabelBottom != null)
                    {
                        m_uiLabelBottom.text = m_myLogic.BottomStr;
                    }

                    // A null descriptor leaves that button's label as set in the prefab; the right
                    // one is also hidden further down.
                    if (m_myLogic.LeftBtnDesc != null)
                    {
                        m_uiLabelLeftBtn.text = m_myLogic.LeftBtnDesc.strBtnText;
                    }

                    if (m_myLogic.RightBtnDesc != null)
                    {
                        m_uiLabelRightBtn.text = m_myLogic.RightBtnDesc.strBtnText;
                    }

                    if (m_myLogic.Items != null)
                    {
                        // Null entries are skipped, so the panel count can be lower than
                        // Items.Length.
                        for (int i = 0; i < m_myLogic.Items.Length; i++)
                        {
                            ItemNeed item = m_myLogic.Items[i];
                            if (item != null)
                            {
                                // Both item loops add into m_trsCostItems; a failed load or
                                // missing script returns from Init at once, leaving the right
                                // button and layout steps undone.
                                GameObject trs = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_trsCostItems);
                                if (trs == null)
                                {
                                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab Can't Load GameObject!");
                                    return;
                                }
                                UiCommonSmallItemPanel ss = trs.GetComponent<UiCommonSmallItemPanel>();
                                if (ss == null)
                                {
                                    UiLogic.RemovePanel(trs);
                                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab Can't Load <UiCommonSmallItemPanel> Script!");
                                    return;
                                }

                                ss.UiLogic = m_myLogic;
                                // The last flag, bIsShowHave, decides whether the panel also shows
                                // how many the bag holds.
                                ss.SetData(item.aItemData, item.nNumber, false, item.bIsShowHave);
                                ss.AddClickEvent(m_myLogic.MoudlePlay, m_myLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.WINDOW_LEVEL_1);
                                m_ltItemPanels.Add(ss);
                            }
                        }
                        // Called after the loop rather than per item, so the table lays out all
                        // the new panels in one pass.
                        m_uiTableCostItems.Reposition();
                    }

                    // Display entries are appended after the needed items, and UpdateBagItem later
                    // reads nNeed from these entries only.
                    if (m_myLogic.ArrItemDisplay != null)
                    {
                        for (int i = 0; i < m_myLogic.ArrItemDisplay.Length; i++)
                        {
                            UiMessageBoxWithItemLogic.ItemDisplayInfo item = m_myLogic.ArrItemDisplay[i];
                            if (item != null)
                            {
                                GameObject trs = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_trsCostItems);
                                if (trs == null)
                                {
                                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab Can't Load GameObject!");
                                    return;
                                }
                                UiCommonSmallItemPanel ss = trs.GetComponent<UiCommonSmallItemPanel>();
                                if (ss == null)
                                {
                                    UiLogic.RemovePanel(trs);
                                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab Can't Load <UiCommonSmallItemPanel> Script!");
                                    return;
                                }

                                ss.UiLogic = m_myLogic;
                                // Takes the whole ItemDisplayInfo instead of the separate fields
                                // the needed-item loop passes.
                                ss.SetData(item);
                                // Unlike the needed-item loop, which passes false in this
                                // position, display items pass the logic's BShowObtain.
                                ss.AddClickEvent(m_myLogic.MoudlePlay, m_myLogic, null, m_myLogic.BShowObtain, BomberUiLogicBase.E_UIWindow_Level.WINDOW_LEVEL_1);
                                m_ltItemPanels.Add(ss);
                            }
                        }
                        m_uiTableCostItems.Reposition();
                    }

                    // The right button is shown only when RightBtnDesc is set, then the button
                    // table lays out again.
                    CommonDesigner.SetObjectVisable(m_objRightBtn, m_myLogic.RightBtnDesc != null);
                    if (m_aBtnTable != null)
                    {
                        m_aBtnTable.repositionNow = true;
                    }
                }
            }
        }

        /// <summary>
        /// The back action closes the box only when BIsBlackCloss is set; otherwise it is ignored.
        /// </summary>
        protected override void ClickMyBack(GameObject go)
        {
            if (m_myLogic.BIsBlackCloss)
            {
                base.ClickMyBack(go);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // m_DownTime in the logic is in seconds; above zero shows the countdown label,
            // otherwise it stays hidden.
            if (m_myLogic.m_DownTime > 0)
            {
                if (m_DownTime != null)
                {
                    m_DownTime.gameObject.SetActive(true);
                    // Shows the starting value as stored, through text id 90160778 with the
                    // seconds as its argument; Update later formats the same text with the value
                    // cast to int.
                    m_DownTime.text = CTools.GetTextByStrID(90160778, new object[] { m_myLogic.m_DownTime });
                }
            }
            else
            {
                if (null != m_DownTime)
                {
                    m_DownTime.gameObject.SetActive(false);
                }
            }

            if (null != m_myLogic)
            {
                // The red background's visibility is set from the logic on every ShowFinished,
                // independent of the countdown.
                ToolsForUI.FastSetActive(m_objRedBg, m_myLogic.ShowRedBg);
            }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        void Update()
        {
            // The countdown is kept on the logic, not here, so it continues from the logic's
            // value; e.g. 3 seconds at a deltaTime of 0.02 reaches zero after about 150 frames.
            if (m_myLogic != null && m_myLogic.m_DownTime > 0)
            {
                m_myLogic.m_DownTime -= Time.deltaTime;
                if (null == m_myLogic)
                {
                    return;
                }

                if (m_DownTime != null)
                {
                    // Cast truncates, so 2.7 seconds left shows 2.
                    m_DownTime.text = CTools.GetTextByStrID(90160778, new object[] { (int)m_myLogic.m_DownTime });
                }

                // With no left descriptor or callback, the label is still hidden but the click
                // does nothing.
                if (m_myLogic.m_DownTime <= 0)
                {
                    if (null != m_DownTime)
                    {
                        m_DownTime.gameObject.SetActive(false);
                    }

                    // Reached on the one frame the value crosses zero; later frames skip the block
                    // because m_DownTime is no longer above zero.
                    LeftBtnClick();
                }
            }
        }

        /// <summary>
        /// Refreshes the count of every panel showing nItemId, using nNeed from the matching
        /// ArrItemDisplay entry; if there is no entry, nothing changes.
        /// </summary>
        void UpdateBagItem(int nItemId)
        {
            // After Release clears m_myLogic, a late bag event returns here with no effect.
            if (null == m_myLogic)
            {
                return;
            }

            if (m_ltItemPanels != null)
            {
                UiMessageBoxWithItemLogic.ItemDisplayInfo itemDisplayInfo = null;
                if (m_myLogic.ArrItemDisplay != null)
                {
                    for (int i = 0; i < m_myLogic.ArrItemDisplay.Length; i++)
                    {
                        // When several entries share the id, the last one wins.
                        if (m_myLogic.ArrItemDisplay[i].aItem != null && m_myLogic.ArrItemDisplay[i].aItem.iId == nItemId)
                        {
                            itemDisplayInfo = m_myLogic.ArrItemDisplay[i];
                        }
                    }
                }
                // Every panel showing the item is updated, so the same id from both loops
                // refreshes all its panels with the single nNeed found above.
                for (int i = 0; i < m_ltItemPanels.Count; i++)
                {
                    // Panels are matched by their ItemData id; one with no ItemData is never
                    // refreshed.
                    if (m_ltItemPanels[i].ItemData != null && m_ltItemPanels[i].ItemData.iId == nItemId && itemDisplayInfo != null)
                    {
                        m_ltItemPanels[i].SetItemCount(m_myLogic.MoudlePlay, nItemId, itemDisplayInfo.nNeed);
                    }
                }
            }
        }

        public override void Release()
        {
            //移除使用过的物品
            if (m_ltItemPanels != null)
            {
                // Each panel is released before its GameObject is removed through UiLogic.
                for (int i = 0; i < m_ltItemPanels.Count; i++)
                {
                    UiCommonSmallItemPanel panel = m_ltItemPanels[i];
                    if (panel != null)
                    {
                        panel.Release();
                        // Panels are removed through the logic that added them, then the list is
                        // cleared so a second Release does nothing.
                        UiLogic.RemovePanel(panel.gameObject);
                    }
                }
                m_ltItemPanels.Clear();
            }

            if (m_myLogic != null)
            {
                // Unsubscribed before m_myLogic is cleared, since afterwards the designer no
                // longer holds the logic to remove the handler from.
                m_myLogic.EventUpdateBagInfo -= UpdateBagItem;
            }
            // Cleared so that LeftBtnClick, RightBtnClick, Update and UpdateBagItem do nothing
            // after Release.
            m_myLogic = null;
            base.Release();
        }


        /// <summary>
        /// Reached both from the left button and from the countdown in Update; it does nothing when
        /// the logic, its LeftBtnDesc or that descriptor's EventCallback is null.
        /// </summary>
        [BomberUiMethodEditor()]
        public void LeftBtnClick()
        {
            if (m_myLogic != null && m_myLogic.LeftBtnDesc != null)
            {
                if (m_myLogic.LeftBtnDesc.EventCallback != null)
                {
                    m_myLogic.LeftBtnDesc.EventCallback();
                }
            }
        }

        /// <summary>
        /// It does nothing when the logic, its RightBtnDesc or that descriptor's EventCallback is
        /// null; with no RightBtnDesc the button is also hidden in Init.
        /// </summary>
        [BomberUiMethodEditor()]
        public void RightBtnClick()
        {
            if (m_myLogic != null && m_myLogic.RightBtnDesc != null)
            {
                if (m_myLogic.RightBtnDesc.EventCallback != null)
                {
                    m_myLogic.RightBtnDesc.EventCallback();
                }
            }
        }

        /// <summary>
        /// Hands the request to the logic's OpenTispWindow, which decides what the tips window
        /// shows.
        /// </summary>
        [BomberUiMethodEditor()]
        void PromptWindow()
        {
            m_myLogic.OpenTispWindow();
        }
    }
}
