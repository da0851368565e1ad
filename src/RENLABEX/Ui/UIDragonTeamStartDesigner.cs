/*
 * Shows the dragon-team start window. Init only casts the logic, and ShowFinished then builds the
 * view. InitUI hides the countdown, shows the start part, picks the level-open prompt and hooks
 * both buttons. Both buttons close the window; the know button first opens the platform window
 * when the system is open by role level and that window is not already showing. RefreshCountDown
 * formats the shared countdown and, at zero, stops this object's timers and rebuilds the view.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
	public class UIDragonTeamStartDesigner : NGUIDesignerBase
	{
        [SerializeField]
        [Header("倒计时值显示")]
        private UILabel m_CountDownLabel;

        [SerializeField]
        [Header("开启文本显示（今天/明天）")]
        private UILabel m_ShowStartLabel;

        [SerializeField]
        [Header("等级开启提示")]
        private UILabel m_uiLevelOpenLabel;

        [SerializeField]
        [Header("倒计时Obj")]
        private GameObject m_CountDownObj;

        [SerializeField]
        [Header("开启Obj")]
        private GameObject m_StartObj;

        [SerializeField]
        [Header("知道Btn")]
        private GameObject m_KnowBtn;

        [SerializeField]
        [Header("关闭Btn")]
        private GameObject m_CloseBtn;

        private UIDragonTeamStartLogic DragonStartLogic;

		public override void Init()
		{
			DragonStartLogic = UiLogic as UIDragonTeamStartLogic;

			base.Init ();
		}

        public override void ShowFinished()
        {
            base.ShowFinished();

            InitUI();
        }

		public override void Release()
		{
            // This stops any timer callbacks registered by this object before the window is
            // released.
            TimeCallBack.StopAllSelf(this);
			base.Release ();
		}
        #region 事件
        private void InitUI()
        {
            CommonDesigner.SetObjectVisable(m_CountDownObj, false);
            CommonDesigner.SetObjectVisable(m_StartObj, true);
            // The open-level text is used only when the status is not the role-level-open value
            // and team data exists; otherwise the fixed prompt is set.
            if (DragonStartLogic.MoudlePlay.DragonLogic.OpenThisSystem != (int)SystemOpenStatus.eRolelevelOpen && DragonStartLogic.MoudlePlay.DragonLogic.DragonTeamData != null)
            {
                SetLabelText(m_uiLevelOpenLabel, string.Format(CTools.GetTextByStrID(90160488), DragonStartLogic.MoudlePlay.DragonLogic.DragonTeamData.open_level));
            }
            else
            {
                SetLabelText(m_uiLevelOpenLabel, 90160489);
            }

            ToolsForUI.AddClickEvent(m_KnowBtn, OnClickKnow);
            ToolsForUI.AddClickEvent(m_CloseBtn, OnClickClose);
        }

        private void RefreshCountDown(object vObj)
        {
            // CountDown is scaled by 1000 for the formatter; e.g. 65 becomes 65000.
            m_CountDownLabel.text = CTools.Get00_00_00TimeFormat(DragonStartLogic.MoudlePlay.DragonLogic.CountDown * 1000);
            if (DragonStartLogic.MoudlePlay.DragonLogic.CountDown <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                InitUI();
            }
        }

        /// <summary>
        /// 知道按钮点击
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickKnow(GameObject vObj)
        {
            if (DragonStartLogic.MoudlePlay.DragonLogic.OpenThisSystem == (int)SystemOpenStatus.eRolelevelOpen && !DragonStartLogic.MoudlePlay.DragonLogic.PlatformLogic.IsShowing)
            {
                DragonStartLogic.MoudlePlay.DragonLogic.PlatformLogic.Open();
            }

            DragonStartLogic.Close();
        }

        /// <summary>
        /// 关闭按钮点击
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickClose(GameObject vObj)
        {                   
            DragonStartLogic.Close();
        }
        #endregion
	}
}
