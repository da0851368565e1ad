/*
 * Drives the personal dungeon main window: a progress bar, up to one label per target task, and a
 * map panel, all filled from the play module's personal dungeon info. Init runs base.Init first,
 * hands the logic to the map panel and subscribes OnDungeonUpdate to the dungeon info event, then
 * calls _Init and SetUI. _Init sets up the map from the current info, resets the scroll view and
 * refocuses the map, while SetUI fills the progress bar and task labels. Each info update repeats
 * both steps; a reconnect repeats only _Init.
 */
namespace RENLABEX.Ui {
	using RENLABEX.Game;
	using UnityEngine;
	
	public class UiPersonalDungeonMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [HeaderAttribute("宝库进度")]
        private UIProgressBar m_uiCurProgressBar;

        [SerializeField]
        [HeaderAttribute("四个显示任务进度的label")]
        private UILabel[] m_uiTaskLabel;

        [SerializeField]
        [HeaderAttribute("刷新四个任务进度的table")]
        private UITable m_uiTaskTable;

        [SerializeField]
        [HeaderAttribute("个人地宫地图挂点")]
        private UiPersonalDungeonMapPanel m_aMapPanel;

        [SerializeField]
        [HeaderAttribute("个人地宫地图ScrollView")]
        private UIScrollView m_uiScrollViewDesc;

        [SerializeField]
        [HeaderAttribute("关闭按钮")]
        private GameObject m_uiBtnClose;

        [SerializeField]
        [HeaderAttribute("说明按钮")]
        private GameObject m_uiBtnExplain;


        private UiPersonalDungeonMainLogic m_uiLogic;



		public override void Init()
		{
            base.Init();
            m_uiLogic = UiLogic as UiPersonalDungeonMainLogic;
            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnExplain, OnExplainBtnClick);
			if(m_aMapPanel != null)
			{
				m_aMapPanel.UiLogic = UiLogic;	
				m_aMapPanel.Init();
			}

            if(m_uiLogic != null)
            {
                // Removed before added so a repeated Init keeps one subscription; Release removes
                // it again.
                m_uiLogic.m_MoudlePlay.LogicPersonalDungeon.EventDungeonInfoUpdate -= OnDungeonUpdate;
                m_uiLogic.m_MoudlePlay.LogicPersonalDungeon.EventDungeonInfoUpdate += OnDungeonUpdate;
            }

            _Init();
            SetUI();
		}
		
		public override void Release()
		{
            if (m_uiLogic != null)
            {
                m_uiLogic.m_MoudlePlay.LogicPersonalDungeon.EventDungeonInfoUpdate -= OnDungeonUpdate;
            }

			if(m_aMapPanel != null)
			{
				m_aMapPanel.Release();	
			}


			base.Release();
		}
		
		public override void ReconnectRefresh()
		{
			base.ReconnectRefresh();

            _Init();
			
		}

        private void SetUI()
        {
            if (m_uiCurProgressBar != null)
            {
                // ProgressNum is assigned directly as the bar value, without scaling.
                m_uiCurProgressBar.value = m_uiLogic.PersonalDungeonInfo.ProgressNum;
            }

            if (m_uiTaskLabel != null)
            {
                for (int i = 0; i < m_uiTaskLabel.Length; ++i)
                {
                    // All labels are hidden first so labels beyond the current target count stay
                    // hidden. The second loop expects TargetInfo to have no more entries than
                    // m_uiTaskLabel.
                    ToolsForUI.FastSetActive(m_uiTaskLabel[i], false);
                }
                for (int i = 0; i < m_uiLogic.PersonalDungeonInfo.TargetInfo.Count; ++i)
                {
                    ToolsForUI.FastSetActive(m_uiTaskLabel[i], true);
                    m_uiTaskLabel[i].text = m_uiLogic.PersonalDungeonInfo.TargetInfo[i].GetTargetTaskDes();
                }
            }
            if (m_uiTaskTable != null)
            {
                m_uiTaskTable.Reposition();
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        //玩法说明
        private void OnExplainBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.m_MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.EID_HELP_PERSONAL_DUNGEON);
            }
        }

        private void _Init()
        {
            // The map is set up only when both the logic and its dungeon info exist; the scroll
            // reset and refocus run regardless.
            if(m_uiLogic != null && m_uiLogic.m_MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo != null)
            {
                _OnDungeonUpdate(m_uiLogic.m_MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo);
            }

            if(m_uiScrollViewDesc != null)
            {
                m_uiScrollViewDesc.ResetPosition();
            }

            if (m_aMapPanel != null)
            {
                m_aMapPanel.Foucus(-1, true);
            }
        }



        /// <summary>
        /// The argument is ignored; _Init reads the info again from the dungeon logic.
        /// </summary>
        void OnDungeonUpdate(CPersonalDungeonInfo aDungeonInfo)
        {
            _Init();
            SetUI();
        }

        void _OnDungeonUpdate(CPersonalDungeonInfo aDungeonInfo)
        {
            // A null info leaves the map as it was.
            if(aDungeonInfo == null)
            {
                return;
            }

            if(m_aMapPanel != null)
            {
                m_aMapPanel.Setup(aDungeonInfo);
            }
            
        }
	}

}
