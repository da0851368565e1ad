/*
 * Shows the auction state text and a countdown to the auction end time that updates once a second,
 * both read from the window logic's state info when Init runs; Release stops the timer.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    ///     领地竞价Panel
    ///     竞标 [90190191]
    ///     已清算 [90095684]
    ///     预计清算时间 [90190192]
    /// </summary>
    public class UiUnionDragonVeinMainAuctionPanel : UiDragonVeinModuleBase
    {
        [Header("倒计时")]
        public UILabel m_uiCountDown;

        [Header("竞标状态")]
        public UILabel m_uiAuctionStateLabel;

        private DragonVeinStateInfo m_aDragonVeinStateInfo;

        public override void Init(UiUnionDragonVeinMainWndLogic logic, E_DragonVeinStateEnum type)
        {
            // Base Init runs first so that m_iLogic is set before CountDownCallback can read it.
            base.Init(logic, type);

            m_aDragonVeinStateInfo = logic.GetDragonVeinStateInfo();
            // Without auction info the panel leaves both labels untouched and starts no timer.
            if (m_aDragonVeinStateInfo.m_AuctionInfo == null)
            {
                BLog.E("没有信息打开这个页面干啥 详询服务器 ");
                return;
            }
            // An auction already past its end time starts no timer, so the countdown label keeps
            // whatever text it had.
            if (m_aDragonVeinStateInfo.m_AuctionInfo.m_nAuctionEndTime > logic.MoudlePlay.Master.CurServerTime)
            {
                TimeCallBack.BeginForNormalCallBack(this, 1f, CountDownCallback, TimeCallBack.E_Style.E_Style_Repeat);
            }
            if (m_uiAuctionStateLabel != null && m_aDragonVeinStateInfo.m_AuctionInfo != null)
            {
                switch (m_aDragonVeinStateInfo.m_AuctionInfo.m_eAuctionState)
                {
                    // None leaves the state label text unchanged.
                    case AuctionState.None:
                        break;
                    case AuctionState.OnAuction:
                        m_uiAuctionStateLabel.text = CTools.GetTextByStrID(90190191);
                        break;
                    case AuctionState.OnCleanUp:
                        m_uiAuctionStateLabel.text = CTools.GetTextByStrID(90095684);
                        break;
                    case AuctionState.Complete:
                        m_uiAuctionStateLabel.text = CTools.GetTextByStrID(90190192);
                        break;
                    default:
                        break;
                }
            }
        }


        private void CountDownCallback(object itarget)
        {
            // Seconds left: for example, end 1000 and server time 940 give 60, which is passed to
            // the formatter as 60000.
            long second = m_aDragonVeinStateInfo.m_AuctionInfo.m_nAuctionEndTime - m_iLogic.MoudlePlay.Master.CurServerTime;
            // At or past the end the value is clamped to zero, so the label ends on zero, and
            // every timer registered for this panel stops.
            if (second <= 0)
            {
                second = 0;
                TimeCallBack.StopAllSelf(this);
            }
            if (m_uiCountDown != null)
            {
                m_uiCountDown.text = CTools.Get00_00TimeFormat((int)second * 1000);   
            }
        }

        public override void Release()
        {
            // Timers stop before the info is cleared, so no later tick reads the null reference.
            TimeCallBack.StopAllSelf(this);
            m_aDragonVeinStateInfo = null;
            base.Release();
        }
    }
    
}
