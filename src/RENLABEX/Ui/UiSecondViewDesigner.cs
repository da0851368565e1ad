/*
 * Secondary popup that closes when its collider is clicked and, once the logic reports that
 * opening has finished, plays its enter tweens from the serialized tween list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiSecondViewDesigner: NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("点击事件")]
        private GameObject m_objCollider;
        [SerializeField]
        [Tooltip("tween动画")]
        private List<UITweener> m_uiTween;
        public override void Init()
        {
            if (null != m_objCollider)
            {
                UIEventListener.Get(m_objCollider.gameObject).onClick = CloseSecondView;
            }

            this.UiLogic.EventOpenFinish = OpenFinishUi;

            base.Init();
        }
        
        void OpenFinishUi()
        {
            // The inherited tween array is filled from m_uiTween only when it is empty, so an
            // array that is already set is kept.
            if (null == m_arrTweener || 0 == m_arrTweener.Length)
            {
                m_arrTweener = m_uiTween.ToArray();
            }
            PlayEnterSceneTween(true);
        }

        void CloseSecondView(GameObject go)
        {
            this.UiLogic.Close();
        }

        public override void Release()
        {
            if (null != m_objCollider)
            {
                // The click handler is cleared so the collider no longer closes this view after
                // release.
                UIEventListener.Get(m_objCollider.gameObject).onClick = null;
            }
            
            base.Release();
        }
    }
}
