/*
 * Shows one festival item row: its icon, quality frame and description from the item config, and a
 * buy or get button for the next tier. The owned count comes from the main festival logic. The
 * entry at owned count + 1 in the item's tier list decides which button shows, its price and its
 * currency icon; when that index is past the end, the row shows a finished state. Both buttons
 * report the current type and item id through the callback given to SetData.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiActivityFestivalScrollViewItemPanel : NGUIDesignerBase
    {
        [SerializeField]
        [Header("icon")]
        private UISprite uiActivityFestivalIcon;

        [SerializeField]
        [Header("品质框")]
        private UISprite uiActivityFestivalQuality;

        [SerializeField]
        [Header("提示")]
        private UILabel uiDesLabel;

        [SerializeField]
        [Header("已购买/已领取")]
        private UILabel uiHasBuyLabel;

        [SerializeField]
        [Header("领取")]
        private GameObject uiGetBtn;

        [SerializeField]
        [Header("购买")]
        private GameObject uiBuyBtn;

        [SerializeField]
        [Header("Table")]
        private UITable uiTable;

        [SerializeField]
        [Header("购买数量")]
        private UILabel uiBuyCntLabel;

        [SerializeField]
        [Header("购买图标")]
        private UISprite uiMontySprite;

        /// <summary>
        /// Item id from SetData. The main window matches on it to decide which rows to refresh
        /// after a result.
        /// </summary>
        public int curActivityItemId { get; private set; }

        /// <summary>
        /// Set by ShowButton: 1 when the next tier has a price, 2 when it is free. It is sent with
        /// every click.
        /// </summary>
        private int curType;

        public DelegateOnClick EventOnClick;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            curType = 0;
            // Dropping the callback stops a released row from calling back into its window.
            EventOnClick = null;

            base.Release();
        }

        public void SetData(int activityitemId, DelegateOnClick onClick)
        {
            curActivityItemId = activityitemId;

            MultipactivedayItemData itemData;
            if (LiteExtra.AData<MultipactivedayItemData>.Dict.TryGetValue(activityitemId, out itemData))
            {
                SetIcon(uiActivityFestivalIcon, itemData.icon);
                SetQualityIcon(uiActivityFestivalQuality, itemData.quality);

                if (uiDesLabel != null)
                {
                    uiDesLabel.text = CTools.GetTextByStrID(itemData.text_id);
                }
            }

            EventOnClick = onClick;

            // ShowButton needs curActivityItemId to be set first, since it reads the owned count
            // and config by that id.
            ShowButton();
            ToolsForUI.AddClickEvent(uiBuyBtn, OnClickBuyBtn);
            // Both buttons share one handler, because curType already tells buy and get apart.
            ToolsForUI.AddClickEvent(uiGetBtn, OnClickBuyBtn);
        }

        private void ShowButton()
        {
            MultipactivedayItemData itemData;
            // The owned count is read fresh each time, so UpdateItem shows the state after a
            // purchase or claim.
            int ownNum = CGameMaster.Instance.MoudlePlay.LogicActivityFestival.ActivityFestivalMainLogic.GetMultiplyItemCountById(curActivityItemId);
            if (LiteExtra.AData<MultipactivedayItemData>.Dict.TryGetValue(curActivityItemId, out itemData))
            {
                List<IdAndIntValue> items = itemData.ltItem;

                if (items != null && items.Count > 0)
                {
                    // Every tier is used up. For example, three entries with ownNum 2 give index
                    // 3, which is not less than 3. The buy button stays visible but gray, and the
                    // price table is hidden.
                    if (ownNum + 1 >= items.Count)
                    {
                        CommonDesigner.SetObjectVisable(uiGetBtn, false);
                        CommonDesigner.SetObjectVisable(uiBuyBtn, true);
                        CommonDesigner.SetObjectVisable(uiTable, false);
                        CommonDesigner.SetObjectVisable(uiHasBuyLabel, true);

                        ToolsForUI.SetBtnGray(uiBuyBtn, true);
                        if (uiHasBuyLabel != null)
                        {
                            // The finished text depends on whether the last tier was free (price
                            // 0) or paid.
                            if (items[items.Count - 1].nValue == 0)
                            {
                                uiHasBuyLabel.text = CTools.GetTextByStrID(90176557);
                            }
                            else
                            {
                                uiHasBuyLabel.text = CTools.GetTextByStrID(90176556);
                            }
                        }
                    }
                    else
                    {
                        // For example, entries priced [0, 0, 50] with ownNum 1 give items[2] at
                        // price 50, so curType is 1 and the buy button shows "50".
                        curType = items[ownNum + 1].nValue > 0 ? 1 : 2;

                        CommonDesigner.SetObjectVisable(uiGetBtn, curType == 2);
                        CommonDesigner.SetObjectVisable(uiBuyBtn, curType == 1);
                        CommonDesigner.SetObjectVisable(uiTable, true);
                        CommonDesigner.SetObjectVisable(uiHasBuyLabel, false);

                        ToolsForUI.SetBtnGray(uiBuyBtn, false);
                        if (uiBuyCntLabel != null)
                        {
                            if (items[ownNum + 1].nValue == 0)
                            {
                                // Free tiers show no amount.
                                uiBuyCntLabel.text = string.Empty;
                            }
                            else
                            {
                                uiBuyCntLabel.text = items[ownNum + 1].nValue.ToString();
                            }
                        }

                        if (uiMontySprite != null)
                        {
                            CommonDesigner.SetObjectVisable(uiMontySprite, items[ownNum + 1].nID != 0);

                            // An nID of 0 means no currency icon. Any other nID must exist in
                            // ItemBaseData, because the dictionary indexer is used to fetch it.
                            if (items[ownNum + 1].nID != 0)
                            {
                                SetIcon(
                                    uiMontySprite,
                                    LiteExtra.AData<ItemBaseData>.Dict[items[ownNum + 1].nID].icon
                                    );
                            }
                        }

                        if (uiTable != null)
                        {
                            uiTable.Reposition();
                        }
                    }
                }
            }
        }

        public void UpdateItem()
        {
            // Called by the main window after a successful result, to rebuild the button state
            // from the new owned count.
            ShowButton();
        }

        public void OnClickBuyBtn(GameObject go)
        {
            if (EventOnClick != null)
            {
                // Does nothing when no callback is set, for example before SetData or after
                // Release.
                EventOnClick(curType, curActivityItemId);
            }
        }

        public delegate void DelegateOnClick(int type, int multiplyItemId);
    }
}
