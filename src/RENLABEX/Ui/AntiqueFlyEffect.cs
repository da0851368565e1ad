/*
 * Wraps one effect object for a timed flight: the constructor activates it and sets the default
 * duration. SetFlyEffectTimer then starts a TimeCallBack timer of FloFlyTime seconds that calls
 * RemoveFlyEffect, which stops the timer and raises EventRemoveFlyEffect. ReleaseAntiqueFlyEffect
 * hides and re-centres the object, drops the listener and stops the timer.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    public class AntiqueFlyEffect
    {
        private GameObject m_objFlyEffect;
        public DelegateRemoveFlyEffect EventRemoveFlyEffect; 
        /// <summary>
        /// Default duration, used when SetFlyTime receives the -1 sentinel.
        /// </summary>
        private float m_floFlyTime = 1.1f;          // 飞行时间
        TimeCallBack.Timer m_uiFlyEffectTimer = new TimeCallBack.Timer(); // 飞行计时器

        public AntiqueFlyEffect(GameObject objEffect) 
        {
            m_objFlyEffect = objEffect;
            if ( m_objFlyEffect != null)
            {
                m_objFlyEffect.SetActive(true);
            }

            // Without this call FloFlyTime would stay 0 until set, so the 1.1 second default is
            // applied here.
            SetFlyTime();
        }

        // 飞行对象
        public GameObject objFlyEffect
        {
            get { return m_objFlyEffect; }
        }
        // 设定飞行时间
        public float FloFlyTime { get; private set; }
        // 设置飞行时间
        public void SetFlyTime(float fTime = -1f)
        {
            // For example, SetFlyTime() yields 1.1 seconds and SetFlyTime(2f) yields 2.
            if (fTime == -1f)
            {
                FloFlyTime = m_floFlyTime;
            }
            else
            {
                FloFlyTime = fTime;
            }
        }
        // 设定飞行任务定时器
        public void SetFlyEffectTimer()
        {
            // Stopping first keeps repeated calls from running timers side by side, so only the
            // latest duration takes effect.
            TimeCallBack.StopAllSelf(m_uiFlyEffectTimer);
            TimeCallBack.BeginForNormalCallBack(m_uiFlyEffectTimer, FloFlyTime, RemoveFlyEffect);
        }
        // 卸载飞行效果
        private void RemoveFlyEffect(System.Object iTarget)
        {
            TimeCallBack.StopAllSelf(m_uiFlyEffectTimer);
            if (null != EventRemoveFlyEffect)
            {
                EventRemoveFlyEffect();
            }
        }
        // 释放飞行效果
        public void ReleaseAntiqueFlyEffect()
        {
            if (m_objFlyEffect != null)
            {
                //需要，不然会出现拖影
                TrailRenderer trailRenderer = m_objFlyEffect.GetComponentInChildren<TrailRenderer>();
                trailRenderer.time = 0;

                m_objFlyEffect.gameObject.SetActive(false);
                m_objFlyEffect.transform.localPosition = Vector3.zero;
            }
            // Clearing the listener means a timer firing later cannot notify the previous owner.
            EventRemoveFlyEffect = null;
            TimeCallBack.StopAllSelf(m_uiFlyEffectTimer);
        }
        public delegate void DelegateRemoveFlyEffect();
    }
}
