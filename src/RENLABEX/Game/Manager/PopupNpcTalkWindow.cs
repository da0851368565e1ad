/*
 * Popup that opens the big NPC talk panel in its BossOpen mode with the TalkData array set on
 * nTalkData, and finishes once that panel closes.
 */
using RENLABEX.Data;

namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 开场白
    /// </summary>
    public class PopupNpcTalkWindow : PopupBase
    {
        private TalkData[] m_nTalkData;
        public TalkData[] nTalkData
        {
            set
            {
                m_nTalkData = value;
            }
            get
            {
                return this.m_nTalkData;
            }
        }

        /// <summary>
        /// 弹出对话窗
        /// </summary>

        protected override void Start()
        {
            base.Start();
            CGameMaster.Instance.MoudlePlay.NpcTalkBigUi.BossOpen(nTalkData);
        }
        protected override void Stop()
        {
            // PopupDialogue can also open this same NpcTalkBigUi panel, and Stop closes it
            // whenever it is showing, whoever opened it.
            if (CGameMaster.Instance.MoudlePlay.NpcTalkBigUi.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.NpcTalkBigUi.Close();
            }
        }
        public override void Update()
        {
            base.Update();
            if (!CGameMaster.Instance.MoudlePlay.NpcTalkBigUi.IsShowing)
            {
                StopRun();
            }
        }

    }
}
