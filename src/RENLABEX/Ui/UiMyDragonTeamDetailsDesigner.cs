/*
 * Runs a tabbed dragon-team details window in which the toggle at index i selects the details
 * panel at index i. Init subscribes to the logic's EventOpenPanel and the dragon manager's
 * RefreshRedPointPrompt, and Release unsubscribes both. ShowFinished wires the toggles, prepares
 * and hides every panel, then shows the tab the logic asks for or the remembered m_nSelectTabs. A
 * click does not switch tabs itself: SetTeamDetaulsPanel(int) checks gating and calls the logic's
 * OpenDragonTeamWindow. The swap happens in SetUpTeamDetaulsPanel, reached from ShowFinished or
 * through EventOpenPanel with a panel type.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMyDragonTeamDetailsDesigner : NGUIDesignerBase
    {
        #region UI

        [UnityEngine.Header("面板和按钮要求一 一对应")]
        [UnityEngine.Tooltip("寻龙团的面板信息")]
        [UnityEngine.SerializeField]
        private List<UiMyDragonTeamDetailsParentPanel> m_LtTeamDetaulsPanel;
        [UnityEngine.Tooltip("寻龙团对应的按钮")]
        [UnityEngine.SerializeField]
        private List<UIToggle> m_ltTeamTypeToggle;
        
        #endregion


        private UiMyDragonTeamDetailsLogic m_iUilogic;


        /// <summary>
        /// Index of the tab now shown; it starts at 0 and Release sets it back to 0, so a new show
        /// falls back to the first tab unless the logic asks for another.
        /// </summary>
        private int m_nSelectTabs;
        public override void Init()
        {
            m_iUilogic = UiLogic as UiMyDragonTeamDetailsLogic;
            if (m_iUilogic != null)
            {
                m_iUilogic.EventOpenPanel += SetTeamDetaulsPanel;
                CLogicDragonTeamManager aMgr = m_iUilogic.MoudlePlay.DragonLogic;
                aMgr.RefreshRedPointPrompt += UpdateRedPoint;
            }
            base.Init();
        }

        private void UpdateRedPoint()
        {
            if (m_LtTeamDetaulsPanel != null)
            {
                for (int i = 0; i < m_LtTeamDetaulsPanel.Count; i++)
                {
                    if (m_LtTeamDetaulsPanel[i] != null)
                    {
                        m_LtTeamDetaulsPanel[i].UpdateRedPoint();
                    }
                }
            }
        }
        
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            // Every panel gets the logic's WindowDepth, read after the base has applied the depth,
            // rather than the nDepth argument itself.
            int nDep = m_iUilogic.WindowDepth;
            for (int i = 0; i < m_LtTeamDetaulsPanel.Count; i++)
            {
                if (m_LtTeamDetaulsPanel[i] == null)
                {
                    continue;
                }
                m_LtTeamDetaulsPanel[i].nUiPanelDepth = nDep;
                m_LtTeamDetaulsPanel[i].UpdateWindowDepth();
            }
        }
        
        public override void ShowFinished()
        {
            if (m_iUilogic != null)
            {
                InitUi();
                // A requested tab equal to the current one is shown directly, because
                // SetTeamDetaulsPanel(int) would stop at its same-tab check. Any other index goes
                // through the gated path that asks the logic to open it. An unknown type gives -1,
                // which SetTeamDetaulsPanel(int) ignores.
                if (m_iUilogic.eMyDragonTeamDetailsState != EMyDragonTeamDetails.None)
                {
                    
                    int nReqIndex = GetPanelIndexByTeamEnum( m_iUilogic.eMyDragonTeamDetailsState);
                    if (nReqIndex == m_nSelectTabs)
                    {
                        SetUpTeamDetaulsPanel(nReqIndex);
                    }
                    else
                    {
                        SetTeamDetaulsPanel(nReqIndex);
                    }
                }
                else
                {
                    // InitUi has just hidden every panel, so this same-index call still shows the
                    // panel through the activeSelf check in SetUpTeamDetaulsPanel.
                    SetUpTeamDetaulsPanel(m_nSelectTabs);
                }
            }
            base.ShowFinished();
        }

        private void InitUi()
        {
            for (int i = 0; i < m_ltTeamTypeToggle.Count; i++)
            {
                if (m_ltTeamTypeToggle[i] == null)
                {
                    continue;
                }
                // onClick is assigned, not added, so repeated shows replace the handler.
                UIEventListener.Get(m_ltTeamTypeToggle[i].gameObject).onClick = SetTeamDetaulsPanel;
            }
            int nDep = m_iUilogic.WindowDepth;
            for (int i = 0; i < m_LtTeamDetaulsPanel.Count; i++)
            {
                if (m_LtTeamDetaulsPanel[i] == null)
                {
                    continue;
                }
                m_LtTeamDetaulsPanel[i].UiLogic = m_iUilogic;
                m_LtTeamDetaulsPanel[i].Init();
                m_LtTeamDetaulsPanel[i].nUiPanelDepth = nDep;
                // Red points are bound only for panels that have a matching toggle.
                if (i < m_ltTeamTypeToggle.Count)
                {
                    m_LtTeamDetaulsPanel[i].InitRedPoint(m_ltTeamTypeToggle[i]);
                }
                // Every panel starts hidden; only SetUpTeamDetaulsPanel makes one visible.
                m_LtTeamDetaulsPanel[i].gameObject.SetActive(false);
            }
        }
        
        private void SetTeamDetaulsPanel(GameObject go)
        {
            // While tab 3 is current and BCreateSworning returns true, any click is sent back to
            // tab 3. That call only re-checks tab 3's toggle, or shows the gate notice, so the
            // selection stays on tab 3.
            if (m_nSelectTabs == 3 && m_iUilogic.BCreateSworning())
            {
                SetTeamDetaulsPanel(m_nSelectTabs);
                return;
            }
            // IndexOf gives -1 when the clicked object's toggle is not in the list, and the range
            // check in SetTeamDetaulsPanel(int) then ignores it.
            SetTeamDetaulsPanel(m_ltTeamTypeToggle.IndexOf(go.GetComponent<UIToggle>()));
           
        }

        private void SetTeamDetaulsPanel(EMyDragonTeamDetails  eType)
        {
            SetUpTeamDetaulsPanel(GetPanelIndexByTeamEnum( eType));
        }
        
        /// <summary>
        /// Returns the first panel whose type matches, or -1 when no non-null panel has that type.
        /// </summary>
        private int GetPanelIndexByTeamEnum(EMyDragonTeamDetails  eType)
        {
            for (int i = 0; i < m_LtTeamDetaulsPanel.Count; i++)
            {
                if (m_LtTeamDetaulsPanel[i] != null)
                {
                    if (m_LtTeamDetaulsPanel[i].GetEMyDragonTeamDetailsType() == eType)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private void SetTeamDetaulsPanel(int nIndex)
        {
            if (nIndex >= 0 && nIndex < m_ltTeamTypeToggle.Count)
            {
                // Index 3 is gated by CheckUiOpenState(79000092). When that check fails, a notice
                // is built from the menu data's open_level, and the previous toggle is checked
                // again so the clicked one does not stay selected.
                if (nIndex == 3)
                {
                    bool bres = m_iUilogic.MoudlePlay.CheckUiOpenState(79000092);
                    if (!bres)
                    {
                        MeunButtonData aData = null;
                        if (LiteExtra.AData<MeunButtonData>.Dict.TryGetValue(79000092, out aData))
                        {
                            m_iUilogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID( 90091044, CTools.GetPlayerLevelText(aData.open_level)), 0, true, false);
                        }
                        m_ltTeamTypeToggle[m_nSelectTabs].Set(true);
                        return;
                    }
                }
                if (m_nSelectTabs == nIndex)
                {
                    m_ltTeamTypeToggle[m_nSelectTabs].Set(true);
                    return;
                }
                // Handles more toggles than panels, or a null panel: the previous toggle is
                // restored and an error logged.
                if (nIndex >= m_LtTeamDetaulsPanel.Count || m_LtTeamDetaulsPanel[nIndex] == null)
                {
                    m_ltTeamTypeToggle[m_nSelectTabs].Set(true);
                    BLog.E("寻龙团界面和寻龙团Toggle数量不匹配");
                    return;
                }
                // The switch itself is left to the logic; this method never changes m_nSelectTabs.
                m_iUilogic.OpenDragonTeamWindow(m_LtTeamDetaulsPanel[nIndex].GetEMyDragonTeamDetailsType());
            }
        }

        private void SetUpTeamDetaulsPanel(int nIndex)
        {
            // An out-of-range index falls back to the current tab once. The recursion ends because
            // the current index either passes the checks or equals m_nSelectTabs and returns.
            if (nIndex < 0 || nIndex >= m_ltTeamTypeToggle.Count || nIndex >= m_LtTeamDetaulsPanel.Count)
            {
                if (nIndex == m_nSelectTabs)
                {
                    return;
                }
                SetUpTeamDetaulsPanel(m_nSelectTabs);
                return;
            }
            if (m_ltTeamTypeToggle[nIndex] == null || m_LtTeamDetaulsPanel[nIndex] == null)
            {
                if (nIndex == m_nSelectTabs)
                {
                    return;
                }
                SetUpTeamDetaulsPanel(m_nSelectTabs);
                return;
            }
            m_ltTeamTypeToggle[nIndex].Set(true);
            
            // On a real switch the old panel is hidden and the new one shown. For the same index
            // the panel is shown again only if it is hidden, as it is right after InitUi.
            if (nIndex != m_nSelectTabs)
            {
                CommonDesigner.SetObjectVisable(m_LtTeamDetaulsPanel[m_nSelectTabs].gameObject, false);
                m_LtTeamDetaulsPanel[nIndex].SetUpShow(this);
            }
            else if (!m_LtTeamDetaulsPanel[nIndex].gameObject.activeSelf)
            {
                m_LtTeamDetaulsPanel[nIndex].SetUpShow(this);
            }
            
            m_nSelectTabs = nIndex;
        }

        public override void Release()
        {
            if (m_iUilogic != null)
            {
                m_iUilogic.EventOpenPanel -= SetTeamDetaulsPanel;
                CLogicDragonTeamManager aMgr = m_iUilogic.MoudlePlay.DragonLogic;
                aMgr.RefreshRedPointPrompt -= UpdateRedPoint;
            }
            // Each panel's Release clears its bInit flag, so the next show runs its SetUp again.
            for (int i = 0; i < m_LtTeamDetaulsPanel.Count; i++)
            {
                if (m_LtTeamDetaulsPanel[i] == null)
                {
                    continue;
                }
                m_LtTeamDetaulsPanel[i].Release();
            }
            m_nSelectTabs = 0;
            base.Release();
        }
    }
}
