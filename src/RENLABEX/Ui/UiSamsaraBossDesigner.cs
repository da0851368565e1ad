/*
 * Shows a boss's name, HP bar and remaining time, plus an entrance effect. Init subscribes to the
 * logic's HP update and HP reset events and draws the HP at once. ShowFinished then sets the name,
 * starts a repeating timer keyed on m_timer that redraws the remaining time from a fixed deadline,
 * and loads the effect under its root. When the effect arrives, a one-shot timer hides the root.
 * Release stops both timers, frees the effect loader and unsubscribes both events.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSamsaraBossDesigner : NGUIDesignerBase
    {
        #region 可以复用的模块
        
        [SerializeField, Tooltip("Boss名字")]
        private UILabel m_uiBossName;

        [SerializeField, Tooltip("Boss的血条进度")]
        private UISprite m_uiBossHp;

        [SerializeField, Tooltip("Boss的血条进度文本")]
        private UILabel m_uiBossHpPercentage;	

        [SerializeField, Tooltip("剩余时间")]
        private UILabel m_uiBossSurplusTime;

        [SerializeField, Tooltip("剩余时间标题")]
        private GameObject m_uiBossSurplusTimeLabel;

        [SerializeField, Tooltip("Boss出现特效挂点")]
        private GameObject m_objBossShowEffectRoot;
        #endregion

        private UiSamsaraBossLogic m_iUiLogic;
        private Animator m_uiBossEffectSwitch;

        
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        

        /// <summary>
        /// Deadline as a TickCount value in milliseconds. InitUi sets it once, and UpdateTime
        /// subtracts the current tick from it on every call.
        /// </summary>
        private int nTime;
        
        private bool m_bBossEffectKey = false;
        private EffectLoader m_uiEffectLoader;
        public override void Init()
        {
            m_iUiLogic = base.UiLogic as UiSamsaraBossLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EvenUpdateBossHp += UpdateBossParam;
                m_iUiLogic.EventRefershBoosHp+=ClearBossHp;
                UpdateBossParam(m_iUiLogic.BossSprite);
            }
            base.Init();
        }
        #region 血量状态

        private void UpdateBossParam(CSprite csp)
        {
            // A null sprite shows a full bar; otherwise the fill is current HP divided by max HP.
            float fProgress = csp != null ? csp.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HP] /
                csp.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MAXHP] : 1;
            if (m_uiBossHp != null)
            {
                m_uiBossHp.fillAmount = fProgress;
            }
            if (m_uiBossHpPercentage != null)
            {
                // For example, a progress of 0.3333 shows as 33.33% and 0.5 shows as 50%.
                m_uiBossHpPercentage.text = (fProgress * 100).ToString("0.##") + "%";
            }
        }
        private void ClearBossHp()
        {
            if (m_uiBossHp != null)
            {
                m_uiBossHp.fillAmount = 0;
            }
            if (m_uiBossHpPercentage != null)
            {
                m_uiBossHpPercentage.text = (0).ToString("0.##") + "%";
            }
        }

        #endregion
        #region 出场结束
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                InitUi();
            }
            base.ShowFinished();
        }
        #endregion
        private void InitUi()
        {
            //Boss名称
            if (m_uiBossName != null)
            {
                m_uiBossName.text = m_iUiLogic.BossName;
            }

            //倒计时
            nTime = m_iUiLogic.LastTime * 1000 + CTools.TickCount();
            if (m_uiBossSurplusTime != null)
            {
                // UpdateTime writes to m_uiBossSurplusTime without checking it, which is why it is
                // only called and scheduled inside this check.
                UpdateTime(null);
                // Stops any earlier repeating timer, so a second InitUi does not leave two timers
                // updating the label.
                TimeCallBack.StopAllSelf(m_timer);
                TimeCallBack.BeginForNormalCallBack(m_timer, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }

            UpdateBossParam(m_iUiLogic.BossSprite);

            // Releases a previous loader before loading again, so repeated InitUi calls keep only
            // one effect.
            if (m_uiEffectLoader != null)
            {
                m_uiEffectLoader.Release();
                m_uiEffectLoader = null;
            }
            if (m_objBossShowEffectRoot != null)
            {
                SourceData fxData = AData<SourceData>.Dict[91101151];
                if (fxData != null)
                {
                    m_uiEffectLoader = EffectLoader.LoadEffect(fxData, m_objBossShowEffectRoot.transform, Loaded);
                }
            }
        }
        private void Loaded(Transform trs,object[] prs)
        {
            if (trs != null)
            {
                // Looks for an Animator in the loaded effect's children; if none is found, the
                // effect root stays visible.
                m_uiBossEffectSwitch = trs.GetComponentInChildren<Animator>();

                //自动屏蔽特效
                if (m_uiBossEffectSwitch != null)
                {
                    TimeCallBack.DelegateNormalCallBack updateTime = obj =>
                    {
                        CommonDesigner.SetObjectVisable(m_objBossShowEffectRoot.gameObject, false);
                    };
                    // The root is hidden after the length of the first clip of layer 0. This timer
                    // is keyed on this object, not on m_timer, and Release stops it separately.
                    TimeCallBack.BeginForNormalCallBack(this, m_uiBossEffectSwitch.GetCurrentAnimatorStateInfo(0).length, updateTime, TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }
        #region 时间
        private void UpdateTime(object iTarget)
        {
            // LastTime is read on every tick. Once the logic reports zero or less, the text and
            // title are hidden and this timer stops itself.
            if (m_iUiLogic.LastTime > 0)
            {
                var nTime1 = nTime - CTools.TickCount();
                // Past the deadline, the remaining time clamps to zero instead of going negative.
                if (nTime1 < 0) nTime1 = 0;
                if (nTime1 > 60000)
                {
                    m_uiBossSurplusTime.text = CTools.Get00_00TimeFormat(nTime1);
                }
                else
                {
                    // The [ff0000] prefix is NGUI colour markup, so the last 60000 ms (one minute
                    // or less) show in red.
                    m_uiBossSurplusTime.text = "[ff0000]" + CTools.Get00_00TimeFormat(nTime1);
                }
                if (m_uiBossSurplusTimeLabel != null)
                {
                    m_uiBossSurplusTimeLabel.SetActive(true);
                }
            }
            else
            {
                m_uiBossSurplusTime.text = string.Empty;
                if (m_uiBossSurplusTimeLabel != null)
                {
                    m_uiBossSurplusTimeLabel.SetActive(false);
                }
                TimeCallBack.StopAllSelf(m_timer);
            }
        }
        #endregion
        #region 关闭界面
        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.StopAllSelf(this);
            if (m_uiEffectLoader != null)
            {
                m_uiEffectLoader.Release();
                m_uiEffectLoader = null;
            }
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EvenUpdateBossHp -= UpdateBossParam;
                m_iUiLogic.EventRefershBoosHp-=ClearBossHp;
            }
            base.Release();
        }
        #endregion
    }
}
