/*
 * Shows the soul combine window. Init subscribes RefreshUI to the logic's EventRefreshUi and binds
 * the close button, so the window fills when the logic raises that event rather than in
 * ShowFinished. RefreshUI sets the title from the first entry, builds one item panel per entry of
 * PetSoulSpriteList through OnSetupOneItem, and then lays out the table. Release unsubscribes and
 * clears the panels through OnItemRelease.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    //战魂合成界面ui
    public class UiPetWarSoulCombineDesigner : NGUIDesignerBase
    {
        #region 属性

        [SerializeField]
        [Tooltip("标题")]
        private UILabel m_uiTitleText;
        [SerializeField]
        [Tooltip("滑动条")]
        private UIScrollView m_uiScrollview;
        [SerializeField]
        [Tooltip("内容的挂点")]
        private UITable m_uiTable;
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiClose;

        UiPetWarSoulCombineLogic m_uiLogic = null;

        List<UiPetWarSoulCombinePropPanel> m_propList = new List<UiPetWarSoulCombinePropPanel>();
        #endregion

        #region 方法
        public override void Init()
        {
            m_uiLogic = UiLogic as UiPetWarSoulCombineLogic;
            if (m_uiLogic == null)
                return;

            // 回调
            m_uiLogic.EventRefreshUi += RefreshUI;

            ToolsForUI.AddClickEvent(m_uiClose, Close);
            base.Init();

        }
        /// <summary>
        /// Unsubscribing here pairs with the subscription in Init, so a released window stops
        /// receiving refresh calls.
        /// </summary>
        public override void Release()
        {
            // 回调
            m_uiLogic.EventRefreshUi -= RefreshUI;

            // 战魂列表
            ToolsForUI.ClearPanelList(ref m_propList, UiLogic, OnItemRelease);
            base.Release();
        }

        public override void ShowFinished()
        {
            if (m_uiLogic == null)
                return;

            base.ShowFinished();
        }

        public void RefreshUI()
        {

            // An empty list leaves the title with its previous text. The first entry's pet quality
            // formats its contact pet name.
            if(m_uiLogic.PetSoulSpriteList.Count > 0)
            {
                m_uiTitleText.text = TxtData.GetItemNameFormatedByQuality(m_uiLogic.PetSoulSpriteList[0].PetTempLate.nPetQuality, m_uiLogic.PetSoulSpriteList[0].ContactPetName);

            }

            if (m_uiTable != null)
            {
                // 战魂列表
                ToolsForUI.AddPanelList(ref m_propList, UiLogic, m_uiLogic.PetSoulSpriteList.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostSynthesisWindow_GhostModel.prefab",
                        m_uiTable.transform, OnSetupOneItem);

                // The table is repositioned before the scroll view is reset, so the reset measures
                // the new layout.
                m_uiTable.Reposition();
                m_uiScrollview.ResetPosition();
            }
        }


        // 列表item创建
        void OnSetupOneItem(UiPetWarSoulCombinePropPanel m_panel, int index)
        {
            // UiLogic is assigned before Init and before the entry is set up, matching the order
            // used for other list items.
            if (m_panel != null)
            {
                m_panel.UiLogic = UiLogic;
                m_panel.Init();

                m_panel.SetupItemInfo(m_uiLogic.PetSoulSpriteList[index], m_uiLogic.MoudlePlay);
            }
        }

        //清理panel
        void OnItemRelease(UiPetWarSoulCombinePropPanel m_panel, int index)
        {
            if (m_panel != null)
            {
                m_panel.Release();
            }
        }

        #endregion
    }
}
