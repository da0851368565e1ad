/*
 * Fills a dragon-team level-up window with two sections: privileges opened at the new level and
 * privileges about to open at the next level, taken from the logic's NewLevelData and
 * LaterLevelData. Each section adds one entry prefab per privilege ID whose
 * DragonTeamPeculiarityData has that exact level as its opening level. A section's switch is
 * hidden when its level data is missing or no ID matched. Entries of both sections share
 * m_LtUpgradeLevel, which Release returns through ToolsForUI.ClearPanelList before stopping the
 * effect panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonTeamUpgradeDesigner : NGUIDesignerBase
    {
        #region UI

        [UnityEngine.Tooltip("升级后的等级")]
        [UnityEngine.SerializeField]
        private UILabel m_uiUpgradeLevel;
        [UnityEngine.Tooltip("开启内容Table")]
        [UnityEngine.SerializeField]
        private UITable m_uiOpenDetails;
        [UnityEngine.Tooltip("即将开启Table")]
        [UnityEngine.SerializeField]
        private UITable m_uiAboutOfOpenTable;
        [UnityEngine.Tooltip("全部内容Table")]
        [UnityEngine.SerializeField]
        private UITable m_uiAllTable;
        [UnityEngine.Tooltip("开启的开关")]
        [UnityEngine.SerializeField]
        private GameObject m_objOpenSwitch;
        [UnityEngine.Tooltip("即将开启的开关")]
        [UnityEngine.SerializeField]
        private GameObject m_objAboutOfOpenSwitch;
        [UnityEngine.Tooltip("特效")]
        [UnityEngine.SerializeField]
        private UiEffectLoadPanel m_objEffect;
        
        #endregion
        private bool EffectKey = false;
        
        private UiDragonTeamUpgradeLogic m_iUiLogic;

        /// <summary>
        /// Holds entries of both sections; AddPrivilege creates it on first use and appends to it
        /// for each section.
        /// </summary>
        private List<UiDragonTeamUpGradePanel> m_LtUpgradeLevel;
        
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiDragonTeamUpgradeLogic;
            base.Init();
            // The effect panel is bound to the same logic and activated at Init, before anything
            // is shown; Release deactivates and releases it.
            if (m_objEffect != null)
            {
                m_objEffect.UiLogic = m_iUiLogic;
                m_objEffect.Init();
                m_objEffect.SetActive(true);
            }
        }
        public override void ShowFinished()
        {
           
            if (m_iUiLogic != null)
            {
                InitUi();
            }
            base.ShowFinished();

        }

        /// <summary>
        /// The new level runs before the later level, and the outer table is re-laid out only after
        /// both inner tables are settled, so it uses their final sizes.
        /// </summary>
        private void InitUi()
        {
            InitNewLevel();
            InitLaterLevel();
            if (m_uiAllTable != null)
            {
                m_uiAllTable.Reposition();
            }
        }   
        
        private void InitLaterLevel()
        {
            if (m_iUiLogic.LaterLevelData == null)
            {
                if (m_objAboutOfOpenSwitch != null)
                {
                    m_objAboutOfOpenSwitch.SetActive(false);
                }
                return;
            }
            int nlevel = m_iUiLogic.LaterLevelData.nLevel;
            List<int> ltids = m_iUiLogic.LaterLevelData.LtTeamPrivilege;
            // When the ID list or the table is missing, the switch keeps its current active state,
            // unlike the missing-data case above, which hides it.
            if (ltids != null && m_uiAboutOfOpenTable != null)
            {
                 bool bres = AddPrivilege(ltids, nlevel, m_uiAboutOfOpenTable.transform);
                if (m_objAboutOfOpenSwitch != null)
                {
                    m_objAboutOfOpenSwitch.SetActive(bres);
                }
                if (bres)
                {
                    m_uiAboutOfOpenTable.Reposition();
                }
            }
        }
        
        private void InitNewLevel()
        {
            if (m_iUiLogic.NewLevelData == null)
            {
                if (m_objOpenSwitch != null)
                {
                    m_objOpenSwitch.SetActive(false);
                }
                return;
            }
            int nlevel = m_iUiLogic.NewLevelData.nLevel;
            if (m_uiUpgradeLevel != null)
            {
                m_uiUpgradeLevel.text = nlevel.ToString();
            }
            List<int> ltids = m_iUiLogic.NewLevelData.LtTeamPrivilege;
            if (ltids != null && m_uiOpenDetails != null)
            {
                bool bres = AddPrivilege(ltids, nlevel, m_uiOpenDetails.transform);
                if (m_objOpenSwitch != null)
                {
                    m_objOpenSwitch.SetActive(bres);
                }
                if (bres)
                {
                    m_uiOpenDetails.Reposition();
                }
            }
        }
        

        private bool AddPrivilege(List<int> ltPrivilegeId,  int nlevel, UnityEngine.Transform traPar)
        {
            if (m_LtUpgradeLevel == null)
            {
                m_LtUpgradeLevel = new List<UiDragonTeamUpGradePanel>();
            }
            GameObject gmo = null;
            UiDragonTeamUpGradePanel aPanel = null;
            RENLABEX.Data.DragonTeamPeculiarityData aData = null;
            bool bres = false;
            for (int i = 0; i < ltPrivilegeId.Count; i++)
            {
                // An ID matches only if it is in the peculiarity table and its
                // nOpenPeculiarityLevel equals the section level; for level 5, an ID opening at 6
                // is skipped. bres turns true on the first match even if its prefab then fails to
                // load, so the section can still be shown empty.
                if (LiteExtra.AData<RENLABEX.Data.DragonTeamPeculiarityData>.Dict.TryGetValue(ltPrivilegeId[i], out aData) && aData.nOpenPeculiarityLevel == nlevel)
                {
                    bres = true;
                    gmo = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupLevelUPWindow_Model.prefab", traPar);
                    // A failed load skips only this ID; a prefab without the panel component is
                    // returned through RemovePanel and not tracked.
                    if (gmo == null)
                    {
                        continue;
                    }
                    aPanel = gmo.GetComponent<UiDragonTeamUpGradePanel>();
                    if (aPanel == null)
                    {
                        UiLogic.RemovePanel(gmo);
                    }
                    else
                    {
                        aPanel.SetUp(aData);
                        // Scale and position are reset after the instance is made, so the table
                        // arranges each entry from a neutral transform.
                        aPanel.transform.localScale = UnityEngine.Vector3.one;
                        aPanel.transform.localPosition = UnityEngine.Vector3.zero;
                        m_LtUpgradeLevel.Add(aPanel);
                    }
                }
            }
            return bres;
        }
        
        public override void Release()
        {
            
            // Clearing is skipped when UiLogic is null, since ClearPanelList returns the panels
            // through it.
            if (UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiDragonTeamUpGradePanel>(ref m_LtUpgradeLevel, UiLogic);
            }
            if (m_objEffect != null)
            {
                m_objEffect.SetActive(false);
                m_objEffect.Release();
            }
            base.Release();
        }
    }
}
