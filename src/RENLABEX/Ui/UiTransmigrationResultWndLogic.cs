/*
 * Holds the logic behind the transmigration main window and its end-of-battle window. The main
 * window forwards help, ranking and challenge clicks to other modules. A TransmigrationResultModel
 * is built from the instance end message; it keeps the sorted drop list on a win and looks up the
 * current and next level rows lazily. ShowOpen hands the model to the end window, which reads it
 * to show rewards, start the next challenge or leave.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using System.Collections.Generic;
using System;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 轮回主界面
    /// </summary>
    public class UiTransmigrationMainLogic : BomberUiLogicBase
    {
        const string strTransmigrationMainPath = GameConfigPath.Source_Prefab_Path + "package_ui_SamsaraWindow/ui_DevilTown_MainWindow" + GameConfigPath.EXTERN_PREFAB;
        public CMoudlePlay MoudlePlay { get; private set; }

        /// <summary>
        /// 首胜的奖励物品
        /// </summary>
        public const string strTransmigrationLevelDragPath = GameConfigPath.Source_Prefab_Path + "package_ui_commonItem/commonItem_SmallItemModel" + GameConfigPath.EXTERN_PREFAB;
        /// <summary>
        /// 面板
        /// </summary>
        public const string strTransmigrationBossPanlePath = GameConfigPath.Source_Prefab_Path + "package_ui_SamsaraWindow/DevilTown_MainWindow_Model" + GameConfigPath.EXTERN_PREFAB;

        public UiTransmigrationMainLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            this.AddNeedResources(strTransmigrationMainPath, TUiResourceType.EUi, false);
            this.AddNeedResources(strTransmigrationLevelDragPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(strTransmigrationBossPanlePath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Transmigration;
        }
        /// <summary>
        /// 点击帮助按钮
        /// </summary>
        public void OnClickHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.TransmigrationMirr);
        }
        /// <summary>
        /// 点击排行
        /// </summary>
        public void OnClickRanking()
        {
            MoudlePlay.OpenUiForType(E_UIForType.Ui_Rank, 212);//排行榜
        }

        /// <summary>
        /// Passes true as the second argument, while the end window passes its own bOnClick
        /// instead.
        /// </summary>
        public void OnClickChallenge(int nTransmigrationId)
        {
            MoudlePlay.TransmigrationLogic.SendStartChallengeTransmigration(nTransmigrationId, true);
        }

    }

    public class TransmigrationResultModel
    {
        /// <summary>
        /// A win stores the time used and the sorted drops. A loss leaves ArrAwardItems null and
        /// nNowUseTime at 0.
        /// </summary>
        public TransmigrationResultModel(SMirrorBossInstanceEndMsg2040 msg, int _nTransmigrationId)
        {
            nTransmigrationId = _nTransmigrationId;
            if (msg.result)
            {
                bWin = msg.result;
                nNowUseTime = msg.useTime;
                InitAwardItem(msg.dropItems);
                return;
            }
            bWin = false;
        }

        private List<ItemNeed> ltAwardItems;
        public List<ItemNeed> ArrAwardItems { get { return ltAwardItems; } }

        public int nNowUseTime { get; private set; } // 这次的用时
        public bool bWin { get; private set; }	// 胜负

        /// <summary>
        /// 轮回ID
        /// </summary>
        public int nTransmigrationId { get; private set; }
        TransmigrationLevelData aNextData;
        /// <summary>
        /// 下一个副本数据
        /// </summary>
        public TransmigrationLevelData NextDate
        {
            get
            {
                if (null == aNextData)
                {
                    AData<TransmigrationLevelData>.Dict.TryGetValue(nTransmigrationId + 1, out aNextData);
                }
                return aNextData;
            }
        }

        TransmigrationLevelData aData;
        /// <summary>
        /// 当前副本数据
        /// </summary>
        public TransmigrationLevelData TempLate
        {
            get
            {
                if (null == aData)
                {
                    AData<TransmigrationLevelData>.Dict.TryGetValue(nTransmigrationId, out aData);
                }
                return aData;
            }
        }


        /// <summary>
        /// Reuses the list when present, converts each drop into an ItemNeed with its id and count,
        /// then sorts the list with ItemSort.
        /// </summary>
        void InitAwardItem(List<AtInstanceDropItems> arrItem)
        {
            if (null == ltAwardItems)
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
            ltAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Orders drops as follows. If either drop has no item data, the two count as equal. Items
        /// of the same type are ordered by ItemSortQuicet. Otherwise an item of type 99 comes
        /// first, and any other pair of types also goes by ItemSortQuicet.
        /// </summary>
        int ItemSort(ItemNeed x, ItemNeed y)
        {
            if (null == x.aItemData || null == y.aItemData)
            {
                return 0;
            }
            if (x.aItemData.type == y.aItemData.type)
            {
                return ItemSortQuicet(x, y);
            }
            if (x.aItemData.type == 99)
            {
                return -1;
            }
            if (y.aItemData.type == 99)
            {
                return 1;
            }
            return ItemSortQuicet(x, y);
        }

        /// <summary>
        /// Higher quality comes first, then higher item id. Example: quality 3 id 20 against
        /// quality 3 id 10 returns -1, so id 20 comes first; quality 2 against quality 4 returns 1,
        /// which places the quality 4 item first.
        /// </summary>
        int ItemSortQuicet(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData.quality == y.aItemData.quality)
            {
                if (x.nItemDataID == y.nItemDataID)
                {
                    return 0;
                }
                else if (x.nItemDataID <= y.nItemDataID)
                {
                    return 1;
                }
                return -1;
            }
            if (x.aItemData.quality <= y.aItemData.quality)
            {
                return 1;
            }
            return -1;
        }
    }

    /// <summary>
    /// 战斗测试结束界面
    /// </summary>
    public class UiTransmigrationResultFinishLogic : BomberUiLogicBase
    {
        const string strPathUi = GameConfigPath.Source_Prefab_Path + "package_ui_SamsaraWindow/ui_DevilTown_EndWindow" + GameConfigPath.EXTERN_PREFAB;
        public const string strItemPanelPath = GameConfigPath.Source_Prefab_Path + "package_ui_commonItem/commonItem_SmallItemModel" + GameConfigPath.EXTERN_PREFAB;
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        TransmigrationResultModel m_aResultModel;
        public TransmigrationResultModel ResultModel { get { return m_aResultModel; } }

        public UiTransmigrationResultFinishLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            this.AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            this.AddNeedResources(strItemPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// The model must be set before Open so the window finds it when it builds. Close sets it
        /// back to null.
        /// </summary>
        public void ShowOpen(TransmigrationResultModel aModel)
        {
            m_aResultModel = aModel;
            Open();
        }


        public void OnClickUpPower(E_UIForType eType)
        {
            m_aMoudlePlay.OpenUiForType(eType);
        }

        /// <summary>
        /// Does nothing without a model or drops, as after a loss. Otherwise it wraps each drop for
        /// the multi-item window, titled with the current level's name.
        /// </summary>
        public void OnClickLookAwardDetails()
        {
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> arr = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
            {
                arr.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }

            MoudlePlay.GetMulit_ItemLogic.Open(
                CTools.GetTextByStrID(90100335, CTools.GetTextByStrID(ResultModel.TempLate.nName)),
                arr);
        }

        /// <summary>
        /// Sends the start request only for an id present in the level table. An id with no row
        /// does nothing.
        /// </summary>
        public void OnClickChallenge(int nTransmigrationID, bool bOnClick = true)
        {
            TransmigrationLevelData data;
            if (AData<TransmigrationLevelData>.Dict.TryGetValue(nTransmigrationID, out data) && null != data)
            {
                MoudlePlay.TransmigrationLogic.SendStartChallengeTransmigration(nTransmigrationID, bOnClick);
            }
        }

        /// <summary>
        /// Leaves transmigration combat first, then asks the server to quit the instance.
        /// </summary>
        public void OnClickLeader()
        {
            MoudlePlay.TransmigrationLogic.ExitTransmigrationCombat();
            MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }

        public override bool FullScene()
        {
            return true;
        }

        public override void Close()
        {
            m_aResultModel = null;
            base.Close();
        }
    }
}
