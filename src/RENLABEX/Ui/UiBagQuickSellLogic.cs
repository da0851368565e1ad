/*
 * Collects sellable equipment from the bag by quality, totals its sale price and sends the chosen
 * items to the item logic for sale. GetAllSellItemsByQuality must run after each Open or Close
 * before EnterSellEquipItems or IsContainPurpleEquip, since both read cellList, which Close sets
 * to null.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiBagQuickSellLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Backpack_QuickSellWindow/ui_Backpack_QuickSellWindow.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Reused across rebuilds. No padding is added, so entries are never null.
        /// </summary>
        private List<CItemBaseCell> cellList;
        private int _sellMoney;

        public UiBagQuickSellLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        public override void Close()
        {
            this.cellList = null;
            base.Close();
        }

        /// <summary>
        /// Every collected Meta is cast to CEquipItemInfo, which holds because only model type 0x63
        /// is collected. The whole list is handed over in one SellEquipItem call.
        /// </summary>
        public void EnterSellEquipItems()
        {
            if ((this.m_iMoudlePlay != null) && (this.m_iMoudlePlay.ItemLogic != null))
            {
                List<CEquipItemInfo> list = new List<CEquipItemInfo>();
                for (int i = 0; i < this.cellList.Count; i++)
                {
                    if (this.cellList[i].Meta != null)
                    {
                        CEquipItemInfo item = (CEquipItemInfo) this.cellList[i].Meta;
                        list.Add(item);
                    }
                }
                this.m_iMoudlePlay.ItemLogic.SellEquipItem(list);
            }
        }

        public List<CItemBaseCell> GetAllCanSellitems()
        {
            return this.cellList;
        }

        /// <summary>
        /// Returns null when sellQuality is null. Otherwise it keeps cells from bag type 2 that are
        /// sellable, of model type 0x63 and of a listed quality, adding each model's sell price
        /// once per cell.
        /// </summary>
        public List<CItemBaseCell> GetAllSellItemsByQuality(List<E_Quality> sellQuality)
        {
            if (sellQuality == null)
            {
                return null;
            }
            if (this.cellList == null)
            {
                this.cellList = new List<CItemBaseCell>();
            }
            this._sellMoney = 0;
            this.cellList.Clear();
            CItemBaseCell[] cellArray = this.ItemLogic.GetBagByType(2).Cells.ToArray();
            for (int i = 0; i < cellArray.Length; i++)
            {
                if ((((cellArray[i] != null) && sellQuality.Contains((E_Quality) cellArray[i].Meta.aModelData.quality)) && cellArray[i].Meta.aModelData.CanSell) && (0x63 == cellArray[i].Meta.aModelData.type))
                {
                    this.cellList.Add(cellArray[i]);
                    this._sellMoney += cellArray[i].Meta.aModelData.sell;
                }
            }
            // Ascending quality, the reverse of the decompose window's order.
            this.cellList.Sort((a, b) => a.Meta.aModelData.quality.CompareTo(b.Meta.aModelData.quality));
            return this.cellList;
        }

        public int GetAllsellMoney()
        {
            return this._sellMoney;
        }

        /// <summary>
        /// True when any collected cell's model quality equals 4.
        /// </summary>
        public bool IsContainPurpleEquip()
        {
            for (int i = this.cellList.Count; i > 0; i--)
            {
                if (this.cellList[i - 1].Meta.aModelData.quality == 4)
                {
                    return true;
                }
            }
            return false;
        }

        public override void Open()
        {
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Backpack_QuickSellWindow/ui_Backpack_QuickSellWindow.prefab", TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", TUiResourceType.EPanel, false);
            base.Open();
        }

        public void OpenDetialDialog(CItemBaseInfo info)
        {
            new UiItemCompareDiffBackgroundLogic(this.m_iMoudlePlay).OpenWithItemInfo(info, false, true, false, false, true, true, false);
        }

        public void SendAutoSellStateMsg(List<int> qualityList)
        {
            this.m_iMoudlePlay.ItemLogic.SendAutoSellStateMsg(qualityList);
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public CLogicItem ItemLogic
        {
            get
            {
                return this.m_iMoudlePlay.ItemLogic;
            }
        }
    }
}
