/*
 * Drives a panel that converts jade into gold through a shared UiExchangeCoinsLogic object. Init
 * casts the panel's logic. InitUI then sets up the jade value setter, hooks the exchange button
 * and subscribes UpdateUI to the logic's remaining-count event. Each setter change checks the
 * player's jade, toggles the reduce button and fills both labels, taking the gold figure from
 * ExchangeJadeToGoldResult. A click sends the setter's value to ExchangeJadeToGold, and Release
 * removes both subscriptions and clears the logic reference.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiExchangeGoldPanel : BomberUiPanel
    {
        /// <summary>
        /// Init fills this with an as-cast of UiLogic, so it is null when the logic has another
        /// type; InitUI and UpdateUI then return at once and nothing is wired.
        /// </summary>
        public UiExchangeCoinsLogic m_iLogic;

        /// <summary>
        /// 兑换的古玉
        /// </summary>
        [SerializeField, Tooltip("兑换金币的古玉数量")]
        private UILabel m_uiLabelJadeForGoldNum;

        /// <summary>
        /// 兑换的金币
        /// </summary>
        [SerializeField, Tooltip("兑换的金币数量")]
        private UILabel m_uiLabelGoldNum;

        /// <summary>
        /// 古玉兑换组件
        /// </summary>
        [SerializeField, Tooltip("古玉兑换组件")]
        private UiValueSetter m_aToJadeSetter;

        /// <summary>
        /// 剩余古玉兑换金币次数
        /// </summary>
        [SerializeField, Tooltip("剩余兑换金币次数")]
        private UILabel m_uiLabelRemainJadeExchangeNum;

        /// <summary>
        /// 兑换金币
        /// </summary>
        [SerializeField, Tooltip("兑换金币")]
        private UIButton m_uiButtonExchangeGold;
        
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
            if (m_aToJadeSetter != null)
            {
                m_aToJadeSetter.EventValueChanged += OnJadeChanged;
                // JadeExchangeGoldRemain caps every argument: with 3 exchanges left and
                // NeedJadeNum 10 the call gets 3, 1, 3, and with none left it gets 0, 0, 0.
                m_aToJadeSetter.Init(Math.Min(m_iLogic.NeedJadeNum, m_iLogic.JadeExchangeGoldRemain), Math.Min(1, m_iLogic.JadeExchangeGoldRemain), m_iLogic.JadeExchangeGoldRemain, false, OnJadeEdge);
                // The step comes from the global config's coin_unit and is set only here, not in
                // UpdateUI.
                m_aToJadeSetter.m_nStepNum = GameConfigData.Get().coin_unit;
            }
            
            if (m_uiButtonExchangeGold)
            {
                // Assigning onClick replaces any handler already on that listener instead of
                // adding one.
                UIEventListener.Get(m_uiButtonExchangeGold.gameObject).onClick = OnClickExchangeGold;
            }
            // Keeps the setter bounds and the remaining label in step with the logic; Release
            // removes this handler.
            m_iLogic.EventRemainNumChange += UpdateUI;
            UpdateUI();
        }

        /// <summary>
        /// Rebuilds the setter with the same capped arguments as InitUI, so its bounds follow the
        /// latest remaining count.
        /// </summary>
        private void UpdateUI()
        {
            if (null == m_iLogic)
            {
                return;
            }
            if (m_uiLabelRemainJadeExchangeNum)
            {
                m_uiLabelRemainJadeExchangeNum.text = m_iLogic.JadeExchangeGoldRemain.ToString();
            }
            if (m_aToJadeSetter != null)
            {
                m_aToJadeSetter.Init(Math.Min(m_iLogic.NeedJadeNum, m_iLogic.JadeExchangeGoldRemain), Math.Min(1, m_iLogic.JadeExchangeGoldRemain), m_iLogic.JadeExchangeGoldRemain, false, OnJadeEdge);
            }
        }

        public override void Release()
        {
            if (m_aToJadeSetter != null)
            {
                m_aToJadeSetter.EventValueChanged -= OnJadeChanged;
            }
            if (null != m_iLogic)
            {
                m_iLogic.EventRemainNumChange -= UpdateUI;
                m_iLogic = null;
            }
            base.Release();
        }

        /// <summary>
        /// Only reaching the upper edge shows a notice; the lower edge does nothing.
        /// </summary>
        private void OnJadeEdge(bool bIsUpper)
        {
            if (bIsUpper)
            {
                m_iLogic.MoudlePlay.ShowNotice(90098539);
            }
        }

        /// <summary>
        /// The check against the player's jade only shows a notice and the labels below are still
        /// updated, so with 5 jade and a value of 8 the warning and the amounts for 8 both appear.
        /// </summary>
        private void OnJadeChanged(Int32 nValue)
        {
            Int32 nMaxNum = m_iLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade);
            if (nMaxNum < nValue)
            {
                m_iLogic.MoudlePlay.ShowNotice((int)ClientTips.ID.T_common_2);
            }
            // The reduce button stays enabled only while the value is above 1.
            m_aToJadeSetter.SetReduceBtn(nValue>1);
            if (null != m_iLogic && m_aToJadeSetter != null)
            {
                if (m_uiLabelJadeForGoldNum)
                {
                    m_uiLabelJadeForGoldNum.text = m_aToJadeSetter.Value.ToString();
                }
                if (m_uiLabelGoldNum)
                {
                    m_uiLabelGoldNum.text = m_iLogic.ExchangeJadeToGoldResult(m_aToJadeSetter.Value).ToString();
                }
            }
        }

        private void OnClickExchangeGold(GameObject go)
        {
            if (null != m_iLogic && m_aToJadeSetter != null)
            {
                // No currency check happens here; the amount goes to the logic as it stands.
                m_iLogic.ExchangeJadeToGold(m_aToJadeSetter.Value);
            }
        }
    }
}
