/*
 * Turns a BInstanceDropItemsResultMsg950 into a display model and runs a full-scene result window
 * around it. AcupunctureResultModel copies the win flag, scales the current and best times by 1000
 * and the pass value by 100, and keeps the dropped items in a sorted list.
 * UiAcupunctureResultFinishLogic expects SetInstanceResultModel before Open. If no model was set,
 * Open shows an empty loss model, and Close drops the model, so every showing needs a new one.
 * OnClickLookAwardDetails passes the sorted award list to a multi-item window.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class AcupunctureResultModel
    {
        /// <summary>
        /// Stays null when the message is null, so ArrAwardItems can be null; InitAwardItem reuses
        /// the list when it already exists.
        /// </summary>
        private List<ItemNeed> ltAwardItems;
        public List<ItemNeed> ArrAwardItems { get { return ltAwardItems; } }

        public int nNowUseTime { get; private set; }
        public bool bWin { get; private set; }
        public int nHistoryUseTime { get; private set; }
        public float fPassPlayerNum { get; private set; }

        public AcupunctureResultModel(message.BInstanceDropItemsResultMsg950 msg, int nInstanceId)
        {
            if (msg != null)
            {
                bWin = msg.result;
                // Both times are scaled by 1000, so a message value of 45 becomes 45000.
                nNowUseTime = msg.currCostTime * 1000;
                nHistoryUseTime = msg.maxCostTime * 1000;
                // Scaled by 100, so a pass value of 0.375 is stored as 37.5.
                fPassPlayerNum = msg.passPointValue * 100;
                InitAwardItem(msg.items);
            }
            else
            {
                // A null message gives a loss with zero times and no award list.
                bWin = false;
            }
        }

        private void InitAwardItem(List<message.AtInstanceDropItems> arrItem)
        {
            if (ltAwardItems == null)
            {
                ltAwardItems = new List<ItemNeed>();
            }
            else
            {
                ltAwardItems.Clear();
            }

            for (int i = 0; i < arrItem.Count; i++)
            {
                ltAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));
            }
            // Sorted once here, so readers of ArrAwardItems get the items already in display
            // order.
            ltAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Puts item type 14 first, then type 13, then all other types. Ties within one type, and
        /// pairs of two other types, fall through to ItemSortQuicet. If either item lacks
        /// aItemData, the pair compares as equal.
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
            if (x.aItemData.type == 14)
            {
                return -1;
            }
            else if (y.aItemData.type == 14)
            {
                return 1;
            }
            if (x.aItemData.type == 13)
            {
                return -1;
            }
            else if (y.aItemData.type == 13)
            {
                return 1;
            }
            return ItemSortQuicet(x, y);
        }

        /// <summary>
        /// Sorts higher quality first, then higher item id first; at equal quality, ids 1001 and
        /// 1002 end up as 1002, 1001. Only reached when both aItemData are non-null.
        /// </summary>
        private int ItemSortQuicet(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData.quality == y.aItemData.quality)
            {
                if (x.nItemDataID == y.nItemDataID)
                {
                    return 0;
                }
                else if (x.nItemDataID > y.nItemDataID)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (x.aItemData.quality > y.aItemData.quality)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
    }


    /// <summary>
    /// 真气石副本结算UI
    /// </summary>
    public class UiAcupunctureResultFinishLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DiXueOverWindow/ui_DianxueOverWindow.prefab";
        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DiXueOverWindow/DianXueOverWindow_IconModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        private AcupunctureResultModel m_aResultModel;

        /// <summary>
        /// 玩家模块
        /// </summary>
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public AcupunctureResultModel ResultModel { get { return m_aResultModel; } }

        public UiAcupunctureResultFinishLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_aMoudlePlay = iMoudlePlay;
        }

        public override bool FullScene()
        {
            return true;
        }

        public override void Open()
        {
            // When SetInstanceResultModel was not called before opening, falls back to a loss
            // model with no awards and logs an error.
            if (m_aResultModel == null)
            {
                m_aResultModel = new AcupunctureResultModel(null, 0);
                BLog.E("没有获得秘境结算数据信息");
            }
            // Both the window prefab and the icon panel prefab are registered before base.Open.
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// 设置战斗结果
        /// </summary>
        public void SetInstanceResultModel(AcupunctureResultModel aModel)
        {
            // Must be called before Open, because Close clears the model after each showing.
            this.m_aResultModel = aModel;
        }

        /// <summary>
        /// Forwards the chosen E_UIForType to the player module, which opens the matching window.
        /// </summary>
        public void OnClickUpPower(E_UIForType eType)
        {
            MoudlePlay.OpenUiForType(eType);
        }

        /// <summary>
        /// 点击查看更多奖励
        /// </summary>
        public void OnClickLookAwardDetails()
        {
            // Opens nothing for the fallback model, whose award list is null, or for a run with no
            // drops.
            if (this.ResultModel == null || this.ResultModel.ArrAwardItems == null || this.ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> theItemInfo = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
            {
                theItemInfo.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }
            // Each sorted award is wrapped as a TheItemInfo in the same order, so the multi-item
            // window lists them as sorted.
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90097072)/*LookMore*/, theItemInfo);
        }

        public override void Close()
        {
            // Cleared so that a later Open without a new SetInstanceResultModel falls back to the
            // empty loss model.
            m_aResultModel = null;
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// Returning false keeps the back action from closing this result window.
        /// </summary>
        public override bool BackCanCloseUI()
        {
            return false;
        }
    }
}
