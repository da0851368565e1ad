/*
 * One row of the reincarnation property list: it shows a property's name and computed value
 * coloured by quality, a lock toggle, and a brief effect when the property is new. Init must run
 * before SetData, because SetData and the click handler read the UiReincarnationLogic that Init
 * casts and stores. Clicking the toggle flips the row's own lock flag and forwards the new state
 * to the logic's LockProp. The logic's EventRefreshLock calls SetLockBtnInvalid to disable or
 * re-enable the toggle, and Release removes that subscription.
 */
using RENLABEX.Data;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAstrotechPropertyLockItemPanel : NGUIPanelBase
    {
        [UnityEngine.SerializeField]
        [HeaderAttribute("锁定按钮")]
        private UIToggle m_uiLockBtn;

        [UnityEngine.SerializeField]
        [HeaderAttribute("属性名称")]
        private UILabel m_uiPropertyNameLabel;

        [UnityEngine.SerializeField]
        [HeaderAttribute("属性值")]
        private UILabel m_uiPropertyValueLabel;

        [UnityEngine.SerializeField]
        [HeaderAttribute("特效挂点")]
        private GameObject m_objEffect;

        [UnityEngine.SerializeField]
        [HeaderAttribute("特效脚本")]
        private UiEffectLoadPanel m_aEffectLoader;

        private UiReincarnationLogic.CReincarnationShowInfo m_aProp;

        private bool m_bLock;

        private PropertyData m_aData;

        private bool m_bYinProp;

        private UiReincarnationLogic m_aUiLogic;

        public override void Init()
        {
            // UiLogic must already be assigned and must be a UiReincarnationLogic, otherwise this
            // cast throws.
            m_aUiLogic = (UiReincarnationLogic)UiLogic;

            // Paired with the unsubscribe in Release, so a released row no longer reacts to lock
            // refreshes.
            m_aUiLogic.EventRefreshLock += SetLockBtnInvalid;

            base.Init();
        }

        public override void Release()
        {
            m_aUiLogic.EventRefreshLock -= SetLockBtnInvalid;

            // Both flags are cleared so that a row set up again starts unlocked and on the yang
            // side.
            m_bLock = false;

            m_bYinProp = false;

            if (m_aEffectLoader != null)
            {
                m_aEffectLoader.Release();
            }

            base.Release();
        }

        public void SetData(UiReincarnationLogic.CReincarnationShowInfo aProp, bool bYinProp)
        {
            // Null input returns before anything is stored, so the row keeps whatever it showed
            // before.
            if (aProp == null || aProp.aAsProp == null)
            {
                return;
            }

            m_aProp = aProp;

            m_bYinProp = bYinProp;

            // On a missing ID, TryGetValue leaves m_aData null, which the next check catches.
            AData<PropertyData>.Dict.TryGetValue(m_aProp.aAsProp.nPropID, out m_aData);

            if (m_aData == null)
            {
                Debug.LogError("轮回功能 没取到属性数据 ID = " + m_aProp.aAsProp.nPropID);
                return;
            }

            if (m_uiPropertyNameLabel != null)
            {
                m_uiPropertyNameLabel.text = ToolsForUI.GetColorByQuality(m_aProp.aAsProp.nPropQuility, m_aData.clt_show);
            }

            AstrotechData currAstrotechData;

            // The value label changes only when current astrotech data exists; otherwise it keeps
            // its old text.
            if (m_uiPropertyValueLabel != null && m_aUiLogic.m_aMoudlePlay.AstrotechLogic.GetCurrAstrotechData(out currAstrotechData))
            {
                // The addition is applied as a fraction and the result is floored, e.g. nPropValue
                // 205 with addition 0.1 gives 225.5, shown as 225.
                float value = currAstrotechData.GetPropAdditionWithType(bYinProp ? Game.E_AstrotechPropType.Yin : Game.E_AstrotechPropType.Yang);

                m_uiPropertyValueLabel.text = ToolsForUI.GetColorByQuality(m_aProp.aAsProp.nPropQuility, ((int)Math.Floor(m_aProp.aAsProp.nPropValue * (1 + value))).ToString());
            }

            // The lock state is taken from the show info, not from the toggle, so the toggle is
            // then set to match it.
            m_bLock = m_aProp.nLocked;

            if (m_objEffect != null)
            {
                m_objEffect.SetActive(m_aProp.bNew);
            }

            if (m_aEffectLoader != null && m_aProp.bNew)
            {
                m_aEffectLoader.SetActive(m_aProp.bNew);

                // A one-shot timer hides the effect loader after one second through HideEffect.
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, HideEffect, TimeCallBack.E_Style.E_Style_Once);
            }

            if (m_uiLockBtn != null)
            {
                // The toggle is re-enabled here, which clears any disabled state left from an
                // earlier SetLockBtnInvalid call.
                m_uiLockBtn.enabled = true;

                // An off state is allowed only while the value is assigned, so setting it to false
                // takes effect.
                m_uiLockBtn.optionCanBeNone = true;

                m_uiLockBtn.value = m_bLock;

                m_uiLockBtn.optionCanBeNone = false;

                ToolsForUI.AddClickEvent(m_uiLockBtn, OnClickLock);
            }
        }

        /// <summary>
        /// 检测高品未锁定的属性
        /// </summary>
        public bool CheckHighQualityAndUnLock()
        {
            bool bRes = false;

            if (m_aProp != null)
            {
                // A row counts when its quality is 5 or higher and it is not locked, e.g. quality
                // 5 and unlocked gives true, and quality 5 and locked gives false.
                bRes = m_aProp.aAsProp.nPropQuility >= 5 && !m_bLock;
            }

            return bRes;
        }

        private void HideEffect(object iTarget)
        {
            if (m_aEffectLoader != null)
            {
                m_aEffectLoader.SetActive(false);
            }
        }

        public void SetLockBtnInvalid(bool bInvalid)
        {
            if (m_uiLockBtn != null)
            {
                // When locking becomes invalid, only unlocked rows are disabled, so locked rows
                // can still be clicked to unlock them. A valid state re-enables every row.
                if (!m_bLock && bInvalid)
                {
                    m_uiLockBtn.enabled = !bInvalid;
                }
                else if (!bInvalid)
                {
                    m_uiLockBtn.enabled = true;
                }
            }
        }

        private void OnClickLock(GameObject aSender)
        {
            // A disabled toggle shows a notice instead of changing the lock.
            if (!m_uiLockBtn.enabled)
            {
                m_aUiLogic.m_aMoudlePlay.ShowNotice(90161831);

                return;
            }

            // The local flag is flipped first, and the new value is then sent to the logic.
            m_bLock = !m_bLock;

            m_aUiLogic.LockProp(m_aProp.aAsProp, m_bYinProp, m_bLock);
        }
    }

}
