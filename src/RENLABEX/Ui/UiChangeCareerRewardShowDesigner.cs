/*
 * Fills the reward preview window. Init caches the logic before the base init. ShowFinished calls
 * InitTheDesigner, which sets the title to one of two texts depending on IsOpen. It then rebuilds
 * the table with one small item panel per entry in rewardShow[Index - 1] of the current meridian
 * data, so Index is one-based. Release clears the item panels that were made.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiChangeCareerRewardShowDesigner : NGUIDesignerBase
    {
        [Header(@"标题")]
        [SerializeField] UILabel m_uiTitle = null;

        [Header("物品Table")]
        [SerializeField] UITable m_uiTable = null;

        private UiChangeCareerRewardShowLogic m_iUiLogic;
        /// <summary>
        /// Item panels made for the table; they are cleared on each rebuild and on Release.
        /// </summary>
        List<UiCommonSmallItemPanel> ltItemPanel;

        public override void Init()
        {

            m_iUiLogic = this.UiLogic as UiChangeCareerRewardShowLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            this.InitTheDesigner();
            base.ShowFinished();

        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref ltItemPanel, m_iUiLogic);

            base.Release();
        }


        #region 刷新面板
        public void InitTheDesigner()
        {
            if (m_uiTitle != null)
            {
                if (!m_iUiLogic.IsOpen)
                {
                    m_uiTitle.text = CTools.GetTextByStrID(90172804);
                }
                else
                {
                    m_uiTitle.text = CTools.GetTextByStrID(90172805);
                }

            }

            if (m_uiTable != null)
            {
                // Clearing first means showing the window again does not add a second set of
                // items.
                ToolsForUI.ClearPanelList(ref ltItemPanel, m_iUiLogic);
                // For example, Index 1 reads rewardShow[0], and each item gets the nID and nValue
                // of its entry in that list.
                ToolsForUI.AddPanelList(ref ltItemPanel, m_iUiLogic, m_iUiLogic.RoleMeridians.CurMeridiansData.rewardShow[m_iUiLogic.Index - 1].Count
                                    , "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab"
                , m_uiTable.transform
                , (item, idx) =>
                {
                    item.UiLogic = m_iUiLogic;
                    item.Init();
                    item.SetData(m_iUiLogic.RoleMeridians.CurMeridiansData.rewardShow[m_iUiLogic.Index - 1][idx].nID, m_iUiLogic.RoleMeridians.CurMeridiansData.rewardShow[m_iUiLogic.Index - 1][idx].nValue);

                });
                // Lays out the table after all items have been added.
                m_uiTable.Reposition();

            }


        }
        #endregion
    }


}
