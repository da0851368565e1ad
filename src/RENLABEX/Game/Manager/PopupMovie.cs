/*
 * Popup that plays the video at MoviePath as an overlay through the shared movie player and
 * finishes once the player stops playing.
 */
using RENLABEX.Engine.Movie;
using RENLABEX.Ui;

namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 弹出 玩家进入 视频
    /// </summary>
    public class PopupMovie : PopupBase
    {

        /// <summary>
        /// 视频 路径
        /// </summary>
        private string m_strMoviePath = "";
        public string MoviePath
        {
            set
            {
                m_strMoviePath = value;
            }
            get
            {
                return m_strMoviePath;
            }
        }

        protected override void Start()
        {
            base.Start();
            MoviePlayerManager.Instance.Play(m_strMoviePath, E_PlayType.Overlay, null);

            //关掉已经播放的声音
            if (UiNpcTalkLogic.m_aAudioHelper != null)
            {
                // Any NPC talk voice still held by UiNpcTalkLogic is destroyed and its static
                // reference cleared, so it does not play over the video.
                UiNpcTalkLogic.m_aAudioHelper.Destory();
                UiNpcTalkLogic.m_aAudioHelper = null;
            }
        }
        protected override void Stop()
        {
            if (MoviePlayerManager.Instance.IsPlaying)
            {
                MoviePlayerManager.Instance.Stop();
            }
        }
        public override void Update()
        {
            base.Update();
            // The check reads the player's global state and not this popup's status, so the popup
            // finishes whenever nothing is playing.
            if (!MoviePlayerManager.Instance.IsPlaying)
            {
                StopRun();
            }
        }
    }
}
