/*
 * Buy dialog for a group-buy item. ShowFinished casts the logic, wires the OK and close buttons,
 * subscribes to the buy-result event that Release removes, and calls InitUi. InitUi works out how
 * many the player can buy, fills in the name, price and item art, and bounds the quantity setter.
 * OK checks the chosen count against that limit and against the player's currency before sending a
 * CReqGroupBuy1763 request. The result event then either closes the window or refreshes it from
 * the updated info. Clicking the item opens a tip window that shares the same mBuyInfo.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteNet;
using LiteExtra;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    public class UiOperateActivityGroupBuyBuyDesigner : NGUIDesignerBase
    {
        #region Editor
        [SerializeField,Header("商品可点击组件")]
        private GameObject ShopItemClickObj;

        [SerializeField, Header("商品icon")]
        private UISprite ShopItemIcon;

        [SerializeField, Header("商品品质icon")]
        private RenlabexUISprite ShopItemQuality;

        [SerializeField, Header("打折标志")]
        private GameObject ItemOnSaleMarkRoot;

        [SerializeField, Header("打折折率lable")]
        private UILabel ItemOnSaleNumLable;

        [SerializeField, Header("商品名字lable")]
        private UILabel ShopItemName;

        [SerializeField,Header("购买数量")]
        private UILabel canBuyCountLable;

        [SerializeField,Header("设置数量组件")]
        private UiValueSetter m_aValueSetter;

        [SerializeField, Header("花费icon")]
        private RenlabexUISprite PriceIcon;

        [SerializeField,Header("花费数量")]
        private UILabel PriceLable;

        [SerializeField, Header("购买按钮")]
        private GameObject btn_ok;

        [SerializeField, Header("关闭按钮")]
        private GameObject btn_close;

        #endregion Editor

        private UiOperateActivityGroupBuyBuyLogic mlogic;

        /// <summary>
        /// Only one tip window is kept open: ClickShopItem closes the previous one before opening
        /// another, and Release closes it with this dialog.
        /// </summary>
        private UiOperateActivityGroupBuyShopTipLogic mTipLogic;

        /// <summary>
        /// The buyable count from the last InitUi, already clamped to at least 0; ClickOK checks
        /// the setter value against it.
        /// </summary>
        private int mLimitCount;

        public override void Release()
        {
            if(mTipLogic!=null)
            {
                mTipLogic.Close();
                mTipLogic = null;
            }
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventRecieveGroupBuyBuyResultNotify -= RecieveBuyResult;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            mlogic = (UiOperateActivityGroupBuyBuyLogic)UiLogic;
            UIEventListener.Get(btn_ok).onClick = ClickOK;
			UIEventListener.Get(btn_close).onClick = ClickClose;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventRecieveGroupBuyBuyResultNotify += RecieveBuyResult;
            InitUi();
        }

        private void InitUi()
        {
            if (mlogic.mBuyInfo != null)
            {
                int tLimitCount = 0;
                // A value of -1 in nSelfTopBuyCount or nLeftGoodsNum means that side is not
                // limited, and both at -1 gives 999. Example: a cap of 5 with 2 already bought and
                // a stock of 10 gives min(3, 10) = 3.
                if (mlogic.mBuyInfo.nSelfTopBuyCount == -1 && mlogic.mBuyInfo.nLeftGoodsNum == -1)
                {
                    tLimitCount = 999;
                }
                else if (mlogic.mBuyInfo.nSelfTopBuyCount != -1 && mlogic.mBuyInfo.nLeftGoodsNum == -1)
                {
                    tLimitCount = mlogic.mBuyInfo.nSelfTopBuyCount - mlogic.mBuyInfo.nSelfHadBounghCount;
                }
                else if (mlogic.mBuyInfo.nSelfTopBuyCount == -1 && mlogic.mBuyInfo.nLeftGoodsNum != -1)
                {
                    tLimitCount = mlogic.mBuyInfo.nLeftGoodsNum;
                }
                else
                {
                    tLimitCount = Mathf.Min(mlogic.mBuyInfo.nSelfTopBuyCount - mlogic.mBuyInfo.nSelfHadBounghCount, mlogic.mBuyInfo.nLeftGoodsNum);
                }
                // A negative result, such as when more was bought than the cap allows, becomes 0.
                tLimitCount = Mathf.Max(tLimitCount, 0);
                mLimitCount = tLimitCount;
                SetLabelText(canBuyCountLable, tLimitCount.ToString());

                if (ShopItemName != null)
                {
                    int tTextId = 0;
                    if(int.TryParse(mlogic.mBuyInfo.nShopItemName, out tTextId))
                    {
                        // A text id with no TxtData entry leaves the label as it was.
                        if (AData<TxtData>.Dict.ContainsKey(tTextId))
                        {
                            ShopItemName.text = AData<TxtData>.Dict[tTextId].Txt;
                        }
                    }
                    else
                    {
                        ShopItemName.text = mlogic.mBuyInfo.nShopItemName;
                    }
                }
                // The price is shown only when the currency id has an ItemBaseData entry, and the
                // icon comes from that entry.
                if(AData<ItemBaseData>.Dict.ContainsKey(mlogic.mBuyInfo.nCurrencyId))
                {
                    SetIcon(PriceIcon, AData<ItemBaseData>.Dict[mlogic.mBuyInfo.nCurrencyId].icon);
                    SetLabelText(PriceLable, ToolsForUI.GetOverCount(mlogic.mBuyInfo.nNowPrice));
                }
                if (m_aValueSetter != null)
                {
                    m_aValueSetter.EventValueChanged = OnValueChanged;
                    // The third argument is kept at least 1 even when the limit is 0. In that case
                    // ClickOK rejects the value and shows the upper-edge notice.
                    m_aValueSetter.Init(1, 1, Mathf.Max(tLimitCount, 1), true, OnValueEdge);
                }

                SetShopItem(mlogic.mBuyInfo.nShopItemIconId, mlogic.mBuyInfo.nQuality, mlogic.mBuyInfo.nCurSale);
            }
        }

        private void ClickOK(GameObject go)
        {
            if (m_aValueSetter != null && mlogic.mBuyInfo != null)
            {
                if (m_aValueSetter.Value > mLimitCount)
                {
                    OnValueEdge(true);
                    return;
                }
                E_CoinType tCoinType = CTools.GetCurrencyType(mlogic.mBuyInfo.nCurrencyId);
                // Example: a price of 30 and a quantity of 4 cost 120. If the player holds less,
                // the exchange or recharge flow opens with that amount and no request is sent.
                int tTotalCost = mlogic.mBuyInfo.nNowPrice * m_aValueSetter.Value;
                int tHaveCount = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(tCoinType, true);
                if (tHaveCount<tTotalCost)
                {
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(tCoinType, tTotalCost, false);
                    return;
                }
                CReqGroupBuy1763 tPacket = new CReqGroupBuy1763();
                tPacket.id = mlogic.mBuyInfo.GroupBuyId;
                tPacket.num = m_aValueSetter.Value;
                ATPackage.Instance.SendToServer(tPacket, CGameMaster.Instance.NetGame);
            }
        }

        private void ClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        private void OnValueEdge(bool bIsUpper)
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(bIsUpper ? 90094289 : 90094288, 0);
        }

        private void OnValueChanged(int nValue)
        {
            // Keeps the price label in step with the chosen quantity, as price times count.
            SetLabelText(PriceLable, ToolsForUI.GetOverCount(mlogic.mBuyInfo.nNowPrice * nValue));
        }

        private void SetShopItem(string _path, int _quality, int _salevalue)
        {
            int tSourceId = 0;
            // _path is a SourceData id in text form; an id that fails to parse or is unknown
            // leaves the icon as it was.
            if (int.TryParse(_path, out tSourceId) && AData<SourceData>.Dict.ContainsKey(tSourceId))
            {
                SetIcon(ShopItemIcon, AData<SourceData>.Dict[tSourceId].SourcePath);
            }

            // The sale mark and its number show for any value other than 10.
            if (_salevalue != 10)
            {
                ToolsForUI.FastSetActive(ItemOnSaleMarkRoot, true);
                if (ItemOnSaleNumLable != null)
                {
                    ItemOnSaleNumLable.text = _salevalue.ToString();
                }
            }
            else
            {
                ToolsForUI.FastSetActive(ItemOnSaleMarkRoot, false);
            }

            SetQualityIcon(ShopItemQuality, _quality);

            ToolsForUI.AddClickEvent(ShopItemClickObj, ClickShopItem);
        }

        private void ClickShopItem(GameObject go)
        {
            if (mTipLogic != null)
            {
                mTipLogic.Close();
                mTipLogic = null;
            }
            mTipLogic = new UiOperateActivityGroupBuyShopTipLogic();
            mTipLogic.mBuyInfo = mlogic.mBuyInfo;
            mTipLogic.Open();
        }

        private void RecieveBuyResult(int _bSuc ,CLogicOperateActivity.CUpdateGroupInfo _info)
        {
            // Codes 0 and 2 close the dialog. Code 1 applies the updated info to mBuyInfo and
            // redraws, which recomputes the limit. Any other code is ignored.
            if (_bSuc == 0)
            {
                UiLogic.Close();
            }
            else if (_bSuc == 1)
            {
                mlogic.mBuyInfo.UpdateInfo(_info);
                InitUi();
            }
            else if (_bSuc == 2)
            {
                UiLogic.Close();
            }
        }
    }
}
