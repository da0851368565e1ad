/*
 * Shows the sworn-creation finish animation and closes the UI either after m_fMoviePlayTime
 * seconds or when the close button is clicked. Init attaches a UI effect under m_Effect,
 * ShowFinished starts the timer, and Release stops the timer and removes the effect.
 */
using UnityEngine;
using RENLABEX;

namespace RENLABEX.Ui {
    public class UiSwornCreateFinshMovieDesigner : NGUIDesignerBase {

        [HeaderAttribute("关闭按钮 （感觉策划会要 先这么写）"), SerializeField]
        GameObject m_uiBtnClose;
        [HeaderAttribute("特效挂点"), SerializeField]
        GameObject m_Effect;
        bool EffectKey;

        [HeaderAttribute("动画播放时间"), SerializeField]
        float m_fMoviePlayTime = 10f;

        public UiSwornCreateFinshMovieDesigner()
        {
        }

        public override void Init()
        {
            if (m_Effect != null)
            {
                // EffectKey is passed by ref here and to RemoveUiEffect, so Release removes the
                // effect that was loaded under the same id.
                LoadUiEffect(91101124, m_Effect.transform, ref EffectKey);
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            // The timer is owned by this, so StopAllSelf(this) in Release can cancel it; with the
            // default value the UI closes after 10 seconds.
            TimeCallBack.BeginForNormalCallBack(this, m_fMoviePlayTime, CloseScene, TimeCallBack.E_Style.E_Style_Once);
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = CloseScene;
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            if (m_Effect != null)
            {
                RemoveUiEffect(91101124, m_Effect.transform, ref EffectKey);
            }
            base.Release();
        }

        /// <summary>
        /// The object parameter lets this one method serve as both the timer callback and the click
        /// handler.
        /// </summary>
        void CloseScene(object iTarget)
        {
            UiLogic.Close();
        }
    }
}
