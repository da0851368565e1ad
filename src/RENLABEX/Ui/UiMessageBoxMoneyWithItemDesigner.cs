/*
 * Fills a confirmation dialog from its UiMessageBoxMoneyWithItemLogic: a title looked up by string
 * ID, either a row of item icons or a plain details text, two labelled buttons, and an optional
 * money row. Init uses a soft cast and builds the UI only when the logic has the right type, then
 * calls base Init. Item icons are created from one fixed prefab under the item table, each given
 * its entry's template and count. They are tracked in m_ltObj so a rebuild or Release can clear
 * them through ToolsForUI.ClearObjList. Each button runs its optional callback and then closes the
 * dialog.
 */
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMessageBoxMoneyWithItemDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("窗口名字")]
        private UILabel m_uiTitle;

        [SerializeField]
        [Header("显示物品图标使用")]
        [Tooltip("物品的显示文本")]
        private UILabel m_uiItemDescribe;

        [SerializeField]
        [Tooltip("物品的位置")]
        private UITable m_uiItemTable;

        [SerializeField]
        private GameObject m_uiItemIconGO;

        [SerializeField]
        [Header("不显示物品 显示的文字")]
        private UILabel m_uiDetails;

        [SerializeField]
        [Header("按钮文字和Collider")]
        private UILabel m_uiLeftBtnLabel;

        [SerializeField]
        private UILabel m_uiRightBtnLabel;

        [SerializeField]
        private GameObject m_uiLeftBtnCollider;

        [SerializeField]
        private GameObject m_uiRightBtnCollider;

        [SerializeField]
        [Header("显示金钱的文字文本")]
        [Tooltip("金币行Table")]
        private UITable m_uiMoneyTable;

        [SerializeField]
        [Tooltip("金币前面的文字")]
        private UILabel m_uiMoneyTitleNotice;

        [SerializeField]
        private UISprite m_uiMoneyIcon;

        [SerializeField]
        [Tooltip("金币后面的文字")]
        private UILabel m_uiMoneyNumLabel;

        private UiMessageBoxMoneyWithItemLogic m_iUilogic = null;
        /// <summary>
        /// Item panels created for the current list; they are cleared before each rebuild and on
        /// Release.
        /// </summary>
        private List<GameObject> m_ltObj = null; 
        

        public UiMessageBoxMoneyWithItemDesigner()
        {

        }

        public override void Init()
        {
            // The soft cast gives null for any other logic type, which skips InitUi but still runs
            // base.Init.
            m_iUilogic = UiLogic as UiMessageBoxMoneyWithItemLogic;

            if (m_iUilogic != null)
            {
                InitUi();
            }

            base.Init();
        }

        public void InitUi()
        {
            if (m_uiTitle != null)
            {
                m_uiTitle.text = CTools.GetTextByStrID(m_iUilogic.TipsTitle);
            }

            // A null list picks the details-text layout; an empty array takes the item branch and
            // creates no icons.
            if (m_iUilogic.ItemModelList == null)
            {
                if (m_uiItemDescribe != null) m_uiItemDescribe.gameObject.SetActive(false);
                if (m_uiItemTable != null) m_uiItemTable.gameObject.SetActive(false);
                if (m_uiItemIconGO != null) m_uiItemIconGO.gameObject.SetActive(false);
                if (m_uiDetails != null)
                {
                    m_uiDetails.gameObject.SetActive(true);
                    m_uiDetails.text = m_iUilogic.ShowDetails;
                }
            }
            else
            {
                if (m_uiItemDescribe != null) m_uiItemDescribe.gameObject.SetActive(true);
                if (m_uiItemIconGO != null) m_uiItemIconGO.gameObject.SetActive(true);
                if (m_uiItemTable != null)
                {
                    // Old panels are cleared first so that calling InitUi again does not leave
                    // duplicate icons.
                    ToolsForUI.ClearObjList(ref m_ltObj, m_iUilogic);
                    m_ltObj = new List<GameObject>();
                    m_uiItemTable.gameObject.SetActive(true);
                    GameObject go = null;
                    UiCommonSmallItemPanel uiCommItemPanel = null;
                    string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

                    for (int i = 0;i < m_iUilogic.ItemModelList.Length; ++i)
                    {
                        // One panel per entry, parented to the table; a null result is skipped and
                        // is not tracked.
                        go = m_iUilogic.AddPanelWithPathAndLoacalData(strPath, m_uiItemTable.transform);
                        if (go != null)
                        {
                            uiCommItemPanel = go.GetComponent<UiCommonSmallItemPanel>();
                            if (uiCommItemPanel != null)
                            {
                                uiCommItemPanel.SetData(m_iUilogic.ItemModelList[i].Template, m_iUilogic.ItemModelList[i].ItemNum);
                            }
                            // A panel without UiCommonSmallItemPanel is still tracked so that it
                            // gets cleared later.
                            m_ltObj.Add(go);
                        }
                    }
                }

                if (m_uiDetails != null)
                {
                    m_uiDetails.gameObject.SetActive(false);
                }
            }

            if(m_uiLeftBtnLabel != null)
            {
                m_uiLeftBtnLabel.text = m_iUilogic.LeftBtn.strBtnText;
            }

            if (m_uiRightBtnLabel != null)
            {
                m_uiRightBtnLabel.text = m_iUilogic.RightBtn.strBtnText;
            }

            if (m_uiLeftBtnCollider != null)
            {
                UIEventListener.Get(m_uiLeftBtnCollider).onClick = LeftBtn;
            }

            if (m_uiRightBtnCollider != null)
            {
                UIEventListener.Get(m_uiRightBtnCollider).onClick = RightBtn;
            }

            // A null Money hides the whole money row.
            if (m_iUilogic.Money == null)
            {
                if (m_uiMoneyTable != null)
                {
                    ToolsForUI.FastSetActive(m_uiMoneyTable, false);
                }
            }
            else
            {
                if (m_uiMoneyTable != null)
                {
                    ToolsForUI.FastSetActive(m_uiMoneyTable, true);
                }

                if (m_uiMoneyIcon != null)
                {
                    SetIcon(m_uiMoneyIcon, m_iUilogic.Money.MoneyIconID);
                }

                if (m_uiMoneyNumLabel != null)
                {
                    m_uiMoneyNumLabel.text = m_iUilogic.Money == null ? string.Empty : m_iUilogic.Money.moneyNum.ToString();
                }

                if (m_uiMoneyTitleNotice != null)
                {
                    m_uiMoneyTitleNotice.text = m_iUilogic.Money == null ? string.Empty : m_iUilogic.Money.TextBeforeIconText;
                }

                if(m_uiMoneyTable != null)
                {
                    // The table is repositioned after the icon and texts are set, so the layout
                    // uses the final label sizes.
                    m_uiMoneyTable.Reposition();
                }
            }
        }

        private void RightBtn(GameObject go)
        {
            if(m_iUilogic != null)
            {
                if(m_iUilogic.RightBtn.EventCallback != null)
                {
                    // The callback runs before Close, so it runs while the dialog is still open.
                    m_iUilogic.RightBtn.EventCallback();
                }
            }

            m_iUilogic.Close();
        }

        private void LeftBtn(GameObject go)
        {
            if (m_iUilogic != null)
            {
                if (m_iUilogic.LeftBtn.EventCallback != null)
                {
                    m_iUilogic.LeftBtn.EventCallback();
                }
            }
            m_iUilogic.Close();
        }

        public override void Release()
        {
            // Created item panels are cleared before the base release runs.
            ToolsForUI.ClearObjList(ref m_ltObj, m_iUilogic);
            base.Release();
        }
    }
}
