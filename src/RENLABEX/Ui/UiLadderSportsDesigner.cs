/*
 * Drives the ladder sports entry screen. Init wires the close collider. Once the show finishes,
 * SetupUi pairs each select-sprite panel by index with an entry of the logic's LtBtnOpenScreen,
 * passing that entry's main-function data and its open state from MoudlePlay. Clicks on a panel
 * come back to OnClickTarget, which either shows a notice or forwards the panel's id to
 * ClickLanderMatch.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI 天梯的设计者
    /// </summary>
    public class UiLadderSportsDesigner : NGUIDesignerBase
    {
        #region 编辑器字段

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_objCloseCollider;

        [SerializeField]
        [Header("龙脉按钮的修改")]
        private UiCommonSelectSpritePanel[] m_ltCommonSelectSpritePanel;

        #endregion
        private UiLadderSportsLogic m_Logic;
        public override void Init()
        {
            base.Init();

            // The cast assumes UiLogic is a UiLadderSportsLogic; any other type throws here.
            m_Logic = (UiLadderSportsLogic)UiLogic;
            if (m_objCloseCollider != null)
            {
                UIEventListener.Get(m_objCloseCollider).onClick = OnClickClose;
            }
        }

        public override void ShowFinished()
        {
            if (m_Logic != null)
            {
                // SetupUi reads m_Logic without its own null check, so it only runs here once Init
                // has assigned the logic.
                SetupUi();
            }

            base.ShowFinished();
        }

        public void SetupUi()
        {
            bool bOpen = false;
            CMainFuncinfo tempMain = null;

            if (m_ltCommonSelectSpritePanel != null)
            {
                for (int i = 0; i < m_ltCommonSelectSpritePanel.Length; i++)
                {
                    if (m_ltCommonSelectSpritePanel[i] == null)
                    {
                        continue;
                    }

                    m_ltCommonSelectSpritePanel[i].Init();
                    // Panels past the end of LtBtnOpenScreen are still initialised but get no id,
                    // data or click handler. Example: five panels and three screens leave panels 3
                    // and 4 without a handler.
                    if (i < m_Logic.LtBtnOpenScreen.Length)
                    {
                        m_ltCommonSelectSpritePanel[i].SelectId = (int)m_Logic.LtBtnOpenScreen[i];
                        bOpen = m_Logic.MoudlePlay.CheckUiOpenState(m_Logic.LtBtnOpenScreen[i]);
                        tempMain = m_Logic.MoudlePlay.LogicUi.GetMainFuncinfo(m_Logic.LtBtnOpenScreen[i]);
                        if (null != tempMain)
                        {
                            m_ltCommonSelectSpritePanel[i].SetUp(tempMain.MainFuncData, bOpen);
                        }
                        else
                        {
                            // A missing main-function entry still calls SetUp with null data, so
                            // the open state is applied either way.
                            m_ltCommonSelectSpritePanel[i].SetUp(null, bOpen);
                        }

                        m_ltCommonSelectSpritePanel[i].EventCommonTeamTarget = OnClickTarget;
                    }
                }
            }
        }

        private void OnClickTarget(UiCommonSelectSpritePanel uiCommonSelectSpritPanel)
        {
            if (uiCommonSelectSpritPanel != null)
            {
                // SelectId holds the E_UIForType value stored in SetupUi, so this compares against
                // that enum's numeric value.
                if (uiCommonSelectSpritPanel.SelectId == 21)
                    {
                        //段位赛不开放
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90091141);
                }
                else
                {
                    m_Logic.ClickLanderMatch((E_UIForType)uiCommonSelectSpritPanel.SelectId);
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.Close();
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
