/*
 * A countdown that closes its logic when time runs out. Init copies the remaining delay from the
 * logic, and ShowFinished starts a repeating one-second timer and shows the starting value. Each
 * tick takes 1000 off the value until less than 1000 remains, then stops the timer and closes.
 * OnClickBack sends a world-transfer message with worldId -1, notifies the main window if it has a
 * handler, and closes.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiDungeonCloseDelayTipsDesigner : NGUIDesignerBase
	{
		[SerializeField, Tooltip("倒计时剩余")]
		private UILabel m_CutDownTimeLabel;

		private UiDungeonCloseDelayTipsLogic m_uiLogic;
		private int m_iCutDownTime;

		public UiDungeonCloseDelayTipsDesigner()
			: base()
		{ }

		public override void Init()
		{
			base.Init();

			m_uiLogic = (UiDungeonCloseDelayTipsLogic)UiLogic;
			m_iCutDownTime = m_uiLogic.SurplusDelatTime;
		}

        public override void ShowFinished()
        {
			base.ShowFinished();

			//启动计时器
			TimeCallBack.StopAllSelf(this);
			// Stopping this object's timers first keeps a second ShowFinished from stacking two
			// repeating ticks.
			TimeCallBack.BeginForNormalCallBack(this, 1f, this.UpdateCutDownTime, TimeCallBack.E_Style.E_Style_Repeat);
			SetCutDownTimeLabel(m_iCutDownTime);
		}

		public override void Release()
		{
			TimeCallBack.StopAllSelf(this);
			base.Release();
		}

		private void UpdateCutDownTime(object iTarget)
		{
			// Starting at 2500, the ticks show 1500 and then 500. At 500 the else branch stops the
			// timer and closes, and the label still receives 500.
			if (m_iCutDownTime >= 1000)
			{
				m_iCutDownTime -= 1000;
			}
			else
			{
				TimeCallBack.StopAllSelf(this);
				m_uiLogic.Close();
			}
			SetCutDownTimeLabel(m_iCutDownTime);
		}

		private void SetCutDownTimeLabel(int _int)
		{
			// The int is formatted by CTools.Get00_00TimeFormat before it reaches the label.
			string strNowMapRemainTimeShow = CTools.Get00_00TimeFormat(_int);
			SetCutDownTimeLabel(strNowMapRemainTimeShow);
		}

		private void SetCutDownTimeLabel(string _str)
		{
			if (m_CutDownTimeLabel != null)
			{
				m_CutDownTimeLabel.text = _str;
			}
		}

		[BomberUiMethodEditor]
		private void OnClickBack()
		{
			message.CTransmitToWorldMsg447 tMsg = new message.CTransmitToWorldMsg447();
			tMsg.worldId = -1;
			RENLABEX.Net.ATPackage.Instance.SendToServer(tMsg, RENLABEX.Game.CGameMaster.Instance.NetGame);

            // The main-window callback runs only when both the play module and its handler are
            // present.
            if (m_uiLogic.m_MoudlePlay != null && m_uiLogic.m_MoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
            {
                m_uiLogic.m_MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
            }
            m_uiLogic.Close();
		}
	}
}
