/*
 * Displays one purchasable gift pack in the direct-purchasing list and handles its buy and preview
 * clicks. SetData fills the labels from a DirectPurchasingData, builds an ItemNeed array from its
 * item list for the preview dialog, and shows either the buy or the sold-out button. For
 * time-limited packs it also stores the end time, which Update re-renders once per second until
 * the helper reports the end. Init registers the two click handlers and Release clears them along
 * with the item array.
 */
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{

    public class UiOperateActivityDirectPurchasingItemPanel : NGUIPanelBase
    {

        [SerializeField]
        [HeaderAttribute("商品热度标签")]
        private UILabel m_lblhotType;
        [SerializeField]
        [HeaderAttribute("礼包名字")]
        private UILabel m_lblGiftBagName;
        [SerializeField]
        [HeaderAttribute("可购买次数")]
        private UILabel m_lblCanBuyCount;
        [SerializeField]
        [HeaderAttribute("礼包Icon")]
        private UISprite m_sprGiftBagIcon;
        [SerializeField]
        [HeaderAttribute("购买类型或剩余购买时间")]
        private UILabel m_lblBuyTypeOrLastTime;
        [SerializeField]
        [HeaderAttribute("购买按钮")]
        private GameObject m_goBuyBtn;
        [SerializeField]
        [HeaderAttribute("货币类型")]
        private UILabel m_lblCurrencyType;
        [SerializeField]
        [HeaderAttribute("货币数量")]
        private UILabel m_lblCurrencyCount;
        [SerializeField]
        [HeaderAttribute("售罄按钮")]
        private GameObject m_goSellOutBtn;

        #region Fields

        /// <summary>
        /// Set only by SetData; while null, Update and both click handlers return at once.
        /// </summary>
        private DirectPurchasingData m_iDirectPurchasingData = null;
        /// <summary>
        /// Looked up through CGameMaster on every access rather than stored.
        /// </summary>
        private CLogicOperateActivity LogicOpreateActivity
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity; }
        }

        #endregion


        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_goBuyBtn, OnClickBuy);
            ToolsForUI.AddClickEvent(m_sprGiftBagIcon, OnCheckGift);
        }

        public override void Release()
        {
            ToolsForUI.AddClickEvent(m_goBuyBtn, null);
            ToolsForUI.AddClickEvent(m_sprGiftBagIcon, null);

            // Dropping the array makes OnCheckGift return early after release.
            if (null != m_iItemNeed)
            {
                m_iItemNeed = null;
            }
        }

        #region 设置Data数据
        public void SetData(DirectPurchasingData iDirectPurchasingData)
        {
            if (null == iDirectPurchasingData)
            {
                return;
            }
            m_iDirectPurchasingData = iDirectPurchasingData;

            // The array is rebuilt only for a non-empty item list; an empty list keeps whatever a
            // previous SetData call left, or null.
            int count = iDirectPurchasingData.ltItem.Count;
            if (count > 0)
            {
                m_iItemNeed = new ItemNeed[count];
                for (int i = 0; i < iDirectPurchasingData.ltItem.Count; i++)
                {
                    m_iItemNeed[i] = new ItemNeed(iDirectPurchasingData.ltItem[i].itemId,iDirectPurchasingData.ltItem[i].num);
                }
            }

            if (null != m_lblhotType)
            {
                m_lblhotType.text = iDirectPurchasingData.strTag;
            }
            if (null != m_lblGiftBagName)
            {
                m_lblGiftBagName.text = iDirectPurchasingData.strName;
            }
            // A maximum of -1 or less is treated as unlimited, both here and in the sold-out check
            // below.
            if (iDirectPurchasingData.nMaxBuyTimes <= -1)
            {
                if (null != m_lblCanBuyCount)
                {
                    m_lblCanBuyCount.text = CTools.GetTextByStrID(90192657, CTools.GetTextByStrID(90192660));
                }
            }
            else
            {
                if (null != m_lblCanBuyCount)
                {
                    // Remaining is maximum minus bought; for example, a maximum of 5 with 2 bought
                    // passes 3 and 5 to the format text.
                    m_lblCanBuyCount.text = CTools.GetTextByStrID(90192657, CTools.GetTextByStrID(90098343,iDirectPurchasingData.nMaxBuyTimes - iDirectPurchasingData.nCurrBuyTimes,iDirectPurchasingData.nMaxBuyTimes));
                }
            }
            SetIcon(m_sprGiftBagIcon, iDirectPurchasingData.nPicID);
            if (iDirectPurchasingData.nRefeshType == 2)
            {
                if (null != m_lblBuyTypeOrLastTime)
                {
                    m_lblBuyTypeOrLastTime.text = CTools.GetTextByStrID(90192658);
                }
            }
            else
            {
                if (null != m_lblBuyTypeOrLastTime)
                {
                    if (m_iDirectPurchasingData.bTimeLimit)
                    {
                        if(m_iDirectPurchasingData.nEndTime > 0)
                        {
                            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                            // nEndTime is in seconds; the 1000L factor keeps the product in long,
                            // since for example 3,000,000 s × 1000 would overflow int.
                            long end = iDirectPurchasingData.nEndTime * 1000L;
                            aEnd = CTools.ConvertIntMsDateTime(end);
                            // The helper sets bActivityEnd by ref; once it is true, Update stops
                            // refreshing.
                            string timeLast = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref bActivityEnd);
                            m_lblBuyTypeOrLastTime.text = CTools.GetTextByStrID(90192659, timeLast);
                        }
                        else
                        {
                            m_lblBuyTypeOrLastTime.text = CTools.GetTextByStrID(90192659,CTools.GetTextByStrID(90190323));
                        }
                    }
                    else
                    {
                        m_lblBuyTypeOrLastTime.text = string.Empty;
                    }
                }
            }
            if (null != m_lblCurrencyType)
            {
                m_lblCurrencyType.text = CTools.GetTextByStrID(90175325);
            }
            if (null != m_lblCurrencyCount)
            {
                m_lblCurrencyCount.text = iDirectPurchasingData.strPrice;
            }

            bool bIsSellOut = false;
            // Sold out only for a limited pack with nothing left; for example, a maximum of 3 with
            // 3 bought is sold out, while a maximum of -1 never is.
            if(iDirectPurchasingData.nMaxBuyTimes > -1 && (iDirectPurchasingData.nMaxBuyTimes - iDirectPurchasingData.nCurrBuyTimes <= 0))
            {
                bIsSellOut = true;
            }

            ToolsForUI.FastSetActive(m_goSellOutBtn, bIsSellOut);
            ToolsForUI.FastSetActive(m_goBuyBtn, !bIsSellOut);
        }
        #endregion
        #region 设置Timer倒计时

        bool bActivityEnd = false;
        System.DateTime aEnd;
        System.DateTime aNow;
        /// <summary>
        /// Seconds gathered since the last refresh; starting at 0 means the first refresh comes
        /// about one second after data is set.
        /// </summary>
        float fCountingDown = 0;

        ItemNeed[] m_iItemNeed = null;

        public void Update()
        {
            if(null == m_iDirectPurchasingData)
            {
                return;
            }
            if (m_iDirectPurchasingData.bTimeLimit == false ||
               m_iDirectPurchasingData.nEndTime <= 0)
            {
                return;
            }
            if (bActivityEnd == false)
            {
                if (fCountingDown >= 1.0f)
                {
                    // Subtracting 1 instead of resetting to 0 keeps the overshoot, so at 1.2 s the
                    // next interval starts at 0.2 and the average stays at one second.
                    fCountingDown -= 1.0f;
                    aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                    string timeLast = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref bActivityEnd);
                    if (bActivityEnd == false)
                    {
                        if (null != m_lblBuyTypeOrLastTime)
                        {
                            m_lblBuyTypeOrLastTime.text = CTools.GetTextByStrID(90190136,timeLast);
                        }
                    }
                    else
                    {
                        if (null != m_lblBuyTypeOrLastTime)
                        {
                            m_lblBuyTypeOrLastTime.text = CTools.GetTextByStrID(90161349);
                        }
                    }
                }
                else
                {
                    fCountingDown += Time.deltaTime;
                }
            }
        }
        #endregion


        #region 点击事件
        /// <summary>
        /// Sends only the pack ID; the shown counts and sold-out state change only when SetData is
        /// called again.
        /// </summary>
        void OnClickBuy(GameObject go)
        {
            if (null == m_iDirectPurchasingData)
            {
                return;
            }
            LogicOpreateActivity.SendBuyDirectSellMsg(m_iDirectPurchasingData.nID);
        }

        void OnCheckGift(GameObject g)
        {
            // Needs both the data and the item array; a pack whose item list was empty on its
            // first SetData has no preview.
            if (null == m_iDirectPurchasingData || null == m_iItemNeed)
            {
                return;
            }

            UiMessageBoxWithItemLogic.BtnDesc cancel = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90100343), null);
            CGameMaster.Instance.MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90192661),string.Empty,CTools.GetTextByStrID(90192662),m_iItemNeed,cancel,null);
            // The red background flag is set on the dialog logic after the dialog is opened.
            CGameMaster.Instance.MoudlePlay.MessageBoxWithItemLogic.ShowRedBg = true;
        }

        #endregion
    }

}
