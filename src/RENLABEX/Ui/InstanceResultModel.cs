/*
 * Builds the display data for an instance settlement screen from a BInstanceDropItemsResultMsg950
 * message and an instance id. The constructor copies the win flag, the times and the progress from
 * the message, scaling the times by 1000 and the progress by 100. It also turns the dropped items
 * into a sorted list of ItemNeed. The template, instance name, difficulty text and next instance
 * are looked up lazily in the AData tables by the stored id, and the template and next instance
 * are cached once a lookup succeeds. With a null message only the id and a false win flag are set,
 * and the award list stays null.
 */
using System;
using System.Collections.Generic;

using LiteExtra;
using RENLABEX.Game;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境结算
    /// </summary>
    public class InstanceResultModel
    {


        #region 模型对应的数据

        /// <summary>
        /// Key for every table lookup below; set once in the constructor.
        /// </summary>
        private int InstanceId;

        /// <summary>
        /// 本次秘境配置的Template
        /// </summary>
        private InstanceData aData;
        /// <summary>
        /// 本次秘境配置的Template
        /// </summary>
        public InstanceData TempLate
        {
            get
            {
                // A failed lookup leaves aData null, so the lookup runs again on each later read.
                if (aData == null)
                {
                    AData<InstanceData>.Dict.TryGetValue(InstanceId, out aData);
                }
                return aData;
            }
        }

        /// <summary>
        /// 本次秘境的名称
        /// </summary>
        public string InstanceName
        {
            get
            {
                // The name comes from the WorldData row named by the template's world_id; it is an
                // empty string when either the template or the world row is missing.
                if (TempLate != null)
                {
                    WorldData aWorldData = null;
                    if (AData<WorldData>.Dict.TryGetValue(TempLate.world_id, out aWorldData))
                    {
                        return aWorldData.name;
                    }
                }
                return "";
            }
        }


        /// <summary>
        /// 本次秘境奖励的物品
        /// </summary>
        private List<ItemNeed> ltAwardItems;
        /// <summary>
        /// 本次秘境奖励的物品
        /// </summary>
        public List<ItemNeed> ArrAwardItems
        {
            get { return ltAwardItems; }
        }


        /// <summary>
        /// 本次花费的时间
        /// </summary>
        public int nNowUseTime
        {
            get;
            private set;
        }

        /// <summary>
        /// 是否胜利
        /// </summary>
        public bool bWin
        {
            get;
            private set;
        }

        /// <summary>
        /// 历史最少花费时间
        /// </summary>
        public int nHistoryUseTime
        {
            get;
            private set;
        }

        /// <summary>
        /// 流程进度
        /// </summary>
        public float fPassPlayerNum
        {
            get;
            private set;
        }
        #endregion


        #region 秘境的显示数据（高次元的内容）

        /// <summary>
        /// 秘境难度名称
        /// </summary>
        public string InstanceDifficulty
        {
            get
            {
                // Empty string when no template is found.
                if (TempLate != null)
                {
                    return CTools.GetTextByStrID(TempLate.difficulty_name);
                }
                return "";
            }
        }

        private InstanceData aNextInstanceData = null;
        /// <summary>
        /// 下一个秘境
        /// </summary>
        public InstanceData NextInstanceData
        {
            get
            {
                // Cached once found. When the id is last in its group or the group is missing, the
                // result stays null and the search runs again on every read.
                if (aNextInstanceData == null && TempLate != null)
                {
                    InstanceGroupData aInstanceGroupData = null;
                    if (AData<InstanceGroupData>.Dict.TryGetValue(TempLate.belong_group_id, out aInstanceGroupData) && aInstanceGroupData != null && aInstanceGroupData.arrInstanceID != null)
                    {
                        // If InstanceId is not in the group, index stays -1 and index + 1 picks
                        // the group's first entry. Example: with arrInstanceID {5, 7, 9},
                        // InstanceId 7 gives index 1 and next id 9. InstanceId 9 gives index 2,
                        // and 3 < 3 fails, so the result is null.
                        int index = -1;
                        for (int i = 0; i < aInstanceGroupData.arrInstanceID.Length; i++)
                        {
                            if (aInstanceGroupData.arrInstanceID[i] == InstanceId)
                            {
                                index = i;
                                break;
                            }
                        }
                        if (index + 1 < aInstanceGroupData.arrInstanceID.Length)
                        {
                            AData<InstanceData>.Dict.TryGetValue(aInstanceGroupData.arrInstanceID[index + 1], out aNextInstanceData);
                        }
                    }
                }
                return aNextInstanceData;
            }
        }
        #endregion


        public InstanceResultModel(BInstanceDropItemsResultMsg950 msg, int nInstanceId)
        {
            InstanceId = nInstanceId;
            if (msg != null)
            {

                bWin = msg.result;
                // Both times are stored at 1000 times the message value, e.g. currCostTime 45
                // gives 45000.
                nNowUseTime = msg.currCostTime * 1000;
                nHistoryUseTime = msg.maxCostTime * 1000;
                // passPointValue is scaled by 100, so 0.35 becomes 35.
                fPassPlayerNum = msg.passPointValue * 100;
                // InitAwardItem reads msg.items.Count directly, so the message must carry a list,
                // which is empty when nothing dropped.
                InitAwardItem(msg.items);
            }
            else
            {
                bWin = false;
            }

        }

        /// <summary>
        /// Reuses the list if it exists and clears it, then adds one ItemNeed per drop entry (item
        /// id and count) and sorts the list with ItemSort.
        /// </summary>
        private void InitAwardItem(List<AtInstanceDropItems> arrItem)
        {
            if (ltAwardItems == null)
            {
                ltAwardItems = new List<ItemNeed>();
            }
            else
            {
                ltAwardItems.Clear();
            }

            for (int i = 0; i < arrItem.Count; ++i)
            {
                ltAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));
            }

            // List.Sort is not stable, so items that ItemSort ranks equal may come out in any
            // order.
            ltAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Coins come before other types. Items of the same type, or of two different non-coin
        /// types, are ordered by quality descending and then by item data id descending. The result
        /// is 0 when either item has no aItemData, so such items stay unordered against the rest.
        /// </summary>
        private int ItemSort(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData == null || y.aItemData == null)
            {
                return 0;
            }

            if (x.aItemData.type == y.aItemData.type)
            {
                return ItemSortQuicet(x, y);
            }

            //货币放在最前面
            if (x.aItemData.type == (int)EItemType.E_Coin)
            {
                return -1;
            }
            if (y.aItemData.type == (int)EItemType.E_Coin)
            {
                return 1;
            }

            // Two different non-coin types reach here, so the type itself does not order them;
            // only quality and id do.
            return ItemSortQuicet(x, y);
        }

        /// <summary>
        /// Higher quality comes first, then the larger nItemDataID. Example: qualities 3 and 5 put
        /// the 5 first; with equal quality, ids 1001 and 1002 put 1002 first.
        /// </summary>
        private int ItemSortQuicet(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData.quality == y.aItemData.quality)
            {
                if (x.nItemDataID == y.nItemDataID)
                {
                    return 0;
                }
                else
                {
                    if (x.nItemDataID < y.nItemDataID)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }

            }
            else
            {
                if (x.aItemData.quality < y.aItemData.quality)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }



    }
}
