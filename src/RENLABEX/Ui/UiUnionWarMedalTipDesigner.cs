/*
 * Fills a tip window with one detail panel per union war medal entry held by the window logic.
 * SetUp runs when the window finishes showing. It clears the panels of an earlier show,
 * instantiates a prefab under the table for each entry and fills it, then lays out the table and
 * resets the scroll view. Release clears the same panel list again.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using RENLABEX.Data;
    using UnityEngine;

    public class UiUnionWarMedalTipDesigner : NGUIDesignerBase
    {
        // Designer : vvv
        [SerializeField]
        [Tooltip("表彰列表的挂点")]
        private UITable m_uiMedalListTable;

        [SerializeField]
        [Tooltip("表彰列表的ScrollView")]
        private UIScrollView m_uiScrollView;
        // Designer : ^^^

        private List<GameObject> m_ltMedalInstruction;
        private UiUnionWarMedalTipLogic m_iUiLogic;

        public override void Init()
        {
            this.m_iUiLogic = this.UiLogic as UiUnionWarMedalTipLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            // SetUp only runs when the cast in Init produced a UiUnionWarMedalTipLogic.
            if (this.m_iUiLogic != null)
            {
                this.SetUp();
            }

            base.ShowFinished();
        }

        /// <summary>
        /// 设置界面信息
        /// </summary>
        private void SetUp()
        {
            var ltUnionWarMedalInfo = this.m_iUiLogic.LtUnionWarMedalInfo;

            if (ltUnionWarMedalInfo != null && this.m_uiMedalListTable != null)
            {
                GameObject goTemp = null;

                UiMedalDetailsPanel uiPanel = null;

                // Clearing first keeps a repeated show from stacking new panels on top of the
                // previous ones.
                ToolsForUI.ClearObjList(ref this.m_ltMedalInstruction, this.m_iUiLogic);
                this.m_ltMedalInstruction = new List<GameObject>();

                for (int i = 0; i < ltUnionWarMedalInfo.Count; i++)
                {
                    goTemp = this.m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/UnionBattlefieldPerformanceTips_Model.prefab", this.m_uiMedalListTable.transform);

                    // A failed instantiation skips that entry, so the table can hold fewer panels
                    // than entries; an object without UiMedalDetailsPanel is still kept in the
                    // list so it gets cleared later.
                    if (goTemp != null)
                    {
                        uiPanel = goTemp.GetComponent<UiMedalDetailsPanel>();

                        if (uiPanel != null)
                        {
                            uiPanel.SetUp(ltUnionWarMedalInfo[i]);
                        }

                        this.m_ltMedalInstruction.Add(goTemp);
                    }
                }

                // The layout runs once, after all panels exist, and the scroll view is then reset
                // for the new content.
                this.m_uiMedalListTable.Reposition();

                if (this.m_uiScrollView != null)
                {
                    this.m_uiScrollView.ResetPosition();
                }
            }
        }

        public override void Release()
        {
            if (this.m_iUiLogic != null)
            {
                ToolsForUI.ClearObjList(ref this.m_ltMedalInstruction, this.m_iUiLogic);
            }

            base.Release();
        }
    }
}
