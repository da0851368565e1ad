/*
 * Shows one auction listing tile and runs its countdown. SetData stores the record id as guid and
 * fills the icon, the quality-coloured truncated name, the current price and the already-bid
 * marker. It also turns the record's end time into remaining seconds. Each frame Update counts
 * down, and when the whole second changes it redraws the timer and reports the second through
 * OnTimeCountdownEvt. At 15 seconds, and at every second after expiry, it asks the owner to
 * refresh this guid through OnRequestRefreshEvt twice: once immediately and once 0.3 s later.
 * Clicks report guid and the tile through OnClickEvt.
 */
using UnityEngine;
using LiteExtra;
using System;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    internal class UiAuctionItemPanel : UiItemCommonPanelBase
    {
        [Header("拍卖商品Item")]
        public UiCommonSmallItemPanel auctionItemScript;
        [HideInInspector]
        public string guid;


        [Header("商品名字")]
        [Space(5)]
        public UILabel auctionItemName;

        [Header("倒计时")]
        [Space(5)]
        public UILabel countdownTime;

        [Header("当前价格")]
        [Space(5)]
        public UILabel currentPrice;

        [Header("已出价")]
        [Space(5)]
        public UILabel hasAuctioned;

        public GameObject clickButton;

        public UIToggle selectedToggle;

        public UnityEngine.Events.UnityAction<string, UiAuctionItemPanel> OnClickEvt;
        public UnityEngine.Events.UnityAction<string> OnRequestRefreshEvt;

        public UnityEngine.Events.UnityAction<int> OnTimeCountdownEvt;

        public void SetData(message.AuctionItemInfo auctionItem)
        {
            // A null record returns early, so guid and the running countdown keep their previous
            // values.
            if (auctionItem == null)
            {
                return;
            }

            guid = auctionItem.id;

            RENLABEX.Data.ItemBaseData itemData = null;
            // When the item id is unknown, icon, name, price and marker are skipped, but guid and
            // the countdown are still set.
            if (AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(auctionItem.itemId, out itemData))
            {
                // The inner item panel gets the same logic before SetData, so its own handling
                // uses this window's logic.
                auctionItemScript.UiLogic = this.UiLogic;

                auctionItemScript.SetData(itemData);

                if (auctionItemName != null)
                {
                    // The raw name is shortened to 6 characters with an ellipsis before the
                    // quality colour is applied.
                    string normalItemName = ToolsForUI.GetTxtByWordMaxNum(itemData.name, 6, "…", true);
                    auctionItemName.text = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(itemData.quality, normalItemName);
                }

                if (currentPrice != null)
                {
                    currentPrice.text = auctionItem.currPrice.ToString();
                }

                // 已出价
                if (hasAuctioned != null)
                {
                    // The marker shows only when isMaxOutPrice is true; its text is set either
                    // way.
                    hasAuctioned.gameObject.SetActive(auctionItem.isMaxOutPrice);
                    hasAuctioned.text = CTools.GetTextByStrID(90095684);
                }
            }

            // Dividing by 1000f turns the millisecond gap into seconds; for example, an end 90,500
            // ms after the current server time gives 90.5.
            m_countdownTime = (auctionItem.endTime - RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS) / 1000f;

            if (clickButton != null)
            {
                // Plain assignment replaces any earlier handler on the button, so repeated SetData
                // calls do not stack clicks.
                UIEventListener.Get(clickButton.gameObject).onClick = OnClickItem;
            }
        }

        public void AddClickEvent(RENLABEX.Game.CMoudlePlay iMoudlePlay, BomberUiLogicBase iLogic)
        {
            if (auctionItemScript != null)
            {
                auctionItemScript.AddClickEvent(iMoudlePlay, iLogic, null, false);
            }
        }

        public override void Release()
        {
            if (auctionItemScript != null)
            {
                auctionItemScript.Release();
            }

            // The delayed refresh lambda null-checks OnRequestRefreshEvt, so clearing it here also
            // makes any late firing do nothing.
            OnTimeCountdownEvt = null;
            OnRequestRefreshEvt = null;

            if (clickButton != null)
            {
                UIEventListener.Get(clickButton.gameObject).onClick -= OnClickItem;
            }

            // Stops every TimeCallBack registered with this tile as owner, including a pending 0.3
            // s refresh.
            TimeCallBack.StopAllSelf(this);

            base.Release();
        }

        public void OnClickItem(GameObject gameObject)
        {
            if (OnClickEvt != null)
            {
                OnClickEvt(guid, this);
            }
        }

        /// <summary>
        /// time caches the last whole second handled, so redraws and callbacks happen once per
        /// second rather than every frame.
        /// </summary>
        int time = int.MaxValue;
        float m_countdownTime = float.MaxValue;
        void Update()
        {
            // The decrement comes before the active check, so the countdown keeps advancing with
            // frame time.
            m_countdownTime -= Time.deltaTime;
            if (gameObject.activeInHierarchy)
            {
                // The cast truncates toward zero, so 0.7 and -0.5 both give 0; the value reads 0
                // for about two seconds before it becomes -1.
                if ((int)m_countdownTime != time)
                {
                    time = (int)m_countdownTime;

                    if (countdownTime != null)
                    {
                        // The display is clamped at 0 after expiry, and any value under 30,
                        // including 0, is coloured red.
                        string timeStr = CTools.Get00_00TimeFormatBySeconds(Math.Max(time, 0));
                        if (time < 30)
                        {
                            timeStr = ToolsForUI.AddColorCode(Color.red, timeStr);
                        }
                        countdownTime.text = timeStr;
                    }

                    // Fires at 15 and again at each new negative second (-1, -2 and so on); each
                    // time, the owner is asked at once and once more 0.3 s later.
                    if (time < 0 || time == 15)
                    {
                        if (OnRequestRefreshEvt != null)
                        {
                            OnRequestRefreshEvt(guid);
                        }

                        TimeCallBack.BeginForNormalCallBack(this, 0.3f, (obj) => {
                            if (OnRequestRefreshEvt != null)
                            {
                                OnRequestRefreshEvt(guid);
                            }
                        }, TimeCallBack.E_Style.E_Style_Once);
                    }

                    if (OnTimeCountdownEvt != null)
                    {
                        // The listener receives the unclamped value, which can be negative.
                        OnTimeCountdownEvt(time);
                    }
                }
            }
        }
    }
}
