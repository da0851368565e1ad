/*
 * Shows one currency's icon and amount. SetUp records the id, looks the item up in
 * AData<ItemBaseData>.Dict and sets the icon only when the entry exists and the sprite is
 * assigned. The amount is formatted through ToolsForUI.GetOverCount, and UpdateCurrency later
 * rewrites just that amount, keeping the id and icon.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;



namespace RENLABEX.Ui
{
    public class UiAntiqueCurrencyPanel : NGUIPanelBase
    {
        /// <summary>
        /// 货币数量
        /// </summary>
        [UnityEngine.SerializeField, UnityEngine.Tooltip("货币数量")]
        private UILabel m_uiCurrencyNum;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("货币图标")]
        private UISprite m_uiCurrencyIcon;

        private int m_uiCurrencyID;
        public int CurrencyID
        {
            get
            {
                return this.m_uiCurrencyID;
            }
        }
        private ItemBaseData m_data;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetUp(int id, int Num)
        {
            this.m_uiCurrencyID = id;
            // When the id is missing, the old icon stays but CurrencyID already returns the new
            // id.
            if (AData<ItemBaseData>.Dict.TryGetValue(id, out m_data) && null != this.m_uiCurrencyIcon)
                SetIcon(m_uiCurrencyIcon, m_data.icon);
            if (this.m_uiCurrencyNum != null)            
                this.m_uiCurrencyNum.text = ToolsForUI.GetOverCount(Num);
        }

        public void UpdateCurrency(int num)
        {
            if (this.m_uiCurrencyNum != null)
                this.m_uiCurrencyNum.text = ToolsForUI.GetOverCount(num);
        }
    }
}
