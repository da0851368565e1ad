/*
 * Builds and shows the result screen of a personal dungeon run. PersonalDungeonSettleModel turns
 * the end-of-run server message into a success flag, a percentage and a sorted award list. The
 * screen logic must receive a model through SetDataAndOpen, because Open refuses to load without
 * one and Close discards it. From the screen the player can list all awards in a multi-item
 * window, or send a transfer message and close.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using UnityEngine;

#region using
#endregion

/// <summary>
/// UiPersonalDungeonSettleLogic Logic
/// </summary>
namespace RENLABEX.Ui
{
    public class PersonalDungeonSettleModel
    {
        /// <summary>
        /// Built in the constructor; ArrAwardItems returns this same list.
        /// </summary>
        private List<ItemNeed> ltAwardItems;
        public int Progress { get; private set; }
        public bool BSuccess { get; private set; }
        public PersonalDungeonGradeData nextGradeData = null;
        public List<ItemNeed> ArrAwardItems { get { return ltAwardItems; } }

        public PersonalDungeonSettleModel(message.SPersonalDungeonEndInfoMsg20029 msg, int score, PersonalDungeonGradeData gradeData = null)
        {
            BSuccess = msg.isSuccess;
            // Divides in float so fractions are kept, then truncates. Example: progressNum 45 and
            // score 60 give 45/60*100 = 75; progressNum 1 and score 3 give 33.33, stored as 33.
            Progress = (int)(1.0f * msg.progressNum / score * 100);
            nextGradeData = gradeData;
            InitAwardItem(msg.rewardList);
        }

        /// <summary>
        /// Turns each reward entry into an item id and count, keeping repeated ids as separate
        /// entries, then sorts the list.
        /// </summary>
        void InitAwardItem(List<message.openBoxItem> arrItem)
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
            ltAwardItems.Sort(ItemSort);
        }
        /// <summary>
        /// Comparison for List.Sort. Items of type 99 come before other types. When the types
        /// match, or neither is 99, the order falls to ItemSortQuicet. If either item has no data,
        /// the pair counts as equal.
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
            else
            {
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
        }
        /// <summary>
        /// Orders by quality, higher first, then by item id, higher first. Example: qualities 5 and
        /// 3 return -1, so the quality 5 item goes first. With equal quality, ids 200 and 100
        /// return -1, so 200 goes first.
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
                else if (x.nItemDataID > y.nItemDataID)
                {
                    return -1;
                }
            }

            if (x.aItemData.quality <= y.aItemData.quality)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }

    public class UiPersonalDungeonSettleLogic : BomberUiLogicBase
    {

        #region const define
        /// <summary>
        /// 主界面资源路径 Const
        /// </summary>
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/ui_SecretCave_EndWindow.prefab";

        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        #endregion

        //逻辑相关
        #region Logic define

        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Logic包装
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }
        #endregion
        private PersonalDungeonSettleModel m_aResultModel = null;
        public PersonalDungeonSettleModel ResultModel
        {
            get { return m_aResultModel; }
        }

        #region constructed function
        public UiPersonalDungeonSettleLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }
        #endregion

        #region override function
        public override bool FullScene()
        {
            return true;
        }

        public override void Open()
        {
            // Without a model there is nothing to show, so no resources are queued and the base
            // open is skipped.
            if (m_aResultModel == null)
            {
                BLog.E("没有获取到个人副本结算数据");
                return;
            }
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }
        /// <summary>
        /// The model must be stored before Open, because Open checks for it.
        /// </summary>
        public void SetDataAndOpen(PersonalDungeonSettleModel aModel)
        {
            m_aResultModel = aModel;
            Open();
        }

        //查看所有奖励详情
        public void OnClickLookAwardDetails()
        {
            // Returns early when there is no model or there are no awards to list.
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }
            var nTempList = new System.Collections.Generic.List<UiGetMulit_ItemLogic.TheItemInfo>();

            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
            {
                nTempList.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }

            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90096438), nTempList);
        }

        public override void Close()
        {
            // With the model discarded, a later plain Open logs an error until SetDataAndOpen
            // supplies a new one.
            m_aResultModel = null;
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// 屏蔽返回键
        /// </summary>
        /// <returns></returns>
        public override bool BackCanCloseUI()
        {
            return false;
        }
        public void ClickBackCity()
        {
            message.CTransmitToWorldMsg447 msg = new message.CTransmitToWorldMsg447();
            // The message goes out and the window closes right away, without waiting for a reply.
            msg.worldId = -1;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
            Close();
        }
        #endregion
    }
}
