/*
 * Shows a match confirmation prompt with confirm and cancel buttons and a countdown that closes
 * the window when it runs out. Init binds the two button clicks and subscribes to the match-state
 * refresh event, and Release undoes both after stopping the timer. Each refresh, whether from
 * ShowFinished or the event, rereads the prompt text, button visibility and auto-close time from
 * the logic object and restarts a one-second repeating timer registered under this instance.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 组队倒计时界面（即确认界面）
	/// </summary>
    [BomberUiPanelEditor]
    public class UiInstanceMatchCDConfirmDesigner : NGUIDesignerBase
    {		
		// 确认提示语文字
        [SerializeField]
        public UILabel m_aConfirmTipLabel;
		[SerializeField]
        public UILabel m_aConfirmTipCDLabel;
		
		// 按钮列表
		[SerializeField]
        public UITable m_aBtnTable;
		// 确认按钮
		[SerializeField]
        public UIButton m_btnConfirmBtn;
		// 取消按钮
		[SerializeField]
        public UIButton m_btnCancelBtn;
		
		private UiInstanceMatchCDConfirmLogic m_iUiLogic = null;  // 逻辑
		private int m_nMatchWaitingCDTime = 0;
		
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiInstanceMatchCDConfirmLogic)UiLogic;
            UIEventListener.Get(m_btnConfirmBtn.gameObject).onClick += OnClickConfirmBtn;
			UIEventListener.Get(m_btnCancelBtn.gameObject).onClick += OnClickCancelBtn;
			// Each raised match-state event re-runs refreshMatchConfirmInfo and so resets the
			// countdown; Release must remove this handler again.
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState += refreshMatchConfirmInfo;
        }

        public override void Release()
        {
			// The countdown is stopped first so that no tick runs against the released panel.
			TimeCallBack.StopAllSelf(this);  // 计时器终止
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState -= refreshMatchConfirmInfo;
			UIEventListener.Get(m_btnConfirmBtn.gameObject).onClick -= OnClickConfirmBtn;
			UIEventListener.Get(m_btnCancelBtn.gameObject).onClick -= OnClickCancelBtn;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
			refreshMatchConfirmInfo();
        }
		
		/// <summary>
		/// 刷新组队匹配过程中的确认信息
		/// </summary>
		private void refreshMatchConfirmInfo()
		{
			if (null == m_iUiLogic || null == m_iUiLogic.MoudlePlay)
			{
				return ;
			}
			if (null != m_aConfirmTipLabel)
			{
				m_aConfirmTipLabel.text = m_iUiLogic.DescContent;
			}
			if (null != m_btnConfirmBtn)
			{
				m_btnConfirmBtn.gameObject.SetActive(m_iUiLogic.ShowConfirmBtn);
			}
			if (null != m_btnCancelBtn)
			{
				m_btnCancelBtn.gameObject.SetActive(m_iUiLogic.ShowCancelBtn);
			}
			if (null != m_aBtnTable)
			{
				m_aBtnTable.Reposition();
			}
			
			if (null != m_aConfirmTipCDLabel)
			{
				m_aConfirmTipCDLabel.text = CTools.Get00_00TimeFormat(m_iUiLogic.AutoCloseTime);
			}
			
			// AutoCloseTime is treated as milliseconds: it goes through the same formatter and is
			// drained by 1000 per one-second tick. Stopping the timers registered under this
			// instance before starting a new one keeps repeated refreshes from running parallel
			// countdowns.
			m_nMatchWaitingCDTime = m_iUiLogic.AutoCloseTime;
			TimeCallBack.StopAllSelf(this);  // 先摧毁已有的CD计时器
			TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshMatchingCDTime, TimeCallBack.E_Style.E_Style_Repeat);
		}
		
		/// <summary>
		/// 刷新匹配过程中的CD时间
		/// </summary>
		private void RefreshMatchingCDTime(object iTarget)
		{
			// With AutoCloseTime 5000 the label shows 5000, then 4000, 3000, 2000 and 1000; the
			// fifth tick brings it to 0, which passes the check, stops the timer and closes the
			// window.
			m_nMatchWaitingCDTime -= 1000;
			if (m_nMatchWaitingCDTime <= 1)  // 倒计时走完了，直接关掉自己算了
			{
				TimeCallBack.StopAllSelf(this);  // 先摧毁已有的CD计时器
				// The main window's handler is optional, so it is invoked only when assigned,
				// before the window closes.
				if(m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive!=null)
				    m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true,false);
				m_iUiLogic.Close();
			}
			else if (null != m_aConfirmTipCDLabel)
			{
				m_aConfirmTipCDLabel.text = CTools.Get00_00TimeFormat(m_nMatchWaitingCDTime);
			}
		}
        
        /// <summary>
        /// 点击确认按钮
        /// </summary>
        private void OnClickConfirmBtn(GameObject go)
        {
            if (null != m_iUiLogic)
			{
				m_iUiLogic.ClickConfirmBtn();
			}
        }
        
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        private void OnClickCancelBtn(GameObject go)
        {
            if (null != m_iUiLogic)
			{
				m_iUiLogic.ClickCancelBtn();
			}
        }
    }
}
