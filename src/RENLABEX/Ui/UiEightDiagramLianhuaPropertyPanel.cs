/*
 * Shows one slot of the Lianhua property list: either a property name and value colored by its
 * quality, or a hint giving the level at which the slot opens, plus a lock marker and a lock
 * button. SetData stores the prop, the owner's callback and whether locking is allowed, lays out
 * the roots and then calls Setlock. The lock button forwards the prop to the callback only when
 * locking is allowed. The owner flips Lock on the shared prop and calls Setlock again.
 * XiLianEffect shows one of two effects for 1.5 seconds, and OnHiddenEffect hides both and cancels
 * the timers.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiEightDiagramLianhuaPropertyPanel : NGUIPanelBase
    {
        [Header("解锁后根节点")]
        [SerializeField]
        private GameObject m_UnLockRoot;

        [Header("洗练属性锁定根节点")]
        [SerializeField]
        private GameObject m_XilianLockRoot;

        [Header("不能锁定的时候的底根节点")]
        [SerializeField]
        private GameObject m_CannotLockBackgroundRoot;

        [Header("锁定图标")]
        [SerializeField]
        private GameObject m_objLock;

        [Header("锁定按钮")]
        [SerializeField]
        private GameObject m_LockBtn;

        [Header("属性名称")]
        [SerializeField]
        private UILabel m_PropName;

        [Header("属性值")]
        [SerializeField]
        private UILabel m_PropValue;

        [Header("未解锁根节点")]
        [SerializeField]
        private GameObject m_NoUnLockRoot;

        [Header("xx级后解锁")]
        [SerializeField]
        private UILabel m_labelUnlock;

        [Header("炼化特效")]
        [SerializeField]
        private UiEffectLoadPanel m_LianhuaEffect;

        [Header("炼化高级属性特效")]
        [SerializeField]
        private UiEffectLoadPanel m_LianhuaMaxEffect;

        private bool m_bCanClick;
        /// <summary>
        /// Same object the owning panel keeps in its list; the owner changes Lock and then calls
        /// Setlock to refresh the marker.
        /// </summary>
        public CEightDiagramLianhuaProp m_aLianhuaProp;
        private System.Action<CEightDiagramLianhuaProp> m_aSelectCallBack;

        public override void Init()
        {
            base.Init();
            // Both effects start hidden so that only XiLianEffect makes them visible.
            CommonDesigner.SetObjectVisable(m_LianhuaEffect, false);
            CommonDesigner.SetObjectVisable(m_LianhuaMaxEffect, false);
            if (m_LockBtn != null)
            {
                ToolsForUI.AddClickEvent(m_LockBtn, OnClickLock);
            }
        }
        private void OnClickLock(GameObject go)
        {
            // A click does nothing unless locking was allowed in SetData and both the prop and the
            // callback are set.
            if (m_bCanClick && m_aLianhuaProp!=null && m_aSelectCallBack!=null)
            {
                m_aSelectCallBack(m_aLianhuaProp);
            }
        }


        public void SetData(CEightDiagramLianhuaProp prop, System.Action<CEightDiagramLianhuaProp> callBack, bool bCanClick)
        {
            m_aLianhuaProp = prop;
            m_aSelectCallBack = callBack;
            m_bCanClick = bCanClick;
            // Exactly one of the lockable root and the cannot-lock background is active, depending
            // on bCanClick.
            if (m_XilianLockRoot)
            {
                m_XilianLockRoot.SetActive(bCanClick);
            }
            if (m_CannotLockBackgroundRoot)
            {
                m_CannotLockBackgroundRoot.SetActive(!bCanClick);
            }

            if (prop.OpenLevel <= 0)
            {
                CommonDesigner.SetObjectVisable(m_UnLockRoot, true);
                CommonDesigner.SetObjectVisable(m_NoUnLockRoot, false);

                PropertyData aPropData = null;
                // Name and value are set only when PropertyData has the prop id; otherwise both
                // labels keep their previous text.
                if (AData<PropertyData>.Dict.TryGetValue(prop.LianhuaPropId, out aPropData) && aPropData != null)
                {
                    if (m_PropName != null && aPropData.clt_show != null)
                    {
                        m_PropName.text = ToolsForUI.GetColorByQuality(prop.LianhuaPropQuality, aPropData.clt_show);
                    }
                    if (m_PropValue != null)
                    {
                        m_PropValue.text = ToolsForUI.GetColorByQuality(prop.LianhuaPropQuality, prop.PropValue.ToString());
                    }
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_UnLockRoot, false);
                CommonDesigner.SetObjectVisable(m_NoUnLockRoot, true);
                if (m_labelUnlock)
                {
                    // The hint is formatted with the slot's OpenLevel.
                    m_labelUnlock.text = CTools.GetTextByStrID(90200765, prop.OpenLevel);
                }
               
            }
            Setlock();
        }

  

        /// <summary>
        /// Requires m_aLianhuaProp, so SetData must have run first.
        /// </summary>
        public void Setlock()
        {
            if (m_objLock != null)
            {
                m_objLock.SetActive(m_aLianhuaProp.Lock);
            }
        }

        public void XiLianEffect(bool bMaxEffect)
        {
            // Hiding first means a repeat call within 1.5 seconds restarts cleanly and never
            // leaves both effects visible.
            OnHiddenEffect(this);

            if (bMaxEffect)
            {
                CommonDesigner.SetObjectVisable(m_LianhuaMaxEffect, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_LianhuaEffect, true);
            }

            // Schedules OnHiddenEffect after 1.5 seconds, keyed to this panel.
            TimeCallBack.BeginForNormalCallBack(this, 1.5f, OnHiddenEffect);
        }

        void OnHiddenEffect(object iTarget)
        {
            CommonDesigner.SetObjectVisable(m_LianhuaEffect, false);
            CommonDesigner.SetObjectVisable(m_LianhuaMaxEffect, false);
            // Cancelling every timer of this panel drops any pending hide, so a restarted or
            // released effect is not hidden by a stale callback.
            TimeCallBack.StopAllSelf(this);
        }

        public override void Release()
        {
            // Release hides any running effect and cancels its timer before the base release.
            OnHiddenEffect(this);
            base.Release();
        }
    }
}
