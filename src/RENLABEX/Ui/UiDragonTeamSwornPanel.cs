/*
 * Acts as the sworn-brotherhood tab, identified as Sworn. SetUp reads the sworn state from the
 * logic's MySwornParam and shows at most one of three sub-panels: main, create or init. Sub-panels
 * set in the inspector are initialised in Init and released in Release. A needed sub-panel with no
 * reference is loaded from its prefab under m_uiScenePoint and kept for later calls.
 * UpdateWindowDepth passes this tab's depth to every sub-panel. The red point is refreshed through
 * a subscription to DragonLogic's RefreshRedPointPrompt, added in Init and removed in Release.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 组队结义面板，只作为一个合集，任务内容还在刚入的那个界面
    /// </summary>
    public class UiDragonTeamSwornPanel : UiMyDragonTeamDetailsParentPanel
    {

        #region Var

        [Tooltip("有结义的界面")]
        [SerializeField]
        private UiSwornMianPanel m_uiSwornMainPanel;

        [Tooltip("开始结义的界面")]
        [SerializeField]
        private UiSwornCreatePanel m_uiSwornCreatePanel;

        [Tooltip("没有结义最初的界面")]
        [SerializeField]
        private UiSwornInitPanel m_uiSwornInitPanel;

        [Tooltip("panel的界面挂点")]
        [SerializeField]
        private Transform m_uiScenePoint;
        #endregion

        private UiMyDragonTeamDetailsLogic m_iUiLogic;



        public override void Init()
        {
            // When the cast fails, the sub-panels are still initialised but no red-point
            // subscription is made.
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;

            // InitPanel skips null references, so sub-panels that will be loaded later are not
            // touched here.
            InitPanel(m_uiSwornMainPanel);
            InitPanel(m_uiSwornCreatePanel);
            InitPanel(m_uiSwornInitPanel);
            //监听红点
            if (null != m_iUiLogic)
                m_iUiLogic.MoudlePlay.DragonLogic.RefreshRedPointPrompt += UpdateRedPoint;

            base.Init();
        }


        public override void Release()
        {
            // Unsubscribed before the sub-panels are released, so a refresh can't reach a released
            // main panel.
            if (null != m_iUiLogic)
                m_iUiLogic.MoudlePlay.DragonLogic.RefreshRedPointPrompt -= UpdateRedPoint;

            ReleasePanel(m_uiSwornMainPanel);
            ReleasePanel(m_uiSwornCreatePanel);
            ReleasePanel(m_uiSwornInitPanel);
            base.Release();
        }

        public override void UpdateWindowDepth()
        {
            base.UpdateWindowDepth();

            // Each existing sub-panel, whether set in the inspector or loaded, gets this tab's
            // depth.
            if (m_uiSwornMainPanel != null)
            {
                m_uiSwornMainPanel.SetUp(nUiPanelDepth);
            }
            if (m_uiSwornCreatePanel != null)
            {
                m_uiSwornCreatePanel.SetUp(nUiPanelDepth);
            }
            if (m_uiSwornInitPanel != null)
            {
                m_uiSwornInitPanel.SetUp(nUiPanelDepth);
            }
        }

        /// <summary>
        /// 初始化设置
        /// </summary>
        public override void SetUp()
        {
            // Without logic or sworn parameters no sub-panel is changed, but base SetUp still
            // runs.
            if (null != m_iUiLogic && null != m_iUiLogic.MySwornParam)
            {
                bool isShowMain = false;                //第一个界面（结义界面）
                bool isShowCreate = false;              //第二个界面（创建结义界面）
                bool isShowInit = false;                //第三个界面（开始结义的初始界面）
                // Each listed state selects exactly one panel; any other state leaves all three
                // flags false, which hides every existing sub-panel.
                switch (m_iUiLogic.MySwornParam.TeamSwornStateType)
                {
                    case ETeamSwornStateType.NotSwornInit:      //没有结义（随便一个人）
                    case ETeamSwornStateType.NotSwornReady:     //没有结义（已经准备）
                    // A rejected state is shown the same as not being sworn.
                    case ETeamSwornStateType.Reject:            //因为结义关系被打断（将不能发起结义是的状态当作是没有结义来用）
                        isShowInit = true;
                        break;
                    case ETeamSwornStateType.TeamReady:         //团队准备完成
                        // A ready team moves to the create panel only after the proceed flag is
                        // set; until then it stays on the init panel.
                        if (m_iUiLogic.MySwornParam.BSwornProceed)  //如果收到了来自其他人的准备好了的消息 
                        {
                            isShowCreate = true;
                        }
                        else
                        {
                            isShowInit = true;
                        }
                        break;
                    case ETeamSwornStateType.TeamSwornSucceed:      //结义成功了
                        // After success, only ESS_LV_UP shows the main panel; every other sworn
                        // state returns to the init panel.
                        if (m_iUiLogic.MySwornParam.SwornStateType != ESwornStateType.ESS_LV_UP)    //不是升级的本身结义者
                        {
                            isShowInit = true;
                        }
                        else
                        {
                            isShowMain = true;
                        }
                        break;
                }

                //结义主界面
                if (null != m_uiSwornMainPanel)
                {
                    // Visibility is set first, and only the chosen panel gets its depth and the
                    // current sworn data.
                    CommonDesigner.SetObjectVisable(m_uiSwornMainPanel.gameObject, isShowMain);
                    if (isShowMain)
                    {
                        m_uiSwornMainPanel.SetUp(nUiPanelDepth);
                        m_uiSwornMainPanel.SetUp(m_iUiLogic.MySwornParam);
                    }
                }
                else
                {
                    // A panel is loaded only when it is to be shown; the loader stores it in the
                    // field, so later SetUp calls reuse it instead of loading again.
                    if (isShowMain)
                    {
                        LoadSwornMainShow();
                    }
                }

                //创建结义界面
                if (null != m_uiSwornCreatePanel)
                {
                    CommonDesigner.SetObjectVisable(m_uiSwornCreatePanel.gameObject, isShowCreate);
                    if (isShowCreate)
                    {
                        m_uiSwornCreatePanel.SetUp(nUiPanelDepth);
                        m_uiSwornCreatePanel.SetUp(m_iUiLogic.MySwornParam);
                    }
                }
                else
                {
                    if (isShowCreate)
                    {
                        LoadSwornCreateShow();
                    }
                }


                if (null != m_uiSwornInitPanel)
                {
                    CommonDesigner.SetObjectVisable(m_uiSwornInitPanel.gameObject, isShowInit);
                    if (isShowInit)
                    {
                        m_uiSwornInitPanel.SetUp(nUiPanelDepth);
                        m_uiSwornInitPanel.SetUp(m_iUiLogic.MySwornParam);
                    }
                }
                else
                {
                    if (isShowInit)
                    {
                        LoadSwornInitShow();
                    }

                }
            }
            base.SetUp();
        }

        private void LoadSwornMainShow()
        {
            if (m_uiScenePoint == null)
                return;

            // Called only from SetUp after m_iUiLogic was checked, so the logic is not null here.
            var panel = m_iUiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_RoomWindow.prefab",
                m_uiScenePoint);
            if (panel == null)
                return;

            m_uiSwornMainPanel = panel.GetComponent<UiSwornMianPanel>();
            if (m_uiSwornMainPanel == null)
            {
                // When the component is missing, the panel is removed and the field stays null, so
                // the next SetUp tries the load again.
                m_iUiLogic.RemovePanel(panel);
                return;
            }

            // Sequence: logic, then depth, then Init, then sworn data.
            m_uiSwornMainPanel.UiLogic = m_iUiLogic;
            m_uiSwornMainPanel.SetUp(nUiPanelDepth);
            m_uiSwornMainPanel.Init();
            m_uiSwornMainPanel.SetUp(m_iUiLogic.MySwornParam);
        }

        private void LoadSwornCreateShow()
        {
            if (m_uiScenePoint == null)
                return;

            var panel = m_iUiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_SwornWindow.prefab",
                m_uiScenePoint);
            if (panel == null)
                return;

            m_uiSwornCreatePanel = panel.GetComponent<UiSwornCreatePanel>();
            if (m_uiSwornCreatePanel == null)
            {
                // When the component is missing, the panel is removed and the next SetUp retries
                // the load.
                m_iUiLogic.RemovePanel(panel);
                return;
            }

            m_uiSwornCreatePanel.UiLogic = m_iUiLogic;
            m_uiSwornCreatePanel.SetUp(nUiPanelDepth);
            m_uiSwornCreatePanel.Init();
            m_uiSwornCreatePanel.SetUp(m_iUiLogic.MySwornParam);
        }

        private void LoadSwornInitShow()
        {
            if (m_uiScenePoint == null)
                return;

            var panel = m_iUiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_mainWindow.prefab",
                m_uiScenePoint);
            if (panel == null)
                return;

            m_uiSwornInitPanel = panel.GetComponent<UiSwornInitPanel>();
            if (m_uiSwornInitPanel == null)
            {
                m_iUiLogic.RemovePanel(panel);
                return;
            }

            // Same steps as the other loaders, except Init runs before the depth is set.
            m_uiSwornInitPanel.UiLogic = m_iUiLogic;
            m_uiSwornInitPanel.Init();
            m_uiSwornInitPanel.SetUp(nUiPanelDepth);
            m_uiSwornInitPanel.SetUp(m_iUiLogic.MySwornParam);
        }
        public override void InitRedPoint(UIToggle aToggle)
        {
            base.InitRedPoint(aToggle);
            // Refreshes at once so the tab's red point is right before any refresh event arrives.
            UpdateRedPoint();
        }

        public void UpdateRedPoint()
        {
            // Does nothing until group info exists; otherwise it reads the boss red-point flag and
            // passes it on.
            if (m_iUiLogic.DragonGroupMajorInfo != null)
                UpdateRedPoint(m_iUiLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint(EDragonTeamRedPointType.TypeSwornBossRedPoint));
        }

        private void UpdateRedPoint(bool bActive)
        {
            if (m_redPoint != null)
            {
                // The tab's red point is lit if either the sworn flag or the boss flag is set. For
                // example, sworn false and boss true lights it. The main panel receives only the
                // boss flag.
                m_redPoint.RedPointStateChange(m_iUiLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint(EDragonTeamRedPointType.TypeSwornRedPoint) || bActive);
            }
            if (m_uiSwornMainPanel != null)
                m_uiSwornMainPanel.UpdateRefreshRedPointPrompt(bActive);
        }

        private void InitPanel(NGUIPanelBase panel)
        {
            if (panel != null)
            {
                // Uses the base UiLogic rather than the cast field, so sub-panels get the logic
                // even when the cast failed.
                panel.UiLogic = UiLogic;
                panel.Init();
            }
        }

        private void ReleasePanel(NGUIPanelBase panel)
        {
            if (panel != null)
            {
                panel.Release();
            }
        }

        public override EMyDragonTeamDetails GetEMyDragonTeamDetailsType()
        {
            return EMyDragonTeamDetails.Sworn;
        }
    }
}
