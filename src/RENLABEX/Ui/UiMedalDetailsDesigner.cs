/*
 * Builds a scrollable list of ladder medal entries once the window has finished showing. It
 * creates one prefab instance per LadderMedalData item from UiMedalInstructionsLogic, and each
 * instance's UiMedalDetailsPanel fills itself from that item. The instances are kept in a list and
 * cleared through ToolsForUI.ClearObjList, both before a rebuild and on release.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMedalDetailsDesigner : NGUIDesignerBase
    {
        #region 表彰列表
        [SerializeField]
        [Tooltip("表彰列表的挂点")]
        UITable m_uiMedalListTable;

        [SerializeField]
        [Tooltip("表彰列表的ScrollView")]
        UIScrollView m_uiScrollView;


        /// <summary>
        /// 表彰列表
        /// </summary>
        List<GameObject> m_ltMedalInstruction;

        private UiMedalInstructionsLogic m_iUiLogic;


        #endregion

        public override void Init()
        {
            // The logic is cached before base.Init; ShowFinished and Release both check it before
            // touching the list.
            m_iUiLogic = UiLogic as UiMedalInstructionsLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if(m_iUiLogic != null)
            {
                // The rows are built when showing finishes, not in Init; if this runs again, SetUp
                // clears the earlier instances first.
                SetUp();
            }

            base.ShowFinished();
        }

        void SetUp()
        {
            List<LadderMedalData> aLadderMedalData = m_iUiLogic.LtLadderMedalData;

            if (aLadderMedalData != null && m_uiMedalListTable != null)
            {
                GameObject objSonInstruction = null;
                UiMedalDetailsPanel uiMedalDetailsPanel = null;
                // Previous instances are cleared before the list is replaced, so repeated setups
                // do not pile up rows.
                ToolsForUI.ClearObjList(ref m_ltMedalInstruction, m_iUiLogic);
                m_ltMedalInstruction = new List<GameObject>();
                for (int i = 0; i < aLadderMedalData.Count; i++)
                {
                    objSonInstruction = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaMedalIntroductionWindow/medallist_Model.prefab", m_uiMedalListTable.transform);
                    // A failed load skips that entry, so the list can hold fewer rows than
                    // aLadderMedalData has items.
                    if (objSonInstruction != null)
                    {
                        uiMedalDetailsPanel = objSonInstruction.GetComponent<UiMedalDetailsPanel>();
                        if (uiMedalDetailsPanel != null)
                        {
                            uiMedalDetailsPanel.SetUp(aLadderMedalData[i]);
                        }
                        m_ltMedalInstruction.Add(objSonInstruction);

                    }
                }

                if(m_uiScrollView != null)
                {
                    // Runs after every row exists, so the scroll reset and the table layout both
                    // account for the full list.
                    m_uiScrollView.ResetPosition();
                }
                m_uiMedalListTable.Reposition();

 
            }
        }

        public override void Release()
        {
            // Without the logic, the rows are not cleared here.
            if(m_iUiLogic != null)
            {
                ToolsForUI.ClearObjList(ref m_ltMedalInstruction, m_iUiLogic);
            }
            base.Release();
        }
    }
}
