/*
 * Drives a panel with two independent conversions into silver, one from gold and one from jade,
 * both backed by a shared UiExchangeCoinsLogic object. Init casts the panel's logic. InitUI then
 * sets up one value setter per currency, hooks one exchange button to each, and subscribes
 * UpdateUI to the logic's remaining-count event. Each setter change checks the player's holding of
 * that currency, toggles that setter's reduce button and fills its two labels from the matching
 * Result method. Clicks pass a setter's value to ExchangeGoldToSilver or ExchangeJadeToSilver, and
 * Release undoes every subscription and clears the logic reference.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiExchangeJadePanel : BomberUiPanel
    {
        /// <summary>
        /// Init sets this through an as-cast of UiLogic; when it is null, InitUI and UpdateUI
        /// return at once and neither half of the panel is wired.
        /// </summary>
        public UiExchangeCoinsLogic m_iLogic;

        /// <summary>
        /// 帮助
        /// </summary>
        [SerializeField, Tooltip("帮助按钮")]
        private UIButton m_uiBtnHelp;

        /// <summary>
        /// 兑换的金币
        /// </summary>
        [SerializeField, Tooltip("兑换银币的金币数量")]
        private UILabel m_uiLabelGoldForSilverNum;

        /// <summary>
        /// 兑换的银币
        /// </summary>
        [SerializeField, Tooltip("金币兑换的银币数量")]
        private UILabel m_uiLabelGoldSilverNum;

        /// <summary>
        /// 兑换的古玉
        /// </summary>
        [SerializeField, Tooltip("兑换银币的古玉数量")]
        private UILabel m_uiLabelJadeForSilverNum;

        /// <summary>
        /// 兑换的银币
        /// </summary>
        [SerializeField, Tooltip("古玉兑换的银币数量")]
        private UILabel m_uiLabelJadeSilverNum;

        /// <summary>
        /// 金币兑换银币组件
        /// </summary>
        [SerializeField, Tooltip("金币兑换银币组件")]
        private UiValueSetter m_aGoldSetter;

        /// <summary>
        /// Value setter for the jade amount to convert into silver; its changes go to OnJadeChanged
        /// and its value goes to ExchangeJadeToSilver.
        /// </summary>
        [SerializeField, Tooltip("古玉兑换银币数量")]
        private UiValueSetter m_aJadeSetter;
        
        /// <summary>
        /// 剩余金币兑换银币次数
        /// </summary>
        [SerializeField, Tooltip("剩余金币兑换银币次数")]
        private UILabel m_uiLabelRemainGoldExNum;

        /// <summary>
        /// 剩余古玉兑换银币次数
        /// </summary>
        [SerializeField, Tooltip("剩余古玉兑换银币次数")]
        private UILabel m_uiLabelRemainJadeExNum;

        /// <summary>
        /// 金币兑换
        /// </summary>
        [SerializeField, Tooltip("金币兑换")]
        private UIButton m_uiButtonGoldExchange;

        /// <summary>
        /// 古玉兑换
        /// </summary>
        [SerializeField, Tooltip("古玉兑换")]
        private UIButton m_uiButtonJadeExchange;
        
        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiExchangeCoinsLogic;
            InitUI();
        }

        private void InitUI()
        {
            if (null == m_iLogic)
            {
                return;
            }
            // Each setter is checked on its own, so leaving one unassigned keeps the other
            // conversion working.
            if (m_aGoldSetter != null)
            {
                m_aGoldSetter.EventValueChanged += OnGoldChanged;
                // GoldExchangeSilverRemain caps every argument: with 2 exchanges left and
                // NeedGoldNum 10 the call gets 2, 1, 2, and with none left it gets 0, 0, 0.
                m_aGoldSetter.Init(Math.Min(m_iLogic.NeedGoldNum, m_iLogic.GoldExchangeSilverRemain), Math.Min(1, m_iLogic.GoldExchangeSilverRemain), m_iLogic.GoldExchangeSilverRemain, false, OnGoldEdge);
                m_aGoldSetter.m_nStepNum = GameConfigData.Get().coin_unit;
            }
            if (m_aJadeSetter != null)
            {
                m_aJadeSetter.EventValueChanged += OnJadeChanged;
                // Same capping as the gold setter, but against JadeExchangeSilverRemain and
                // NeedJadeNum.
                m_aJadeSetter.Init(Math.Min(m_iLogic.NeedJadeNum, m_iLogic.JadeExchangeSilverRemain), Math.Min(1, m_iLogic.JadeExchangeSilverRemain), m_iLogic.JadeExchangeSilverRemain, false, OnJadeEdge);
                m_aJadeSetter.m_nStepNum = GameConfigData.Get().coin_unit;
            }

            if (m_uiButtonGoldExchange)
            {
                // Assigning onClick replaces any earlier handler on that listener.
                UIEventListener.Get(m_uiButtonGoldExchange.gameObject).onClick = OnClickExchangeGold;
            }

            if (m_uiButtonJadeExchange)
            {
                UIEventListener.Get(m_uiButtonJadeExchange.gameObject).onClick = OnClickExchangeJade;
            }

            // One event refreshes both halves, since UpdateUI redraws both remaining labels and
            // both setters.
            m_iLogic.EventRemainNumChange += UpdateUI;
            UpdateUI();
        }

        /// <summary>
        /// Re-runs the same capped setter initialisation as InitUI, so each setter's bounds follow
        /// the latest remaining counts; the step set in InitUI is not reapplied here.
        /// </summary>
        private void UpdateUI()
        {
            if (null == m_iLogic)
            {
                return;
            }
            if (m_uiLabelRemainGoldExNum)
            {
                m_uiLabelRemainGoldExNum.text = m_iLogic.GoldExchangeSilverRemain.ToString();
            }
            if (m_uiLabelRemainJadeExNum)
            {
                m_uiLabelRemainJadeExNum.text = m_iLogic.JadeExchangeSilverRemain.ToString();
            }
            if (m_aGoldSetter != null)
            {
                m_aGoldSetter.Init(Math.Min(m_iLogic.NeedGoldNum, m_iLogic.GoldExchangeSilverRemain), Math.Min(1, m_iLogic.GoldExchangeSilverRemain), m_iLogic.GoldExchangeSilverRemain, false, OnGoldEdge);
            }
            if (m_aJadeSetter != null)
            {
                m_aJadeSetter.Init(Math.Min(m_iLogic.NeedJadeNum, m_iLogic.JadeExchangeSilverRemain), Math.Min(1, m_iLogic.JadeExchangeSilverRemain), m_iLogic.JadeExchangeSilverRemain, false, OnJadeEdge);
            }
        }

        /// <summary>
        /// Both setter handlers and the logic handler are removed before base.Release; clearing the
        /// logic turns any later UpdateUI into a no-op.
        /// </summary>
        public override void Release()
        {
            if (m_aGoldSetter != null)
            {
                m_aGoldSetter.EventValueChanged -= OnGoldChanged;
            }
            if (m_aJadeSetter != null)
            {
                m_aJadeSetter.EventValueChanged -= OnJadeChanged;
            }
            if (null != m_iLogic)
            {
                m_iLogic.EventRemainNumChange -= UpdateUI;
                m_iLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// Only the upper edge shows a notice, the T_monthlove_JadeNotEnou tip; the lower edge is
        /// ignored.
        /// </summary>
        private void OnJadeEdge(bool bIsUpper)
        {
            if (bIsUpper)
            {
                m_iLogic.MoudlePlay.ShowNotice((int)ClientTips.ID.T_monthlove_JadeNotEnou);
            }
        }

        /// <summary>
        /// Only the upper edge shows a notice, given as a plain numeric id rather than a ClientTips
        /// constant.
        /// </summary>
        private void OnGoldEdge(bool bIsUpper)
        {
            if (bIsUpper)
            {
                m_iLogic.MoudlePlay.ShowNotice(90098540);
            }
        }

        /// <summary>
        /// Holding less gold than the chosen value shows a notice but does not stop the labels from
        /// updating; with 4 gold and a value of 6 the warning and the amounts for 6 both appear.
        /// </summary>
        private void OnGoldChanged(Int32 nValue)
        {
            Int32 nMaxNum = m_iLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold);
            if (nMaxNum  < nValue)
            {
                m_iLogic.MoudlePlay.ShowNotice((int)ClientTips.ID.T_monthlove_goldNotEnou);
            }
            // Keeps the reduce button enabled only while the value is above 1.
            m_aGoldSetter.SetReduceBtn(nValue > 1);
            if (null != m_iLogic && m_aGoldSetter != null)
            {
                if (m_uiLabelGoldForSilverNum)
                {
                    m_uiLabelGoldForSilverNum.text = m_aGoldSetter.Value.ToString();
                }
                if (m_uiLabelGoldSilverNum)
                {
                    // The logic computes the silver shown from the setter's current value.
                    m_uiLabelGoldSilverNum.text = m_iLogic.ExchangeGoldToSilverResult(m_aGoldSetter.Value).ToString();
                }
            }
        }

        /// <summary>
        /// Same flow as OnGoldChanged, but against the player's jade and the jade-to-silver labels.
        /// </summary>
        private void OnJadeChanged(Int32 nValue)
        {
            Int32 nMaxNum = m_iLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade);
            if (nMaxNum < nValue)
            {
                m_iLogic.MoudlePlay.ShowNotice((int)ClientTips.ID.T_common_2);
            }
            m_aJadeSetter.SetReduceBtn(nValue>1);
            if (null != m_iLogic && m_aJadeSetter != null)
            {
                if (m_uiLabelJadeForSilverNum)
                {
                    m_uiLabelJadeForSilverNum.text = m_aJadeSetter.Value.ToString();
                }
                if (m_uiLabelJadeSilverNum)
                {
                    m_uiLabelJadeSilverNum.text = m_iLogic.ExchangeJadeToSilverResult(m_aJadeSetter.Value).ToString();
                }
            }
        }

        private void OnClickExchangeJade(GameObject go)
        {
            if (null != m_iLogic && m_aJadeSetter != null)
            {
                m_iLogic.ExchangeJadeToSilver(m_aJadeSetter.Value);
            }
        }

        private void OnClickExchangeGold(GameObject go)
        {
            if (null != m_iLogic && m_aGoldSetter != null)
            {
                // The amount goes to the logic without a check against the player's gold; the
                // remaining counts redraw only when the logic raises EventRemainNumChange.
                m_iLogic.ExchangeGoldToSilver(m_aGoldSetter.Value);
            }
        }
    }
}
