/*
 * Popup that shows the chapter-start panel for the ChapterInfo set on aTaskChapterInfo, and
 * finishes once that panel is no longer showing.
 */
using RENLABEX.Data;
namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 弹出章节任务
    /// </summary>
    public class PopupChapter : PopupBase
    {

        private ChapterInfo m_TaskChapterInfo;
        /// <summary>
        /// 打开章节具体内容
        /// </summary>
        public ChapterInfo aTaskChapterInfo
        {
            get
            {
                return this.m_TaskChapterInfo;
            }
            set
            {
                this.m_TaskChapterInfo = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            // The chapter is handed to the panel before Open so the panel opens with this popup's
            // chapter.
            CGameMaster.Instance.MoudlePlay.ChapterStart.TaskChapter = m_TaskChapterInfo;
            CGameMaster.Instance.MoudlePlay.ChapterStart.Open();
        }
        protected override void Stop()
        {
            if (CGameMaster.Instance.MoudlePlay.ChapterStart.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.ChapterStart.Close();
            }
        }
        public override void Update()
        {
            base.Update();
            // Only a running popup polls the panel; when the panel closes, StopRun moves this
            // popup to Finish and the manager drops it on its next Update.
            if (this.Status == E_STATUS.Runing)
            {
                if (!CGameMaster.Instance.MoudlePlay.ChapterStart.IsShowing)
                {
                    StopRun();
                }
            }
        }
    }
}
