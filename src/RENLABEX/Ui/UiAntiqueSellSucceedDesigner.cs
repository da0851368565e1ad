/*
 * Shows the result of a finished antique sale: the sold item's icon, quality background and name,
 * its estimated value, the currency icon and amount received, and a success effect. ShowFinished
 * fills the view only when Init found a UiAntiqueSellSucceedLogic, and SetUp stops early if that
 * logic holds no sold item info. Both prices pass through the logic's GetAntiquePrice before they
 * are written. Release removes the effect that SetUp loaded, using the same id, root and flag, and
 * then drops the logic reference.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiAntiqueSellSucceedDesigner : NGUIDesignerBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("出售物品的图标")]
        private UISprite m_uiItemIcon = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("出售物品的背景")]
        private UISprite m_uiItemBg = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("出售物品的名字")]
        private UILabel m_uiName = null;

        [UnityEngine.SerializeField]
       [UnityEngine.Tooltip("出售物品估价")]
        private UILabel m_uiEstimateMoney = null;

        [UnityEngine.SerializeField]
       [UnityEngine.Tooltip("出售物品金币类型图标")]
        private UISprite m_uiSellMoneyIcon = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("出售物品实际价钱")]
        private UILabel m_uiSellMoneyLabel = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("出售成功特效root")]
        private Transform m_traSellSuccessEffectRoot = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag = null;

        public UiAntiqueSellSucceedLogic m_iUiLogic;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect, so the pair share state for the
        /// effect under the root.
        /// </summary>
        private bool m_bSellSuccessEffectKey = false;

        public UiAntiqueSellSucceedDesigner()
        {
        }

        public override void Init()
        {
            // The as-cast leaves the field null for any other logic type, and ShowFinished then
            // skips SetUp.
            this.m_iUiLogic = UiLogic as UiAntiqueSellSucceedLogic;
            base.Init();
        }

        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {
                return;
            }

            // A missing item or a corner icon id of zero or below hides the tag. Otherwise the tag
            // is shown with that icon.
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
            }
            else
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, true);
                SetIcon(m_uiSpriteTag, item.corner_icon_id);
            }
        }

        public override void ShowFinished()
        {
            if (this.m_iUiLogic != null)
            {
                SetUp();
            }
            base.ShowFinished();
        }

        private void SetUp()
        {
            if (m_iUiLogic.AntiqueSellItemInfo == null)
            {
                return;
            }

            ItemBaseData itemData = this.m_iUiLogic.AntiqueSellItemInfo.aModelData;

            if (m_uiItemIcon != null)
            {
                SetIcon(m_uiItemIcon, itemData.icon);
            }

            if (m_uiItemBg != null)
            {
                SetQualityIcon(m_uiItemBg, itemData.quality);
            }

            if (m_uiName != null)
            {
                // The name is passed with a limit of 8 and an ellipsis before it is formatted by
                // the sold item's quality.
                string itemNanme = this.m_iUiLogic.AntiqueSellItemInfo.GetName();

                m_uiName.text = TxtData.GetItemNameFormatedByQuality(this.m_iUiLogic.AntiqueSellItemInfo.nQuality, ToolsForUI.GetTxtByWordMaxNum(itemNanme, 8, "…"));
            }

            if (m_uiEstimateMoney != null)
            {
                // Without visible info the estimate label keeps its previous text.
                if (m_iUiLogic.AntiqueSellItemInfo.VisibleInfo != null)
                {
                    m_uiEstimateMoney.text = m_iUiLogic.GetAntiquePrice(m_iUiLogic.AntiqueSellItemInfo.VisibleInfo.nAntiquePriceValue).ToString();
                }
            }

            if (m_uiSellMoneyIcon != null)
            {
                ItemBaseData iconData = null;
                // The currency item id comes from the logic's sell money type. If no item entry
                // exists for it, the icon is left unchanged.
                if (AData<ItemBaseData>.Dict.TryGetValue(CTools.GetCurrencyId(this.m_iUiLogic.SellMoneyType), out iconData))
                {
                    SetIcon(m_uiSellMoneyIcon, iconData.icon);
                }
            }

            if (m_uiSellMoneyLabel != null)
            {
                m_uiSellMoneyLabel.text = m_iUiLogic.GetAntiquePrice(m_iUiLogic.SellMoney).ToString();
            }

            if (m_traSellSuccessEffectRoot != null)
            {
                // This effect id and root must match the RemoveUiEffect call in Release.
                this.LoadUiEffect(91101170, this.m_traSellSuccessEffectRoot, ref m_bSellSuccessEffectKey);
            }
        }

        public override void Release()
        {
            if (m_traSellSuccessEffectRoot != null)
            {
                this.RemoveUiEffect(91101170, this.m_traSellSuccessEffectRoot, ref m_bSellSuccessEffectKey);
            }
            this.m_iUiLogic = null;

            base.Release();
        }
    }
}
