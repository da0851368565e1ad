/*
 * Shows the total attribute bonus gathered from the acupoints before the current one, as one list
 * row per attribute. When the window has finished showing, SetProp walks back through the chain of
 * prior acupoints in AcupointsData and sums each attribute ID's values. ShowAddAcupointsProp then
 * builds one row for each summed attribute inside the table. Release empties both collections and
 * the row panels.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using RENLABEX.Game;
    using RENLABEX.Data;
    using LiteExtra;

    /*
   * description:穴位详情Designer层
   */
    public class UiAcupointAddPropDesigner : NGUIDesignerBase
    {
        #region 穴位详情窗口
        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("点穴属性scorllView")]
        UIScrollView m_uiScrollViewAcupointProp;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("点穴属性table")]
        UITable m_uiTableAcupointProp;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("关闭按钮")]
        Transform m_traCloseBtn;
        #endregion

        private UiAcupointAddPropLogic m_iUiLogic = null;//Ui逻辑
        private List<UiChangeCareerSkillPropertyItemPanel> m_ltAddPropItemPanel;//属性Item
        /// <summary>
        /// Attribute ID mapped to the summed bonus value; rebuilt from scratch on every SetProp.
        /// </summary>
        private Dictionary<int, int> m_dicAddProp = new Dictionary<int, int>();//穴位属性加成
        /// <summary>
        /// Copy of m_dicAddProp's keys, so the row callback can turn a row index into an attribute
        /// ID.
        /// </summary>
        private List<int> ltDicKeys = new List<int>();//Dic的所有Key

        public override void Init()
        {
            base.Init();

            if (base.UiLogic != null)
            {
                m_iUiLogic = (UiAcupointAddPropLogic)UiLogic;
            }

            if (m_traCloseBtn != null)
            {
                UIEventListener.Get(m_traCloseBtn.gameObject).onClick = OnClickClose;
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            // SetProp must run first, because the row count and row data come from the
            // dictionaries it fills.
            SetProp();
            ShowAddAcupointsProp();
            base.ShowFinished();
        }

        private void SetProp()
        {
            m_dicAddProp.Clear();
            ltDicKeys.Clear();
            AcupointsData mData = null;

            int tmpid = m_iUiLogic.CurrentAcupointId;
            // The current acupoint's own bonuses are skipped: the walk begins at its prior
            // acupoint. If the current ID is not in the table, tmpid keeps that ID, the loop below
            // fails at once and the list stays empty.
            if(AData<AcupointsData>.Dict.TryGetValue(tmpid, out mData))
            {
                tmpid = mData.priorAcupointId;
            }

            // Ends at the first ID missing from the table. Example: current C has prior B, B has
            // prior A, A's prior ID is absent, so only B and A are summed.
            while(AData<AcupointsData>.Dict.TryGetValue(tmpid, out mData))
            {
                for (int i = 0; i < mData.getProp.Count; i++)
                {
                    // The same attribute ID on several acupoints is added into one total.
                    if (m_dicAddProp.ContainsKey(mData.getProp[i].nID))
                    {
                        m_dicAddProp[mData.getProp[i].nID] += mData.getProp[i].nValue;
                    }
                    else
                    {
                        m_dicAddProp.Add(mData.getProp[i].nID, mData.getProp[i].nValue);
                    }
                }

                tmpid = mData.priorAcupointId;
            }

            foreach(var key in m_dicAddProp.Keys)
            {
                ltDicKeys.Add(key);
            }
        }
        private void ShowAddAcupointsProp()
        {
            if (m_uiTableAcupointProp != null && m_uiScrollViewAcupointProp != null)
            {
                // Old rows are cleared before new ones are added, so rows from an earlier showing
                // don't pile up.
                ToolsForUI.ClearPanelList<UiChangeCareerSkillPropertyItemPanel>(ref m_ltAddPropItemPanel, m_iUiLogic);
                ToolsForUI.AddPanelList<UiChangeCareerSkillPropertyItemPanel>(ref m_ltAddPropItemPanel, m_iUiLogic, m_dicAddProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferTotalAttributesWindow_Model.prefab", m_uiTableAcupointProp.transform
                    , delegate(UiChangeCareerSkillPropertyItemPanel item, int index)
                    {
                        item.UiLogic = m_iUiLogic;
                        item.Init();
                        // Relies on ltDicKeys being in step with m_dicAddProp and having one entry
                        // per row.
                        item.SetData(ltDicKeys[index], m_dicAddProp[ltDicKeys[index]]);
                    });

                // Lays out the table again after the rows are added, then puts the scroll view
                // back at its start.
                m_uiTableAcupointProp.Reposition();
                m_uiScrollViewAcupointProp.ResetPosition();
            }
        }

        public override void Release()
        {
            ltDicKeys.Clear();
            m_dicAddProp.Clear();
            ToolsForUI.ClearPanelList<UiChangeCareerSkillPropertyItemPanel>(ref m_ltAddPropItemPanel, m_iUiLogic);
            m_uiScrollViewAcupointProp.ResetPosition();
            base.Release();
        }
    }
}
