/*
 * Fills a suit detail window from the logic's collect info: a description label and one property
 * row for each non-null reward in the template's reward list. A row is marked finished when its
 * reward index is within the finished count. ShowFinished builds the rows and wires the close
 * button only when UiLogic is a UiAntiqueCollectSuitLogic. Release passes the row list to
 * ToolsForUI.ClearPanelList.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 套系展示详情
    /// </summary>
    public class UiAntiqueCollectSuitDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("套装描述")] UILabel m_uiCollectSuitDepict;
        [SerializeField, Tooltip("整体的Table刷新")] UITable m_uiAllTable;
        [SerializeField, Tooltip("整体的ScrollView刷新")] UIScrollView m_uiAllScrollView;
        [SerializeField, Tooltip("套装属性的挂点")] UITable m_uiSuitProperty;
        [SerializeField, Tooltip("关闭按钮")] GameObject m_uiColse;

        UiAntiqueCollectSuitLogic m_iUiLogic = null;
        List<UiAntiqueCollectSuitPropertyPanel> m_ltAntiqqueCollectSuitProperty = null;

        public override void Init()
        {
            // A failed cast leaves m_iUiLogic null, and ShowFinished then builds nothing and
            // leaves the close button unwired.
            m_iUiLogic = UiLogic as UiAntiqueCollectSuitLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                InitUi();
                InitBtn();
            }
            base.ShowFinished();
        }

        void InitBtn()
        {
            if (m_uiColse != null)
            {
                UIEventListener.Get(m_uiColse).onClick = CloseMe;
            }
        }

        void CloseMe(GameObject go)
        {
            UiLogic.Close();
        }

        void InitUi()
        {
            // The info and its Template are both read below, so if either is missing the window
            // keeps whatever its labels already show.
            if (m_iUiLogic.AntiqueCollectInfo == null || m_iUiLogic.AntiqueCollectInfo.Template == null)
            {
                return;
            }

            if (m_uiCollectSuitDepict != null)
            {
                m_uiCollectSuitDepict.text = CTools.GetTextByStrID(m_iUiLogic.AntiqueCollectInfo.Template.nAntiqueSuitAllDescrip);
            }

            InitProperty();

            if (m_uiAllScrollView != null)
            {
                //设置到最左上角
                m_uiAllScrollView.ResetPosition();
            }

            // Runs after InitProperty has repositioned the property rows, so the outer table lays
            // out with the filled property block.
            if (m_uiAllTable != null)
            {
                m_uiAllTable.Reposition();
            }
        }

        void InitProperty()
        {
            if (m_uiSuitProperty == null)
            {
                return;
            }
            // The previous list goes to ClearPanelList before a new one is created, so each call
            // builds its rows into a fresh list.
            ToolsForUI.ClearPanelList(ref m_ltAntiqqueCollectSuitProperty, UiLogic);
            m_ltAntiqqueCollectSuitProperty = new List<UiAntiqueCollectSuitPropertyPanel>();

            // This finished count decides which rows show as done: with 3 finished, a reward whose
            // nRewardIndex is 3 shows as finished and one with 5 does not.
            int nTemp = m_iUiLogic.AntiqueCollectInfo.GetCollectFinishNum();
            AntiqueCollectListReward[] arrRewards = m_iUiLogic.AntiqueCollectInfo.Template.ArrListRewards;

            GameObject objCollectPanel = null;
            UiAntiqueCollectSuitPropertyPanel panel = null;

            for (int i = 0; i < arrRewards.Length; i++)
            {
                if (arrRewards[i] == null)
                {
                    continue;
                }

                objCollectPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollectDetail_Model.prefab", m_uiSuitProperty.transform);
                if (objCollectPanel == null)
                {
                    // A failed load stops the loop, so later rewards get no row.
                    break;
                }

                panel = objCollectPanel.GetComponent<UiAntiqueCollectSuitPropertyPanel>();
                if (panel == null)
                {
                    // A row without the panel component is removed and the loop stops there.
                    UiLogic.RemovePanel(objCollectPanel);
                    break;
                }
                panel.UiLogic = UiLogic;
                panel.Init();
                panel.SetUp(arrRewards[i], arrRewards[i].nRewardIndex <= nTemp);
                m_ltAntiqqueCollectSuitProperty.Add(panel);
            }

            m_uiSuitProperty.Reposition();
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltAntiqqueCollectSuitProperty, UiLogic);
            base.Release();
        }
    }
}
