/*
 * Turns a secret realm end message into display data and drives the end-of-run result window.
 * SamsaraResultModel copies either the win figures or the loss progress out of the message. Its
 * award list is sorted with type-99 items first, then by descending quality and descending id.
 * Level data for the current, next and jump levels is looked up lazily by id.
 * UiSamsaraResultFinishLogic receives a model through ShowOpen and drops it on Close. Its buttons
 * continue, exit, open upgrade paths or show award details.
 */
using LiteExtra;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class SamsaraResultModel
    {
        /// <summary>
        /// Stays null on a loss or a null message, because only a win calls InitAwardItem. Readers
        /// must check for null.
        /// </summary>
        private List<ItemNeed> ltAwardItems;
        private SamsaraLevelData aCanJumpData;
        private SamsaraLevelData aNextTempLate;
        public List<ItemNeed> ArrAwardItems
        {
            get 
            {
                return ltAwardItems;
            }
        }
        public int nNowUseTime { get; private set; }
        public bool bWin { get; private set; }
        public int nHistoryUseTime { get; private set; }
        /// <summary>
        /// Set only on a win, from the message's overstep field. It stays 0 otherwise.
        /// </summary>
        public float fPassPlayerNum { get; private set; }

        /// <summary>
        /// Set only on a win. It stays 0 on a loss, so CanJumpTempLate then looks up id 0.
        /// </summary>
        public int nCanJumpId { get; private set; }

        /// <summary>
        /// Cached after the first successful lookup. A missing id leaves the cache null, so the
        /// lookup runs again on every read.
        /// </summary>
        public SamsaraLevelData CanJumpTempLate
        {
            get 
            {
                if (aCanJumpData == null)
                {
                    AData<SamsaraLevelData>.Dict.TryGetValue(nCanJumpId,out aCanJumpData);
                }
                return aCanJumpData;
            
            }
        }

        public int nSamsaraId { get; private set; }

        /// <summary>
        /// Looks up the level whose id is one higher than nSamsaraId. For example, level 105 reads
        /// entry 106, and a missing entry gives null.
        /// </summary>
        public SamsaraLevelData NextTempLate
        {
            get
            {
                if (aNextTempLate == null)
                {
                    AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraId + 1, out aNextTempLate);
                }
                return aNextTempLate;

            }
        }
        private SamsaraLevelData aData;
        /// <summary>
        /// Cached after the first successful lookup, in the same way as the other template getters.
        /// </summary>
        public SamsaraLevelData TempLate
        {
            get
            {
                if (aData == null)
                {
                    AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraId, out aData);
                }
                return aData;

            }
        }
        /// <summary>
        /// The level id is stored even when msg is null. A null message leaves bWin false, both
        /// times 0 and the award list null. The window's Open uses this to build a fallback model.
        /// </summary>
        public SamsaraResultModel(SMirrorInstanceEndMsg967 msg, int _nSamsaraId)
        {
            nSamsaraId = _nSamsaraId;
            if (msg == null)
            {
                return;
            }
            if (msg.result)
            {
                // On a win, this branch copies the elapsed and best times, the overstep value and
                // the jump id, then builds the sorted award list.
                bWin = msg.result;
                nNowUseTime = msg.useTime;
                nHistoryUseTime = msg.bestTime;
                fPassPlayerNum = msg.overstep;
                nCanJumpId = msg.canJumpId;
                InitAwardItem(msg.dropItems);
            }
            else
            {
                bWin = false;
                // On a loss, the two time properties hold the current and best progress values
                // instead of times.
                nNowUseTime = msg.currProgress;
                nHistoryUseTime = msg.bestProgress;
            }
            
           
        }

        /// <summary>
        /// Reuses the existing list by clearing it, so repeated calls do not add items twice.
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

            for(int i = 0; i < arrItem.Count; i++)
            {
                ltAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));
            }
            // The sort order comes from ItemSort, so item data must be resolvable by then for the
            // order to apply.
            ltAwardItems.Sort(ItemSort);
                        
        }

        /// <summary>
        /// Returns 0 when either item lacks data, so such items are ranked equal to everything.
        /// Items of type 99 come before all other types.
        /// </summary>
        private int ItemSort(ItemNeed x, ItemNeed y)
        {
            if(x.aItemData == null || y.aItemData == null)
            {
                return 0;
            }

            if(x.aItemData.type == y.aItemData.type)
            {
                return ItemSortQuicet(x , y);
            }
            else if(x.aItemData.type == 99)
            {
                return -1;
            }
            else if(y.aItemData.type == 99)
            {
                return 1;
            }

            // Two different types, neither of them 99, are ordered only by ItemSortQuicet, so type
            // matters only for 99.
            return ItemSortQuicet(x , y);
        }

        /// <summary>
        /// Higher quality comes first. For example, with x at quality 5 and y at quality 3, the
        /// result is -1, so x is placed first. Items of equal quality are ordered by descending id:
        /// with x id 10 and y id 20, the result is 1, so x goes after y.
        /// </summary>
        private int ItemSortQuicet(ItemNeed x, ItemNeed y)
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
                else 
                {
                    return -1;
                }
            }
            else if (x.aItemData.quality <= y.aItemData.quality)
            {
                return 1;
            }
            else  
            {
                return -1;
            }
        }
        
    }

    /// <summary>
    /// 秘境完成后结算界面
    /// </summary>
    public class UiSamsaraResultFinishLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/ui_Samsara_EndWindow.prefab";

        /// <summary>
        /// 奖励Item模型
        /// </summary>
        public const string strItemPanelPath
          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
   
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        private SamsaraResultModel m_aResultModel;

        public SamsaraResultModel ResultModel
        {
            get
            {
                return m_aResultModel;
            }
        }

        public UiSamsaraResultFinishLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            // Without a model, an empty one with level id 0 is built and an error is logged, so
            // the view never sees a null ResultModel.
            if (m_aResultModel == null)
            {
                m_aResultModel = new SamsaraResultModel(null, 0);
                LiteCommon.BLog.E("没有获得秘境结算数据信息");
            }
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// The model must be set before Open, or Open replaces the missing model with the empty
        /// fallback.
        /// </summary>
        public void ShowOpen(SamsaraResultModel aModel)
        {
            m_aResultModel = aModel;
            Open();
        }

        /// <summary>
        /// 提升战力
        /// </summary>
        /// <param name="eType"></param>
        public void OnClickUpPower(E_UIForType eType)
        {
            MoudlePlay.OpenUiForType(eType);
        }

        /// <summary>
        /// 查看奖励详情
        /// </summary>
        public void OnClickLookAwardDetails()
        {
            // An empty or missing award list means nothing is shown, and on a loss the list is
            // null.
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> ltData = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
            {
                ltData.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }
            // The title is formatted with the current level's name from TempLate.
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90100335, new object[]{CTools.GetTextByStrID(ResultModel.TempLate.nName)}), ltData);

        }

        /// <summary>
        /// Unknown ids do nothing. Help levels open the summon window with the inverted flag, and
        /// other levels start the challenge and pass bOnClick through unchanged.
        /// </summary>
        public void OnClickChallenge(int nSamsaraID, bool bOnClick = true)
        {
            SamsaraLevelData aSamsaraLevelData = null;
            if(AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraID, out aSamsaraLevelData)
                && aSamsaraLevelData != null)
            {
                if(aSamsaraLevelData.BHelpLevel)
                {
                    MoudlePlay.SamsaraLogic.MyUiSamsaraSummonLogic.ShowOpen(nSamsaraID, !bOnClick);
                    
                }
                else
                {
                    MoudlePlay.SamsaraLogic.SendStartChallengeSamsara(nSamsaraID, bOnClick);
                }
            }
        }

        /// <summary>
        /// 设置秘境自动跳过
        /// </summary>
        /// <param name="bAutoSkipLevel"></param>
        public void SetSamsaraAutoSkipLevel(bool bAutoSkipLevel)
        {
            // Sets the same shared flag on SamsaraLogic as the main window's toggle.
            MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel = bAutoSkipLevel;
        }

        /// <summary>
        /// 退出副本,离开场景
        /// </summary>
        public void OnClickLeader()
        {
            // The secret realm combat state is left first, then the instance quit message is sent.
            MoudlePlay.SamsaraLogic.ExitSamsaraCombat();
            MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }
        #region imp BomberUiLogicBase

        /// <summary>
        /// Reports that the window covers the whole scene.
        /// </summary>
        public override bool FullScene()
        {
            return true;
        }

        public override void Close()
        {
            // Drops the model so a later Open without ShowOpen falls back to the empty model.
            m_aResultModel = null;
            base.Close();
        }

        /// <summary>
        /// Returning false means the back action cannot close this window.
        /// </summary>
        public override bool BackCanCloseUI()
        {
            return false;
        }

        #endregion
    }
}
