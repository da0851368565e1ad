/*
 * Runs the stamp-collection window. Init takes the stamp cover list from the logic's play module,
 * and ShowFinished then builds one button for each cover under a UITable. A click selects a cover
 * index and shows each atlas panel whose stamp-param count equals that cover's type, passing it
 * the cover's atlas and a prefab path chosen by type. Release removes the buttons, closes the
 * current atlas panel and clears the selection. Init must run before ShowFinished, because the
 * button list is only read in Init.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 集邮界面
    /// </summary>
    public class UiStampDesigner : NGUIDesignerBase
    {
        #region public Function        
        public override void Init()
        {
            // The as-cast yields null when the logic is another type; the cover list then stays
            // null and InitUiBtn returns at once.
            m_uiLogic = this.UiLogic as UiStampLogic;
            if (m_uiLogic != null && m_uiLogic.m_iMouldPlay != null && m_uiLogic.m_iMouldPlay.LogicStamp != null)
            {
                m_ltStamCover = m_uiLogic.m_iMouldPlay.LogicStamp.StampCoverList;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Buttons are built only after showing finishes, from the list captured in Init.
            InitUiBtn(m_ltStamCover);
        }

        public override void Release()
        {
            if (m_uiLogic != null)
            {
                ToolsForUI.ClearObjList(ref m_libtn, m_uiLogic);
            }
            if (m_aNowStampPanel != null)
            {
                m_aNowStampPanel.Close();
                m_aNowStampPanel = null;
            }
            // Resetting to -1 lets the first click after reopening go through, even when it hits
            // the index that was selected before.
            m_selectStampIndex = -1;
            m_ltStamCover = null;
            base.Release();
        }
        #endregion

        #region private Function

        private void InitUiBtn(List<StampCover> ltStamp)
        {
            if (m_UiStampBtnTable == null || ltStamp == null) return;
            // Old buttons are cleared first, so a repeated ShowFinished does not stack a second
            // set of buttons.
            if (m_libtn != null)
            {
                ToolsForUI.ClearObjList(ref m_libtn, m_uiLogic);
            }

            m_libtn = new List<GameObject>();

            GameObject aPanel = null;
            UiCommonalityBtnPanel aBtnPanel = null;
            for (int i = 0; i < ltStamp.Count; i++)
            {
                aPanel = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_SetModel.prefab", m_UiStampBtnTable.transform);
                if (aPanel != null)
                {
                    aBtnPanel = aPanel.GetComponent<UiCommonalityBtnPanel>();
                    if (aBtnPanel != null)
                    {
                        // The button index i is what later comes back as the click parameter;
                        // OnClickBtn unboxes it as an int index into m_ltStamCover.
                        aBtnPanel.SetUp(i, ltStamp[i].TemplateData.nStampCoverNameID);
                        aBtnPanel.EventOnClick = OnClickBtn;
                        // The first button is toggled on right after its click handler is set.
                        if (i == 0) { aBtnPanel.OnClickToggle(); }
                    }
                    // The panel is kept even without the button component, so Release still
                    // removes it.
                    m_libtn.Add(aPanel);
                }
            }

            if (m_UiStampBtnTable != null)
            {
                // repositionNow asks the table to lay out the new buttons on its next update.
                m_UiStampBtnTable.repositionNow = true;
            }
        }

        private void OnClickBtn(object param)
        {
            int index = (int)param;
            // A click on the cover that is already selected does nothing, so its atlas panel is
            // not set up again.
            if (m_selectStampIndex == index)
            {
                return;
            }
            m_selectStampIndex = index;
            SetStampAtlas(m_selectStampIndex);
        }

        private void SetStampAtlas(int index)
        {
            // The previous atlas panel is closed before a new one is chosen, so at most one is
            // tracked as current.
            if (m_aNowStampPanel != null)
            {
                m_aNowStampPanel.Close();
                m_aNowStampPanel = null;
            }

            for (int i = 0; i < m_ltStanpAtlas.Count; i++)
            {
                // A panel matches when its param slot count equals the cover's nType. For example,
                // a cover of type 3 shows a panel with 3 slots and hides all others. If several
                // panels match, each is set up and the last one becomes m_aNowStampPanel.
                if (m_ltStanpAtlas != null && i < m_ltStanpAtlas.Count && m_ltStanpAtlas[i].m_ltStampParam != null && m_ltStamCover[index].TemplateData.nType == m_ltStanpAtlas[i].m_ltStampParam.Count)
                {
                    m_ltStanpAtlas[i].UiLogic = this.UiLogic;
                    m_ltStanpAtlas[i].Init();
                    m_ltStanpAtlas[i].gameObject.SetActive(true);
                    m_ltStanpAtlas[i].SetUp(m_ltStamCover[index].StampAtlas, m_uiLogic, GetAtlasPath(index));
                    m_aNowStampPanel = m_ltStanpAtlas[i];
                }
                else
                {
                    m_ltStanpAtlas[i].gameObject.SetActive(false);
                }
            }
        }

        private string GetAtlasPath(int index)
        {
            // Returns null when the cover list is missing or the index is not below its count.
            if (m_ltStamCover != null && index < m_ltStamCover.Count)
            {
                switch (m_ltStamCover[index].TemplateData.nType)
                {
                    // IS_1 maps to the Stamp1 prefab, while IS_2 and every other type map to the
                    // Stamp2 prefab.
                    case (int)StampCover.E_StampCoverType.IS_1:
                        return "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_Stamp1Model.prefab";
                    case (int)StampCover.E_StampCoverType.IS_2:
                        return "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_Stamp2Model.prefab";
                    default:
                        return "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PhilatelyWindow/PhilatelyWindow_Stamp2Model.prefab";
                }
            }
            return null;
        }
        #endregion

        #region variable
        /// <summary>
        /// 按钮Table
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("按钮Table")]
        UITable m_UiStampBtnTable;

        /// <summary>
        /// 图集挂点
        /// </summary>
        [Tooltip("图集挂点")]
        public List<UiStampAtlasPanel> m_ltStanpAtlas;

        /// <summary>
        /// UI逻辑对象
        /// </summary>
        public UiStampLogic m_uiLogic;

        /// <summary>
        /// 集邮数据
        /// </summary>
        private List<StampCover> m_ltStamCover;

        /// <summary>
        /// 按钮列表 用于释放
        /// </summary>
        List<GameObject> m_libtn;

        /// <summary>
        /// 标记一下
        /// </summary>
        int m_selectStampIndex = -1;

        /// <summary>
        /// The atlas panel shown last. It is closed on the next selection and in Release.
        /// </summary>
        UiStampAtlasPanel m_aNowStampPanel;
        #endregion
    }
}
