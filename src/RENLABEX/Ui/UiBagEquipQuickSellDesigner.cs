/*
 * Runs the bag quick-sell window. Init binds the close, auto-sell-setting and sell buttons and
 * each quality toggle, and it hooks OnSetupCell into the list control. When the window is shown,
 * the gray and green toggles are switched on and the others off. The toggle handler then collects
 * the checked qualities, asks the logic for the matching items, sizes the grid and updates the
 * price label. Cells read their data by index from the logic's sellable list, and empty cells pad
 * the grid to full rows. Selling asks for confirmation when the logic reports purple equipment,
 * then sells and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiBagEquipQuickSellDesigner : NGUIDesignerBase
    {
        [Serializable]
        public class SettingQualityType
        {
            /// <summary>
            /// Quality this toggle stands for; when the toggle is checked, this quality is added to
            /// the sell filter.
            /// </summary>
            public E_Quality m_uiQuality;
            public UIToggle m_aQualityToggle;
        }

        #region 列表控件－－－
        /// <summary>
        /// Together with the row count this sets the minimum grid: with 9 columns and 3 rows, at
        /// least 27 cells are shown.
        /// </summary>
        [SerializeField]
        [Tooltip("列（一行几个）")]
        private int m_aColumns = 9;
        [SerializeField]
        [Tooltip("行")]
        private int m_aLineCounts = 3;
        #endregion
        #region 三个button--
        [SerializeField]
        [Tooltip("关闭按钮")]
        public GameObject m_uiCloseBtn;
        #endregion

        [SerializeField]
        [Tooltip("scrollview")]
        public UIScrollView m_uiScrollView;
        [SerializeField]
        [Tooltip("ListControl")]
        public RENLABEXListControl m_aListControl;
        [SerializeField]
        [Tooltip("自动出售设置按钮")]
        public GameObject m_uiAutoSellSetter;

        [SerializeField]
        [Tooltip("确定出售按钮")]
        public GameObject m_uiEnterSell;
        [SerializeField]
        [Tooltip("可出售价钱")]
        public UILabel m_aMoneyLabel;

        [SerializeField]
        [Tooltip("四种品质的toggle")]
        public SettingQualityType[] m_arrQualityToggle;

        private UiBagQuickSellLogic m_uiLogic;
        private UiMessageBoxLogic m_aMessageBoxLogic;
        private CItemBaseCell[] _EquipItem;

        #region 初始化界面
        public override void Init()
        {
            // The cast requires a quick-sell logic; any other logic type throws here.
            m_uiLogic = (UiBagQuickSellLogic)UiLogic;

            ///关闭，设置
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_uiAutoSellSetter, OnClickAutoSellSettingBtn);
            ToolsForUI.AddClickEvent(m_uiEnterSell, OnClickSellBtn);

            ///四个品质的toggle
            if (m_arrQualityToggle != null)
            {
                for (int i = 0; i < m_arrQualityToggle.Length; i++)
                {
                    if (m_arrQualityToggle[i].m_aQualityToggle != null)
                    {
                        // A click on any toggle reruns the whole filter rather than handling only
                        // its own quality.
                        ToolsForUI.AddClickEvent(m_arrQualityToggle[i].m_aQualityToggle.gameObject, OnSelectQualityToggle);
                    }
                }
            }

            if (m_aListControl != null)
            {
                m_aListControl.EventSetupObj = OnSetupCell;
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            // Default selection: gray and green are checked, and every other quality starts
            // unchecked.
            for (int i = 0; i < m_arrQualityToggle.Length; i++)
            {
                if (m_arrQualityToggle[i].m_uiQuality == E_Quality.GRAY || m_arrQualityToggle[i].m_uiQuality == E_Quality.E_Quality_Green)
                {
                    m_arrQualityToggle[i].m_aQualityToggle.Set(true);
                }
                else
                {
                    m_arrQualityToggle[i].m_aQualityToggle.Set(false);
                }
            }
            // The handler ignores its argument, so passing null applies the default filter
            // straight away.
            OnSelectQualityToggle(null);
            base.ShowFinished();
        }

        private void OnSelectQualityToggle(GameObject go)
        {
            // The filter is rebuilt from scratch on every click, in array order rather than click
            // order. With nothing checked, an empty list is passed on.
            List<E_Quality> sellQualityKind = new List<E_Quality>();

            for (int i = 0; i < m_arrQualityToggle.Length; i++)
            {
                if (m_arrQualityToggle[i] != null)
			    {
                    if (m_arrQualityToggle[i].m_aQualityToggle != null && m_arrQualityToggle[i].m_aQualityToggle.value)
                    {
                        sellQualityKind.Add(m_arrQualityToggle[i].m_uiQuality);
                    }
			    }
            }

            SetupItems(sellQualityKind);
            SetSellMoney();
        }

        private void OnClickSellBtn(GameObject go)
        {
            // Purple equipment triggers a two-button confirmation. One button's callback only
            // closes the box, and the other's is SendSellMsg. Without purple equipment the sale
            // goes through directly.
            if (m_uiLogic.IsContainPurpleEquip())
            {
                // The box is created on demand and set to null when it is closed, so each
                // confirmation uses a fresh box.
                if (m_aMessageBoxLogic == null)
                {
                    m_aMessageBoxLogic = new UiMessageBoxLogic();
                }

                string text_8 = CTools.GetTextByStrID(90094427);///放弃
                m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90094426),text_8, CTools.GetTextByStrID(90094429), CTools.GetTextByStrID(90094428), OnCloseMessageBox, SendSellMsg, true, false);
            }
            else
            {
                SendSellMsg();
            }
        }

        private void SendSellMsg()
        {  
            // Order is sell, close any confirmation box, then close the window. Without a logic
            // nothing happens, including the close.
            if (m_uiLogic == null)
            {
                return;
            }
            m_uiLogic.EnterSellEquipItems();
            OnCloseMessageBox();
            m_uiLogic.Close();
        }

        private void OnClickAutoSellSettingBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.Master.LogicSetting.Open(UiSettingLogic.E_SettingType.Type_AutoSell);
        }

        private void OnClickCloseBtn(GameObject go)
        {
            m_uiLogic.Close();
        }

        private void SetupItems(List<E_Quality> sellQuality)
        {
            if (m_uiLogic == null)
            {
                return;
            }

            if (m_aListControl == null)
            {
                return;
            }

            // The returned list is used only for its count. Cell contents are read by index from
            // GetAllCanSellitems in OnSetupCell.
            List<CItemBaseCell> itemsCells = m_uiLogic.GetAllSellItemsByQuality(sellQuality);
            if (itemsCells != null)
            {
                int itemCount = GetCanSellItemCount(itemsCells);
                if (m_aListControl != null)
                {
                    // Sets the padded count, rebuilds the cells and resets the scroll position, so
                    // a shorter result is not shown from an old offset.
                    m_aListControl.RefreshCellCount(itemCount);
                    m_aListControl.Refresh(true);
                    if(m_uiScrollView!=null)
                    {
                        m_uiScrollView.ResetPosition();
                    }
                }
            }
        }

        ///创建格子
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject goGrid = null;
            if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
            {
                goGrid = m_aListControl.CellQueue.Dequeue();
            }

            if (goGrid == null)
            {
                goGrid = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", m_aListControl.transform);
            }

            if (goGrid != null)
            {
                UiItemCommonPanel item = goGrid.GetComponent<UiItemCommonPanel>();
                if (item == null)
                {
                    UiLogic.RemovePanel(goGrid); return null;
                }

                item.UiLogic = UiLogic;
                item.Init();
                // Padding indices beyond the sellable list are set up with null data.
                item.Setup(m_uiLogic.GetAllCanSellitems().Count>nIndex?m_uiLogic.GetAllCanSellitems()[nIndex]:null,false,true,true);
                item.nIndex = nIndex;
                item.EventOnSelected = OnSelectedlItem;
            }
            return goGrid;
        }

        /// <summary>
        /// Opens the detail dialog for the clicked cell's data. After Release the logic reference
        /// is null, so clicks are ignored.
        /// </summary>
        private void OnSelectedlItem(UiItemCommonPanel panel)
        {
            if(m_uiLogic!=null)
            {
                m_uiLogic.OpenDetialDialog(panel.ModelData);
            }
        }

        public void SetSellMoney()
        {
            if (m_aMoneyLabel != null)
            {
                // Called after SetupItems in the toggle handler, so the label is refreshed each
                // time the filter changes.
                m_aMoneyLabel.text = m_uiLogic.GetAllsellMoney().ToString();
            }        
        }

        ///设置显示的个数
        public int GetCanSellItemCount(List<CItemBaseCell> itemsCells)
        {
            // Pads the count to whole rows. Fewer than columns times rows gives exactly that
            // product: 5 items on a 9 by 3 grid give 27. Otherwise the count rounds up to a
            // multiple of the column count: 30 items leave 30 % 9 = 3, and adding 6 gives 36; 36
            // items stay at 36.
            int itemCount = itemsCells.Count;
            if(itemCount < (m_aColumns*m_aLineCounts))
            {
                itemCount = m_aColumns *m_aLineCounts;
            }
            else
            {
                int lineRest = itemCount % m_aColumns;
                if(lineRest>0)
                {
                    int addValue = m_aColumns - lineRest;
                    itemCount += addValue;
                }
            }
            return itemCount;
        }

        private void OnCloseMessageBox()
        {
            if (m_aMessageBoxLogic != null)
            {
                m_aMessageBoxLogic.Close();
                m_aMessageBoxLogic = null;
            }
        }

        /// <summary>
        /// The logic and message box references are dropped before the cells are released.
        /// OnReleasePanel uses the base UiLogic, not the cleared m_uiLogic.
        /// </summary>
        public override void Release()
        {
            m_uiLogic = null;
            m_aMessageBoxLogic = null;
            if (m_aListControl != null)
            {
                m_aListControl.Release(OnReleasePanel);
            }
            base.Release();
        }

        void OnReleasePanel(GameObject aObj)
        {
            UiItemCommonPanel item = aObj.GetComponent<UiItemCommonPanel>();
            if(item!=null)
            {
				item.Release();
            }
            UiLogic.RemovePanel(aObj);
        }
        #endregion
    }
}
