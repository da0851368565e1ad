/*
 * Drives a watch-and-pause clue hunt on a video. The player toggles playback into a render
 * texture; pausing records the value returned by MoviePlayerManager.Pause and shows the find-clue
 * button. Pressing that button stops the movie. With a non-zero pause value, the magnifier shows
 * and FindClueSuccessOrFail rounds the value up, asks the logic for a verdict and shows a tip with
 * a sound; two chained timers then close the video and submit the value. With a zero value the
 * video closes and the logic is closed half a second later. TimeCallBack timers carry these steps
 * and a random signal-noise effect, and ResetToStart cancels them all.
 */
namespace RENLABEX.Ui
{
    using Engine.Movie;
    using LiteExtra;
    using System;
    using System.Text;
    using UnityEngine;

    public class UiVideoDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// True while not playing. It starts true, so the first click calls Play.
        /// </summary>
        private bool m_bPause = true;
        public UITexture m_uiTexture;
        public GameObject m_objPauseOrPlayRoot;
        public GameObject m_objPlay;
        public GameObject m_objPause;
        /// <summary>
        /// Index 0 holds the success tip tween and index 1 the fail tip tween. Init and
        /// FindClueSuccessOrFail use both entries without null checks, so both must be assigned.
        /// </summary>
        public TweenPosition[] m_TishiTweenPosition = new TweenPosition[2];
        public TweenColor[] m_TishiTweenColor = new TweenColor[2];
        public UIButton m_uiButtonFindClue;
        public GameObject m_objFangDaJing;
        public UILabel m_uiLabelTime;
        public GameObject m_objCloseVideo;
        public GameObject m_objXueHua;
        public GameObject m_objXinhaoCha;
        public UILabel m_uiLabelSuccessTips;
        public UILabel m_uiLabelFailTips;
        /// <summary>
        /// Bounds, in seconds, of the random delay between signal-noise bursts; see GetNextFX.
        /// </summary>
        public float m_fMinTime = 1f;
        public float m_fMaxTime = 3f;
        private RenderTexture m_aRenderTexture;
        private UiVideoLogic m_iUilogic;
        private Game.CAudioHelper m_uiAudioVideo;
        /// <summary>
        /// Reused for the time label; Update clears it with Length = 0 before each rebuild.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Value returned by the last Pause. Zero means no pause since ResetToStart, and
        /// OnClickSure uses it to choose between closing and judging.
        /// </summary>
        private float m_fCurPause;
        /// <summary>
        /// Set by OnClickSure and cleared only by ResetToStart. While it is true, play/pause
        /// clicks, repeated confirms and movie end events are ignored.
        /// </summary>
        private bool m_bWillClose;
        private int m_nLastTime;

        /// <summary>
        /// Timer callback. Turning the object off and on re-runs its activation, and GetNextFX then
        /// schedules the next burst, so the chain repeats until TimeCallBack.StopAllSelf cancels
        /// it.
        /// </summary>
        private void _PlaySignalFX(object iTarget)
        {
            if (this.m_objXinhaoCha != null)
            {
                this.m_objXinhaoCha.SetActive(false);
                this.m_objXinhaoCha.SetActive(true);
            }
            this.GetNextFX();
        }

        public override void Init()
        {
            base.Init();
            if (base.UiLogic != null)
            {
                this.m_iUilogic = (UiVideoLogic) base.UiLogic;
            }
            // Paired with the unsubscribe in Release. Without that pairing, the event would keep a
            // reference to this panel and keep calling OnEnd.
            MoviePlayerManager.Instance.EvtOnEnd += new MoviePlayerManager.OnStop(this.OnEnd);
            if (this.m_aRenderTexture == null)
            {
                // Created once, with the video widget's size and a 24-bit depth buffer.
                this.m_aRenderTexture = new RenderTexture(this.m_uiTexture.width, this.m_uiTexture.height, 0x18, RenderTextureFormat.ARGB32);
            }
            this.m_uiTexture.mainTexture = this.m_aRenderTexture;
            this.AddClickEvent(this.m_objPauseOrPlayRoot, new UIEventListener.VoidDelegate(this.OnClickPlayOrPause));
            // Both tips start hidden; these lines need both array entries assigned.
            this.m_TishiTweenPosition[0].gameObject.SetActive(false);
            this.m_TishiTweenPosition[1].gameObject.SetActive(false);
            if (this.m_uiButtonFindClue != null)
            {
                this.AddClickEvent(this.m_uiButtonFindClue.gameObject, new UIEventListener.VoidDelegate(this.OnClickSure));
                // The find-clue button appears only while paused (see OnClickPlayOrPause).
                this.m_uiButtonFindClue.gameObject.SetActive(false);
            }
            if (this.m_objFangDaJing != null)
            {
                this.m_objFangDaJing.SetActive(false);
            }
        }

