/*
 * Shows one draw record in the wheel's record list: the item won, with a localized line naming the
 * role and the multiplier, and the amount.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLuckCatRecordItem : NGUIPanelBase
    {
        [SerializeField, Header("名字")]
        private UILabel roleName = null;

        [SerializeField, Header("物品格子")]
        private UiCommonSmallItemPanel Itembase = null;

        [SerializeField, Header("数量")]
        private UILabel num = null;

        [SerializeField, Header("tabel")]
        private UITable tabel = null;

        /// <summary>
        /// The item slot is filled only when info.itemId is in the item table. The multiplier is
        /// stored times 100, so 300 shows as "3" and 150 as "1.5".
        /// </summary>
        public void SetData(message.PlutusCatRecord info)
        {
            if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(info.itemId))
            {
                RENLABEX.Data.ItemBaseData itemBase = LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[info.itemId];
                Itembase.UiLogic = UiLogic;
                Itembase.SetData(itemBase);
            }
            if (roleName)
            {
                if (info.numRatio % 100 == 0)
                {
                    roleName.text = CTools.GetTextByStrID(90175332, info.roleName, (info.numRatio / 100).ToString());
                }
                else
                {
                    roleName.text = CTools.GetTextByStrID(90175332, info.roleName, (info.numRatio / 100f).ToString("F1"));
                }
            }

            if (num)
            {
                num.text = info.itemNum.GetOverCount();
            }

            // Re-lays out the table after the texts change, since their widths may have changed.
            if (tabel)
            {
                tabel.Reposition();
            }
        }
    }
}
