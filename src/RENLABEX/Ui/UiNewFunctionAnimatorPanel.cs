/*
 * Plays a new-function animation. Init must first supply the world-space target and a completion
 * callback. StartNewFunctionAnimator waits 0.3 s, then StartFly tweens m_objAnimator over 0.5 s
 * from its current local position to the target converted into its parent's local space. Two
 * seconds after the flight starts, DestroyMe resets the position and invokes the callback. Every
 * timer is tied to this panel and is stopped on Release.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNewFunctionAnimatorPanel : NGUIPanelBase
    {
        [SerializeField]
        public GameObject m_objAnimator;

        [SerializeField]
        public GameObject m_objBornAnimator;
        
        [SerializeField]
        public GameObject m_objFlyAnimator;
        
        [SerializeField]
        public GameObject m_objArriveAnimator;
        
        /// <summary>
        /// Supplied by the owner and invoked at the end of the sequence.
        /// </summary>
        private Action m_aDestroyMe = null;

        /// <summary>
        /// Target position in world space, converted in StartFly.
        /// </summary>
        private Vector3 m_vecTargetPos = Vector3.zero;

        public void Init(Vector3 vecTargetPos, Action aDestroyMe)
        {
            base.Init();
            this.m_vecTargetPos = vecTargetPos;
            this.m_aDestroyMe = aDestroyMe;
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public void StartNewFunctionAnimator()
        {
            // If any of the four animator objects is missing, the sequence never starts.
            if (null == m_objAnimator) return;
            if (null == m_objBornAnimator) return;
            if (null == m_objFlyAnimator) return;
            if (null == m_objArriveAnimator) return;
            
            //开始飞行
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 0.3f, StartFly);
        }

        private void StartFly(System.Object obj)
        {
            if (obj == null) return;
            TimeCallBack.StopAllSelf(this); 
            TweenPosition aTweenPos = m_objAnimator.GetComponent<TweenPosition>();
            if (null == aTweenPos)
            {
                aTweenPos = m_objAnimator.AddComponent<TweenPosition>();
            }
            aTweenPos.from = m_objAnimator.transform.localPosition;
            // Converts the world target into the parent's local space; z is zeroed to keep the
            // object in the UI plane.
            Vector3 vecLtocal = m_objAnimator.transform.parent.worldToLocalMatrix.MultiplyPoint(m_vecTargetPos);
            vecLtocal.z = 0;
            aTweenPos.to = vecLtocal;
            // The tween is reset before playing, so a replay starts from the new from position.
            aTweenPos.ResetToBeginning();
            aTweenPos.duration = 0.5f;
            aTweenPos.PlayForward();
            // Counted from the start of the flight, so the callback fires about 1.5 s after the
            // 0.5 s tween ends.
            TimeCallBack.BeginForNormalCallBack(this, 2f, DestroyMe);
        }

        private void DestroyMe(System.Object obj)
        {
            // Returning to the local origin lets the next run start from the same place.
            m_objAnimator.transform.localPosition = Vector3.zero;
            TimeCallBack.StopAllSelf(this); 
            if (m_aDestroyMe != null)
            {
                m_aDestroyMe();
            }
        }      
    }
}
