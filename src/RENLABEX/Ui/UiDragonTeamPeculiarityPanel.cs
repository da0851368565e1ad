/*
 * Acts as the domain tab of the team details window, identified as Peculiarity. SetUp asks the
 * details logic to load the group power prefab under m_uiScenePoint and keeps its
 * UiMyPeculiarityPanel. It gives that panel the logic and initialises it. Release and
 * UpdateWindowDepth pass on to the loaded panel, so it is freed with this tab and drawn at the
 * tab's depth.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 团剑宣一级界面
    /// </summary>
    public class UiDragonTeamPeculiarityPanel : UiMyDragonTeamDetailsParentPanel
    {
        #region Var
        [Tooltip("panel的界面挂点")]
        [SerializeField]
        private Transform m_uiScenePoint;
        
        /// <summary>
        /// 领域界面
        /// </summary>
        private UiMyPeculiarityPanel m_uiPeculiarityPanel;
        /// <summary>
        /// 逻辑引用
        /// </summary>
        private UiMyDragonTeamDetailsLogic m_iUiLogic;

        #endregion

        /// <summary>
        /// 初始化函数
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            base.Init();
        }

        /// <summary>
        /// 释放函数
        /// </summary>
        public override void Release()
        {
            // Only a panel that SetUp loaded is released; before loading, this is null.
            if (null != m_uiPeculiarityPanel)
            {
                m_uiPeculiarityPanel.Release();
            }
            base.Release();
        }

        /// <summary>
        /// 更新窗体深度
        /// </summary>
        public override void UpdateWindowDepth()
        {
            base.UpdateWindowDepth();

            if (m_uiPeculiarityPanel != null)
            {
                // Keeps the loaded child at this tab's panel depth whenever the depth changes.
                m_uiPeculiarityPanel.SetUp(nUiPanelDepth);
            }
        }

        /// <summary>
        /// 初始化窗口，加载预制物
        /// </summary>
        public override void SetUp()
        {
            if (m_iUiLogic != null)
            {
                // Without an anchor nothing is loaded, and this return also skips the depth update
                // and base SetUp.
                if (m_uiScenePoint == null)
                    return;

                var panel = m_iUiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_GroupPower.prefab",
                    m_uiScenePoint);
                if (panel == null)
                    return;

                m_uiPeculiarityPanel = panel.GetComponent<UiMyPeculiarityPanel>();
                if (m_uiPeculiarityPanel == null)
                {
                    // If the prefab lacks the component, the loaded panel is removed so no
                    // unmanaged panel stays under the anchor.
                    m_iUiLogic.RemovePanel(panel);
                    return;
                }

                // The logic is assigned before Init and SetUp, so the child has its logic when it
                // initialises.
                m_uiPeculiarityPanel.UiLogic = m_iUiLogic;
                m_uiPeculiarityPanel.Init();
                m_uiPeculiarityPanel.SetUp();
            }


            // Runs after loading so the new child gets the tab's depth at once.
            UpdateWindowDepth();
            base.SetUp();
        }

        public override EMyDragonTeamDetails GetEMyDragonTeamDetailsType()
        {
            return EMyDragonTeamDetails.Peculiarity;
        }
    }
}
