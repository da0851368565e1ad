/*
 * Plays a named state on an Animator and, when a callback is given, calls it once that state has
 * run for its full length. PlayAniByStr records the state name and resets the elapsed time. Update
 * then adds frame time and compares it with the length of the current layer-0 state, clearing the
 * check before it invokes the callback.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 简单的动画播放组件封装
    /// 挂接到有Animator 组件的物体 先赋值全部动画片段，在 新建Layer 然后赋值预置的动画来播放
    /// </summary>
    public class UiCommonAniPlayModel :MonoBehaviour
    {
        [Header("主体animator")]
        public Animator                 m_aniContanier;            //主体animator

        private string                  m_strCurPlayAni = string.Empty;            //当前播放动画名称
        private bool                    m_bCheckAniPlayFinish;    //是否检测动画播放完成
        private Action                  EventAniPlayDone;        //动画播放完成回调
        private float                   playTime;//动画播放时间--用于计算动画是否播放完成
        /// <summary>
        /// Drops a pending callback without calling it.
        /// </summary>
        public void Release()
        {
            m_strCurPlayAni = string.Empty;
            m_bCheckAniPlayFinish = false;
            EventAniPlayDone = null;
            playTime = 0.0f;
        }
        /// <summary>
        /// 根据动画名称 播放动画
        /// </summary>

        public void PlayAniByStr(string strPlayAni, Action eventAniPlayDone = null)
        {
            if (m_aniContanier == null)
            {
                return;
            }

            m_strCurPlayAni = strPlayAni;

            EventAniPlayDone = eventAniPlayDone;
            // Without a callback nothing is timed. A new call replaces any pending callback, which
            // is then never invoked.
            m_bCheckAniPlayFinish = EventAniPlayDone != null;
            playTime = 0.0f;
            m_aniContanier.Play (strPlayAni);
        }

        /// <summary>
        /// 刷新方法
        /// </summary>
        private void Update()
        {
            if (m_aniContanier == null)
            {
                return;
            }
            if(m_bCheckAniPlayFinish)
            {
                playTime += Time.deltaTime;
                AnimatorStateInfo info  = m_aniContanier.GetCurrentAnimatorStateInfo(0);
                // Both conditions are needed, because during a transition the current state may
                // still be the previous one. Example: a 1.5 s state at 60 fps fires after about 90
                // frames.
                if(info.IsName(m_strCurPlayAni)&& (playTime >= info.length))
                {
                    playTime = 0.0f;
                    m_bCheckAniPlayFinish = false;
                    m_strCurPlayAni = string.Empty;
                    if(EventAniPlayDone !=null)
                    {
                        EventAniPlayDone();
                    }
                }
            }
        }
    }
}