        /// <summary>
        /// Each time the panel finishes showing, it returns to the stopped, unplayed state.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            this.ResetToStart();
        }

        /// <summary>
        /// Cancels all timers first, which also ends the signal-noise chain. It then shows the
        /// static overlay, blanks the picture, shows the play icon and stops the movie. Clearing
        /// m_bWillClose and m_fCurPause re-enables input and a fresh attempt.
        /// </summary>
        private void ResetToStart()
        {
            TimeCallBack.StopAllSelf(this);
            if (this.m_objCloseVideo != null)
            {
                this.m_objCloseVideo.SetActive(false);
            }
            if (this.m_objXinhaoCha != null)
            {
                this.m_objXinhaoCha.SetActive(false);
            }
            if (this.m_objXueHua != null)
            {
                this.m_objXueHua.SetActive(true);
            }
            this.m_bPause = true;
            this.m_bWillClose = false;
            this.m_fCurPause = 0f;
            ToolsForUI.ClearTexture(this.m_aRenderTexture);
            this.SetBtn(true);
            MoviePlayerManager.Instance.Stop();
            if (this.m_uiLabelTime != null)
            {
                this.m_uiLabelTime.text = "00:00/00:00";
            }
        }

        /// <summary>
        /// When the movie ends on its own the panel resets. During the close sequence the end event
        /// is ignored, so ResetToStart does not cancel the pending timers.
        /// </summary>
        private void OnEnd()
        {
            if (!this.m_bWillClose)
            {
                this.ResetToStart();
            }
        }

        /// <summary>
        /// true shows the play icon and hides the pause icon; false does the reverse.
        /// </summary>
        private void SetBtn(bool bPlay)
        {
            if (this.m_objPause != null)
            {
                this.m_objPause.SetActive(!bPlay);
            }
            if (this.m_objPlay != null)
            {
                this.m_objPlay.SetActive(bPlay);
            }
        }

        /// <summary>
        /// m_bPause is set even without a player. The pause value and the icon change only when a
        /// player exists; otherwise m_fCurPause keeps its previous value.
        /// </summary>
        private void Pause()
        {
            this.m_bPause = true;
            if (MoviePlayerManager.Instance.CurrentPlayer != null)
            {
                this.m_fCurPause = MoviePlayerManager.Instance.Pause();
                this.SetBtn(true);
            }
        }

        private void PlaySignalFX()
        {
            this.GetNextFX();
        }

        /// <summary>
        /// Delay = min + (max - min) * Random.value. With the defaults 1 and 3 and a random value
        /// of 0.25, the next burst comes after 1 + 2 * 0.25 = 1.5 seconds.
        /// </summary>
        private void GetNextFX()
        {
            float inTime = this.m_fMinTime + ((this.m_fMaxTime - this.m_fMinTime) * UnityEngine.Random.value);
            TimeCallBack.BeginForNormalCallBack(this, inTime, _PlaySignalFX, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Without a current player, a new single-run playback starts, the static overlay hides and
        /// the signal-noise chain begins. With a player, playback resumes, so the chain starts only
        /// once per run.
        /// </summary>
        private void Play()
        {
            this.m_bPause = false;
            if (MoviePlayerManager.Instance.CurrentPlayer == null)
            {
                MoviePlayerManager.Instance.Play((this.UiLogic as UiVideoLogic).SourcePath, E_PlayType.SINGLE, this.m_aRenderTexture);
                if (this.m_objXueHua != null)
                {
                    this.m_objXueHua.SetActive(false);
                }
                this.PlaySignalFX();
            }
            else
            {
                MoviePlayerManager.Instance.Resume();
            }
            this.SetBtn(false);
        }

        private void OnClickSure(GameObject go)
        {
            if (!this.m_bWillClose)
            {
                // Pausing first captures the pause value before Stop is called.
                if ((MoviePlayerManager.Instance.CurrentPlayer != null) && !this.m_bPause)
                {
                    this.Pause();
                }
                this.m_bWillClose = true;
                MoviePlayerManager.Instance.Stop();
                // CloseVideo cancels all timers itself, so OnClose is scheduled after it returns,
                // which keeps OnClose from being cancelled.
                if (this.m_fCurPause == 0f)
                {
                    this.CloseVideo();
                    TimeCallBack.BeginForNormalCallBack(this, 0.5f, new TimeCallBack.DelegateNormalCallBack(this.OnClose), TimeCallBack.E_Style.E_Style_Once);
                }
                else
                {
                    // The magnifier shows for one second before the verdict.
                    TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.FindClueSuccessOrFail), TimeCallBack.E_Style.E_Style_Once);
                    if (this.m_objFangDaJing != null)
                    {
                        this.m_objFangDaJing.SetActive(true);
                    }
                    if (this.m_uiButtonFindClue != null)
                    {
                        this.m_uiButtonFindClue.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void FindClueSuccessOrFail(object aTarget)
        {
            UiVideoLogic uiLogic = this.UiLogic as UiVideoLogic;
            // Ceil rounds the pause value up to a whole number: 4.2 becomes 5 and 4.0 stays 4.
            // OnSubmitClose submits the same number.
            if (uiLogic.Success((int) Mathf.Ceil(this.m_fCurPause)))
            {
                // Only the matching tip is shown, and its position and color tweens are rewound
                // and replayed.
                this.m_TishiTweenPosition[1].gameObject.SetActive(false);
                this.m_TishiTweenPosition[0].gameObject.SetActive(true);
                if (this.m_uiLabelSuccessTips != null)
                {
                    this.m_uiLabelSuccessTips.text = this.m_iUilogic.GetVideoTips(E_TipsType.Succ);
                }
                // Any earlier result sound is destroyed before the new one starts.
                this.StopVioce();
                this.m_uiAudioVideo = this.m_iUilogic.MoudlePlay.Master.AudioPlay.Play(91900294, Game.CLogicAudioPlay.AudioType.AUDIO_3D, null);
                this.m_TishiTweenPosition[0].ResetToBeginning();
                this.m_TishiTweenPosition[0].PlayForward();
                this.m_TishiTweenColor[0].ResetToBeginning();
                this.m_TishiTweenColor[0].PlayForward();
            }
            else
            {
                this.m_TishiTweenPosition[0].gameObject.SetActive(false);
                this.m_TishiTweenPosition[1].gameObject.SetActive(true);
                if (this.m_uiLabelFailTips != null)
                {
                    this.m_uiLabelFailTips.text = this.m_iUilogic.GetVideoTips(E_TipsType.Fail);
                }
                this.StopVioce();
                this.m_uiAudioVideo = this.m_iUilogic.MoudlePlay.Master.AudioPlay.Play(91900295, Game.CLogicAudioPlay.AudioType.AUDIO_3D, null);
                this.m_TishiTweenPosition[1].ResetToBeginning();
                this.m_TishiTweenPosition[1].PlayForward();
                this.m_TishiTweenColor[1].ResetToBeginning();
                this.m_TishiTweenColor[1].PlayForward();
            }
            if (this.m_objFangDaJing != null)
            {
                this.m_objFangDaJing.SetActive(false);
            }
            // SubmitClose runs 1.5 seconds after the tip starts.
            TimeCallBack.BeginForNormalCallBack(this, 1.5f, new TimeCallBack.DelegateNormalCallBack(this.SubmitClose), TimeCallBack.E_Style.E_Style_Once);
        }

        private void StopVioce()
        {
            if (null != this.m_uiAudioVideo)
            {
                this.m_uiAudioVideo.Destory();
                this.m_uiAudioVideo = null;
            }
        }

        /// <summary>
        /// Cancels timers, shows the close overlay, hides both noise overlays, blanks the picture
        /// and shows the play icon. Callers schedule any follow-up timer after calling it.
        /// </summary>
        private void CloseVideo()
        {
            TimeCallBack.StopAllSelf(this);
            if (this.m_objCloseVideo != null)
            {
                this.m_objCloseVideo.SetActive(true);
            }
            if (this.m_objXinhaoCha != null)
            {
                this.m_objXinhaoCha.SetActive(false);
            }
            if (this.m_objXueHua != null)
            {
                this.m_objXueHua.SetActive(false);
            }
            ToolsForUI.ClearTexture(this.m_aRenderTexture);
            this.SetBtn(true);
        }

        /// <summary>
        /// Second step of the judged close: it closes the picture, then OnSubmitClose runs another
        /// 1.5 seconds later.
        /// </summary>
        private void SubmitClose(object iTarget)
        {
            this.CloseVideo();
            TimeCallBack.BeginForNormalCallBack(this, 1.5f, new TimeCallBack.DelegateNormalCallBack(this.OnSubmitClose), TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Submits the rounded pause value. ResetToStart then clears the close flag and the pause
        /// value for a new attempt.
        /// </summary>
        private void OnSubmitClose(object iTarget)
        {
            (this.UiLogic as UiVideoLogic).Submit((int) Mathf.Ceil(this.m_fCurPause));
            this.ResetToStart();
        }

        /// <summary>
        /// Final step of the close with no pause: it closes the logic without submitting anything.
        /// </summary>
        private void OnClose(object iTarget)
        {
            (this.UiLogic as UiVideoLogic).Close();
        }

        /// <summary>
        /// Cancels pending timers before the base handler and shows the close overlay. OnRealClose
        /// then closes the logic half a second later, after checking that the logic is still set.
        /// </summary>
        protected override void ClickMyBack(GameObject go)
        {
            TimeCallBack.StopAllSelf(this);
            base.ClickMyBack(go);
            if (this.m_objCloseVideo != null)
            {
                this.m_objCloseVideo.SetActive(true);
            }
            if (this.m_objXinhaoCha != null)
            {
                this.m_objXinhaoCha.SetActive(false);
            }
            if (this.m_objXueHua != null)
            {
                this.m_objXueHua.SetActive(false);
            }
            TimeCallBack.BeginForNormalCallBack(this, 0.5f, new TimeCallBack.DelegateNormalCallBack(this.OnRealClose), TimeCallBack.E_Style.E_Style_Once);
        }

        private void OnRealClose(object iTarget)
        {
            if (base.UiLogic != null)
            {
                base.UiLogic.Close();
            }
        }

        /// <summary>
        /// Toggles on m_bPause: the find-clue button hides while playing and shows while paused.
        /// </summary>
        private void OnClickPlayOrPause(GameObject go)
        {
            if (!this.m_bWillClose)
            {
                if (this.m_bPause)
                {
                    this.Play();
                    if (this.m_uiButtonFindClue != null)
                    {
                        this.m_uiButtonFindClue.gameObject.SetActive(false);
                    }
                }
                else
                {
                    this.Pause();
                    if (this.m_uiButtonFindClue != null)
                    {
                        this.m_uiButtonFindClue.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys the render texture; Release handles the timers and the end-event subscription.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_aRenderTexture != null)
            {
                UnityEngine.Object.Destroy(this.m_aRenderTexture);
                this.m_aRenderTexture = null;
            }
        }

        /// <summary>
        /// Unsubscribes from the end event, cancels timers and stops the result sound before the
        /// base release.
        /// </summary>
        public override void Release()
        {
            MoviePlayerManager.Instance.EvtOnEnd -= new MoviePlayerManager.OnStop(this.OnEnd);
            TimeCallBack.StopAllSelf(this);
            this.StopVioce();
            base.Release();
        }

        /// <summary>
        /// A CurMovieTime above zero is read as a loaded movie and shown as elapsed/total through
        /// CTools.GetMSTimeFormat; otherwise the label shows zeros.
        /// </summary>
        private void Update()
        {
            if (this.m_uiLabelTime != null)
            {
                float curMovieTime = MoviePlayerManager.Instance.CurMovieTime;
                if (curMovieTime > 0f)
                {
                    float curMoviePassTime = MoviePlayerManager.Instance.CurMoviePassTime;
                    // The label is rebuilt when the whole elapsed seconds differ from m_nLastTime.
                    // When they are equal and m_nLastTime is 0, the elapsed part shows as 00:00.
                    // Example: 0.4 seconds elapsed truncates to 0, which matches a stored 0, so
                    // the label reads 00:00/ plus the total.
                    if (((int) curMoviePassTime) != this.m_nLastTime)
                    {
                        this.sb.Length = 0;
                        this.sb.Append(CTools.GetMSTimeFormat(curMoviePassTime));
                        this.sb.Append("/");
                        this.sb.Append(CTools.GetMSTimeFormat(curMovieTime));
                        this.m_uiLabelTime.text = this.sb.ToString();
                    }
                    else if (this.m_nLastTime == 0)
                    {
                        this.sb.Length = 0;
                        this.sb.Append("00:00/");
                        this.sb.Append(CTools.GetMSTimeFormat(curMovieTime));
                        this.m_uiLabelTime.text = this.sb.ToString();
                    }
                }
                else
                {
                    this.m_uiLabelTime.text = "00:00/00:00";
                }
            }
        }
    }
}
