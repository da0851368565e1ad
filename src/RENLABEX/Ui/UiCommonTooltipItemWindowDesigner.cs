/*
 * Fills a two-button confirm tooltip from its logic object with title texts, button labels and a
 * row of small item panels listing the costs. Init casts UiLogic, builds one panel per entry in
 * m_ItemBases and attaches the click handlers. Each button runs the matching callback from the
 * logic, if one is set, and then releases the window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiCommonTooltipItemWindowDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("功能标题")]
        public UILabel m_uiTitle;
        [SerializeField][Tooltip("内容标题")]
        public UILabel m_uiTitleNotice;
        [SerializeField][Tooltip("消耗")]
        public UILabel m_uiExpendTitle;
        [SerializeField][Tooltip("消耗内容挂点")]
        public UITable m_uiExpendItem;
        [SerializeField][Tooltip("左边按钮内容")]
        public UILabel m_uiLeftButtonlabel;
        [SerializeField][Tooltip("右边按钮内容")]
        public UILabel m_uiRightButtonlabel;
        [SerializeField][Tooltip("左边按钮")]
        public UIButton m_uiButtonLeft;
        [SerializeField][Tooltip("右边按钮")]
        public UIButton m_uiButtonRight;
        
        /// <summary>
        /// Panel list filled by ToolsForUI.AddPanelList.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltRewards;
        UiCommonTooltipItemWindowLogic m_Logic;
        
        // Use this for initialization
        public override void Init()
        {
            base.Init();

            m_Logic = UiLogic as UiCommonTooltipItemWindowLogic;
            // With no item array, no panels are created and the cost row stays empty.
            if (m_Logic.m_ItemBases != null)
            {
                // The panel count comes from the array length. Each created panel is placed under
                // the m_uiExpendItem table and handed back to OnSetupOneItem with its index.
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_ltRewards, m_Logic, m_Logic.m_ItemBases.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiExpendItem.transform, OnSetupOneItem);
            }


            // Each label is optional; a missing widget leaves its text unset.
            if(m_uiTitle != null){
                m_uiTitle.text = m_Logic.m_sTitle;
            }

            if(m_uiTitleNotice != null){
                m_uiTitleNotice.text = m_Logic.m_sTitleNotice;
            }

            if(m_uiExpendTitle != null){
                m_uiExpendTitle.text = m_Logic.m_sExpendTitle;
            }

            if(m_uiLeftButtonlabel != null){
                m_uiLeftButtonlabel.text = m_Logic.m_sLeftButtonlabel;
            }

            if(m_uiRightButtonlabel != null){
                m_uiRightButtonlabel.text = m_Logic.m_sRightButtonlabel;
            }

            // Clicks go through NGUI's EventDelegate list, so these handlers take no parameters.
            m_uiButtonLeft.onClick.Add(new EventDelegate(ButtonLeft));
            m_uiButtonRight.onClick.Add(new EventDelegate(ButtonRight));
        }

        void ButtonLeft(){
            // The callback runs first; the window then releases itself whether or not a callback
            // was set.
            if (m_Logic.m_EventLeftButton != null)
            {
                m_Logic.m_EventLeftButton();
            }

            Release();
        }

        void ButtonRight(){
            if (m_Logic.m_EventRightButton != null)
            {
                m_Logic.m_EventRightButton();
            }

            Release();
        }

        /// <summary>
        /// 设置列表项
        /// </summary>
        /// <param name="aPanel">A panel.</param>
        /// <param name="nIndex">N index.</param>
        void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                // nIndex is the position in m_ItemBases, so panel i shows item i and is also given
                // that index.
                aPanel.SetData(m_Logic.m_ItemBases[nIndex], nIndex);
            }
        }
        
        public override void Release()
        {
            // Only base cleanup; no handlers are detached here.
            base.Release();
        }
    }
}
