/*
 * Turns a trial-settlement server message into sorted reward lists plus star level, type and next
 * trial ID, and drives the result window that shows them. The UI logic needs the model through
 * SetTrialResultModel before Open; if none is set, Open logs an error and builds an empty model
 * whose reward lists stay null. The two detail-click handlers copy a reward list into item infos
 * for the multi-item popup, and ReqStartNewTrial sends a start request for a trial. Close drops
 * the model, so each opening needs a fresh one.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Read-only snapshot of one settlement message; a null message leaves both reward lists null
    /// and the star level, type and next trial ID at zero.
    /// </summary>
    public class NewTrialResultModel
    {
        /// <summary>
        /// 通关奖励物品
        /// </summary>
        private List<ItemNeed> ltNromalAwardItems;
        public List<ItemNeed> ArrNormalAwardItems { get { return ltNromalAwardItems; } }

        /// <summary>
        /// 星数奖励物品
        /// </summary>
        private List<ItemNeed> ltStarAwardItems;
        public List<ItemNeed> ArrStarAwardItems { get { return ltStarAwardItems; } }

        private int nStarLevel;
        public int NStarLevel { get { return nStarLevel; } }

        private int nType;
        public int NType { get { return nType; } }

        private int nNextTrialID;
        public int NextTrialID { get { return nNextTrialID; } }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="msg"></param>
        public NewTrialResultModel(message.SGetTranscriptRewardMsg2331 msg)
        {
            if (msg != null)
            {
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    if (msg.reward[i].type == 0)
                    {
                        //通关奖励
                        InitNormalAwardItem(msg.reward[i].item);
                    }
                    else if (msg.reward[i].type == 1)
                    {
                        InitStarAwardItem(msg.reward[i].item);
                    }
                }
                nStarLevel = msg.stars;
                nType = msg.type;
                nNextTrialID = msg.newTranscriptId;
            }
        }


        /// <summary>
        /// Creates the list on first use or empties it for reuse, wraps each dropped item's ID and
        /// count in an ItemNeed, then sorts the result with ItemSort.
        /// </summary>
        private void InitNormalAwardItem(List<message.AtInstanceDropItems> arrItem)
        {
            if (ltNromalAwardItems == null)
            {
                ltNromalAwardItems = new List<ItemNeed>();
            }
            else
            {
                ltNromalAwardItems.Clear();
            }
            for (int i = 0; i < arrItem.Count; i++)
            {
                ltNromalAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));
            }
            ltNromalAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Same steps as InitNormalAwardItem, applied to the star reward list.
        /// </summary>
        private void InitStarAwardItem(List<message.AtInstanceDropItems> arrItem)
        {
            if (ltStarAwardItems == null)
            {
                ltStarAwardItems = new List<ItemNeed>();
            }
            else
            {
                ltStarAwardItems.Clear();
            }
            for (int i = 0; i < arrItem.Count; i++)
            {
                ltStarAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));
            }
            ltStarAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Puts items whose data type is 99 ahead of items of any other type and otherwise defers
        /// to ItemSortQuicet; if either item has no data, the pair counts as equal.
        /// </summary>
        private int ItemSort(ItemNeed x,ItemNeed y)
        {
            if (x.aItemData==null || y.aItemData==null)
            {
                return 0;
            }
            if (x.aItemData.type != y.aItemData.type)
            {
                if (x.aItemData.type == 99)
                {
                    return -1;
                }
                else if (y.aItemData.type == 99)
                {
                    return 1;
                }
                else
                {
                    return ItemSortQuicet(x, y);
                }
            }
            else
            {
                return ItemSortQuicet(x, y);
            }
            
        }

        /// <summary>
        /// Higher quality comes first, then higher item ID; for example quality 5 precedes quality
        /// 3, and at equal quality ID 2002 precedes ID 1001. Returns 0 only when both quality and
        /// ID match.
        /// </summary>
        private int ItemSortQuicet(ItemNeed x,ItemNeed y)
        {
            if (x.aItemData.quality > y.aItemData.quality)
            {
                return -1;
            }
            else if (x.aItemData.quality < y.aItemData.quality)
            {
                return 1;
            }
            else
            {
                if (x.nItemDataID > y.nItemDataID)
                {
                    return -1;
                }
                else if (x.nItemDataID < y.nItemDataID)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

    }

    public class UiNewTrialResultLogic : BomberUiLogicBase
    {
        private const string strPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/ui_BrokenArrayOverNewWindow.prefab";
        public const string strItemPanelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        #region 界面基础逻辑

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            // The empty fallback lets the window still open, and its null reward lists make both
            // detail handlers return early.
            if (m_aNewResultModel == null)
            {
                m_aNewResultModel = new NewTrialResultModel(null);
                BLog.E("没有获得试炼结算数据信息");
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(strItemPanelPath,TUiResourceType.EPanel,false);
            base.Open();
        }

        public override bool FullScene()
        {
            return true;
        }

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        private NewTrialResultModel m_aNewResultModel;

        public NewTrialResultModel ResultModel{get{return m_aNewResultModel;}}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iMoudlePlay"></param>
        public UiNewTrialResultLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        #endregion



        /// <summary>
        /// Has to be called before Open, since Open replaces a missing model and Close clears it
        /// again.
        /// </summary>
        public void SetTrialResultModel(NewTrialResultModel aModel)
        {
            m_aNewResultModel = aModel;
        }

        /// <summary>
        /// Forwards the chosen UI type to the play module, which opens that window.
        /// </summary>
        public void OnClickUpPower(E_UIForType eType)
        {
            MoudlePlay.OpenUiForType(eType);
        }

        /// <summary>
        /// Does nothing when there is no model or no clear rewards; otherwise wraps each reward and
        /// opens the multi-item popup with a title built from two text IDs.
        /// </summary>
        public void OnClickLookNormalAwardDetails()
        {
            if(ResultModel ==null || ResultModel.ArrNormalAwardItems ==null ||ResultModel.ArrNormalAwardItems.Count==0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> ltReward = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for(int i=0;i<ResultModel.ArrNormalAwardItems.Count;i++)
            {
                ltReward.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrNormalAwardItems[i]));
            }
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90096438, CTools.GetTextByStrID(90100426)), ltReward);
        }

        /// <summary>
        /// Same steps as the clear-reward handler, over the star reward list and with the same
        /// popup title.
        /// </summary>
        public void OnClickLookStartLevelAwardDetails()
        {
            if (ResultModel == null || ResultModel.ArrStarAwardItems == null || ResultModel.ArrStarAwardItems.Count == 0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> ltReward = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrStarAwardItems.Count; i++)
            {
                ltReward.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrStarAwardItems[i]));
            }
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90096438, CTools.GetTextByStrID(90100426)), ltReward);
        }

        /// <summary>
        /// 请求开始新试炼
        /// </summary>
        /// <param name="type"></param>
        /// <param name="trialID"></param>
        /// <param name="startType"></param>
        public void ReqStartNewTrial(int type,int trialID,int startType)
        {
            message.CSatrtNormalTranscriptMsg2330 msg = new message.CSatrtNormalTranscriptMsg2330();
            msg.type = type;
            msg.startType = startType;
            msg.transcriptid = trialID;
            ATPackage.Instance.SendToServer(msg, RENLABEX.Game.CGameMaster.Instance.NetGame);
        }

        public override void Close()
        {
            // Because the model is cleared here, a later Open without a new SetTrialResultModel
            // shows the empty fallback.
            m_aNewResultModel = null;
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// 显示等级文本
        /// </summary>
        /// <param name="aModel"></param>
        /// <returns></returns>
        public int GetPassGrade(NewTrialResultModel aModel)
        {
            if(aModel!=null)
            {
                switch(aModel.NStarLevel)
                {
                    case 0:
                        return 91100963;//失败
                    case 1:
                        return 91101927;//通关
                    case 2:
                        return 91101928;//优秀
                    case 3:
                        return 91101929;//卓越
                }
            }
            return 0;
            
        }
    }
}
