/*
 * Builds a scrolling list of group-buy shop entries for an operations-activity window. At Init the
 * panel subscribes to the group-list notification and then sends the list request, so the reply
 * lands in RefreshUI, which creates one row per entry from a prefab and passes each row its entry
 * and a buy callback. Each row draws its prices, discount, tier progress and purchase limits, and
 * redraws itself when a buy result for its own group arrives. A buy click goes back to the panel,
 * which keeps at most one buy dialog open, while a click on the item image opens a tip dialog
 * owned by the row. The panel also runs a countdown in Update and handles claiming the daily
 * reward. Every event handler is removed before it is added, and Release or RestThePanel removes
 * them again and closes any open dialogs.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX;
using message;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{
#region UiOperateActivityGroupBuyListItemPanel
    /// <summary>
    /// One row of the group-buy list; it stays subscribed to buy-result notifications from its
    /// first SetData until Release.
    /// </summary>
    public class UiOperateActivityGroupBuyListItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("商品可点击组件")]
        GameObject ShopItemClickObj;
        [SerializeField, Header("商品icon")]
        UISprite ShopItemIcon;
        [SerializeField, Header("商品品质icon")]
        RenlabexUISprite ShopItemQuality;
        [SerializeField, Header("打折标志")]
        GameObject ItemOnSaleMarkRoot;
        [SerializeField, Header("打折折率lable")]
        UILabel ItemOnSaleNumLable;
        [SerializeField, Header("商品名字lable")]
        UILabel ShopItemName;
        [SerializeField, Header("购买限制描述lable")]
        UILabel BuyLimitLabel;

        [SerializeField, Header("原价-货币icon")]
        RenlabexUISprite OldCurrencyIcon;
        [SerializeField, Header("原价-价格lable")]
        UILabel OldPriceLable;
        [SerializeField, Header("原价-打折标志")]
        GameObject OldPriceSaleMark;

        [SerializeField, Header("现价-根节点")]
        GameObject NowPriceRoot;
        [SerializeField, Header("现价-货币icon")]
        RenlabexUISprite NowCurrencyIcon;
        [SerializeField, Header("现价-价格lable")]
        UILabel NowPriceLable;

        [SerializeField, Header("折扣率进度条")]
        UISlider SaleProgressSprite;
        [SerializeField, Header("折扣率lable")]
        UILabel SaleDesLable;

        [SerializeField, Header("参团按钮")]
        GameObject GotoBtn;
        [SerializeField, Header("已达上限")]
        GameObject ReachTopBuy;

        [SerializeField, Header("已到上限的按钮状态")]
        GameObject FinishedObj;

        /// <summary>
        /// Callback supplied by the owning panel; ClickGoto invokes it with mListInfo.
        /// </summary>
        Action<CLogicOperateActivity.CSingleGroupInfo> EventClickBuy;

        /// <summary>
        /// Entry currently shown; RecieveBuyResult compares incoming results with its GroupBuyId
        /// and updates this object in place before redrawing.
        /// </summary>
        CLogicOperateActivity.CSingleGroupInfo mListInfo;

        /// <summary>
        /// Tip dialog opened from the item image, kept so it can be closed before a new one opens
        /// or when the row is released.
        /// </summary>
        UiOperateActivityGroupBuyShopTipLogic mTipLogic;

        public UiOperateActivityGroupBuyListItemPanel()
            : base()
        {
        }

        public override void Release()
        {
            // Clearing the entry and unsubscribing means a released row ignores any buy results
            // that arrive later.
            mListInfo = null;
            if (null != mTipLogic)
            {
                mTipLogic.Close();
                mTipLogic = null;
            }
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventRecieveGroupBuyBuyResultNotify -= RecieveBuyResult;
            base.Release();
        }

        /// <summary>
        /// Redraws every field from _info and may be called again on the same row, as
        /// RecieveBuyResult does; with a null _info only the subscription and the join-button click
        /// are set up.
        /// </summary>
        public void SetData(CLogicOperateActivity.CSingleGroupInfo _info,Action<CLogicOperateActivity.CSingleGroupInfo> _ClickEvent)
        {
            mListInfo = _info;
            EventClickBuy = _ClickEvent;

            // Removing before adding leaves a single subscription however many times SetData runs.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventRecieveGroupBuyBuyResultNotify -= RecieveBuyResult;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventRecieveGroupBuyBuyResultNotify += RecieveBuyResult;

            if (_info != null)
            {
                ItemBaseData oldCurrencyData = null;
                // If the currency id is not in the item table, neither the old-price nor the
                // current-price currency icon is changed.
                if (AData<ItemBaseData>.Dict.ContainsKey(_info.nCurrencyId))
                {
                    oldCurrencyData = AData<ItemBaseData>.Dict[_info.nCurrencyId];
                }
                if (null != oldCurrencyData)
                {
                    SetIcon(OldCurrencyIcon, oldCurrencyData.icon);
                }
                if (null != OldPriceLable)
                {
                    OldPriceLable.text = ToolsForUI.GetOverCount(_info.nOldPrice);
                }

                // A non-zero nCurSale means the entry is discounted, so the sale mark on the old
                // price and the current-price row are shown; zero hides both.
                int saleValue = _info.nCurSale;
                if (saleValue != 0)
                {
                    ToolsForUI.FastSetActive(OldPriceSaleMark, true);
                    ToolsForUI.FastSetActive(NowPriceRoot, true);
                    if (null != oldCurrencyData)
                    {
                        SetIcon(NowCurrencyIcon, oldCurrencyData.icon);
                    }
                    if (null != NowPriceLable)
                    {
                        NowPriceLable.text = ToolsForUI.GetOverCount(_info.nNowPrice);
                    }
                }
                else
                {
                    ToolsForUI.FastSetActive(NowPriceRoot, false);
                    ToolsForUI.FastSetActive(OldPriceSaleMark, false);
                }

                if (null != ShopItemName)
                {
                    int textInt = 0;
                    // A numeric name is looked up as a text-table id and any other string is shown
                    // as is; a numeric id with no table entry leaves the label unchanged.
                    if (Int32.TryParse(_info.nShopItemName, out textInt))
                    {
                        if (AData<TxtData>.Dict.ContainsKey(textInt))
                        {
                            ShopItemName.text = AData<TxtData>.Dict[textInt].Txt;
                        }
                    }
                    else
                    {
                        ShopItemName.text = _info.nShopItemName;
                    }
                }

                SetShopItem(_info.nShopItemIconId, _info.nQuality, saleValue);

                if (null != SaleDesLable)
                {
                    // When nNextBuyNum is 0 a fixed text is shown; otherwise the text is formatted
                    // with the count still needed and the next sale value.
                    if (_info.nNextBuyNum == 0)
                    {
                        SaleDesLable.text = CTools.GetTextByStrID(90162718);
                    }
                    else
                    {
                        SaleDesLable.text = CTools.GetTextByStrID(90162701, _info.nNextBuyNum, _info.nNextSale);
                    }
                }
                if (null != SaleProgressSprite)
                {
                    // Fraction of the way to the next discount tier, e.g. 30 bought with 20 more
                    // needed gives 30 / 50 = 0.6. When nNextBuyNum is 0 and something has been
                    // bought the bar is full. When both counts are 0 the bar is empty.
                    float progressTotal = _info.nHadBounghtAllNum + (float)_info.nNextBuyNum;
                    SaleProgressSprite.value = progressTotal != 0 ? _info.nHadBounghtAllNum * 1.0f / progressTotal : 0f;
                }

                //购买限制
                bool isReachUpper = false;
                string limitStr = string.Empty;
                // A value of -1 means that limit does not apply. With a personal cap of 5 and 3
                // bought, the text receives 2 and 5, and the cap is reached once bought is at
                // least 5; stock alone is reached at 0 left; with both limits either one reaching
                // its end counts; with neither the row never reaches the limit.
                if (_info.nSelfTopBuyCount == -1 && _info.nLeftGoodsNum == -1)
                {
                    limitStr = CTools.GetTextByStrID(90162699);
                }
                else if (_info.nSelfTopBuyCount != -1 && _info.nLeftGoodsNum == -1)
                {
                    limitStr = CTools.GetTextByStrID(90162697, _info.nSelfTopBuyCount - _info.nSelfHadBounghCount, _info.nSelfTopBuyCount);
                    isReachUpper = (_info.nSelfHadBounghCount >= _info.nSelfTopBuyCount);
                }
                else if (_info.nSelfTopBuyCount == -1 && _info.nLeftGoodsNum != -1)
                {
                    limitStr = CTools.GetTextByStrID(90162698, _info.nLeftGoodsNum);
                    isReachUpper = (_info.nLeftGoodsNum == 0);
                }
                else
                {
                    limitStr = CTools.GetTextByStrID(90162700,
                        _info.nSelfTopBuyCount - _info.nSelfHadBounghCount, _info.nSelfTopBuyCount, _info.nLeftGoodsNum);
                    isReachUpper = (_info.nSelfHadBounghCount >= _info.nSelfTopBuyCount || _info.nLeftGoodsNum == 0);
                }
                if (null != BuyLimitLabel)
                {
                    BuyLimitLabel.text = limitStr;
                }
                // The join button and the limit-reached marker are always shown as opposites.
                ToolsForUI.FastSetActive(GotoBtn, !isReachUpper);
                ToolsForUI.FastSetActive(ReachTopBuy, isReachUpper);
            }
            
            // Registered outside the null check, so the button is wired even for a null entry;
            // OnClickBuy in the panel ignores a null entry.
            ToolsForUI.AddClickEvent(GotoBtn, ClickGoto);
        }

        void ClickGoto(GameObject go)
        {
            if (EventClickBuy != null)
            {
                EventClickBuy(mListInfo);
            }
        }

        void RecieveBuyResult(int _bSuc, CLogicOperateActivity.CUpdateGroupInfo _info)
        {
            // Matching by group id lets every row hear the same notification while only the row
            // for that group reacts; a result code of 2 leaves the row as it is.
            if (_info != null && mListInfo != null && _info.GroupId == mListInfo.GroupBuyId)//是同一团
            {
                if (2 != _bSuc)//有购买结果才设置
                {
                    mListInfo.UpdateInfo(_info);
                    SetData(mListInfo, EventClickBuy);
                }
            }
        }

        /// <summary>
        /// The icon id string is parsed as a resource-table id; a non-numeric or unknown id leaves
        /// the icon unchanged. The discount badge shows the raw sale value as text.
        /// </summary>
        void SetShopItem(string _path, int _quality, int _salevalue)
        {
            int pathInt = 0;
            if (Int32.TryParse(_path, out pathInt))
            {
                if (AData<SourceData>.Dict.ContainsKey(pathInt))
                {
                    SetIcon(ShopItemIcon, AData<SourceData>.Dict[pathInt].SourcePath);
                }
            }

            if (_salevalue != 0)
            {
                ToolsForUI.FastSetActive(ItemOnSaleMarkRoot, true);
                if (null != ItemOnSaleNumLable)
                {
                    ItemOnSaleNumLable.text = _salevalue.ToString();
                }
            }
            else
            {
                ToolsForUI.FastSetActive(ItemOnSaleMarkRoot, false);
            }
            
            SetQualityIcon(ShopItemQuality, _quality);

            // Re-registered on each SetData call.
            ToolsForUI.AddClickEvent(ShopItemClickObj, ClickShopItem);
        }

        void ClickShopItem(GameObject go)
        {
            // Closing the previous tip first keeps at most one tip per row.
            if (null != mTipLogic)
            {
                mTipLogic.Close();
                mTipLogic = null;
            }
            mTipLogic = new UiOperateActivityGroupBuyShopTipLogic();
            mTipLogic.mBuyInfo = mListInfo;
            mTipLogic.Open();
        }
    }
#endregion

    //组合购买
    public class UiOperateActivityGroupBuyPanel : UiOperaActivityPanelBase
    {
        /// <summary>
        /// Instantiated once per group entry by RefreshUI under ListTable.
        /// </summary>
        const string KPrefabPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/OperateWindow_GroupShopListModel.prefab";

        [SerializeField, Header("说明tip按钮")]
        GameObject TipBtn;
        [SerializeField, Header("说明tip节点")]
        GameObject TipDesRoot;
        [SerializeField, Header("左上角标题")]
        UITexture TitlePic;
        [SerializeField, Header("每日奖励显示")]
        GameObject theGetReward_Notice;
        [SerializeField, Header("每日奖励显示——已领取")]
        GameObject theGetReward_Notice_haveGet;
        [SerializeField, Header("左边-模板挂点")]
        UITable ListTable;
        [SerializeField, Header("左边-UIScrollView")]
        UIScrollView ListTableScrollView;
        [SerializeField, Header("倒计时lable")]
        UILabel CountDownTimeLabel;
        [SerializeField, Header("描述lable")]
        UILabel DesLabel;

        UiOperateActivityLogic mLogic;
        /// <summary>
        /// Row panels created by RefreshUI and cleared through ToolsForUI with mLogic.
        /// </summary>
        List<UiOperateActivityGroupBuyListItemPanel> ltItem;
        /// <summary>
        /// Last list received; SetupItem indexes into it, so it must be assigned before rows are
        /// built.
        /// </summary>
        List<CLogicOperateActivity.CSingleGroupInfo> m_ltGroupInfo;

        /// <summary>
        /// The single buy dialog; OnClickBuy closes it before opening a new one.
        /// </summary>
        UiOperateActivityGroupBuyBuyLogic mBuyLogic;

        /// <summary>
        /// Fixed at Init as server time plus the activity's remaining time; only aNow moves after
        /// that.
        /// </summary>
        DateTime aEnd;
        DateTime aNow;
        /// <summary>
        /// Frame time accumulated in seconds; when it reaches 1, Update subtracts 1 and recomputes,
        /// so the label refreshes about once per second and leftover time carries into the next
        /// second.
        /// </summary>
        float fCountingDown;
        /// <summary>
        /// Written through ref by GetTheTimeLeftBetweenTwoPoint; once true, Update stops counting.
        /// </summary>
        bool bActivityEnd;

        CLogicOperateActivity LogicOpreateActivity
        {
            get 
            {
                return CGameMaster.Instance.MoudlePlay.LogicOperateActivity;
            }
        }

        public UiOperateActivityGroupBuyPanel()
            : base()
        {
        }

        public override void Release()
        {
            // RestThePanel already drops the list subscription; the daily-reward handler is
            // removed here as well because it can still be attached while a claim is pending.
            RestThePanel();
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
            base.Release();
        }

        /// <summary>
        /// Leaves the panel empty and unsubscribed; Init subscribes again and requests a fresh
        /// list.
        /// </summary>
        public override void RestThePanel()
        {
            ToolsForUI.ClearPanelList(ref ltItem, mLogic);
            LogicOpreateActivity.EventRecieveGroupBuyListNotify -= RefreshUI;
            m_ltGroupInfo = null;
            if (null != mBuyLogic)
            {
                mBuyLogic.Close();
                mBuyLogic = null;
            }
        }

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (null != ListTableScrollView)
            {
                // One above the window depth so the scrolling list draws over the window;
                // RefreshUI sets it again from mLogic.WindowDepth.
                ListTableScrollView.panel.depth = nDepth + 1;
            }
        }

        public override void Init(UiOperateActivityLogic iLogic, int _TheIndex)
        {
            base.Init(iLogic, _TheIndex);
            this.mLogic = iLogic;

            ToolsForUI.AddClickEvent(theGetReward_Notice, OnClickTheGetDayReward);
            if(null != TipBtn)
            {
                UIEventListener.Get(TipBtn).onPress = PressTipBtn;
            }
            ToolsForUI.FastSetActive(TipDesRoot, false);

            // The subscription is made before the request is sent at the end of Init, so the reply
            // reaches RefreshUI.
            LogicOpreateActivity.EventRecieveGroupBuyListNotify -= RefreshUI;
            LogicOpreateActivity.EventRecieveGroupBuyListNotify += RefreshUI;

            if (theInfo != null)
            {
                //左上角的大海报
                DownLoadTheTexture(TitlePic, theInfo.TheBg_title_Url);

                CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);

                // Both times come from the server clock; adding activityLeftTime to the
                // millisecond timestamp means a value of 90000 puts the end 90 seconds after now.
                aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                aEnd = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS + (long)theInfo.activityLeftTime);

                //活动有没有可能开始就结束了
                string str = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref bActivityEnd);
            }

            if (null != CountDownTimeLabel)
            {
                CountDownTimeLabel.text = string.Empty;
            }
            // If the activity has already ended, the ended text is shown at once; otherwise the
            // label stays empty until the first one-second tick in Update.
            if (bActivityEnd)
            {
                if (null != CountDownTimeLabel)
                {
                    CountDownTimeLabel.text = CTools.GetTextByStrID(90161349);
                }
            }

            // Reset so the first countdown text appears about one second after Init.
            fCountingDown = 0;

            ToolsForUI.ClearPanelList(ref ltItem, mLogic);
            if (null != DesLabel)
            {
                DesLabel.text = CTools.GetTextByStrID(90162702);
            }
            message.CReqNowGroupBuyList1761 req = new message.CReqNowGroupBuyList1761();
            ATPackage.Instance.SendToServer(req, CGameMaster.Instance.NetGame);
        }

        void RefreshUI(List<CLogicOperateActivity.CSingleGroupInfo> _ltGroupInfo)
        {
            // Old rows are always cleared, so a null list leaves the list empty instead of showing
            // stale rows.
            ToolsForUI.ClearPanelList(ref ltItem, mLogic);

            if (_ltGroupInfo != null)
            {
                m_ltGroupInfo = _ltGroupInfo;

                if (null != ListTable)
                {
                    // Creates Count rows from the prefab and calls SetupItem with each row and its
                    // index.
                    ToolsForUI.AddPanelList(ref ltItem, mLogic, _ltGroupInfo.Count, KPrefabPath, ListTable.transform, SetupItem);
                }
            }
            if (null != ListTableScrollView)
            {
                ListTableScrollView.panel.depth = mLogic.WindowDepth + 1;
            }
            if (null != ListTable)
            {
                // Reposition lays out the new rows, and ResetPosition scrolls back to the start.
                ListTable.Reposition();
            }
            if (null != ListTableScrollView)
            {
                ListTableScrollView.ResetPosition();
            }
        }

        void SetupItem(UiOperateActivityGroupBuyListItemPanel _panel, int _index)
        {
            if (null != _panel)
            {
                // UiLogic is assigned before SetData so the row has its owner when it draws.
                _panel.UiLogic = mLogic;
                if (m_ltGroupInfo != null)
                {
                    _panel.SetData(m_ltGroupInfo[_index], OnClickBuy);
                }
            }
        }

        /// <summary>
        /// Opens a buy dialog for the clicked entry; a null entry is ignored and the open dialog
        /// stays.
        /// </summary>
        void OnClickBuy(CLogicOperateActivity.CSingleGroupInfo _info)
        {
            if (_info != null)
            {
                if (null != mBuyLogic)
                {
                    mBuyLogic.Close();
                    mBuyLogic = null;
                }
                mBuyLogic = new UiOperateActivityGroupBuyBuyLogic();
                mBuyLogic.mBuyInfo = _info;
                mBuyLogic.Open();
            }
        }

        void Update()
        {
            //活动一直没有结束就更新倒计时
            if (!bActivityEnd)
            {
                // Once a full second has built up, the remaining time is recalculated from the
                // current server time. The countdown text is shown while time remains, and the
                // ended text replaces it on the tick that finds the activity over.
                if (fCountingDown >= 1)
                {
                    fCountingDown -= 1;
                    aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                    string str = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref bActivityEnd);

                    if (!bActivityEnd)
                    {
                        if (null != CountDownTimeLabel)
                        {
                            CountDownTimeLabel.text = CTools.GetTextByStrID(90190136, str);
                        }
                    }
                    else
                    {
                        if (null != CountDownTimeLabel)
                        {
                            CountDownTimeLabel.text = CTools.GetTextByStrID(90161349);
                        }
                    }
                }
                else
                {
                    fCountingDown += Time.deltaTime;
                }
            }
        }

        void OnClickTheGetDayReward(GameObject go)
        {
            if (theInfo != null)
            {
                // Subscribed before the claim request so the reply is caught; OnRefreshTheItem
                // removes the handler only on a matching success.
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice += OnRefreshTheItem;

                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.CReqOpReward(theInfo.ActivityDataID, 0, 0);
            }
        }

        void OnRefreshTheItem(bool isSuc, int theBigID, int theType, int theSmallID)
        {
            if (theInfo != null)
            {
                // A notice counts only for this activity, type 0, and success; any other notice
                // leaves the handler attached for a later reply. Visibility is then read again
                // from theInfo.isGetTheDaliyReward.
                if ((theInfo.ActivityDataID == theBigID && theType == 0) && isSuc)
                {
                    CommonDesigner.SetObjectVisable(theGetReward_Notice, !theInfo.isGetTheDaliyReward);
                    CommonDesigner.SetObjectVisable(theGetReward_Notice_haveGet, theInfo.isGetTheDaliyReward);
                    CGameMaster.Instance.MoudlePlay.LogicOperateActivity.GetRewardNotice -= OnRefreshTheItem;
                }
            }
        }

        private void PressTipBtn(GameObject go, bool _bPress)
        {
            // The description stays visible only while the tip button is held down.
            ToolsForUI.FastSetActive(TipDesRoot, _bPress);
        }
    }
}
