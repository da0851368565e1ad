/*
 * Shows one trade-history row from a SellRecord. It puts the seller, antique and buyer names into
 * a localized text template and picks one of two currency icons by whether a gold amount is set.
 * It then shows that amount and the formatted sale time, and flags the table for relayout.
 */
using UnityEngine;
using static RENLABEX.Game.CNpcServiceWindowControl;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// NGUI设计
    /// </summary>
    public class UiDealAntiqueShowTextPanel : NGUIPanelBase
    {
        #region SerializeField
        [SerializeField]
        [Tooltip("售卖文本")]
        UILabel m_uiDealDetails = null;

        [SerializeField]
        [Tooltip("价钱")]
        UILabel m_uiDealMoney = null;
        [SerializeField]
        [Tooltip("价钱类型图标")]
        UISprite m_uiDealMoneyIcon = null;

        [SerializeField]
        [Tooltip("Table")]
        UITable m_uiDealTable = null;

        [SerializeField]
        [Tooltip("售卖时间")]
        UILabel m_uiDealTime = null;
        #endregion

        public void SetUp(SellRecord model)
        {
            if (null!=model)
            {
                if (null!= m_uiDealDetails)
                {
                    m_uiDealDetails.text = CTools.GetTextByStrID(90091500, model.sellName, model.AntiqueName, model.buyNpcName, string.Empty, string.Empty);
                }
                // A non-zero sellGold selects the first icon and shows the gold value; otherwise
                // the second icon and sellSukary are used, e.g. sellGold 0 and sellSukary 150 show
                // the second icon and "150".
                if (model.sellGold!=0)
                {
                    SetIcon(m_uiDealMoneyIcon, 91201281, null, false);
                }
                else
                {
                    SetIcon(m_uiDealMoneyIcon, 91201282, null, false);
                }
                if (null!=m_uiDealMoney)
                {
                    m_uiDealMoney.text = (model.sellGold==0?model.sellSukary:model.sellGold).ToString();
                }
                if (null != m_uiDealTime)
                {
                    m_uiDealTime.text = CTools.GetBJNowRealTime(model.sellTime);
                }
                if (null!=m_uiDealTable)
                {
                    // Deferred relayout, since the label texts just changed size.
                    m_uiDealTable.repositionNow = true;
                }
            }
        }

    }
}
