/*
 * Popup that builds a fresh UiNpcInfoLogic on each Start, opens it for NpcId, and finishes once
 * that panel is gone or closed.
 */
using RENLABEX.Ui;

namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 弹出人物信息
    /// </summary>
    public class PopupNpcInfo : PopupBase
    {
        int m_NpcId;
        public int NpcId
        {
            set
            {
                m_NpcId = value;
            }
            get { return m_NpcId; }
        }
        UiNpcInfoLogic m_uiNpcInfoLogic;

        protected override void Start()
        {
            base.Start();
            // A new panel logic is made on each start; Stop closes it and drops the reference, so
            // nothing is reused across starts.
            m_uiNpcInfoLogic = new UiNpcInfoLogic(CGameMaster.Instance.MoudlePlay);
            if (m_uiNpcInfoLogic != null)
            {
                m_uiNpcInfoLogic.Open(m_NpcId);
            }
        }
        protected override void Stop()
        {
            if (m_uiNpcInfoLogic != null)
            {
                if (m_uiNpcInfoLogic.IsShowing)
                {
                    m_uiNpcInfoLogic.Close();
                }
                m_uiNpcInfoLogic = null;
            }

        }
        public override void Update()
        {
            base.Update();
            // A null panel, as after Stop, also finishes the popup.
            if (m_uiNpcInfoLogic == null || !m_uiNpcInfoLogic.IsShowing)
            {
                StopRun();
            }
        }
    }
}
