/*
 * Shows the world-boss rank reward window. When the window finishes showing, the reward rows are
 * read from WorldBossAwardData.GetWorldBossAwardData and their count is handed to the list
 * control. The control then calls SetUpObj for each index it needs, and each cell is filled by
 * UiWorldBossRankAwarkPanel with the reward at that index. Init has to run before ShowFinished so
 * the setup callback exists before the count refresh asks for cells. Release hands the list's
 * cells back through the control.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWorldBossRankAwarkDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("奖励的无线列表")]
        RENLABEXListControl m_uiAwarkListControl;

        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_uiBtnClose;

        /// <summary>
        /// Set in Init by casting UiLogic; when the logic is of another type it stays null and
        /// ShowFinished loads no rewards.
        /// </summary>
        UiWorldBossRankAwarkLogic m_aUiLogic = null;

        /// <summary>
        /// Reward rows read in ShowFinished; SetUpObj indexes into this list, so it must be the
        /// list the cell count came from.
        /// </summary>
        List<WorldBossAwardData> m_ltWorldBossAward = null;

        public override void Init()
        {
            m_aUiLogic = UiLogic as UiWorldBossRankAwarkLogic;

            if (m_uiAwarkListControl != null)
            { 
                m_uiAwarkListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetUpObj);
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            { 
                m_ltWorldBossAward = WorldBossAwardData.GetWorldBossAwardData();

                if (m_uiAwarkListControl != null && m_ltWorldBossAward != null)
                { 
                    m_uiAwarkListControl.RefreshCellCount(m_ltWorldBossAward.Count, true, true);
                }
            }

            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }

            base.ShowFinished();
        }

        GameObject SetUpObj(int nIndex)
        {

            // A list not yet loaded, or an index at or past its end, yields no cell; with 3
            // rewards, index 3 returns null.
            if (m_ltWorldBossAward == null || m_ltWorldBossAward.Count <= nIndex)
            { 
                return null;
            }

            GameObject aGameObj = null;

            // Queued cells are reused first, and the prefab is loaded only when the queue is
            // empty.
            if (m_uiAwarkListControl.CellQueue.Count > 0)
            { 
                aGameObj = m_uiAwarkListControl.CellQueue.Dequeue();
            }
            else
            {
                aGameObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/WorldBossAerwad_model.prefab", m_uiAwarkListControl.transform);

            }

            if (aGameObj == null)
            { 
                return null;
            }

            UiWorldBossRankAwarkPanel aWorldBossRankAwarkPanel = aGameObj.GetComponent<UiWorldBossRankAwarkPanel>();

            if (aWorldBossRankAwarkPanel == null)
            {
                return null;
            }

            // New and reused cells both get the owning logic and Init before SetUp, so a recycled
            // cell is set up the same way as a fresh one.
            aWorldBossRankAwarkPanel.UiLogic = UiLogic;
            aWorldBossRankAwarkPanel.Init();

            aWorldBossRankAwarkPanel.SetUp(m_ltWorldBossAward[nIndex]);

            return aGameObj;
        }

        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        public override void Release()
        {

            if (m_uiAwarkListControl != null)
            {
                m_uiAwarkListControl.Release(UiLogic);
            }
            base.Release();
        }
    }
}
