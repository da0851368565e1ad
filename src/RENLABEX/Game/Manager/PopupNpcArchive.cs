/*
 * Popup that opens the NPC archive panel with the ShowNPCParam set on aShowNPCParam, closes it on
 * Stop if it is still showing, and finishes once the panel is no longer showing.
 */
using RENLABEX.Data;

namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 弹出人物档案
    /// </summary>
    public class PopupNpcArchive : PopupBase
    {
        /// <summary>
        /// 人物档案
        /// </summary>
        private ShowNPCParam m_aShowNPCParam;
        public ShowNPCParam aShowNPCParam
        {
            get
            {
                return m_aShowNPCParam;
            }
            set
            {
                m_aShowNPCParam = value;
            }
        }
        protected override void Start()
        {
            base.Start();
            CGameMaster.Instance.MoudlePlay.UiNpcArchiveLogic.Open(m_aShowNPCParam);
        }
        protected override void Stop()
        {
            if (CGameMaster.Instance.MoudlePlay.UiNpcArchiveLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.UiNpcArchiveLogic.Close();
            }
        }
        public override void Update()
        {
            base.Update();
            // A closed panel ends this popup and lets the manager start the next one.
            if (!CGameMaster.Instance.MoudlePlay.UiNpcArchiveLogic.IsShowing)
            {
                StopRun();
            }
        }

    }
}
