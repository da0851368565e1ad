/*
 * Builds the outcome of an exploration instance from the server's end message and runs the result
 * window that shows it. ExplorationResultModel copies the win flag, time used and exploration id
 * from the message. It turns the drop list into sorted ItemNeed entries and lazily looks up the
 * current and following exploration records in the table cache. UiExplorationResultFinishLogic
 * gets a model through ShowOpen, which stores it and then opens the window. Its button handlers
 * read that model to list rewards, start another exploration or leave, and Close drops the model.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;

namespace RENLABEX.Ui
{

    /// <summary>
    /// 探寻结算数据
    /// </summary>
    public class ExplorationResultModel
    {
        /// <summary>
        /// Built once in the constructor from the message's drop list, sorted by ItemSort.
        /// ArrAwardItems hands out this same list instance.
        /// </summary>
        private List<ItemNeed> ltAwardItems; 
     
        public List<ItemNeed> ArrAwardItems
        {
            get
            {
                return ltAwardItems;
            }
        }

        public int nNowUseTime
        {
            get;
            private set;
        }
        
        public bool bWin
        {
            get;
            private set;
        }

        public int nExplorationId
        {
            get;
            private set;
        }

        private Data.TreasureHuntWorldData aData;
        /// <summary>
        /// 当前的数据
        /// </summary>
        public Data.TreasureHuntWorldData TempLate
        {
            get
            {
                // When the id is missing from the table, TryGetValue leaves aData null. The lookup
                // then repeats on every access and TempLate keeps returning null.
                if (aData == null)
                {
                    LiteExtra.AData<Data.TreasureHuntWorldData>.Dict.TryGetValue(nExplorationId,out aData);
                }
                return aData;
            }
        }

        private Data.TreasureHuntWorldData aNextData;
        /// <summary>
        /// 如果有找到下一次探寻数据，等级够就返回，等级不够，就返回null
        /// </summary>
        public Data.TreasureHuntWorldData NextDate
        {
            get
            {
                if (aNextData == null)
                {
                    // The next exploration is taken to be the record at id + 1, so id 3005 looks
                    // up 3006.
                    LiteExtra.AData<Data.TreasureHuntWorldData>.Dict.TryGetValue(nExplorationId + 1,out aNextData);
                    if (aNextData != null)
                    {
                        // The level gate only applies when the selected wheel info is available.
                        // Without it, the next record is kept whatever its need_level.
                        if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateExtend != null &&
                            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateExtend.SelectWheelInfo != null
                            && aNextData.need_level > RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateExtend.SelectWheelInfo.nCurLevel)
                        {
                            // Clearing the cache here means the lookup and the level check run
                            // again on the next access. Once the wheel level reaches need_level,
                            // the record is returned.
                            aNextData = null;
                        }
                    }
                }
                return aNextData;
            }
        }

        public ExplorationResultModel(message.SBossInstanceEndMsg10044 msg)
        {
            bWin = msg.result;
            nNowUseTime = msg.useTime;
            // The message's mirrorId becomes the exploration id used for both table lookups.
            nExplorationId = msg.mirrorId;

            InitAwardItem(msg.dropItems);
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
            // Resulting order: type 99 items first, then higher quality first, then higher item id
            // first.
            ltAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Returns 0 when either entry has no item data, so such entries count as equal to
        /// everything. When the types differ and neither is 99, type plays no part and quality
        /// decides. Example: x type 99 and y type 1 gives -1, so x sorts first.
        /// </summary>
        private int ItemSort(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData == null || y.aItemData == null)
            {
                return 0;
            }
            if (x.aItemData.type == y.aItemData.type)
            {
                return ItemSortQuicet(x,y);
            }
            else
            {
                if (x.aItemData.type == 99)
                    return -1;
                if (y.aItemData.type == 99)
                    return 1;
                return ItemSortQuicet(x,y);
            }
        }

        private int ItemSortQuicet(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData.quality == y.aItemData.quality)
            {
                if (x.nItemDataID == y.nItemDataID)
                    return 0;
                // Descending order. With quality 5 against 3, 5 <= 3 is false, so the result is -1
                // and the quality 5 item comes first. Equal qualities fall through to the same
                // rule on item id.
                return x.nItemDataID <= y.nItemDataID ? 1 : -1;
            }
            return x.aItemData.quality <= y.aItemData.quality ? 1 : -1;
        }

    }

    /// <summary>
    /// 副本探索结算
    /// </summary>
    public class UiExplorationResultFinishLogic:BomberUiLogicBase
    {
        /// <summary>
        /// Ui主路径
        /// </summary>
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CustomizeWheelWindow/ui_CustomizeWhee_EndWindow.prefab";

        /// <summary>
        /// 获取的物品面板
        /// </summary>
        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private RENLABEX.Game.CMoudlePlay m_aMoudlePlay;

        private ExplorationResultModel m_aResultModel;

        #region 属性

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }


        public ExplorationResultModel ResultModel
        {
            get
            {
                return m_aResultModel;
            }
        }

        #endregion

        #region 核心

        public UiExplorationResultFinishLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay) : base()
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // The window prefab is queued as the UI and the reward item prefab as a panel, before
            // base.Open loads them.
            AddNeedResources(strPathUi,TUiResourceType.EUi,false);

            AddNeedResources(strItemPanelPath,TUiResourceType.EPanel,false);
            base.Open();
        }

        public void ShowOpen(ExplorationResultModel aModel)
        {
            // The model is stored before Open so the window has results to read as it shows.
            m_aResultModel = aModel;
            Open();
        }

        #endregion
        #region 逻辑

        /// <summary>
        /// 点击提升属性
        /// </summary>
        public void OnClickUpPower(E_UIForType eType)
        {
            MoudlePlay.OpenUiForType(eType);
        }

        /// <summary>
        /// 点击查看前一节奖励
        /// </summary>
        public void OnClickLookAwardDetails()
        {
            // Returns without opening anything when there is no model or it holds no rewards.
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> arrItem  = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
            {
                arrItem.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }
            // The popup title is text 90100335 formatted with the current exploration's Name.
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90100335,ResultModel.TempLate.Name),arrItem);
        }

        /// <summary>
        /// 点击进入下一节
        /// </summary>
        public void OnClickChallenge(int nExplorationID ,bool bOnClick = true)
        {
            Data.TreasureHuntWorldData aData = null;
            // The start message is sent only when the id exists in the exploration table; unknown
            // ids do nothing.
            if (LiteExtra.AData<Data.TreasureHuntWorldData>.Dict.TryGetValue(nExplorationID, out aData) && aData !=null)
            {
                MoudlePlay.ExplorationLogic.SendCStartExplorationInstanceMsg10040(nExplorationID);
            }
        }

        //点击返回
        public void OnClickLeader()
        {

            // Leaves exploration combat first, then sends the quit-instance message.
            MoudlePlay.ExplorationLogic.ExitExplorationCombat();
            MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }

        public override bool FullScene()
        {
            return true;
        }

        public override void Close()
        {
            // Dropping the model means a later plain Open shows no old results, and
            // OnClickLookAwardDetails returns early.
            m_aResultModel = null;
            base.Close();
        }

		#endregion
	}
}
