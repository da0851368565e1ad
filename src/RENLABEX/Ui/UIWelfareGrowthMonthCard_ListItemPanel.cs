/*
 * Shows one growth month card in a list. SetData stores the card and fills the panel from it: it
 * downloads the background and title pictures, sets the day, description and price texts, and
 * shows the sold-out marker once the card is bought. A click on the collider raises OnItemClick
 * with the panel itself, so the listener reads ItemVO to learn which card was picked.
 */
using RENLABEX.Game;
using System;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 成长月卡模块单个条目面板
    ///</summary>
    public class UIWelfareGrowthMonthCard_ListItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("碰撞")]
        GameObject m_boxCollider;

        [SerializeField]
        [Tooltip("持续天数标签")]
        UILabel m_persistDaysLabel;

        [SerializeField]
        [Tooltip("标签图")]
        UITexture m_titleSp;

        [SerializeField]
        [Tooltip("标题标签")]
        UILabel m_titleLabel;

        [SerializeField]
        [Tooltip("每日获得提示")]
        UILabel m_tipsLabel;

        [SerializeField]
        [Tooltip("购买按钮")]
        UIButton m_buyBtn;

        [SerializeField]
        [Tooltip("购买按钮标签")]
        UILabel m_btnLabel;

        [SerializeField]
        [Tooltip("背景texture")]
        UITexture m_bgTexture;

        [SerializeField]
        [Tooltip("售罄对像,默认隐藏")]
        GameObject m_selloutGo;

        /// <summary>
        /// Set by the list owner; OnBoxClick raises nothing while it is null.
        /// </summary>
        public Action<UIWelfareGrowthMonthCard_ListItemPanel> OnItemClick;

        public GrowthMonthCardVO ItemVO { get; private set; }

        internal void SetData(GrowthMonthCardVO vo)
        {
            ItemVO = vo;
            ToolsForUI.AddClickEvent(m_boxCollider, new UIEventListener.VoidDelegate(OnBoxClick));
            DownLoadTheTexture(m_bgTexture, vo.bg_picture, false);
            DownLoadTheTexture(m_titleSp, vo.title_picture, false);
            // The title label shows the card's total days as a plain number, while the persist
            // label below uses formatted text.
            m_titleLabel.text = vo.total_days.ToString();
            m_tipsLabel.text = vo.describe;
            m_selloutGo.gameObject.SetActive(vo.hasBought);
            m_btnLabel.text = CTools.GetTextByStrID(90172070, vo.price);
            // A bought card shows its remaining days and an unbought one its total days, each
            // through its own text format.
            if (vo.hasBought) 
            {
                m_persistDaysLabel.text = CTools.GetTextByStrID(90172072, vo.remain_days);
            }
            else
            {
                m_persistDaysLabel.text = CTools.GetTextByStrID(90172071, vo.total_days);
            }

        }

        private void OnBoxClick(GameObject go)
        {
            if(OnItemClick!=null)
            {

                OnItemClick(this);
            }
        }
    }
}
