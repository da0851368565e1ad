/*
 * Main dragon-vein window: it shows the one child panel that matches the logic's current state,
 * keeps the tab toggles in step with it and forwards button clicks to the logic. Init hooks the
 * buttons and the logic's refresh event, and ShowFinished and each raised event pass the state
 * info through RefreshTheDesigner to ChooseType. A state change releases and removes the old child
 * before the new one is loaded under ChildPanelRoot. Release unhooks the event, releases the child
 * and resets the remembered state.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    ///     主UI
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionDragonVeinMainDesigner : NGUIDesignerBase
    {
        #region Attributes

        [Header("页签")]
        [SerializeField, Tooltip("一堆Toggle")]
        private DragonVeinChooseItem[] m_arrToggleList;

        [SerializeField, Tooltip("子面板挂点")]
        private Transform ChildPanelRoot;

        [Header("按钮")]
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        [SerializeField, Tooltip("领取奖励")]
        private GameObject m_uiRewardBtn;

        [SerializeField, Tooltip("龙脉地图")]
        private GameObject m_uiMapBtn;

        [SerializeField, Tooltip("任务按钮")]
        private GameObject m_uiTaskBtn;

        private UiUnionDragonVeinMainWndLogic m_iUiLogic;
        private UiDragonVeinModuleBase m_aCurrModule;
        /// <summary>
        /// Starting at None makes the first ChooseType call count as a change and load a panel.
        /// </summary>
        private E_DragonVeinStateEnum m_eCurrentStateType = E_DragonVeinStateEnum.None;

        #endregion

        #region Implementation of ScriptForUiBase

        public override void Init()
        {
            m_iUiLogic = (UiUnionDragonVeinMainWndLogic)UiLogic;
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
            RefreshTheDesigner(m_iUiLogic.GetDragonVeinStateInfo());
            base.ShowFinished();
        }

        public override void Release()
        {
            InitTheEvent(false);
            if (m_aCurrModule != null)
            {
                m_aCurrModule.Release();
            }
            // Resetting to None makes the next ChooseType treat any state as a change and rebuild
            // the child panel.
            m_eCurrentStateType = E_DragonVeinStateEnum.None;
            base.Release();
        }
        #endregion

        #region Private Methods

        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                ToolsForUI.AddClickEvent(m_uiMapBtn, OnClickMapBtn);
                ToolsForUI.AddClickEvent(m_uiRewardBtn, OnClickRewardBtn);
                ToolsForUI.AddClickEvent(m_uiTaskBtn, OnClickTaskBtn);
                ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickCloseBtn);

                var logic = m_iUiLogic.MoudlePlay.LogicUnionDragonVein;
                // Release removes the same handler; otherwise a released window would still be
                // called whenever the logic raises the event.
                logic.EventRefreshUnionDragonWarMainWnd += RefreshTheDesigner;
            }
            else
            {
                var logic = m_iUiLogic.MoudlePlay.LogicUnionDragonVein;
                logic.EventRefreshUnionDragonWarMainWnd -= RefreshTheDesigner;
            }
        }

        /// <summary>
        ///     处理
        /// </summary>
        /// <param name="info"></param>
        private void RefreshTheDesigner(DragonVeinStateInfo info)
        {
            if (info == null)
            {
                return;
            }
            ChooseType(info.m_EDragonVeinState);
        }
        

        /// <summary>
        ///     选面板
        /// </summary>
        /// <param name="eType"></param>
        private void ChooseType(E_DragonVeinStateEnum eType)
        {
            // None is treated as an error: it is logged and nothing changes, including the
            // toggles.
            if (eType == E_DragonVeinStateEnum.None)
            {
                BLog.E("啥子情况？？？ ");
                return;
            }
            // The child panel is rebuilt only when the state changes; for the same state the
            // existing panel is kept.
            if (m_eCurrentStateType != eType)
            {
                if (m_aCurrModule != null)
                {
                    // The old panel's Release runs before its object is removed, so its own
                    // cleanup, such as the auction panel stopping its timers, still happens.
                    m_aCurrModule.Release();
                    m_iUiLogic.RemovePanel(m_aCurrModule.gameObject);
                    m_aCurrModule = null;
                }
               

                if (m_aCurrModule == null)
                {
                    switch (eType)
                    {
                        case E_DragonVeinStateEnum.None:
                            break;
                        case E_DragonVeinStateEnum.Auction:
                            m_aCurrModule = GetCurModulePanel(string.Empty);
                            break;

                        case E_DragonVeinStateEnum.UnionSign:
                            m_aCurrModule = GetCurModulePanel(string.Empty);
                            break;

                        case E_DragonVeinStateEnum.BattleOngoing:
                            m_aCurrModule = GetCurModulePanel(string.Empty);
                            break;

                        case E_DragonVeinStateEnum.BattleSettle:
                            m_aCurrModule = GetCurModulePanel(string.Empty);
                            break;

                        default:
                            break;
                    }
                }
            }

            // Init runs on every call, also when the state is unchanged, so a module sees the
            // latest info each time and may be initialised several times on one instance.
            if (m_aCurrModule != null)
            {
                m_aCurrModule.Init(m_iUiLogic, eType);
            }

            // The toggles and the remembered state are updated even when no panel could be loaded,
            // so a later call with the same state does not retry the load.
            RefreshCurrChooseToggle(eType);
            m_eCurrentStateType = eType;
        }

        private UiDragonVeinModuleBase GetCurModulePanel(string _panelpath)
        {
            UiDragonVeinModuleBase panel = null;
            // The loaded object is placed under ChildPanelRoot, then its scale and position are
            // reset so that it sits at the root's origin at unit size, whatever its saved
            // transform.
            GameObject resObj = UiLogic.AddPanelWithPath(_panelpath, ChildPanelRoot);

            if (resObj != null)
            {
                resObj.transform.localScale = Vector3.one;
                resObj.transform.localPosition = Vector3.zero;
                panel = resObj.GetComponent<UiDragonVeinModuleBase>();
            }

            // Null when nothing was loaded or the object has no UiDragonVeinModuleBase component;
            // ChooseType then skips Init.
            return panel;
        }

        /// <summary>
        ///     选中当前Toggle
        /// </summary>
        /// <param name="eType"></param>
        private void RefreshCurrChooseToggle(E_DragonVeinStateEnum eType)
        {
            if (m_arrToggleList != null)
            {
                for (int i = m_arrToggleList.Length - 1; i >= 0; i--)
                {
                    if (m_arrToggleList[i] != null && m_arrToggleList[i].m_uiToggleChoose)
                    {
                        // optionCanBeNone is switched on only around the Set call so that a
                        // grouped toggle can be turned off, then switched back so that users
                        // cannot clear every tab themselves.
                        m_arrToggleList[i].m_uiToggleChoose.optionCanBeNone = true;
                        // For example, with tabs for Auction, UnionSign and BattleOngoing and
                        // eType UnionSign, only the UnionSign toggle ends up on.
                        m_arrToggleList[i].m_uiToggleChoose.Set(m_arrToggleList[i].m_EDragonVeinState == eType);
                        m_arrToggleList[i].m_uiToggleChoose.optionCanBeNone = false;
                    }
                }
            }
        }


        /// <summary>
        ///     打开领地地图
        /// </summary>
        /// <param name="go"></param>
        private void OnClickMapBtn(GameObject go)
        {
            m_iUiLogic.OnClickTerritoryMap();
        }

        /// <summary>
        ///     领取奖励
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRewardBtn(GameObject go)
        {

            m_iUiLogic.OnClickGetReward();
        }

        /// <summary>
        ///     打开任务
        /// </summary>
        /// <param name="go"></param>
        private void OnClickTaskBtn(GameObject go)
        {
        }
        /// <summary>
        ///     关闭
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCloseBtn(GameObject go)
        {
            m_iUiLogic.Close();
        }
        #endregion
        #region Inner Classes

        /// <summary>
        /// Serializable, so Unity shows each state and toggle pair as an editable row of
        /// m_arrToggleList in the inspector.
        /// </summary>
        [System.Serializable]
        public class DragonVeinChooseItem
        {
            public E_DragonVeinStateEnum m_EDragonVeinState;
            public UIToggle m_uiToggleChoose;
        }
        #endregion
    }
}
