/*
 * Shows a tips window that lists suit bonus properties taken from the logic's DicAddProp. Init
 * caches the logic, binds the close button, takes the dictionary and copies its keys into a list
 * so rows can be looked up by index. ShowFinished builds one row per entry, and Release removes
 * the rows and empties the dictionary and key list.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSuitPropTipsDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("套装属性scorllView")] private UIScrollView m_uiScrollViewMountProp;
        [SerializeField, Header("套装属性table")] private UITable m_uiTableMountProp;
        [SerializeField, Header("关闭按钮")] GameObject m_traCloseBtn;


        /// <summary>
        /// Init replaces this with the logic's own dictionary reference, so the Clear in Release
        /// also empties the logic's DicAddProp.
        /// </summary>
        private Dictionary<int, float> m_dicAddProp = new Dictionary<int, float>();
        private UiSuitPropTipsLogic m_iLogic;
        private List<UiChangeCareerSkillPropertyItemPanel> m_ltAddPropItemPanel;
        /// <summary>
        /// Keys in dictionary enumeration order; row index i shows the key at ltDicKeys[i].
        /// </summary>
        List<int> ltDicKeys = new List<int>();


        public override void Init()
        {
            m_iLogic = UiLogic as UiSuitPropTipsLogic;
            m_traCloseBtn.AddClickEvent(OnClickCloseBtn);

            m_dicAddProp = m_iLogic.DicAddProp;
            // Keys must be copied after the dictionary is taken and before ShowAddProp indexes
            // them.
            SetKeys();
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            ShowAddProp();
        }

        void SetKeys()
        {
            ltDicKeys.Clear();
            foreach(var key in m_dicAddProp.Keys)
            {
                ltDicKeys.Add(key);
            }
        }

        /// <summary>
        /// 显示套装加成属性
        /// </summary>
        private void ShowAddProp()
        {
            if (m_uiTableMountProp != null && m_uiScrollViewMountProp != null)
            {
                // Old rows are removed before new ones are added, so showing the window again does
                // not duplicate entries.
                ToolsForUI.ClearPanelList<UiChangeCareerSkillPropertyItemPanel>(ref m_ltAddPropItemPanel, m_iLogic);
                ToolsForUI.AddPanelList<UiChangeCareerSkillPropertyItemPanel>(ref m_ltAddPropItemPanel, m_iLogic, 
                    m_dicAddProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferTotalAttributesWindow_Model.prefab", m_uiTableMountProp.transform,
                    (item, index) =>
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        // The float value is cast to int, which drops the fraction; for example,
                        // 12.7 is shown as 12.
                        item.SetData(ltDicKeys[index], (int)m_dicAddProp[ltDicKeys[index]]);
                    });
                // The table is repositioned after every row is filled, and the scroll view then
                // goes back to its start.
                m_uiTableMountProp.Reposition();
                m_uiScrollViewMountProp.ResetPosition();
            }
        }

        private void OnClickCloseBtn(GameObject go)
        {
            m_iLogic.Close();
        }
        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiChangeCareerSkillPropertyItemPanel>(ref m_ltAddPropItemPanel, m_iLogic);
            m_dicAddProp.Clear();
            ltDicKeys.Clear();
            base.Release();
        }
    }
}
