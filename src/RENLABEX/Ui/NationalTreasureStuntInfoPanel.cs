/*
 * Shows a treasure's chart stunt library as a scrolling list of cards. The designer's Init
 * resolves its UiNationalTreasureStuntInfoLogic, wires the close button and calls LoadStuntUI,
 * which looks up the treasure by TreasureID and creates one UiNationalTreasureStuntInfoItemPanel
 * per stunt ID in arrChartStuntLibrary. Each card is given the same logic object, fetches its
 * stunt data, fills in the name and description, and creates one condition icon per activation
 * condition in its own table. Cards and icons are kept in panel lists that are cleared before each
 * reload and on Release.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 国宝所有特技Item
    /// </summary>
    public class UiNationalTreasureStuntInfoItemPanel : NGUIPanelBase
    {
        #region 字段

        [TooltipAttribute("特技名称"), SerializeField]
        private UILabel m_lblStuntName = null;

        [TooltipAttribute("特技描述"), SerializeField]
        private UILabel m_lblStuntDesc = null;

        [TooltipAttribute("选中节点"), SerializeField]
        private UITable m_iTableStunt = null;

        /// <summary>
        /// Condition icons under this card, cleared at the start of each SetItem that finds stunt
        /// data.
        /// </summary>
        List<UiNationalTreasureChartStuntConditionItemPanel> m_ltStuntConditionItemPanel = null;
        UiNationalTreasureStuntInfoLogic m_iLogic = null;

        #endregion 字段

        #region 继承

        public override void Init()
        {
            base.Init();
            if (null != UiLogic)
            {
                m_iLogic = UiLogic as UiNationalTreasureStuntInfoLogic;
            }
        }

        public override void Release()
        {
            base.Release();

            if (null != m_iLogic)
            {
                m_iLogic = null;
            }
        }

        #endregion 继承

        #region 逻辑

        /// <summary>
        /// 设置Item
        /// </summary>
        public void SetItem(int nStuntID)
        {
            //1. 获取星盘特技数据
            NationalTreasureChartStuntData iStuntData = null;
            // If the stunt ID has no data, the card keeps its prefab labels and any earlier
            // condition icons.
            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartStuntData(out iStuntData, nStuntID))
            {
                return;
            }
            
            //2. 加载特技UI
            if (null != m_lblStuntName)
            {
                m_lblStuntName.text = iStuntData.strActivationEffectName;
            }

            if (null != m_lblStuntDesc)
            {
                m_lblStuntDesc.text = iStuntData.strActivationEffectText;
            }

            if (null != m_iTableStunt)
            {
                ToolsForUI.ClearPanelList(ref m_ltStuntConditionItemPanel, m_iLogic);
                // The count is 0 when there is no condition list, so no icons are added but the
                // table is still repositioned.
                int count = null != iStuntData.ltActivationCondition ? iStuntData.ltActivationCondition.Count : 0;
                if (null != iStuntData.ltActivationCondition && count > 0)
                {
                    ToolsForUI.AddPanelList(ref m_ltStuntConditionItemPanel, m_iLogic, count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel_icon.prefab", m_iTableStunt.transform,
                        delegate(UiNationalTreasureChartStuntConditionItemPanel item, int idx)
                        {
                            // Icons share the card's logic object and are filled from the
                            // condition at their index.
                            item.UiLogic = m_iLogic;
                            item.Init();
                            item.SetItem(iStuntData.ltActivationCondition[idx]);
                        });
                }
                m_iTableStunt.Reposition();
            }
        }
        #endregion 逻辑
    }

    /// <summary>
    /// 星盘各阶的特技详情Panel
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNationalTreasureStuntInfoDesigner : NGUIDesignerBase
    {
        #region 字段

        [TooltipAttribute("关闭按钮"), SerializeField]
        private GameObject m_objClose = null;


        [HeaderAttribute("特技ScrollView"), SerializeField]
        private UIScrollView m_iScrollViewStunt = null;

        [HeaderAttribute("特技Tabel"), SerializeField]
        private UITable m_iTabelStunt = null;

        List<UiNationalTreasureStuntInfoItemPanel> m_ltStuntInfoItemPanel = null;
        UiNationalTreasureStuntInfoLogic m_iLogic = null;

        #endregion 字段

        #region 继承

        /// <summary>
        /// The logic object is resolved before LoadStuntUI, which reads TreasureID and
        /// NationalTreasureLogic through it.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (null != UiLogic)
            {
                m_iLogic = UiLogic as UiNationalTreasureStuntInfoLogic;
            }

            InitStuntUI();
            LoadStuntUI();
        }

        public override void Release()
        {
            base.Release();

            if (null != m_iLogic)
            {
                // Cards are cleared only when the logic object is set, since ClearPanelList is
                // given it.
                ToolsForUI.ClearPanelList(ref m_ltStuntInfoItemPanel, m_iLogic);
                m_iLogic = null;
            }
        }

        #endregion 继承

        #region 逻辑
        private void InitStuntUI()
        {
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
        }

        private void LoadStuntUI()
        {
            //1.根据国宝ID获取对应的星盘特技库ID
            NationalTreasureData iData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(m_iLogic.TreasureID);
            // With no treasure data or no stunt library, the existing list is left as it was.
            if (null == iData || null == iData.arrChartStuntLibrary)
            {
                return;
            }

            //2.加载到ScrollView
            ToolsForUI.ClearPanelList(ref m_ltStuntInfoItemPanel, m_iLogic);
            if (null != m_iTabelStunt)
            {
                // One card per library entry; each card receives the stunt ID at its index.
                ToolsForUI.AddPanelList(ref m_ltStuntInfoItemPanel, m_iLogic, iData.arrChartStuntLibrary.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureChartSkillWindow_Model.prefab", m_iTabelStunt.transform,
                    delegate(UiNationalTreasureStuntInfoItemPanel item, int idx)
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetItem(iData.arrChartStuntLibrary[idx]);
                    });

                m_iTabelStunt.Reposition();

                if (null != m_iScrollViewStunt)
                {
                    // Resetting after Reposition moves the scroll view back to the start of the
                    // new content.
                    m_iScrollViewStunt.ResetPosition();
                }
            }
        }

        #endregion 逻辑

        #region UI事件

        private void OnClickClose(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.Close();
            }
        }

        #endregion
    }
}
