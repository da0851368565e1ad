/*
 * Popup for an NPC talk event keyed by a task id. On start it waits until the main UI is up, then
 * looks the task up in the task templates and opens one of two big talk panels, keeping the opened
 * panel in _cur. Pause and Resume forward suspend calls to that panel, and Update finishes the
 * popup once the panel closes or the task id has no template.
 */
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 弹出 对话事件
    /// </summary>
    public class PopupDialogue : PopupBase
    {

        UiNpcTalkLogic.E_TalkType m_aTalkType = UiNpcTalkLogic.E_TalkType.None;
        public UiNpcTalkLogic.E_TalkType aTalkType
        {
            get
            {
                return this.m_aTalkType;
            }
            set
            {
                this.m_aTalkType = value;
            }
        }

        int m_nTaskId;
        public int nTaskId
        {
            get
            {
                return this.m_nTaskId;
            }
            set
            {
                this.m_nTaskId = value;
            }
        }


        /// <summary>
        /// 弹出对话窗
        /// </summary>
        private UiNpcTalkLogic.E_BigSmallPanel m_eBigSmallType = UiNpcTalkLogic.E_BigSmallPanel.Big;
        /// <summary>
        /// Panel opened for this popup; null until the deferred open happens and again after Stop.
        /// </summary>
        UiNpcTalkLogic _cur;
        /// <summary>
        /// Set when Start ran outside the main UI; Update then polls until the open can happen.
        /// </summary>
        bool _checkMain;

        void _Start()
        {
            TaskTemplate template = null;
            if (AData<TaskTemplate>.Dict.TryGetValue(m_nTaskId, out template))
            {
                // An npcDialogueEffectType of 1 picks NpcTalkBigTwoUi; every other value picks
                // NpcTalkBigUi.
                if (template.propData.npcDialogueEffectType == 1)
                {
                    _cur = CGameMaster.Instance.MoudlePlay.NpcTalkBigTwoUi;
                    CGameMaster.Instance.MoudlePlay.NpcTalkBigTwoUi.Open(m_nTaskId, m_aTalkType);
                }
                else
                {
                    _cur = CGameMaster.Instance.MoudlePlay.NpcTalkBigUi;
                    CGameMaster.Instance.MoudlePlay.NpcTalkBigUi.Open(m_nTaskId, m_aTalkType);
                }
            }
            else
            {
                // A task id with no template ends the popup without opening any panel.
                StopRun();
            }

        }
        protected override void Pause()
        {
            base.Pause();
            // _cur is still null while the open is deferred, so there may be nothing to suspend.
            if (_cur != null)
            {
                _cur.StartSuspend();
            }
        }
        protected override void Resume()
        {
            base.Resume();
            if (_cur != null)
            {
                _cur.EndSuspend();
            }
        }
        protected override void Start()
        {
            base.Start();
            if (UILogicManager.Instance.InMain(false))
            {
                _Start();
            }
            else
            {
                _checkMain = true;
            }
        }
        protected override void Stop()
        {
            if (_cur != null)
            {
                if (_cur.IsShowing)
                {
                    _cur.Close(); 
                }
                _cur = null;
            }
        }
        public override void Update()
        {
            base.Update();
            if (_checkMain)
            {
                if (UILogicManager.Instance.InMain(false))
                {
                    _Start();
                    _checkMain = false;
                }
                // Returning here keeps the closed-panel check below from finishing the popup while
                // _cur is still null.
                return;
            }
            if (this.Status == E_STATUS.Runing)
            {
                if (_cur == null || !_cur.IsShowing)
                {
                    StopRun();
                }
            }
        }
    }
}
