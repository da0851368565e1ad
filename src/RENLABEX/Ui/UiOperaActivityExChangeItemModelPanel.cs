/*
 * Shows one item of an exchange formula, with an optional plus or equals sign after it. SetData
 * shows either a fixed count or the player's live count. For the live count, it subscribes to
 * material updates, and OnUpdateItemNum refreshes the number for the matching item; OnDestroy
 * removes the subscription.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiOperaActivityExChangeItemModelPanel : NGUIPanelBase
    {

        [SerializeField]
        [Header("物品模板")]
        UiCommonSmallItemPanel iteminfo;
        [SerializeField]
        [Header("加号")]
        GameObject PlusObj;
        [SerializeField]
        [Header("等号")]
        GameObject EqualObj;
        int ItemId = 0;


        /// <summary>
        /// For an item id missing from the table, the item template is left unchanged, but the
        /// signs are still set.
        /// </summary>
        public void SetData(int _itemid, int _constnum, int _fuhaostate)
        {
            ItemId = _itemid;
            if (iteminfo != null)
            {
                iteminfo.UiLogic = UiLogic;

                if (AData<ItemBaseData>.Dict.ContainsKey(_itemid))
                {
                    int num = 0;

                    // Removing before adding keeps one subscription across repeated SetData
                    // calls. A fixed-count call only unsubscribes, so an earlier live
                    // subscription is dropped.
                    CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateItemNum;
                    // A nonzero _constnum is shown as given; zero means the player's current
                    // count, kept up to date.
                    if (_constnum != 0)
                    {
                        num = _constnum;
                    }
                    else
                    {
                        num = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_itemid);
                        CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateItemNum;
                    }

                    iteminfo.SetData(AData<ItemBaseData>.Dict[_itemid], num);
                }
            }
            // 1 shows the plus sign, 2 shows the equals sign, and any other value shows neither.
            ToolsForUI.FastSetActive(PlusObj, _fuhaostate == 1);
            ToolsForUI.FastSetActive(EqualObj, _fuhaostate == 2);
        }

        void OnUpdateItemNum(int _itemid)
        {
            // Material updates for other items are ignored.
            if (_itemid == ItemId && iteminfo != null)
            {
                iteminfo.SetItemNum(CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_itemid));
            }
        }

        void OnDestroy()
        {
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateItemNum;
        }

    }
}
