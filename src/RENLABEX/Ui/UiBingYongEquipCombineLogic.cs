/*
 * Drives the equipment combine window. From the equipment table it builds a list of every entry
 * that has a cost, plus the subset whose costs the held items cover; both lists are sorted by
 * descending quality, and the shown list comes from them through an optional position filter.
 * InitLogic subscribes to the combine-result event and builds the lists. Each result rebuilds them
 * with the last filter, calls delegateCombineResultUpdate, and after a one-second coroutine delay
 * shows the gained items. Requests go through DoCombineOne or DoCombineAll, which ask for
 * confirmation when luck items are spent, and Close unsubscribes and resets the state.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteCommon.Coroutine;
    using LiteExtra;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiBingYongEquipCombineLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Last bAll passed to GetShowJewel; it is applied again after each combine result.
        /// </summary>
        private bool m_ShowCanCombine = false;
        private const string strEquipCombineWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_CombineWindow.prefab";
        public delegate void DelegateCombineResultUpdateHandle();
        /// <summary>
        /// Last position filter; it is applied again after each combine result and reset to All on
        /// Close.
        /// </summary>
        private EBingYongEquipShowType m_EquipShowType = EBingYongEquipShowType.None;
        private CMoudlePlay m_iMoudlePlay;
        public const string strListItemEquipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_ItemModel.prefab";
        /// <summary>
        /// Luck items spent per single combine; 0 means requests are sent with no confirmation box.
        /// </summary>
        public int m_nItemLuckCount;
        private List<BingYongEquipData> m_ltAllEquip = new List<BingYongEquipData>();
        public List<BingYongEquipData> m_ltCanCombineEquip = new List<BingYongEquipData>();
        public List<EBingYongEquipShowType> m_ltEquipShowTypes = new List<EBingYongEquipShowType>();
        /// <summary>
        /// When no position filter is set, this is the same list object as m_ltCanCombineEquip or
        /// m_ltAllEquip, not a copy.
        /// </summary>
        public List<BingYongEquipData> m_ltShowEquip = new List<BingYongEquipData>();
        public DelegateCombineResultUpdateHandle delegateCombineResultUpdate;
        public const string strSelectEquipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_TypeModel.prefab";
        public const string strUseSmallEquipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_CurrencyModel.prefab";

        public UiBingYongEquipCombineLogic(CMoudlePlay MoudlePlay)
        {
            this.m_iMoudlePlay = MoudlePlay;
        }

        /// <summary>
        /// The removal builds a new delegate for the same method and target, and C# delegate
        /// equality matches it to the one added in InitLogic.
        /// </summary>
        public override void Close()
        {
            this.MoudlePlay.LogicBingYong.EventCombineEquipResult -= new CLogicBingYong.DelegateCombineEquipResult(this.OnCombinedEquipResult);
            if (this.m_ltShowEquip != null)
            {
                this.m_ltShowEquip.Clear();
            }
            if (this.m_ltCanCombineEquip != null)
            {
                this.m_ltCanCombineEquip.Clear();
            }
            if (this.m_ltAllEquip != null)
            {
                this.m_ltAllEquip.Clear();
            }
            this.m_EquipShowType = EBingYongEquipShowType.All;
            this.m_ShowCanCombine = false;
            this.m_nItemLuckCount = 0;
            base.Close();
        }

        /// <summary>
        /// Puts higher equipment_quality first. Equal qualities return 0, and List.Sort is
        /// unstable, so their relative order is not kept.
        /// </summary>
        private int Compare(BingYongEquipData x, BingYongEquipData y)
        {
            if (x.equipment_quality > y.equipment_quality)
            {
                return -1;
            }
            if (x.equipment_quality < y.equipment_quality)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// First sums the needed number per item id, because one material can appear in several
        /// cost entries. The result is the smallest quotient of held count over summed need.
        /// Example: a cost of 3 A and 2 B, with 10 A and 5 B held, gives 10/3 = 3 and 5/2 = 2, so
        /// the result is 2. A null cost array returns int.MaxValue.
        /// </summary>
        private int CombinedEquipCount(BingYongEquipData EquipStructure, bool bNotCombine = false)
        {
            if (EquipStructure == null)
            {
                return 0;
            }
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            int nMinCount = 0x7fffffff;
            if (EquipStructure.CostItemNeed != null)
            {
                foreach (ItemNeed need in EquipStructure.CostItemNeed)
                {
                    if (dictionary.ContainsKey(need.nItemDataID))
                    {
                        dictionary[need.nItemDataID] += need.nNumber;
                    }
                    else
                    {
                        dictionary.Add(need.nItemDataID, need.nNumber);
                    }
                }
                foreach (KeyValuePair<int, int> pair in dictionary)
                {
                    // Uses the same count call as GetCanCombineEquip, so both agree on how many
                    // items are held.
                    int itemCountIgnoreBind = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(pair.Key, true);
                    if (itemCountIgnoreBind < pair.Value)
                    {
                        bNotCombine = true;
                        break;
                    }
                    int nCount = itemCountIgnoreBind / pair.Value;
                    if (nMinCount > nCount)
                    {
                        nMinCount = nCount;
                    }
                }
            }
            return nMinCount;
        }

        public void CombinedJewelUpMsg(int nItemId, int luckItemNum, int nNum)
        {
            this.MoudlePlay.LogicBingYong.SendCCombineBingYongEquipMsg2509(nItemId, luckItemNum, nNum);
        }

        /// <summary>
        /// When each combine spends luck items, the possible count is capped by the luck items
        /// held. Example: materials allow 5, 12 luck items are held and 3 are used per combine, so
        /// 12/3 = 4; the box shows 12 and 4 and, on confirm, requests 4 combines. Without luck
        /// items the request is sent at once with the count based on materials.
        /// </summary>
        public void DoCombineAll(BingYongEquipData SelectCombineEquipData, bool BEnoughMaterial, int nUseLuckCount)
        {
            int nCanCombineCount = this.CombinedEquipCount(SelectCombineEquipData, false);
            // The luck item id depends on the equipment's sort.
            int luckyIDBySort = BingYongConfigData.Get().GetLuckyIDBySort(SelectCombineEquipData.sort);
            int itemCountIgnoreBind = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(luckyIDBySort, true);
            if (this.m_nItemLuckCount != 0)
            {
                if (nCanCombineCount > (itemCountIgnoreBind / this.m_nItemLuckCount))
                {
                    nCanCombineCount = itemCountIgnoreBind / this.m_nItemLuckCount;
                }
                if (BEnoughMaterial && (nCanCombineCount > 0))
                {
                    string title = CTools.GetTextByStrID(90176061, new object[] { this.m_nItemLuckCount * nCanCombineCount, nCanCombineCount });
                    // The lambda captures nCanCombineCount and the selected data, so confirming
                    // uses the values computed here; m_nItemLuckCount is read through this at
                    // confirm time.
                    this.MoudlePlay.UiMessageBoxLogic.OpenAskBox(title, new UiMessageBoxLogic.DelegateBtnCallBack(() => this.CombinedJewelUpMsg(SelectCombineEquipData.iId, this.m_nItemLuckCount, nCanCombineCount)), "");
                }
                else
                {
                    this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176059), 0, true, false);
                }
            }
            else if (BEnoughMaterial)
            {
                this.CombinedJewelUpMsg(SelectCombineEquipData.iId, this.m_nItemLuckCount, nCanCombineCount);
            }
            else
            {
                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176059), 0, true, false);
            }
        }

        /// <summary>
        /// Always requests a single combine. The box appears only when luck items are used, but its
        /// text is formatted with the luck count in every case.
        /// </summary>
        public void DoCombineOne(BingYongEquipData SelectCombineEquipData, bool BEnoughMaterial)
        {
            int nCanCombineCount = 1;
            string title = CTools.GetTextByStrID(90162193, new object[] { this.m_nItemLuckCount });
            if (this.m_nItemLuckCount != 0)
            {
                if (BEnoughMaterial)
                {
                    this.MoudlePlay.UiMessageBoxLogic.OpenAskBox(title, new UiMessageBoxLogic.DelegateBtnCallBack(() => this.CombinedJewelUpMsg(SelectCombineEquipData.iId, this.m_nItemLuckCount, nCanCombineCount)), "");
                }
                else
                {
                    this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176059), 0, true, false);
                }
            }
            else if (BEnoughMaterial)
            {
                this.CombinedJewelUpMsg(SelectCombineEquipData.iId, this.m_nItemLuckCount, nCanCombineCount);
            }
            else
            {
                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176059), 0, true, false);
            }
        }

        /// <summary>
        /// Maps each show type to a text id; None and any other unlisted value fall through with id
        /// 0.
        /// </summary>
        public string GetTypeNameByType(EBingYongEquipShowType type)
        {
            int id = 0;
            switch (type)
            {
                case EBingYongEquipShowType.All:
                    id = 90200754;
                    break;

                case EBingYongEquipShowType.Head:
                    id = 90200748;
                    break;

                case EBingYongEquipShowType.Armor:
                    id = 90200750;
                    break;

                case EBingYongEquipShowType.Shoulder:
                    id = 90200751;
                    break;

                case EBingYongEquipShowType.weapon:
                    id = 90200749;
                    break;

                case EBingYongEquipShowType.trousers:
                    id = 90200752;
                    break;

                case EBingYongEquipShowType.shoes:
                    id = 90200753;
                    break;
            }
            return CTools.GetTextByStrID(id);
        }

        /// <summary>
        /// Rebuilds both lists from the full table on each call. Entries that are null or have no
        /// cost array are left out of both. An entry joins m_ltCanCombineEquip only if, for every
        /// distinct material, the held count reaches the need summed over that material's repeated
        /// entries. Example: costs of A×2 and A×3 need 5 A, so holding 4 leaves the entry out.
        /// </summary>
        public void GetCanCombineEquip()
        {
            this.m_ltAllEquip.Clear();
            this.m_ltCanCombineEquip.Clear();
            // Copies the table values, so the loop works on its own list.
            List<BingYongEquipData> list = new List<BingYongEquipData>(AData<BingYongEquipData>.Dict.GetRawDict().Values);
            if ((list == null) || (list.Count == 0))
            {
                return;
            }
            foreach (BingYongEquipData data in list)
            {
                if (data == null)
                {
                    continue;
                }
                ItemNeed[] costItemNeed = data.CostItemNeed;
                if (costItemNeed == null)
                {
                    continue;
                }
                this.m_ltAllEquip.Add(data);
                Dictionary<int, CSameJewelTypeCountAndTotalNeedCount> dictionary = new Dictionary<int, CSameJewelTypeCountAndTotalNeedCount>();
                for (int j = 0; j < costItemNeed.Length; j++)
                {
                    if (dictionary.ContainsKey(costItemNeed[j].nItemDataID))
                    {
                        dictionary[costItemNeed[j].nItemDataID].nSameTypeCount++;
                        dictionary[costItemNeed[j].nItemDataID].nTotalNeedCount += costItemNeed[j].nNumber;
                        continue;
                    }
                    CSameJewelTypeCountAndTotalNeedCount count = new CSameJewelTypeCountAndTotalNeedCount();
                    count.nSameTypeCount = 1;
                    count.nTotalNeedCount = costItemNeed[j].nNumber;
                    dictionary.Add(costItemNeed[j].nItemDataID, count);
                }
                bool bEnough = true;
                foreach (int nItemDataID in dictionary.Keys)
                {
                    if (this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemDataID, true) < dictionary[nItemDataID].nTotalNeedCount)
                    {
                        bEnough = false;
                        break;
                    }
                }
                if (bEnough)
                {
                    this.m_ltCanCombineEquip.Add(data);
                }
            }
            this.m_ltAllEquip.Sort(new System.Comparison<BingYongEquipData>(this.Compare));
            this.m_ltCanCombineEquip.Sort(new System.Comparison<BingYongEquipData>(this.Compare));
        }

        /// <summary>
        /// With All, the shown list is the same object as the source list. Any other type makes a
        /// new list through FindAll, keeping entries whose equipment_position equals the enum's
        /// integer value; for example, Armor keeps position 3.
        /// </summary>
        public void GetShowJewel(EBingYongEquipShowType eType, bool bAll = false)
        {
            this.m_ShowCanCombine = bAll;
            this.m_EquipShowType = eType;
            if (bAll)
            {
                this.m_ltShowEquip = this.m_ltCanCombineEquip;
            }
            else
            {
                this.m_ltShowEquip = this.m_ltAllEquip;
            }
            if (eType != EBingYongEquipShowType.All)
            {
                this.m_ltShowEquip = this.m_ltShowEquip.FindAll((BingYongEquipData P) => P.equipment_position == ((int) eType));
            }
        }

        /// <summary>
        /// Waits one second, then opens the reward window with a single entry of nSuccGroupCount
        /// copies of the target item.
        /// </summary>
        private IEnumerator NormalCallBack(int nTargetItemID, int nSuccGroupCount)
        {
            yield return new WaitForSeconds(1f);
            List<UiGetMulit_ItemLogic.TheItemInfo> ltItem = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            ltItem.Add(new UiGetMulit_ItemLogic.TheItemInfo(new ItemNeed(nTargetItemID, nSuccGroupCount)));
            this.MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90175954), ltItem, null, 0);
        }

        /// <summary>
        /// The lists are rebuilt first, so the delegate and the popup see the updated holdings. The
        /// popup needs a success, a non-zero success count and a table entry for nTargetItemId, and
        /// it shows that entry's item_id. When more groups were spent than succeeded, a notice gets
        /// the difference times two as its argument; for example, 5 spent and 3 succeeded pass 4.
        /// </summary>
        private void OnCombinedEquipResult(bool bResult, int nTargetItemId, int nSuccGroupCount, int nCostGroupCount)
        {
            this.GetCanCombineEquip();
            this.GetShowJewel(this.m_EquipShowType, this.m_ShowCanCombine);
            if (this.delegateCombineResultUpdate != null)
            {
                this.delegateCombineResultUpdate();
            }
            BingYongEquipData data = null;
            if ((bResult && (nSuccGroupCount != 0)) && AData<BingYongEquipData>.Dict.TryGetValue(nTargetItemId, out data))
            {
                CoroutineManager.Instance.StartCoroutine(this.NormalCallBack(data.item_id, nSuccGroupCount));
            }
            if (nCostGroupCount > nSuccGroupCount)
            {
                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176058, new object[] { (nCostGroupCount - nSuccGroupCount) * 2 }), 0, true, false);
            }
        }

        public void OnOpenItemTips(ItemBaseData aItemData, BomberUiLogicBase parentLogic, Transform trsParent, bool bIsCompare, bool bHiddenButton = true, bool bShowObtain = false, bool bIsSell = false, int _QuickBuyNum = 1)
        {
            if (aItemData != null)
            {
                this.m_iMoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(aItemData, parentLogic, trsParent, bIsCompare, bHiddenButton, bShowObtain, bIsSell, _QuickBuyNum);
            }
        }

        public override void Open()
        {
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_CombineWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_CurrencyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_ItemModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_TypeModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Fills the filter options with the values 0 through 6, All to shoes, leaving out None.
        /// </summary>
        private void SetSelectType()
        {
            this.m_ltEquipShowTypes.Clear();
            for (int i = 0; i <= 6; i++)
            {
                this.m_ltEquipShowTypes.Add((EBingYongEquipShowType) i);
            }
        }

        /// <summary>
        /// Luck items to use for nCombineCount combines, capped at the amount available. Example: 3
        /// combines at 2 each need 6, and with 4 available it returns 4.
        /// </summary>
        public int UseLuckCount(int nCombineCount, int nLuckcount)
        {
            if ((nCombineCount * this.m_nItemLuckCount) > nLuckcount)
            {
                return nLuckcount;
            }
            return (nCombineCount * this.m_nItemLuckCount);
        }

        /// <summary>
        /// Subscribes before building the lists, then starts on the full unfiltered list (All, bAll
        /// false).
        /// </summary>
        public override void InitLogic()
        {
            this.MoudlePlay.LogicBingYong.EventCombineEquipResult += new CLogicBingYong.DelegateCombineEquipResult(this.OnCombinedEquipResult);
            base.InitLogic();
            this.GetCanCombineEquip();
            this.SetSelectType();
            this.GetShowJewel(EBingYongEquipShowType.All, false);
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Tally per material used by GetCanCombineEquip; only nTotalNeedCount decides whether an
        /// entry can be combined.
        /// </summary>
        private class CSameJewelTypeCountAndTotalNeedCount
        {
            public int nSameTypeCount;
            public int nTotalNeedCount;
        }

        public class CCombineType
        {
            public string strName;
            public UiBingYongEquipCombineLogic.EBingYongEquipShowType Type;
        }

        /// <summary>
        /// GetShowJewel compares the values 1 to 6 directly with equipment_position; -1 marks no
        /// selection and 0 turns the position filter off.
        /// </summary>
        public enum EBingYongEquipShowType
        {
            None = -1,
            All = 0,
            Head = 1,
            weapon = 2,
            Armor = 3,
            Shoulder = 4,
            trousers = 5,
            shoes = 6
        }
    }
}
