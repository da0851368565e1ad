/*
 * Lets the player fill the wheel slots of each selectable reward type. SetData builds one type
 * toggle per CSelectWheelSelectType and selects the first. OnSelectType makes a type current,
 * points the virtualized reward list at that type's ltSelectItems, and refreshes the toggles, the
 * list and the description. Clicking a reward goes through OnSelectedItem, which either empties
 * the slot that holds the item or puts the item into the first empty slot of the current type,
 * then reports that slot through EventOnSelectItem. The sure button only raises EventOnClickSure.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSelfSelectWheelSelectPanel : NGUIPanelBase
    {
        /// <summary>
        /// Raised with the slot whose aItemInfoShow was just set, or just cleared to null.
        /// </summary>
        public Action<CSelectWheelRollItemInfo> EventOnSelectItem;

        public Action EventOnClickSure;

        public Action<CSelectWheelSelectType> EventOnSelectType;

        public override void Init()
        {
            base.Init();
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.OnSetUpObj);
            }
            ToolsForUI.AddClickEvent(this.m_objSure, new UIEventListener.VoidDelegate(this.OnClickSure));
        }

        public override void Release()
        {
            // The events are set to null so that the owner's handlers are no longer invoked after
            // release.
            this.m_ltItems = null;
            this.m_curSelectType = null;
            this.EventOnSelectItem = null;
            this.EventOnClickSure = null;
            this.EventOnSelectType = null;
            ToolsForUI.ClearPanelList<UiSelfSelectWheelSelectTypePanel>(ref this.m_ltTypeToggle, this.UiLogic);
            if (this.m_ListControl != null)
            {
                this.m_ListControl.EventSetupObj = null;
                this.m_ListControl.Release(this.UiLogic);
            }
            base.Release();
        }

        public void SetData(List<CSelectWheelSelectType> ltSelectTypes)
        {
            if (ltSelectTypes == null)
            {
                return;
            }
            // Cleared so the OnSelectType call at the end is not skipped by its same-type check
            // when the first type was already current.
            this.m_curSelectType = null;
            if (this.m_UITable != null)
            {
                // Requests ltSelectTypes.Count panels from the toggle prefab; the callback
                // initializes each panel, routes its click to OnSelectType and binds the type at
                // the same index.
                ToolsForUI.AddPanelList<UiSelfSelectWheelSelectTypePanel>(ref this.m_ltTypeToggle, this.UiLogic, ltSelectTypes.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/CustomizeWheelWindow_RewardToggleModel.prefab", this.m_UITable.transform, delegate(UiSelfSelectWheelSelectTypePanel aPanel, int nIndex)
                {
                    if (aPanel != null)
                    {
                        aPanel.UiLogic = this.UiLogic;
                        aPanel.Init();
                        aPanel.EventOnClickType = new Action<CSelectWheelSelectType>(this.OnSelectType);
                        aPanel.SetData(ltSelectTypes[nIndex]);
                    }
                });
                // Lays out the new toggles in the table before the scroll view is reset to its
                // start.
                this.m_UITable.Reposition();
            }
            if (this.m_UIScrollView != null)
            {
                this.m_UIScrollView.ResetPosition();
            }
            this.RefreshToggleSet();
            this.RefreshDesLabel();
            if (this.m_ltTypeToggle != null && this.m_ltTypeToggle.Count > 0)
            {
                // Selecting the first type makes the list and the description show it. With no
                // types, nothing is selected and m_ltItems keeps its previous value.
                this.OnSelectType(this.m_ltTypeToggle[0].TypeInfo);
            }
        }

        /// <summary>
        /// The comparison is by reference, so a toggle is on only for the panel holding the very
        /// object that is current.
        /// </summary>
        private void RefreshToggleSet()
        {
            if (this.m_curSelectType != null && this.m_ltTypeToggle != null)
            {
                for (int i = 0; i < this.m_ltTypeToggle.Count; i++)
                {
                    this.m_ltTypeToggle[i].SetToggle(this.m_ltTypeToggle[i].TypeInfo == this.m_curSelectType);
                }
            }
        }

        private void RefreshSelectItemList()
        {
            if (this.m_ListControl != null && this.m_ltItems != null)
            {
                this.m_ListControl.RefreshCellCount(this.m_ltItems.Count, true, true);
            }
        }

        /// <summary>
        /// Counts the filled slots (non-null aItemInfoShow) against all slots. For example, 2 of 5
        /// slots filled passes the arguments 2 and 5 to text id 90176441.
        /// </summary>
        private void RefreshDesLabel()
        {
            if (this.m_curSelectType != null && this.m_uiDesLabel != null)
            {
                int count = this.m_curSelectType.ltCurTypeRollItems.Count;
                int num = 0;
                for (int i = 0; i < count; i++)
                {
                    if (this.m_curSelectType.ltCurTypeRollItems[i].aItemInfoShow != null)
                    {
                        num++;
                    }
                }
                this.m_uiDesLabel.text = CTools.GetTextByStrID(90176441, new object[]
                {
                    num,
                    count
                });
            }
        }

        /// <summary>
        /// A reward cell shows as checked when some slot of the current type holds an item with the
        /// same nItemDataID and nNumber. nIndex is stored on the panel so OnSelectedItem can find
        /// the ItemNeed again. m_curSelectType must be set, which OnSelectType guarantees before
        /// the list is refreshed.
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject gameObject;
            if (this.m_ListControl.CellQueue.Count > 0)
            {
                gameObject = this.m_ListControl.CellQueue.Dequeue();
            }
            else
            {
                gameObject = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/CustomizeWheelWindow_RewardItemModel.prefab", this.m_ListControl.transform);
            }
            if (gameObject == null)
            {
                return null;
            }
            UiItemCommonPanel uiItemCommonPanel = gameObject.GetComponent<UiItemCommonPanel>();
            if (uiItemCommonPanel == null)
            {
                this.UiLogic.RemovePanel(gameObject);
                return null;
            }
            ItemNeed itemInfo = this.m_ltItems[nIndex];
            uiItemCommonPanel.UiLogic = this.UiLogic;
            uiItemCommonPanel.Init();
            int num = this.m_curSelectType.ltCurTypeRollItems.FindIndex((CSelectWheelRollItemInfo p) => p.aItemInfoShow != null && itemInfo.nItemDataID == p.aItemInfoShow.nItemDataID && itemInfo.nNumber == p.aItemInfoShow.nNumber);
            uiItemCommonPanel.Setup(itemInfo.aItemData, itemInfo.nNumber, num >= 0, true);
            uiItemCommonPanel.nIndex = nIndex;
            uiItemCommonPanel.EventOnSelected = new UiItemCommonPanel.DelegateOnSelected(this.OnSelectedItem);
            return gameObject;
        }

        /// <summary>
        /// Example with slots [A, empty, B, empty]: clicking B empties slot 2, and clicking C fills
        /// slot 1. If every slot is full and the item is in none of them, no slot changes, the
        /// cell's toggle is reset to off and notice 90176460 is shown.
        /// </summary>
        private void OnSelectedItem(UiItemCommonPanel panel)
        {
            if (panel != null && panel.nIndex < this.m_ltItems.Count)
            {
                CSelectWheelRollItemInfo cselectWheelRollItemInfo = null;
                ItemNeed aItem = this.m_ltItems[panel.nIndex];
                bool flag = false;
                int num = -1;
                for (int i = 0; i < this.m_curSelectType.ltCurTypeRollItems.Count; i++)
                {
                    ItemNeed aItemInfoShow = this.m_curSelectType.ltCurTypeRollItems[i].aItemInfoShow;
                    // Only the first empty slot is remembered; a match found later still takes
                    // priority over it.
                    if (num < 0 && aItemInfoShow == null)
                    {
                        num = i;
                    }
                    if (aItemInfoShow != null && aItemInfoShow.nItemDataID == aItem.nItemDataID && aItemInfoShow.nNumber == aItem.nNumber)
                    {
                        flag = true;
                        cselectWheelRollItemInfo = this.m_curSelectType.ltCurTypeRollItems[i];
                        // Clicking an item that already sits in a slot removes it from that slot.
                        cselectWheelRollItemInfo.aItemInfoShow = null;
                        break;
                    }
                }
                if (!flag && num >= 0)
                {
                    cselectWheelRollItemInfo = this.m_curSelectType.ltCurTypeRollItems[num];
                    cselectWheelRollItemInfo.aItemInfoShow = aItem;
                }
                if (cselectWheelRollItemInfo != null)
                {
                    this.RefreshDesLabel();
                    if (this.EventOnSelectItem != null)
                    {
                        this.EventOnSelectItem(cselectWheelRollItemInfo);
                    }
                }
                else if (panel.uiToggle != null)
                {
                    panel.uiToggle.Set(false);
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90176460, 0);
                }
            }
        }

        private void OnSelectType(CSelectWheelSelectType typeInfo)
        {
            // Picking the type that is already current does nothing, so the refreshes and
            // EventOnSelectType do not run twice.
            if (this.m_curSelectType == typeInfo)
            {
                return;
            }
            this.m_curSelectType = typeInfo;
            // m_ltItems refers to the type's own list, so the list control's indices map straight
            // onto ltSelectItems.
            this.m_ltItems = this.m_curSelectType.ltSelectItems;
            this.RefreshToggleSet();
            this.RefreshSelectItemList();
            this.RefreshDesLabel();
            if (this.EventOnSelectType != null)
            {
                this.EventOnSelectType(this.m_curSelectType);
            }
        }

        private void OnClickSure(GameObject go)
        {
            if (this.EventOnClickSure != null)
            {
                this.EventOnClickSure();
            }
        }

        [SerializeField]
        [Header("类型Table")]
        private UITable m_UITable;

        [SerializeField]
        [Header("类型ScrollView")]
        private UIScrollView m_UIScrollView;

        [SerializeField]
        [Header("描述")]
        private UILabel m_uiDesLabel;

        [SerializeField]
        [Header("奖励ListControl")]
        private RENLABEXListControl m_ListControl;

        [SerializeField]
        [Header("确定选择按键")]
        private GameObject m_objSure;

        [SerializeField]
        [Header("出现展示动画")]
        private TweenPosition refreshTween;

        /// <summary>
        /// Rewards of the current type, indexed by the list control's cell index.
        /// </summary>
        private List<ItemNeed> m_ltItems;

        private CSelectWheelSelectType m_curSelectType;

        private List<UiSelfSelectWheelSelectTypePanel> m_ltTypeToggle;
    }
}
