/*
 * Shows one slot's icon, a red-point marker and an embed effect, and reports clicks on its toggle
 * to a caller. SetUp stores the info, callback and select flag, then draws the icon from the
 * info's BaGuaPaiTempData and updates the red point; RefreshIcon redraws from the stored info. A
 * click sets the toggle to the stored select flag and then passes the stored info to the callback.
 * Init registers the click handler and hides marker and effect, and Release clears the stored
 * state before the base release.
 */
using UnityEngine;
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
    public class UiEightDiagramCenterIconPanel : NGUIPanelBase
    {
        [SerializeField,Header("Toggle")]
        public UIToggle m_UiToggle;
        [SerializeField,Header("八卦牌Icon")]
        public UITexture m_TextureIcon;
        [SerializeField,Header("镶嵌特效")]
        public Transform m_XiangQianEffect;
        [SerializeField,Header("可镶嵌红点")]
        public GameObject m_UiRedPoint;

        /// <summary>
        /// Set by SetUp and read by RefreshIcon, SetRedPoint and the click handler; it may be null.
        /// </summary>
        public CEightDiagramPosInfo m_aInfo = null;
        private Action<CEightDiagramPosInfo> m_aSelectCallBack = null;
        private Boolean m_bSelect = false;
        public override void Init()
        {
            base.Init();
            if (null != m_UiToggle)
            {
                // The toggle starts unchecked, and assigning onClick with = replaces any handler
                // already on that object.
                m_UiToggle.startsActive = false;
                m_UiToggle.Set(false);
                UIEventListener.Get(m_UiToggle.gameObject).onClick = OnClickBtn;
            }

            CommonDesigner.SetObjectVisable(m_UiRedPoint, false);
            CommonDesigner.SetObjectVisable(m_XiangQianEffect, false);
        }

        public void SetUp(CEightDiagramPosInfo aInfo, Action<CEightDiagramPosInfo> callBack, Boolean bSelect = false)
        {
            m_aInfo = aInfo;
            m_aSelectCallBack = callBack;
            m_bSelect = bSelect;

            if(null != aInfo && null != aInfo.BaGuaPaiTempData)
            {
                SetTexture(m_TextureIcon,aInfo.BaGuaPaiTempData.nIconId);
            }
            else
            {
                // With no info or no BaGuaPaiTempData the texture is cleared, so a reused panel
                // does not keep the previous slot's icon; m_TextureIcon is not null-checked and
                // must be assigned.
                m_TextureIcon.mainTexture = null;
            }

            SetRedPoint();
        }

        public void RefreshIcon()
        {
            if (null != m_aInfo && null != m_aInfo.BaGuaPaiTempData)
            {
                SetTexture(m_TextureIcon, m_aInfo.BaGuaPaiTempData.nIconId);
            }
            else
            {
                m_TextureIcon.mainTexture = null;
            }

            SetRedPoint();
        }

        public void PlayXiangQianEffect()
        {
            CommonDesigner.SetObjectVisable(m_XiangQianEffect, true);

            if (null != m_XiangQianEffect && null != m_XiangQianEffect.GetComponent<UiEffectLoadPanel>())
            {
                UiEffectLoadPanel m_EffectPanel = m_XiangQianEffect.GetComponent<UiEffectLoadPanel>();
                // Switching off before on means each call passes through an off-to-on change, even
                // when the effect is already showing.
                m_EffectPanel.SetActive(false);
                m_EffectPanel.SetActive(true);
            }
        }
        public void ReleaseEffect()
        {
            CommonDesigner.SetObjectVisable(m_XiangQianEffect, false);
            if (null != m_XiangQianEffect && null != m_XiangQianEffect.GetComponent<UiEffectLoadPanel>())
            {
                m_XiangQianEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
        }
        private void SetRedPoint()
        {
            // A null info hides the marker, as does IsShowRedPoint being false.
            CommonDesigner.SetObjectVisable(m_UiRedPoint, null != m_aInfo && m_aInfo.IsShowRedPoint);
        }
        private void OnClickBtn(GameObject go)
        {
            if (null != m_UiToggle)
            {
                // The toggle ends checked only when SetUp received bSelect true; the callback then
                // gets the stored info, which may be null.
                m_UiToggle.Set(true && m_bSelect);
            }
           
            if(null != m_aSelectCallBack)
            {
                m_aSelectCallBack(m_aInfo);
            }
        }
        /// <summary>
        /// Reapplies the stored select flag to the toggle without calling the callback.
        /// </summary>
        public void SetUpSelectToggle()
        {
            if (null != m_UiToggle)
            {
                m_UiToggle.Set(true && m_bSelect);
            }
        }
        public override void Release()
        {
            m_aInfo = null;
            m_bSelect = false;
            // With the callback cleared, a click on a released panel still runs OnClickBtn but
            // calls nothing.
            m_aSelectCallBack = null;

            ReleaseEffect();
            base.Release();
        }
    }
}
