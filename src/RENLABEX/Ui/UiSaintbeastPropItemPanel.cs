/*
 * Shows one property row with its icon, name, current value and an optional next-level value, plus
 * a short upgrade effect. SetData looks the property up by id and shows the next value only when
 * the next entry has the same id. PlayEffect shows the effect and schedules OnHiddenEffect after
 * 1.5 seconds, with this panel as the timer owner so the hide can also cancel it. Release hides
 * the effect and stops the timer.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using static RENLABEX.Ui.CommonDesigner;

namespace RENLABEX.Ui
{
    public class UiSaintbeastPropItemPanel : NGUIPanelBase
    {
        #region Main

        [SerializeField]
        [Header("属性Icon")]
        private UISprite m_uiIcon;

        [SerializeField]
        [Header("属性名称")]
        private UILabel m_uiPropName;

        [SerializeField]
        [Header("当前属性值")]
        private UILabel m_uiCurrPropNum;

        #endregion

        #region Next

        [SerializeField]
        [Header("下级属性根节点")]
        public GameObject m_uiNextObjRoot;

        [SerializeField]
        [Header("下一级属性值")]
        private UILabel m_uiNextPropNum;

        #endregion

        #region Effect

        [SerializeField]
        [Header("强化特效")]
        private UiEffectLoadPanel m_uiEffect;

        #endregion

        public override void Init()
        {
            base.Init();

            // The effect stays hidden until PlayEffect runs.
            SetObjectVisable(m_uiEffect, false);
        }

        public void SetData(IdAndIntValue curProp, IdAndIntValue nextProp)
        {
            PropertyData propData = null;

            // An unknown id changes nothing, so the row keeps what it showed before.
            if (PropertyData.Dict.TryGetValue(curProp.nID, out propData))
            {
                SetIcon(m_uiIcon, propData.icon_id);

                if (m_uiPropName != null && propData.clt_show != null)
                {
                    m_uiPropName.text = propData.clt_show;
                }

                if (m_uiCurrPropNum != null)
                {
                    m_uiCurrPropNum.text = curProp.nValue.ToString();
                }

                // Current id 7 with value 100 and next id 7 with value 120 shows 120. A null next
                // entry or a different id hides the next root.
                if (nextProp != null && curProp.nID == nextProp.nID)
                {
                    SetObjectVisable(m_uiNextObjRoot, true);

                    if (m_uiNextPropNum != null)
                    {
                        m_uiNextPropNum.text = nextProp.nValue.ToString();
                    }
                }
                else
                {
                    SetObjectVisable(m_uiNextObjRoot, false);
                }
            }
        }

        public void PlayEffect()
        {
            // Hides the effect and cancels any pending timer first, so a repeat call restarts the
            // full 1.5 seconds.
            OnHiddenEffect(this);

            SetObjectVisable(m_uiEffect, true);

            TimeCallBack.BeginForNormalCallBack(this, 1.5f, OnHiddenEffect);
        }

        private void OnHiddenEffect(object iTarget)
        {
            SetObjectVisable(m_uiEffect, false);

            // Cancels every timer owned by this panel, including the one PlayEffect started.
            TimeCallBack.StopAllSelf(this);
        }

        public override void Release()
        {

            // Stops a pending hide so no timer outlives the panel.
            OnHiddenEffect(this);

            base.Release();
        }
    }
}
