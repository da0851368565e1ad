/*
 * Attaches a UI effect, chosen by effect id, under a parent object through the owning UI logic's
 * LoadUiEffect, and replays it each time the panel is enabled. OnEnable, the show switch and the
 * id and parent setter all go through LoadEffect. LoadEffect replays an effect that is already
 * loaded, skips a load already pending for the same id, or starts a new asynchronous load.
 * m_nLoadingEffectId ties each finished load to its request. RemoveUiEffect clears it, so a load
 * that completes after a removal or an id change is hidden and dropped instead of kept.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui特效挂点：按特效ID通过界面逻辑加载特效，加载完成后通知
    /// </summary>
    [BomberUiPanelEditor]
    public class UiEffectLoadPanel : NGUIPanelBase
    {
        public delegate void DelegateOnEffectLoadedNotify();
        public delegate void DelegateOnEffectLoadedNotifyPara(Transform trans);

        [SerializeField, Header("Ui特效的ID")]
        int m_nEffectId = 0;
        [SerializeField, Header("Ui特效的挂点（不挂默认是自己）")]
        GameObject m_objEffectParent = null;
        [SerializeField, Header("特效缩放")]
        float m_fEffectScale = 1.0f;

        // 特效加载完成
        public DelegateOnEffectLoadedNotify EventOnEffectLoadedNotify;
        // 特效加载完成，带特效的Transform
        public DelegateOnEffectLoadedNotifyPara EventOnEffectLoadedNotifyPara;

        // 是否显示特效
        bool m_bShowEffect = true;
        // 已加载的特效
        Transform m_traEffect = null;
        // 正在加载的特效，加载完成前被移除或换ID时作废
        int m_nLoadingEffectId = 0;

        public int EffectId { get { return m_nEffectId; } }
        public Transform EffecTransform { get { return m_traEffect; } }

        /// <summary>
        /// Falls back to this panel's own object when no parent was set in the inspector or by
        /// SetEffectIdAndParent.
        /// </summary>
        GameObject EffectParent { get { return m_objEffectParent != null ? m_objEffectParent : gameObject; } }

        /// <summary>
        /// 每次激活时显示特效（已加载则重新播放）
        /// </summary>
        void OnEnable()
        {
            // Loads only while the show switch is on, so after SetUpEffectShowSwitch(false) a
            // re-enabled panel stays empty.
            if (m_bShowEffect)
            {
                LoadEffect();
            }
        }

        public override void Release()
        {
            RemoveUiEffect();
            base.Release();
        }

        /// <summary>
        /// 显示时加载特效（已加载则重新播放），不显示时移除特效
        /// </summary>
        public void SetUpEffectShowSwitch(bool bShow = true)
        {
            m_bShowEffect = bShow;
            if (bShow)
            {
                LoadEffect();
            }
            else
            {
                RemoveUiEffect();
            }
        }

        /// <summary>
        /// 设置特效ID和挂点（为空时挂在自己身上）；ID变了先移除旧特效，ID为0只移除。
        /// bShow 为 true 时打开显示开关；开关打开且已激活时立即加载
        /// </summary>
        public void SetEffectIdAndParent(int nEffectId, GameObject objParent = null, bool bShow = false)
        {
            // A changed id, or a new non-null parent that differs from the current one, drops the
            // current effect so the next load builds it for the new id and parent. A null parent
            // keeps the current parent.
            if (nEffectId != m_nEffectId || (objParent != null && objParent != m_objEffectParent))
            {
                RemoveUiEffect();
            }
            m_nEffectId = nEffectId;
            if (objParent != null)
            {
                m_objEffectParent = objParent;
            }
            if (bShow)
            {
                m_bShowEffect = true;
            }
            // An inactive panel does not load here; it loads later in OnEnable if the switch is
            // still on.
            if (m_bShowEffect && gameObject.activeInHierarchy)
            {
                LoadEffect();
            }
        }

        /// <summary>
        /// 移除特效；特效实例随界面逻辑关闭回收
        /// </summary>
        public void RemoveUiEffect()
        {
            // Clearing the pending id first makes any load still in flight get hidden when it
            // completes.
            m_nLoadingEffectId = 0;
            if (m_traEffect != null)
            {
                m_traEffect.gameObject.SetActive(false);
                m_traEffect = null;
            }
        }

        void LoadEffect()
        {
            if (m_nEffectId <= 0)
            {
                return;
            }
            if (m_traEffect != null)
            {
                // 重新播放
                m_traEffect.gameObject.SetActive(false);
                m_traEffect.gameObject.SetActive(true);
                return;
            }
            // A load already pending for this id is not started twice. Without UiLogic nothing is
            // loaded and the pending id stays as it was, so a later call can try again.
            if (m_nLoadingEffectId == m_nEffectId || UiLogic == null)
            {
                return;
            }
            m_nLoadingEffectId = m_nEffectId;
            // The id is copied into a local so the callback reports the id this load was started
            // for, not whatever m_nEffectId holds when it finishes.
            int nEffectId = m_nEffectId;
            UiLogic.LoadUiEffect(nEffectId, EffectParent, m_fEffectScale, (Transform trans) =>
            {
                OnEffectLoaded(nEffectId, trans);
            });
        }

        void OnEffectLoaded(int nEffectId, Transform trans)
        {
            // For example, a load for id 5 starts, the id then changes to 6 and a load for 6
            // starts. The pending id is now 6, so the result for 5 is hidden.
            if (nEffectId != m_nLoadingEffectId)
            {
                // 加载期间已移除或换了ID
                if (trans != null)
                {
                    trans.gameObject.SetActive(false);
                }
                return;
            }
            // Both notifications fire only for an accepted load, the one without a parameter
            // first.
            m_nLoadingEffectId = 0;
            m_traEffect = trans;
            if (EventOnEffectLoadedNotify != null)
            {
                EventOnEffectLoadedNotify();
            }
            if (EventOnEffectLoadedNotifyPara != null)
            {
                EventOnEffectLoadedNotifyPara(trans);
            }
        }
    }
}
