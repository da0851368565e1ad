/*
 * A timeline action that writes the TxtData text for txtId into the attached label. It writes once
 * on Trigger and again on every time update strictly inside its span, so scrubbing the timeline
 * keeps the subtitle shown. A txtId of zero or less, or an id missing from TxtData.Dict, writes a
 * single space instead.
 */
using UnityEngine;
using CinemaDirector;
using RENLABEX.Data;

namespace CinemaDirector
{
    [CutsceneItem("UI", "Show Subtitle", CutsceneItemGenre.GlobalItem)]
    public class MovieShowSubtitleEvent : CinemaGlobalAction
    {
        [HeaderAttribute("请把字幕文本控件挂在下边")]
        public UILabel subtitle;

        public int txtId = 0;

        public float TimeLength
        {
            get { return Duration; }
            set { this.Duration = value; }
        }

        public override void Initialize()
        {
            // A zero duration becomes 0.01 seconds before base initialization, so the open window
            // tested in UpdateTime is never empty.
            if (this.Duration == 0f)
            {
                this.Duration = 0.01f;
            }
            base.Initialize();
        }

        public override void Trigger()
        {
            this.SetText();
        }

        /// <summary>
        /// The label keeps its last text when the action ends.
        /// </summary>
        public override void End()
        {

        }

        public override void UpdateTime(float time, float deltaTime)
        {
            // Both bounds are exclusive: with TimeLength 3, times 0 and 3 skip the refresh, while
            // 1.5 rewrites the text.
            if (time > 0f && time < this.TimeLength)
            {
                this.SetText();
            }
            base.UpdateTime(time, deltaTime);
        }

        private void SetText()
        {
            if (this.subtitle != null)
            {
                if (this.txtId > 0)
                {
                    TxtData aTxt = null;
                    if (TxtData.Dict.TryGetValue(txtId, out aTxt))
                    {
                        this.subtitle.text = aTxt.Txt;
                    }
                    else
                    {
                        this.subtitle.text = " ";
                    }
                }
                else
                {
                    this.subtitle.text = " ";
                }
            }
        }
    }
}
