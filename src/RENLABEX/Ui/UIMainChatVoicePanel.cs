/*
 * Drives one voice-message bar in chat. Init stores the message and width, sizes both backgrounds
 * and places the seconds label on the left for the player's own messages or on the right for
 * others. It then routes clicks to the caller's callback and ends by calling Stop. Play hides the
 * replay object and restarts the sprite animation. Playing(nFactor) rewrites the label with the
 * seconds left, and Stop restores the full length and pauses the animation on its first frame.
 * Stop and Playing read m_aInfo and m_Width as set by Init, so before Init they leave the label
 * untouched.
 */
using System;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 语音播放条
    /// </summary>
    public class UIMainChatVoicePanel : BomberUiPanel
    {
        /// <summary>
        /// Init overwrites this default with nTxtWidth - 20, and any value of 20 or less blanks the
        /// seconds label in Init, Stop and Playing alike.
        /// </summary>
        public int m_Width = 160;
        /// <summary>
        /// 动画精灵
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("动画精灵")]
        private UISpriteAnimation m_uiSprAniSpr;
        /// <summary>
        /// 秒数Label
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("秒数Label")]
        private UILabel m_uiSecondLabel;
        /// <summary>
        /// 背景精灵
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("背景精灵")]
        private UISprite m_uiSprBackSpr;
        /// <summary>
        /// 背景精灵2
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("背景精灵2")]
        private UISprite m_uiSprBackSpr2;
        /// <summary>
        /// 点击按钮
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("点击按钮")]
        private UnityEngine.GameObject m_objClick;
        /// <summary>
        /// 重放按钮
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("重放按钮")]
        private UnityEngine.GameObject m_objRePlay;

        /// <summary>
        /// Null until Init runs; Stop and Playing rebuild the label text from its m_nSoundSeconds.
        /// </summary>
        public CLogicSocial.CChatMsgInfo m_aInfo;

        ///<summary>
        /// 初始化
        /// </summary>
        public void Init(CLogicSocial.CChatMsgInfo aInfo, Action<CLogicSocial.CChatMsgInfo> callBack, int nTxtWidth)
        {
            base.Init();

            this.m_aInfo = aInfo;
            // For example, nTxtWidth = 200 gives m_Width = 180, so m_uiSprBackSpr2 becomes 180
            // wide and m_uiSprBackSpr 130 wide; a text width of 40 or less leaves the seconds text
            // empty.
            this.m_Width = nTxtWidth - 20;

            int nWidth = 0;
            if (m_uiSprBackSpr2)
            {
                m_uiSprBackSpr2.width = this.m_Width;
                nWidth = m_uiSprBackSpr2.minHeight;
            }

            if (m_uiSecondLabel)
            {
                //当语音条小与20像素时,无法向下显示语音播放文字,因此不显示语音播放文字
                if (m_Width <= 20)
                {
                    m_uiSecondLabel.text = string.Empty;
                }
                else
                {
                    // The length comes from aInfo.m_nSoundSeconds and is formatted through the
                    // localized text lookup, the same call Stop makes.
                    m_uiSecondLabel.text = CTools.GetTextByStrID(90191295, aInfo.m_nSoundSeconds);
                }
                CMoudlePlay thePlay = CGameMaster.Instance.MoudlePlay;
                // The label sits at the left edge of the bar for the player's own messages and at
                // the right edge for everyone else's. For example, with the bar centred at x = 0
                // and 160 px wide, the label goes to x = -80 or x = +80. The label is only moved
                // when m_uiSprBackSpr2 is assigned.
                if (m_uiSprBackSpr2 && aInfo.m_nRoleId == thePlay.World.Self.SpriteId)
                {
                    m_uiSecondLabel.transform.localPosition = new UnityEngine.Vector3(m_uiSprBackSpr2.transform.localPosition.x - m_uiSprBackSpr2.width / 2, 0, 0);
                }
                else if (m_uiSprBackSpr2)
                {
                    m_uiSecondLabel.transform.localPosition = new UnityEngine.Vector3(m_uiSprBackSpr2.transform.localPosition.x + m_uiSprBackSpr2.width / 2, 0, 0);

                }
            }
            //通过后面的挑战来计算m_uiSprBackSpr的宽度
            if (m_uiSprBackSpr)
            {
                // Kept 50 pixels narrower than the bar, so m_Width = 180 gives 130.
                m_uiSprBackSpr.width = this.m_Width - 50;
            }

            if (m_objClick)
            {
                // The closure captures this call's aInfo and callBack, ignores the clicked object,
                // and does nothing when callBack is null.
                UIEventListener.VoidDelegate voiceP1 = (go) =>
                {
                    if (callBack != null)
                    {
                        callBack(aInfo);
                    }
                };
                // Assigning onClick replaces any earlier handler, so a bar that is initialised
                // again reports only its newest message.
                UIEventListener.Get(m_objClick).onClick = voiceP1;
            }

            //隐藏重放模块
            this.SetReplayObj();

            // Stop runs last so that the label shows the full duration and a running animation is
            // reset and paused before first use.
            this.Stop();
        }

        /// <summary>
        /// Only hides the replay object; nothing in this class ever shows it again.
        /// </summary>
        private void SetReplayObj()
        {
            if (m_objRePlay)
            {
                m_objRePlay.SetActive(false);
            }
        }

        /// <summary>
        /// Leaves the label alone; the countdown text comes from later Playing calls.
        /// </summary>
        public void Play()
        {
            this.SetReplayObj();

            if (m_uiSprAniSpr)
            {
                m_uiSprAniSpr.ResetToBeginning();
                m_uiSprAniSpr.Play();
            }
        }

        public void Stop()
        {
            if (m_uiSecondLabel)
            {
                if (m_aInfo != null)
                {
                    //当语音条小与20像素时,无法向下显示语音播放文字,因此不显示语音播放文字
                    if (m_Width <= 20)
                    {
                        m_uiSecondLabel.text = string.Empty;
                    }
                    else
                    {
                        m_uiSecondLabel.text = CTools.GetTextByStrID(90191295, m_aInfo.m_nSoundSeconds);
                    }
                }
            }
            // The animation is reset and paused only when it is running, and pausing after the
            // reset leaves its first frame showing.
            if (m_uiSprAniSpr && m_uiSprAniSpr.isPlaying)
            {
                m_uiSprAniSpr.ResetToBeginning();
                m_uiSprAniSpr.Pause();
            }
        }

        /// <summary>
        /// The label shows the total minus nFactor, so 10 seconds with nFactor = 3 reads as 7; the
        /// difference is passed on without clamping at zero.
        /// </summary>
        public void Playing(int nFactor)
        { 
            if (m_uiSecondLabel)
            {
                if (m_aInfo != null)
                {
                    //当语音条小与20像素时,无法向下显示语音播放文字,因此不显示语音播放文字
                    if (m_Width <= 20)
                    {
                        m_uiSecondLabel.text = string.Empty;
                    }
                    else
                    {
                        m_uiSecondLabel.text = CTools.GetTextByStrID(90191295, m_aInfo.m_nSoundSeconds - nFactor);
                    }
                }
            }
        }

        /// <summary>
        /// Stopping first leaves the animation paused and the label at full length before the base
        /// panel is released.
        /// </summary>
        public override void Release()
        {
            Stop();

            base.Release();
        }
    }
}
