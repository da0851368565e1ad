/*
 * Shows one periodic gift package in an operate-activity window and lets the player buy it or
 * claim its rewards. SetData looks up the package's configured prices and award descriptions by ID
 * in the activity logic. It stores the ID, day index and claim count, then calls
 * SetPrevityGiftState, which uses a state code to decide which widgets are visible and which click
 * handler is bound. The buy path checks a gold balance, asks for confirmation and sends a purchase
 * message, while the claim path sends a reward message directly. Both messages reuse the ID and
 * index saved by the last SetData, so SetData must run before either button is clicked.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using LiteCommon;
using System.Collections.Generic;
using RENLABEX.Net;
using message;
using ProtoBuf;
using LiteNet;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.UI {
	public class UiPeriodicityGiftPanel : NGUIPanelBase {
        /// <summary>
        /// Resolved through the game master on each access; no reference is kept in the panel.
        /// </summary>
        CLogicOperateActivity LogicOperate { get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity; } }
        
        /// <summary>
        /// Package configuration found by SetData. SetPrevityGiftState and OnClickPreBuy read its
        /// price lists, so it must be set before either runs; it is null after Release or after a
        /// failed lookup.
        /// </summary>
        CLogicOperateActivity.CPeriodicityTargetInfo targetData;
        [SerializeField]
        [Header("宣传图")]
        UITexture AdvTexture;

        [SerializeField]
        [Header("物品table")]
        UITable ItemTable;   

        [SerializeField]
        [Header("购买状态显示根节点")]
        GameObject BuyNumRoot;

        [SerializeField]
        [Header("原价数量")]
        UILabel OriginNum;

        [SerializeField]
        [Header("原价货币图片")]
        RenlabexUISprite m_OriginSprite;

        [SerializeField]
        [Header("现价数量")]
        UILabel CurNum;

        [SerializeField]
        [Header("现价货币图片")]
        RenlabexUISprite m_CurSprite;

        [SerializeField]
        [Header("购买")]
        GameObject BuyBtn;

        [SerializeField]
        [Header("领取次数label")]
        UILabel GetCountLabel;

        [SerializeField]
        [Header("领取")]
        GameObject GetBtn;

        [SerializeField]
        [Header("今日已领取")]
        GameObject DoneObj;

        [SerializeField]
        [Header("全部领取完")]
        GameObject AllGetObj;

        [SerializeField]
        [Header("未开启提示")]
        UILabel NotOpenTip;

        [SerializeField]
        [Header("购买得到次数")]
        UILabel m_labGetCountTip;

        /// <summary>
        /// Body text for the buy confirmation dialog, built from the present price and its currency
        /// name in SetPrevityGiftState; it stays empty if no present price was filled in.
        /// </summary>
        string str_BuyLab = string.Empty;

        /// <summary>
        /// Item panels created in SetData, one per gift good, and destroyed together in Release.
        /// </summary>
        List<UiSevenDayGiftItemPanel> lt_Item;
        int Getcount = 0; //商品购买获得次数
        int nBuyPrice;//购买价格
        /// <summary>
        /// Package ID and day index from the last SetData; both are sent unchanged in the buy and
        /// claim messages.
        /// </summary>
        int nID;
        int nIndex;
        
        public UiPeriodicityGiftPanel()
            : base()
        {
        
        }

        /// <summary>
        /// Destroys the item panels through UiLogic and resets the looked-up data, the dialog text
        /// and the count before the base release runs.
        /// </summary>
        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref lt_Item, UiLogic);
            targetData = null;
            str_BuyLab = string.Empty;
            Getcount = 0;
            base.Release();
        }

        /// <summary>
        /// Fills the panel for one package. If the ID is not in dic_Periodicitys, TryGetValue
        /// leaves targetData null, only an error is logged, and nothing on screen changes.
        /// </summary>
        public void SetData(CLogicOperateActivity.CTargetGiftInfo _info,int index)
        {

            targetData = null;
            if (LogicOperate.dic_Periodicitys.TryGetValue(_info.nID, out targetData))
            {
                // Reads the present price only when the present-price list has an entry. nBuyPrice
                // is not read anywhere else in this class.
                if (targetData.lt_present_price != null && targetData.lt_present_price.Count > 0)
                {
                    nBuyPrice = targetData.lt_present_price[0].nValue;
                }
                // Saved before SetPrevityGiftState runs, because the click handlers it binds read
                // these fields later.
                nID = _info.nID;
                nIndex = index;
                Getcount = _info.CanGetCount;

                // Must follow the lookup above, since the state method reads targetData's price
                // lists.
                SetPrevityGiftState(_info.nState, _info.nGetLeftDays);

                int picid = 0;
                // A numeric background string is treated as a local texture ID and anything else
                // as a download address. For example, "5012" loads texture 5012, while a URL fails
                // to parse, leaves picid at 0 and is downloaded; "0" also falls through to the
                // download branch.
                int.TryParse(_info.bgUrl,out picid);
               
                if (picid != 0)
                {
                    SetTexture(AdvTexture, picid, false);
                }
                else
                {
                    DownLoadTheTexture(AdvTexture, _info.bgUrl, false);
                }

                if (m_labGetCountTip != null)
                {
                    m_labGetCountTip.text = CTools.GetTextByStrID(90178040, Getcount);
                }

                // Given to AddPanelList to fill each item panel by its index. The index selects
                // both the gift good and the matching award description, and if the description
                // array is missing or shorter than the goods list, the unmatched entries get 0.
                RENLABEX.Ui.NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiSevenDayGiftItemPanel> d = delegate(UiSevenDayGiftItemPanel _panel, int _index)
                {
                    if (_panel != null)
                    {
                        ItemNeed _item = _info.lt_GiftGoods[_index];
                        int _giftDes = 0;
                        if (targetData.arrGiftAwardDesId != null && targetData.arrGiftAwardDesId.Length > _index)
                        {
                            _giftDes = targetData.arrGiftAwardDesId[_index];
                        }
                        _panel.SetData(_item.nItemDataID, _item.nNumber,_giftDes);
                    }
                };

                // Creates one item panel per gift good from the prefab under the table's transform
                // and keeps them in lt_Item.
                ToolsForUI.AddPanelList(ref lt_Item, UiLogic, _info.lt_GiftGoods.Count, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_GiftModel.prefab",
                    ItemTable.transform, d);

                if (ItemTable != null)
                {
                    // Lays out the item panels after they have been created and filled.
                    ItemTable.Reposition();
                }
            }
            else
            {
                BLog.E(this, "TQR:不存在的礼包id：" + _info.nID);
            }
        }

        /// <summary>
        /// Chooses the visible widgets from a state code. States -1 and 0 show the price row and
        /// buy button, and 1 shows the count label and claim button. State 2 shows the count label
        /// plus DoneObj when the second argument is above zero, else AllGetObj: state 2 with 3
        /// gives DoneObj, with 0 gives AllGetObj. Any other code hides them all.
        /// </summary>
        public void SetPrevityGiftState(int _state, int _lefttimes)
		{
            CTools.SetActive(NotOpenTip.gameObject, false);
           
            CTools.SetActive(BuyNumRoot, _state == -1 || _state == 0);
            CTools.SetActive(BuyBtn, _state == 0 || _state == -1);

            CTools.SetActive(GetCountLabel.gameObject, _state == 1 || _state == 2);
            CTools.SetActive(GetBtn, _state == 1);
            CTools.SetActive(DoneObj, _state == 2 && _lefttimes > 0);
            CTools.SetActive(AllGetObj, _state == 2 && !(_lefttimes > 0));

            // States -1 and 0 run identical steps. When a price's item ID is missing from the item
            // table, the method returns early and skips the buy button binding. A missing
            // original-price item also leaves the present price and str_BuyLab unset.
            if (_state == -1)
            {
                if (targetData.lt_original_price != null && targetData.lt_original_price.Count > 0)
                {
                    ItemBaseData _data = null;
                    AData<ItemBaseData>.Dict.TryGetValue(targetData.lt_original_price[0].nID, out _data);
                    if (_data == null)
                    {
                        return;
                    }
                    SetIcon(m_OriginSprite, _data.icon, null);

                    if (OriginNum != null)
                    {
                        OriginNum.text = targetData.lt_original_price[0].nValue.ToString();
                    }
                }

                if (targetData.lt_present_price != null && targetData.lt_present_price.Count > 0)
                {
                    ItemBaseData _data = null;
                    AData<ItemBaseData>.Dict.TryGetValue(targetData.lt_present_price[0].nID, out _data);
                    if (_data == null)
                    {
                        return;
                    }
                    // The dialog text is only filled here, so it exists only when a present price
                    // with known item data was found.
                    str_BuyLab = CTools.GetTextByStrID(90177992, targetData.lt_present_price[0].nValue, _data.name);
                    SetIcon(m_CurSprite, _data.icon, null);

                    if (CurNum != null)
                    {
                        CurNum.text = targetData.lt_present_price[0].nValue.ToString();
                    }
                }

                ToolsForUI.AddClickEvent(BuyBtn, OnClickPreBuy);
            }
            else if (_state == 0)
            {
                if (targetData.lt_original_price != null && targetData.lt_original_price.Count > 0)
                {
                    ItemBaseData _data = null;
                    AData<ItemBaseData>.Dict.TryGetValue(targetData.lt_original_price[0].nID, out _data);
                    if (_data == null)
                    {
                        return;
                    }
                    SetIcon(m_OriginSprite, _data.icon, null);

                    if (OriginNum != null)
                    {
                        OriginNum.text = targetData.lt_original_price[0].nValue.ToString();
                    }
                }

                if (targetData.lt_present_price != null && targetData.lt_present_price.Count > 0)
                {
                    ItemBaseData _data = null;
                    AData<ItemBaseData>.Dict.TryGetValue(targetData.lt_present_price[0].nID, out _data);
                    if (_data == null)
                    {
                        return;
                    }
                    str_BuyLab = CTools.GetTextByStrID(90177992, targetData.lt_present_price[0].nValue, _data.name);
                    SetIcon(m_CurSprite, _data.icon, null);

                    if (CurNum != null)
                    {
                        CurNum.text = targetData.lt_present_price[0].nValue.ToString();
                    }
                }

                ToolsForUI.AddClickEvent(BuyBtn, OnClickPreBuy);

            }
            else if (_state == 1)
            {
                // The claim button is bound only in state 1, the only state in which it is
                // visible.
                ToolsForUI.AddClickEvent(GetBtn, OnClickGet);

                if (GetCountLabel != null) {
                    GetCountLabel.text = CTools.GetTextByStrID(90300165, _lefttimes);
                }
            }
            else if (_state == 2)
            {
                // State 2 shows the remaining count without binding any button.
                if (GetCountLabel != null)
                {
                    GetCountLabel.text = CTools.GetTextByStrID(90300165, _lefttimes);
                }
            }
		}




        /// <summary>
        /// 点击立即预购
        /// </summary>
        /// <param name="go"></param>
        private void OnClickPreBuy(GameObject go)
        {
            // Does nothing without a present price. Only a gold price is checked against the
            // balance here. For example, a cost of 300 with 250 held shows a notice and opens
            // exchange or recharge for 300 without a dialog, while 300 held goes on to the
            // confirmation. Other currencies go straight to the dialog.
            if (targetData.lt_present_price != null && targetData.lt_present_price.Count > 0)
            {
                int _costnum = targetData.lt_present_price[0].nValue;

                if (targetData.lt_present_price[0].nID == CTools.GetCurrencyId(E_CoinType.Gold))
                {
                    int _hasGoldNum_out = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(targetData.lt_present_price[0].nID, true);

                    if (_hasGoldNum_out < _costnum)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90090252, 0);
                        CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _costnum, false);
                        return;
                    }
                }

                // Runs only when the right-hand button of the confirmation dialog is pressed,
                // because the left button has no callback. It sends the day index and package ID
                // from the last SetData.
                UiMessageBoxLogic.DelegateBtnCallBack _rightCallBack = delegate()
                {
                    CBuySevenGoalGiftPackageMsg1389 _msg = new CBuySevenGoalGiftPackageMsg1389();
                    _msg.day = nIndex;
                    _msg.id = nID;
                    _msg.goalsType = 1; //大于30快照

                    ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
                };

                UiMessageBoxLogic _box = new UiMessageBoxLogic();
                // The dialog body is str_BuyLab as built by SetPrevityGiftState for the current
                // price.
                _box.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096008), str_BuyLab,
                    CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046),
                    null, _rightCallBack);
            }
        }

        /// <summary>
        /// Sends the claim request with the saved index and ID; nothing on the panel changes here.
        /// </summary>
        private void OnClickGet(GameObject go)
        {
            CTakeSvenGoalAwardMsg1387 _msg = new CTakeSvenGoalAwardMsg1387();
            _msg.day = nIndex;
            _msg.type = 0;
            _msg.id = nID;
            _msg.goalsType = 1; //大于30快照
           
            ATPackage.Instance.SendToServer(_msg, CGameMaster.Instance.NetGame);
        }
	}
}
