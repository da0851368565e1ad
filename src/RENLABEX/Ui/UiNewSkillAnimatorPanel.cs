/*
 * Moves a panel from its current position to a world-space target over half a second, then hands
 * its skill data back through a callback. Init must run before StartNewSkillAnimator to store the
 * target, the two message objects and the callback. A one-shot timer 0.6 seconds after the start
 * resets the position and invokes the callback with the stored objects.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 新技能飞向目标位置的动画面板
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNewSkillAnimatorPanel : NGUIPanelBase
    {
        #region 属性
        private message.SkillUpdateInfo m_skillBase;
        private message.SkillPositionInfo m_skillPositionInfo;
        private Action<message.SkillUpdateInfo, message.SkillPositionInfo> m_aDestroyMe;
        /// <summary>
        /// The target is held in world space and is only converted when the animation starts.
        /// </summary>
        private Vector3 m_vecTargetPos = Vector3.zero;
        #endregion

        #region 方法
        public void Init(Vector3 vecTargetPos, message.SkillUpdateInfo skillBase, message.SkillPositionInfo SkillPositionInfo, Action<message.SkillUpdateInfo, message.SkillPositionInfo> aDestroyMe)
        {
            base.Init();
            m_vecTargetPos = vecTargetPos;
            m_skillBase = skillBase;
            m_skillPositionInfo = SkillPositionInfo;
            m_aDestroyMe = aDestroyMe;
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public void StartNewSkillAnimator()
        {
            TweenPosition iTweenPosition = GetComponent<TweenPosition>();
            if (iTweenPosition == null)
            {
                // A TweenPosition is added on first use and reused on later runs.
                iTweenPosition = gameObject.AddComponent<TweenPosition>();
            }
            iTweenPosition.from = transform.localPosition;
            // The target is stored in world space and turned into the parent's space, which
            // localPosition uses, for the tween.
            iTweenPosition.to = transform.parent != null ? transform.parent.InverseTransformPoint(m_vecTargetPos) : m_vecTargetPos;
            // Resetting before PlayForward restarts the tween from the new from value when the
            // panel is reused.
            iTweenPosition.ResetToBeginning();
            iTweenPosition.duration = 0.5f;
            iTweenPosition.PlayForward();
            TimeCallBack.StopAllSelf(this);
            // The 0.6-second delay is longer than the 0.5-second tween, so the callback runs after
            // the movement ends.
            TimeCallBack.BeginForNormalCallBack(this, 0.6f, DestroyMe, TimeCallBack.E_Style.E_Style_Once);
        }

        private void DestroyMe(object obj)
        {
            // The panel returns to its parent's origin before the callback, so a reused panel
            // starts from the same place.
            transform.localPosition = Vector3.zero;
            TimeCallBack.StopAllSelf(this);
            if (m_aDestroyMe != null)
            {
                m_aDestroyMe(m_skillBase, m_skillPositionInfo);
            }
        }
        #endregion
    }
}
