/*
 * Fills a gift box sale window from a CNewPhoneSellGiftData record: the message text, the gift
 * item list, the original and current price, and a countdown refreshed once per second. Before the
 * item panels are built, the gift_show setting may rewrite item IDs in ltGiftItems to the variant
 * that matches the player's sex or career. The price is read from RMBPrice when buytype is 1 and
 * from ItemPirce otherwise; the currency type and current price parsed on the second path are kept
 * for the balance check in SendBuyMsg. The buy button sends a CBuyPhoneSellGift1523 request
 * carrying the gift box id. Manual sales first show a confirmation box, and buytype 2 first checks
 * the player's currency.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiPhoneSellBuyPanel : NGUIPanelBase
    {
        [SerializeField, Header("留言")]
        private UILabel MsgLabel;
        [SerializeField, Header("物品table")]
        private UITable ItemTable;
        [SerializeField, Header("原价节点")]
        private GameObject OrgionPriceRoot;
        [SerializeField, Header("原价label")]
        private UILabel OrgionPriceLabel;
        [SerializeField, Header("原价ICON")]
        private RenlabexUISprite OrgionPriceIcon;
        [SerializeField, Header("现价label")]
        private UILabel CurPriceLabel;
        [SerializeField, Header("现价ICON")]
        private RenlabexUISprite CurPriceIcon;
        [SerializeField, Header("倒计时")]
        private UILabel CountDownLabel;
        [SerializeField, Header("考虑按钮")]
        private GameObject ThinkBtn;
        [SerializeField, Header("购买按钮")]
        private GameObject BuyBtn;

        UiPhoneSellGiftBoxLogic mPhoneSellLogic;

        /// <summary>
        /// Item panels created by AddPanelList and cleared in Release.
        /// </summary>
        List<UiCommonSmallItemPanel> ltItem;

        /// <summary>
        /// These are set only on the item-price path of Setup and read by SendBuyMsg for buytype 2.
        /// They stay 0 if that path did not parse three fields.
        /// </summary>
        int CurBuyPrice;
        int CurBuyCurrenyType;
        public void Setup(CNewPhoneSellGiftData aPhoneSellData)
        {
            // The logic must be a UiPhoneSellGiftBoxLogic. Otherwise, or when there is no data,
            // nothing is filled, no buttons are wired and no countdown starts.
            mPhoneSellLogic = UiLogic as UiPhoneSellGiftBoxLogic;
            if (aPhoneSellData == null || mPhoneSellLogic == null)
            {
                return;
            }
            // Copies the logic's RechargeId into SellInfo on each Setup.
            mPhoneSellLogic.SellInfo.nRechargeId = mPhoneSellLogic.RechargeId;
            if (MsgLabel != null && aPhoneSellData.oGiftDesc != null)
            {
                MsgLabel.text = aPhoneSellData.oGiftDesc.Txt;
            }

            if (ItemTable != null)
            {
                if (aPhoneSellData.ltGiftItems != null)
                {
                    //职业限定
                    if (aPhoneSellData.gift_show.CompareTo("0") != 0)
                    {
                        string[] _split = aPhoneSellData.gift_show.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < _split.Length; i++)
                        {
                            string[] job_split = _split[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            if (job_split.Length >= 3)
                            {
                                int _index = -1;
                                int _jobtype = -1;
                                int _resultId = -1;
                                if (!int.TryParse(job_split[0], out _index))
                                {
                                    continue;
                                }
                                if (!int.TryParse(job_split[1], out _jobtype))
                                {
                                    continue;
                                }
                                string[] _jobsplit = job_split[2].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                                // Type 2 picks by sex from "boyId:girlId". For "0,2,1001:1002",
                                // item 0 becomes 1001 for a boy and 1002 for anyone else.
                                if (_jobtype == 2 && _jobsplit.Length == 2)
                                {
                                    string _sex_id = mPhoneSellLogic.MoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Boy ? _jobsplit[0] : _jobsplit[1];
                                    if (!int.TryParse(_sex_id, out _resultId))
                                    {
                                        continue;
                                    }
                                }
                                else if (_jobtype == 1 && _jobsplit.Length == 3)
                                {
                                    RoleBase _cur_base = null;
                                    if (AData<RoleBase>.Dict.TryGetValue(mPhoneSellLogic.MoudlePlay.RoleInfo.JobID, out _cur_base))
                                    {
                                        string _cur_career = _jobsplit[_cur_base.career - 1];
                                        if (!int.TryParse(_cur_career, out _resultId))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                // _resultId stays -1 when the type and id count match neither case
                                // or the role has no RoleBase entry, so the item keeps its
                                // configured id.
                                if (_resultId > 0 && _index < aPhoneSellData.ltGiftItems.Count)
                                {
                                    aPhoneSellData.ltGiftItems[_index].nID = _resultId;
                                }
                            }
                        }
                    }

                    // Creates one panel per gift item under the table from the prefab, and
                    // AddOneItem fills each one by index.
                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref ltItem, this.UiLogic,
                        aPhoneSellData.ltGiftItems.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                        ItemTable.transform, AddOneItem);
                }
                // Reposition runs even when ltGiftItems is null, so the table lays out whatever
                // children it has.
                ItemTable.Reposition();

            }

            //货币
            if (aPhoneSellData.buytype == 1)
            {
                // An RMBPrice of "0" logs an error and leaves the price widgets unchanged.
                if (aPhoneSellData.RMBPrice.CompareTo("0") == 0)
                {
                    BLog.E(this, "QRS:没有价格");
                }
                else
                {
                    SetIcon(OrgionPriceIcon, 91204005); //和充值RMB图标一样
                    SetIcon(CurPriceIcon, 91204005);
                    // Only the first comma-separated entry is used, in the form "old:current". For
                    // "12:6" the old price 12 is shown and the current price is 6.
                    string[] priceStr = aPhoneSellData.RMBPrice.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    string[] _split = priceStr[0].Split(":".ToCharArray(), System.StringSplitOptions.None);
                    // Split keeps empty entries, so ":6" gives an empty old price and hides the
                    // old-price root below.
                    if (_split.Length == 2)
                    {  
                        if (string.IsNullOrEmpty(_split[0]))
                        { 
                            ToolsForUI.FastSetActive(OrgionPriceRoot, false);
                        }
                        else
                        {
                            ToolsForUI.FastSetActive(OrgionPriceRoot, true);
                            if (OrgionPriceLabel != null)
                            {
                                OrgionPriceLabel.text = _split[0].ToString();
                            }
                        }
                        
                        if (CurPriceLabel != null)
                        {
                            CurPriceLabel.text = _split[1].ToString();
                        }
                    }
                }
            }
            else
            {
                // Item prices use the first entry as "currency:old:current". For example,
                // "3:100:80" shows 100 and 80 with the currency item's icon. Empty fields are
                // removed, so an entry with a blank field has fewer than three parts and nothing
                // is set.
                string[] priceStr = aPhoneSellData.ItemPirce.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                string[] _split = priceStr[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (_split.Length == 3)
                {
                    int _currency_type = 0;
                    int _old_price = 0;
                    int _cur_price = 0;
                    // A failed parse leaves 0, and an old price of 0 hides the original-price
                    // root.
                    int.TryParse(_split[0], out _currency_type);
                    int.TryParse(_split[1], out _old_price);
                    int.TryParse(_split[2], out _cur_price);
                    CurBuyCurrenyType = _currency_type;
                    CurBuyPrice = _cur_price;
                    if (AData<ItemBaseData>.Dict.ContainsKey(_currency_type))
                    {
                        SetIcon(OrgionPriceIcon, AData<ItemBaseData>.Dict[_currency_type].icon);
                        SetIcon(CurPriceIcon, AData<ItemBaseData>.Dict[_currency_type].icon);
                    }

                    if (_old_price == 0)
                    {
                        ToolsForUI.FastSetActive(OrgionPriceRoot, false);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(OrgionPriceRoot, true);
                        if (OrgionPriceLabel != null)
                        {
                            OrgionPriceLabel.text = _old_price.ToString();
                        }
                    }
                    if (CurPriceLabel != null)
                    {
                        CurPriceLabel.text = _cur_price.ToString();
                    }
                }
            }
            // Click handlers and the countdown are set up after the prices, whichever price path
            // ran.
            ToolsForUI.AddClickEvent(ThinkBtn, ClickThinkBtn);
            ToolsForUI.AddClickEvent(BuyBtn, ClickBuyBtn);

            //倒计时
            InvokeRepeating("UpdatePhoneSellCountDown", 0, 1);


        }



        /// <summary>
        /// Fills the panel at _index from SellInfo.PhoneSellStaticData.ltGiftItems rather than from
        /// the Setup argument. The quality effect and quality-coloured name are applied only when
        /// the id is found in ItemBaseData.
        /// </summary>
        void AddOneItem(UiCommonSmallItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.SetData(mPhoneSellLogic.SellInfo.PhoneSellStaticData.ltGiftItems[_index].nID, mPhoneSellLogic.SellInfo.PhoneSellStaticData.ltGiftItems[_index].nValue);
                ItemBaseData _item = null;
                if (AData<ItemBaseData>.Dict.TryGetValue(mPhoneSellLogic.SellInfo.PhoneSellStaticData.ltGiftItems[_index].nID, out _item))
                {
                    _panel.ShowQualityEffect(_item.quality);
                    if (_panel.m_LabelName != null)
                    {
                        _panel.m_LabelName.text = TxtData.GetItemNameFormatedByQuality(_item.quality, _item.name);
                    }
                }
            }
        }

        /// <summary>
        /// The think button only closes the window.
        /// </summary>
        void ClickThinkBtn(GameObject go)
        {
            UiLogic.Close();
        }
        void ClickBuyBtn(GameObject go)
        {
            //直接出售的并不弹框
            if (mPhoneSellLogic.SellType == SellType.ManualSell)
            {
                // SendBuyMsg is passed as the callback run when the ask box is confirmed.
                mPhoneSellLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090225, SendBuyMsg);
            }
            else
            {
                SendBuyMsg();
            }
        }
        /// <summary>
        /// For buytype 1 the buy request is sent directly. For buytype 2 the player's balance in
        /// the parsed currency is first compared with CurBuyPrice, and when it is short the
        /// exchange or recharge window and a notice open instead. Other buytypes, and a currency
        /// that maps to E_CoinType.None, send nothing.
        /// </summary>
        void SendBuyMsg()
        {
            // 购买回
            if (mPhoneSellLogic.SellInfo.PhoneSellStaticData.buytype == 1)
            {
                message.CBuyPhoneSellGift1523 _send = new message.CBuyPhoneSellGift1523();
                _send.gift = mPhoneSellLogic.SellInfo.nPhoneSellGiftBoxId;
                ATPackage.Instance.SendToServer(_send, mPhoneSellLogic.MoudlePlay.Master.NetGame);
            }
            else if (mPhoneSellLogic.SellInfo.PhoneSellStaticData.buytype == 2)
            {
                E_CoinType currency_type = CTools.GetCurrencyType(CurBuyCurrenyType);
                if (currency_type != E_CoinType.None)
                {
                    int _self_monye = mPhoneSellLogic.MoudlePlay.RoleInfo.GetCurrencyNum(currency_type, true);
                    if (_self_monye < CurBuyPrice)
                    {
                        mPhoneSellLogic.MoudlePlay.OpenExchangeOrRecharge(currency_type, CurBuyPrice);
                        mPhoneSellLogic.MoudlePlay.ShowNotice(90161026);
                    }
                    else
                    {
                        message.CBuyPhoneSellGift1523 _send = new message.CBuyPhoneSellGift1523();
                        _send.gift = mPhoneSellLogic.SellInfo.nPhoneSellGiftBoxId;
                        ATPackage.Instance.SendToServer(_send, mPhoneSellLogic.MoudlePlay.Master.NetGame);
                    }
                }

            }


        }
        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref ltItem, this.UiLogic);
            // Cancels the repeating countdown by method name so it stops once the panel is
            // released.
            CancelInvoke("UpdatePhoneSellCountDown");
            base.Release();
        }

        /// <summary>
        /// InvokeRepeating from Setup calls this once at once and then every second. It shows the
        /// current nCountDownMS from SellInfo, cast to int, and does not count it down itself.
        /// </summary>
        void UpdatePhoneSellCountDown()
        {
            if (CountDownLabel != null && mPhoneSellLogic.SellInfo != null)
            {
                CountDownLabel.text = CTools.Get00TimeFormat((int)mPhoneSellLogic.SellInfo.nCountDownMS);
            }
        }
    }
}
