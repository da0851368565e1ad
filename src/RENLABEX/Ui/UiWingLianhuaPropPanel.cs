/*
 * Shows one refining property row of a back ornament: either the property name and value coloured
 * by quality, or an unlock-level text while the row is locked, plus a lock icon. Setup stores the
 * row index and click permission that OnClickLock later needs, so clicks only work after Setup has
 * run. XiLianEffect shows one of two effect loaders and schedules OnHiddenEffect through
 * TimeCallBack. OnDisable and Release also call OnHiddenEffect, which hides both effects and
 * cancels every callback this panel owns.
 */
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    // 背饰炼化属性界面
    public class UiWingLianhuaPropPanel : NGUIPanelBase
    {
        [SerializeField, Header("解锁后根节点")]
        private GameObject m_objUnLockRoot;

        [SerializeField, Header("洗练属性锁定根节点")]
        private GameObject m_objXilianLockRoot;

        [SerializeField, Header("不能锁定的时候的底根节点")]
        private GameObject m_objCannotLockBackgroundRoot;

        [SerializeField, Header("锁定图标")]
        private GameObject m_objLock;

        [SerializeField, Header("锁定按钮")]
        private GameObject m_objLockBtn;

        [SerializeField, Header("属性名称")]
        private UILabel m_uiLabelName;

        [SerializeField, Header("属性值")]
        private UILabel m_uiLabelValue;

        [SerializeField, Header("未解锁根节点")]
        private GameObject m_objLockRoot;

        [SerializeField, Header("xx级后解锁")]
        private UILabel m_labelUnlock;

        [SerializeField, Header("炼化特效")]
        private UiEffectLoadPanel m_xilianEffectLoad;

        [SerializeField, Header("炼化高级属性特效")]
        private UiEffectLoadPanel m_MaxXilianEffectLoad;

        /// <summary>
        /// Delay handed to TimeCallBack before both effects are hidden again; XiLianEffect reads it
        /// on each call, so an Inspector change applies to the next effect.
        /// </summary>
        [SerializeField, Header("炼化特效时长")]
        private float m_fXilianEffectTime = 1.5f;

        /// <summary>
        /// Row index set by Setup and passed back unchanged to SwapXilianPropLockState, so it must
        /// match the index the logic uses for this property.
        /// </summary>
        private int m_nIdx;
        /// <summary>
        /// Set by Setup; while false, lock-button clicks are ignored and the non-lockable
        /// background is shown.
        /// </summary>
        private bool m_bCanClick;
        
        private void OnDisable()
        {
            // Hides the effects and stops the pending hide timer, so a panel disabled mid-effect
            // does not come back with an effect still showing.
            OnHiddenEffect(this);
        }

        public override void Init()
        {
            base.Init();
            // The lock button is optional; without it the row can still be displayed but never
            // toggled.
            if (m_objLockBtn != null)
                ToolsForUI.AddClickEvent(m_objLockBtn, OnClickLock);
        }

        public override void Release()
        {
            OnHiddenEffect(this);
            base.Release();
        }

        private void OnClickLock(GameObject go)
        {
            if (m_bCanClick)
                (UiLogic as UiWingLogic).SwapXilianPropLockState(m_nIdx);
        }

        public void XiLianEffect(bool bMaxEffect)
        {
            // Clearing first ensures only one of the two effects is visible and cancels any
            // earlier timer, so repeated calls restart the countdown instead of stacking
            // callbacks.
            OnHiddenEffect(this);
            if (bMaxEffect)
            {
                if (m_xilianEffectLoad != null)
                    m_xilianEffectLoad.SetActive(true);
            }
            else
            {
                if (m_MaxXilianEffectLoad != null)
                    m_MaxXilianEffectLoad.SetActive(true);
            }

            TimeCallBack.BeginForNormalCallBack(
                this, m_fXilianEffectTime, OnHiddenEffect, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// The parameter is unused; it only matches the callback signature TimeCallBack expects.
        /// </summary>
        private void OnHiddenEffect(object iTarget)
        {
            if (m_xilianEffectLoad != null)
                m_xilianEffectLoad.SetActive(false);
            if (m_MaxXilianEffectLoad != null)
                m_MaxXilianEffectLoad.SetActive(false);

            // Cancels every callback registered with this panel as owner, not just the effect
            // timer.
            TimeCallBack.StopAllSelf(this);
        }

        public void Setup(
            UiWingLogic.WingFunctionLianhuaModel.CPropertyCanLock aPropertyCanLock, int nIdx, bool bCanClick)
        {
            // A null property returns early, leaving index, click permission and all visuals from
            // the previous Setup untouched.
            if (aPropertyCanLock == null)
                return;
            m_nIdx = nIdx;
            m_bCanClick = bCanClick;
            // Exactly one of the two background roots is active, chosen by whether the row may be
            // locked.
            if (m_objXilianLockRoot)
                m_objXilianLockRoot.SetActive(bCanClick);
            if (m_objCannotLockBackgroundRoot)
                m_objCannotLockBackgroundRoot.SetActive(!bCanClick);

            // OpenLevel of zero or less counts as unlocked; a positive value is the level shown in
            // the locked text, e.g. OpenLevel 30 passes 30 into the formatted string.
            if (aPropertyCanLock.OpenLevel <= 0)
            {
                if (m_objUnLockRoot)
                    m_objUnLockRoot.SetActive(true);
                if (m_objLockRoot)
                    m_objLockRoot.SetActive(false);

                int nLianhuaId = aPropertyCanLock.LianhuaPropertyId;
                WingsLianhuaData rLianhuaData;
                // Two table lookups: the lianhua id finds a WingsLianhuaData whose
                // rebuild_attribute_value keys the PropertyData; if either lookup fails the name
                // and value labels keep their old text.
                if (AData<WingsLianhuaData>.Dict.TryGetValue(nLianhuaId, out rLianhuaData))
                {
                    if (rLianhuaData != null)
                    {
                        PropertyData rPropData;
                        if (AData<PropertyData>.Dict.TryGetValue(
                                rLianhuaData.rebuild_attribute_value, out rPropData))
                        {
                            if (rPropData != null)
                            {
                                if (m_uiLabelName != null && rPropData.clt_show != null)
                                    m_uiLabelName.text =
                                        ToolsForUI.GetColorByQuality(
                                            rLianhuaData.rebuild_attribute_quality, 
                                            rPropData.clt_show);

                                // The value comes from the passed property rather than the table,
                                // but uses the same quality colour as the name.
                                if (m_uiLabelValue != null)
                                    m_uiLabelValue.text = ToolsForUI.GetColorByQuality(
                                        rLianhuaData.rebuild_attribute_quality,
                                        aPropertyCanLock.PropValue.ToString());
                            }
                        }
                    }
                }
            }
            else
            {
                if (m_objUnLockRoot)
                    m_objUnLockRoot.SetActive(false);
                if (m_objLockRoot)
                    m_objLockRoot.SetActive(true);

                if (m_labelUnlock)
                    m_labelUnlock.text = CTools.GetTextByStrID(90094238, aPropertyCanLock.OpenLevel);
            }

            // Runs in both branches, so the lock icon reflects Lock even on a row that is not yet
            // unlocked.
            if (m_objLock != null)
                m_objLock.SetActive(aPropertyCanLock.Lock);
        }
    }
}
