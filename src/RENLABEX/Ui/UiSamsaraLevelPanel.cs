/*
 * Drives one level node of the samsara map. SetUp fills it from a SamsaraLevelModel and keeps the
 * selection callback, a click on the node reports the node through that callback, and a click on
 * the box hands the level to the owning UiSamsaraMainLogic. Both effect panels start switched off
 * in Init. PlayOpenEffect shows the open effect for m_fOpenEffectTime through TimeCallBack, then
 * hides it and runs the stored finish callback. PlayDebLockingEffect removes the lock and shows
 * the unlock effect. Release stops this node's timers, detaches the click handlers and drops the
 * level and the callbacks.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 轮回镜关卡节点：图标、名字、锁、选中、首通宝箱，打开和解锁特效
    /// </summary>
    public class UiSamsaraLevelPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("关卡图标")]
        private UISprite m_uiSpriteIcon = null;
        [SerializeField, Tooltip("关卡名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("锁")]
        private GameObject m_objLock = null;
        [SerializeField, Tooltip("选中")]
        private GameObject m_objSelect = null;
        [SerializeField, Tooltip("首通宝箱")]
        private GameObject m_objBox = null;
        [SerializeField, Tooltip("打开特效")]
        private UiEffectLoadPanel m_uiOpenEffect = null;
        [SerializeField, Tooltip("解锁特效")]
        private UiEffectLoadPanel m_uiDebLockingEffect = null;
        /// <summary>
        /// This is the delay handed to TimeCallBack before OnOpenEffectFinish runs, so the open
        /// effect stays shown for this span.
        /// </summary>
        [SerializeField, Tooltip("打开特效播放时长")]
        private float m_fOpenEffectTime = 1.0f;

        /// <summary>
        /// 关卡数据，没有数据时为null
        /// </summary>
        public SamsaraLevelModel m_aSamsaraLevel;

        /// <summary>
        /// Set by SetUp and invoked with this node on a click, but only while a level is set.
        /// </summary>
        private Action<UiSamsaraLevelPanel> m_actSelect;
        /// <summary>
        /// Holds PlayOpenEffect's pending finish callback. It is cleared before the callback runs.
        /// </summary>
        private Action m_actOpenFinish;

        public override void Init()
        {
            base.Init();
            // The whole node is the click target. OnClickLevel ignores clicks while no level is
            // set.
            UIEventListener.Get(gameObject).onClick = OnClickLevel;
            if (m_objBox != null)
            {
                UIEventListener.Get(m_objBox).onClick = OnClickBox;
            }
            // Each effect gets this node's UiLogic before its own Init and is then switched off,
            // so neither effect shows until it is played.
            InitEffect(m_uiOpenEffect);
            InitEffect(m_uiDebLockingEffect);
        }

        public override void Release()
        {
            // Stops the timers registered with this node as owner, so a pending OnOpenEffectFinish
            // does not run after release.
            TimeCallBack.StopAllSelf(this);
            UIEventListener.Get(gameObject).onClick = null;
            if (m_objBox != null)
            {
                UIEventListener.Get(m_objBox).onClick = null;
            }
            if (m_uiOpenEffect != null)
            {
                m_uiOpenEffect.Release();
            }
            if (m_uiDebLockingEffect != null)
            {
                m_uiDebLockingEffect.Release();
            }
            m_aSamsaraLevel = null;
            m_actSelect = null;
            m_actOpenFinish = null;
            base.Release();
        }

        /// <summary>
        /// 设置关卡；aSamsaraLevel 为null时隐藏节点内容
        /// </summary>
        public void SetUp(SamsaraLevelModel aSamsaraLevel, int nSelectSamsaraLevelID, Action<UiSamsaraLevelPanel> selectSamsaraLevel)
        {
            m_aSamsaraLevel = aSamsaraLevel;
            m_actSelect = selectSamsaraLevel;
            // A null model or template leaves an empty, locked, unselected node. A null model
            // makes clicks do nothing. A model without a template is still stored, so a click on
            // it still reports the node.
            if (aSamsaraLevel == null || aSamsaraLevel.Template == null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteIcon, false);
                CommonDesigner.SetObjectVisable(m_uiLabelName, false);
                CommonDesigner.SetObjectVisable(m_objBox, false);
                SetUpSelectState(false);
                InitLock(true);
                return;
            }
            CommonDesigner.SetObjectVisable(m_uiSpriteIcon, true);
            CommonDesigner.SetObjectVisable(m_uiLabelName, true);
            SetIcon(m_uiSpriteIcon, aSamsaraLevel.Template.nIcon);
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = CTools.GetTextByStrID(aSamsaraLevel.Template.nName);
            }
            // Both the Lock and None states show the lock; any other state hides it.
            InitLock(aSamsaraLevel.eSamsaraType == ESamsaraLevelState.Lock || aSamsaraLevel.eSamsaraType == ESamsaraLevelState.None);
            // The node is selected only when its level id equals the id passed in. For example,
            // level 3 with selected id 3 shows the selection frame, and with id 4 it hides it.
            SetUpSelectState(aSamsaraLevel.nSamsaraLevelID == nSelectSamsaraLevelID);
            UpdateBox();
        }

        public void SetUpSelectState(bool bSelect)
        {
            CommonDesigner.SetObjectVisable(m_objSelect, bSelect);
        }

        /// <summary>
        /// 显示或隐藏锁
        /// </summary>
        public void InitLock(bool bLock)
        {
            CommonDesigner.SetObjectVisable(m_objLock, bLock);
        }

        /// <summary>
        /// 有首通奖励时显示宝箱
        /// </summary>
        public void UpdateBox()
        {
            // With no level set the box stays hidden, so an empty node never shows a box.
            CommonDesigner.SetObjectVisable(m_objBox, m_aSamsaraLevel != null && m_aSamsaraLevel.BHasAward);
        }

        /// <summary>
        /// 播放打开特效，播完后回调
        /// </summary>
        public void PlayOpenEffect(Action onFinish)
        {
            if (m_uiOpenEffect != null)
            {
                m_uiOpenEffect.SetUpEffectShowSwitch(true);
            }
            // A second call before the timer fires replaces the stored callback.
            m_actOpenFinish = onFinish;
            TimeCallBack.BeginForNormalCallBack(this, m_fOpenEffectTime, OnOpenEffectFinish);
        }

        /// <summary>
        /// 播放解锁特效并去掉锁
        /// </summary>
        public void PlayDebLockingEffect()
        {
            // The lock is hidden at once. The unlock effect is left switched on here.
            InitLock(false);
            if (m_uiDebLockingEffect != null)
            {
                m_uiDebLockingEffect.SetUpEffectShowSwitch(true);
            }
        }

        private void OnOpenEffectFinish(object iTarget)
        {
            if (m_uiOpenEffect != null)
            {
                m_uiOpenEffect.SetUpEffectShowSwitch(false);
            }
            // The callback is copied and the field cleared before the call. It therefore runs at
            // most once, and onFinish may start another PlayOpenEffect without that new callback
            // being wiped.
            Action actFinish = m_actOpenFinish;
            m_actOpenFinish = null;
            if (actFinish != null)
            {
                actFinish();
            }
        }

        private void InitEffect(UiEffectLoadPanel aEffect)
        {
            if (aEffect != null)
            {
                aEffect.UiLogic = UiLogic;
                aEffect.Init();
                aEffect.SetUpEffectShowSwitch(false);
            }
        }

        /// <summary>
        /// 点击首通宝箱：可领取时领取，否则预览奖励
        /// </summary>
        private void OnClickBox(GameObject go)
        {
            // Only an owner of type UiSamsaraMainLogic handles the box; under any other logic the
            // click does nothing. The level is passed on as it is, null included.
            UiSamsaraMainLogic aLogic = UiLogic as UiSamsaraMainLogic;
            if (aLogic != null)
            {
                aLogic.OnClickRewardBox(m_aSamsaraLevel);
            }
        }

        private void OnClickLevel(GameObject go)
        {
            if (m_aSamsaraLevel != null && m_actSelect != null)
            {
                m_actSelect(this);
            }
        }
    }
}
