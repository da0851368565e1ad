/*
 * Runs the festival activity window. ShowUI reads the festival result info from the festival
 * logic, downloads three banner textures from the config row for that activity, starts a
 * one-second countdown, and builds one row panel per item in the result. Row clicks come back
 * through OnClickGet, which may open the clan or recharge screens or reject a click that comes too
 * soon. An accepted click only records the request, and Update sends it once the 2000 ms gap has
 * passed. The buy-or-get result event refreshes the matching rows and restarts that gap.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiActivityFestivalMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("返回按钮")]
        private GameObject CloseBtn;

        [SerializeField]
        [Header("节日宣传图")]
        private UITexture uiFestivalText;

        [SerializeField]
        [Header("节日Title")]
        private UITexture uiTitleTex;

        [SerializeField]
        [Header("节日描述")]
        private UITexture uiDesTex;

        [SerializeField]
        [Header("节日倒计时")]
        private UILabel uiTimeDownLabel;

        [SerializeField]
        [Header("ScrollView")]
        private UIScrollView uiFestivalScrollView;

        [SerializeField]
        [Header("Table")]
        private UITable uiFestivalTable;

        /// <summary>
        /// Set in Init from UiLogic. Init subscribes through it only when the cast succeeds, but
        /// ShowUI and the click handlers use it without a check.
        /// </summary>
        private UiActivityFestivalMainLogic m_iLogic;

        /// <summary>
        /// Snapshot taken in ShowUI. The countdown, the item list and every request use this
        /// activity id and end time until ShowUI runs again.
        /// </summary>
        private ActivityFestivalResultInfo resultInfo;

        /// <summary>
        /// Row panels built by ShowItem, cleared there and in Release, and searched by item id in
        /// RefreshUi.
        /// </summary>
        private List<UiActivityFestivalScrollViewItemPanel> m_ltItemPanel;

        /// <summary>
        /// Minimum gap in milliseconds, compared against CTools.TickCount, between a sent or
        /// successful buy or claim and the next request.
        /// </summary>
        private const int intervalTime = 2000;
        /// <summary>
        /// Set when a buy or claim is sent and again when it succeeds, so the throttle counts from
        /// the later of the two.
        /// </summary>
        private int m_nLasetClickTime;

        /// <summary>
        /// Marks a pending request. OnClickGet sets it, and OnClickBtn clears it after sending, so
        /// each accepted click is sent only once.
        /// </summary>
        private bool m_bClick;

        /// <summary>
        /// curType and curMultiplyItemId hold the arguments of the pending request until Update
        /// sends it.
        /// </summary>
        private int curType;
        private int curMultiplyItemId;

        public override void Init()
        {
            base.Init();
            m_iLogic = this.UiLogic as UiActivityFestivalMainLogic;

            if (m_iLogic != null)
            {
                CLogicActivityFestival iActivityFestivalLogic = m_iLogic.MoudlePlay.LogicActivityFestival;
                // The handler is removed again in Release. Without that, a closed window would
                // keep getting result callbacks.
                iActivityFestivalLogic.EventDelegateActiveDayBuyOrGet +=
                    RefreshUi;
            }

            ToolsForUI.AddClickEvent(CloseBtn, OnClickClose);
        }

        public override void Release()
        {
            if (m_iLogic != null)
            {
                CLogicActivityFestival iActivityFestivalLogic = m_iLogic.MoudlePlay.LogicActivityFestival;

                iActivityFestivalLogic.EventDelegateActiveDayBuyOrGet -=
                    RefreshUi;
            }

            // Stops the looping countdown that ShowUI started.
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearPanelList(ref m_ltItemPanel, m_iLogic);

            m_bClick = false;
            // Resetting the stamp means the throttle does not block the first click after the
            // window is reopened.
            m_nLasetClickTime = 0;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            ShowUI();
        }

        private void ShowUI()
        {
            resultInfo = m_iLogic.MoudlePlay.LogicActivityFestival.CActivityFestivalResultInfo;

            MultipactivedayData data;
            // With no config row for the activity, the banners are skipped, but the countdown and
            // item list are still shown.
            if (LiteExtra.AData<MultipactivedayData>.Dict.TryGetValue(resultInfo.MultipAlyctiveId,
                out data))
            {
                DownLoadTheTexture(uiFestivalText, data.picture_URLpic, false);
                DownLoadTheTexture(uiTitleTex, data.title_URLpic, false);
                DownLoadTheTexture(uiDesTex, data.describe_URLpic, false);
            }

            if (uiTimeDownLabel != null)
            {
                CommonDesigner.SetObjectVisable(uiTimeDownLabel, true);
                // Server time is multiplied by 1000 to match EndSurplusTime. For example,
                // EndSurplusTime 1,000,090,000 and server time 1,000,000 give ct = 90,000.
                int ct = (int)(resultInfo.EndSurplusTime - (CGameMaster.Instance.CurServerTime*1000));
                uiTimeDownLabel.text = CTools.GetTextByStrID(90176555,
                    new object[] { CTools.Get00_00TimeFormat(ct) });
            }

            // Calls RefreshTime every second until the countdown runs out or Release stops it.
            TimeCallBack.BeginForNormalCallBack(this, 1.0f, RefreshTime, TimeCallBack.E_Style.Loop);

            ShowItem();
        }

        /// <summary>
        /// 活动节日商品列表
        /// </summary>
        private void ShowItem()
        {
            if (uiFestivalTable != null)
            {
                // Removes existing rows first, so calling ShowItem again does not duplicate them.
                ToolsForUI.ClearPanelList(ref m_ltItemPanel, m_iLogic);

                if (resultInfo.LtMutiplyItems != null && resultInfo.LtMutiplyItems.Count > 0)
                {
                    List<message.MultiplyItem> itemList = resultInfo.LtMutiplyItems;
                    if (null != itemList)
                    {
                        int itemCount = itemList.Count;
                        ToolsForUI.AddPanelList(ref m_ltItemPanel, m_iLogic, itemCount,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/FestivalEvent_FestivalList.prefab",
                            uiFestivalTable.transform, (item, idx) =>
                            {
                                item.UiLogic = m_iLogic;
                                item.Init();

                                // Each row gets the item id at its own index and reports clicks to
                                // OnClickGet.
                                item.SetData(itemList[idx].multiplyItemId, OnClickGet);
                            });
                    }
                }

                // Runs even when no rows were added, so the table layout always matches the
                // current list.
                uiFestivalTable.Reposition();
            }
        }

        private void OnClickBtn()
        {
            m_iLogic.MoudlePlay.LogicActivityFestival.SendMultiplyActiveDayBuyOrGet2624(
                resultInfo.MultipAlyctiveId, curType, curMultiplyItemId);
            // Stamps the send time, so the next request waits at least intervalTime.
            m_nLasetClickTime = CTools.TickCount();
            m_bClick = false;
        }

        private void RefreshUi(bool result, message.MultiplyItem multiplyItem)
        {
            if (result)
            {
                // Every row with the returned item id is refreshed. A failed result refreshes
                // nothing and leaves the throttle stamp alone.
                for (int i = 0; i < m_ltItemPanel.Count; i++)
                {
                    if (m_ltItemPanel[i].curActivityItemId == multiplyItem.multiplyItemId)
                    {
                        m_ltItemPanel[i].UpdateItem();
                    }
                }

                m_nLasetClickTime = CTools.TickCount();
            }
        }

        private void RefreshTime(object iTarget)
        {
            CommonDesigner.SetObjectVisable(uiTimeDownLabel, true);
            int ct = (int)(resultInfo.EndSurplusTime - (CGameMaster.Instance.CurServerTime*1000));

            // Once the end time has passed, all timers owned by this designer stop, including this
            // loop, and the label is hidden.
            if (ct < 0)
            {
                ct = 0;
                TimeCallBack.StopAllSelf(this);
                CommonDesigner.SetObjectVisable(uiTimeDownLabel, false);
            }
            else
            {
                if (uiTimeDownLabel != null)
                {
                    uiTimeDownLabel.text = CTools.GetTextByStrID(90176555,
                        new object[] { CTools.Get00_00TimeFormat(ct) });
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }

        private void OnClickGet(int type, int multiplyItemId)
        {
            MultipactivedayData festivalData;

			// For festivals of activeday_type 6, a player who is not in a union is sent to the
			// clan screen and no request is made.
			if (LiteExtra.AData<MultipactivedayData>.Dict.TryGetValue(resultInfo.MultipAlyctiveId, out festivalData) && festivalData.activeday_type == 6 && !m_iLogic.MoudlePlay.LogicUnion.InUnion())
            {
                 m_iLogic.MoudlePlay.OpenUiForType(E_UIForType.ENUM_Clan);
                return;
            }

            MultipactivedayItemData itemData;
            // 获取已经拥有的数量
            int ownNum = m_iLogic.GetMultiplyItemCountById(multiplyItemId);
            if (LiteExtra.AData<MultipactivedayItemData>.Dict.TryGetValue(multiplyItemId, out itemData))
            {
                List<IdAndIntValue> items = itemData.ltItem;
                if (items != null && items.Count > 0)
                {
                    // The next tier is at index ownNum + 1. For example, ownNum 0 with three
                    // entries checks items[1]. When that index is past the end, or the price is 0,
                    // the currency check is skipped.
                    if (ownNum + 1 < items.Count &&
                        items[ownNum + 1].nValue > 0)
                    {
                        //检查玩家货币数量是否足够，不足弹出元宝购买界面
                        var currencyType = CTools.GetCurrencyType(items[ownNum + 1].nID);
                        int num = m_iLogic.MoudlePlay.RoleInfo.GetCurrencyNum(currencyType, true);

                        int itemPrice = items[ownNum + 1].nValue;
                        // If the player cannot afford the next tier, the exchange or recharge
                        // screen opens for that currency and amount, and the click is dropped.
                        if (itemPrice > num)
                        {
							m_iLogic.MoudlePlay.OpenExchangeOrRecharge(currencyType, itemPrice, false);

                            return;
                        }
                    }
                }
            }

            // Clicking within 2000 ms of the last send or success shows a notice and discards the click.
            if (CTools.TickCount() - m_nLasetClickTime < intervalTime)
            {
                m_iLogic.MoudlePlay.ShowNotice(90176650, 0);
                return;
            }

            curType = type;
            curMultiplyItemId = multiplyItemId;
            // Only queued here. Update sends it, on a frame where more than intervalTime has
            // passed since the last stamp.
            m_bClick = true;
        }

        private void Update()
        {
            // Runs every frame. The strict comparison means a click accepted exactly 2000 ms after
            // the stamp waits one more frame or so before it is sent.
            if (CTools.TickCount() - m_nLasetClickTime > intervalTime
                && m_bClick)
            {
                OnClickBtn();
            }
        }
    }
}
