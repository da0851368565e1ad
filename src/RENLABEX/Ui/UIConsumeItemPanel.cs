/*
 * A consumable-item slot that shows one item's icon, quality frame, an owned-versus-needed count
 * and a not-enough marker. Callers store an item id with owned and needed counts through SetItems.
 * RefreshItem instead re-reads the owned count from the item logic and keeps the stored id and
 * need. Both paths redraw through UpdateItems, which also runs again whenever the panel finishes
 * showing. A click reports the item id and the shortfall through OnClickEvent, and Release clears
 * that handler.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 消耗物品的格子
    /// </summary>
    [BomberUiPanelEditor]
    public class UIConsumeItemPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Receives the item id and needNum - hasNum. For example, need 5 and have 3 gives 2; when
        /// more is owned than needed the value is negative.
        /// </summary>
        public Action<int, int> OnClickEvent;

        [SerializeField]
        [Tooltip("物品图标")]
        UISprite itemIcon;

        [SerializeField]
        [Tooltip("物品品质框")]
        UISprite qualityIcon;

        [SerializeField]
        [Tooltip("物品不足够标志")]
        GameObject notEnoughObj;

        [SerializeField]
        [Tooltip("物品数量")]
        UILabel itemNum;

        /// <summary>
        /// UpdateItems treats -1 as "no item". An id that is not found in ItemBaseData.Dict takes
        /// the same branch.
        /// </summary>
        int itemId;
        int needNum;
        int hasNum;

        public override void ShowFinished()
        {
            // Redraws from the stored fields, so values given by SetItems before the panel was
            // shown appear once it finishes showing.
            UpdateItems();
            base.ShowFinished();
        }

        /// <summary>
        /// 设置物品
        /// </summary>
        public void SetItems(int itemId, int hasNum = 0, int needNum = 0)
        {
            // With the default arguments both counts are 0, and because 0 <= 0 the slot counts as
            // having enough.
            this.itemId = itemId;
            this.needNum = needNum;
            this.hasNum = hasNum;

            UpdateItems();
        }

        public void RefreshItem()
        {
            int hasCount = 0;
            // Only the owned count is re-read here; the stored needNum is passed back unchanged,
            // so SetItems must have been called first.
            hasCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true);
            SetItems(itemId, hasCount, needNum);
        }

        public void Clear()
        {

        }

        private void UpdateItems()
        {
            ItemBaseData itemBase=null;
            if (itemId != -1 && ItemBaseData.Dict.TryGetValue(itemId, out itemBase))
            {
                if (itemIcon != null)
                {
                    SetIcon(itemIcon, itemBase.icon);
                }
                if (qualityIcon != null)
                {
                    SetQualityIcon(qualityIcon, itemBase.quality);
                }
                // Enough means need does not exceed owned. For example, need 3 and have 3 is
                // enough, and need 4 with have 3 shows the marker.
                bool hasEnough = needNum <= hasNum;
                if (notEnoughObj != null)
                {
                    notEnoughObj.SetActive(!hasEnough);
                }
                if (itemNum != null)
                {
                    // The two branches differ only in which text entry formats the two counts;
                    // both pass owned and needed through ToolsForUI.GetOverCount.
                    if (hasEnough)
                    {
                        itemNum.text = CTools.GetTextByStrID(90094999, ToolsForUI.GetOverCount(hasNum), ToolsForUI.GetOverCount(needNum));
                    }
                    else
                    {
                        itemNum.text = CTools.GetTextByStrID(90094998, ToolsForUI.GetOverCount(hasNum), ToolsForUI.GetOverCount(needNum));
                    }
                }
            }
            else
            {
                // For a missing item only the marker is hidden; icon, frame and count text keep
                // whatever they showed before.
                if (notEnoughObj != null)
                {
                    notEnoughObj.SetActive(false);
                }
            }
        }

        public override void Release()
        {
            // Drops the owner's handler before the base release, so a later click cannot reach it.
            OnClickEvent = null;
            base.Release();
        }

        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            if (OnClickEvent != null)
            {
                // The shortfall is computed at click time from the last stored counts, not re-read
                // from the item logic.
                OnClickEvent(itemId, needNum - hasNum);
            }
        }
    }
}
