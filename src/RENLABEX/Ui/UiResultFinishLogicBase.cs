/*
 * Provides shared pieces for end-of-instance result windows. ResultModelBase keeps the used time,
 * the win flag and an award list built from drop items and sorted so type 99 items come first,
 * then higher quality, then higher id. UiResultFinishLogicBase<T> stores the model given to
 * ShowOpen, opens as a full scene, and offers award detail, quit and "challenge more" actions. The
 * victory effect, instance name, instance UI close and restart are left to subclasses through
 * virtual hooks.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using Game = RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public abstract class ResultModelBase
    {
        protected List<ItemNeed> ltAwardItems;
        public List<ItemNeed> ArrAwardItems { get { return ltAwardItems; } }

        public int nNowUseTime { get; protected set; }
        public bool bWin { get; protected set; }

        protected void InitAwardItem(List<AtInstanceDropItems> arrItem)
        {
            // The list is reused across calls; arrItem is read without a null check.
            if (ltAwardItems == null)
                ltAwardItems =new List<RENLABEX.Data.ItemNeed>();
            else
                ltAwardItems.Clear();

            for (int i = 0; i < arrItem.Count; i++)
                ltAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));

            // List.Sort with a comparison is not stable, so entries that compare equal may change
            // order.
            ltAwardItems.Sort(ItemSort);
        }

        protected int ItemSort(ItemNeed x, ItemNeed y)
        {
            // An item without item data compares equal to everything, so its position is not
            // defined.
            if (x.aItemData == null || y.aItemData == null)
                return 0;
            if (x.aItemData.type == y.aItemData.type)
                return ItemSortQuicet(x, y);
            // A type 99 item sorts before any item of another type.
            if (x.aItemData.type == 99)
                return -1;
            if (y.aItemData.type == 99)
                return 1;
            return ItemSortQuicet(x, y);
        }

        protected int ItemSortQuicet(ItemNeed x, ItemNeed y)
        {
            // Sorts by quality descending, then id descending; for example, qualities 5 and 3 put
            // 5 first, and equal quality with ids 200 and 100 puts 200 first.
            if (x.aItemData.quality == y.aItemData.quality)
            {
                if (x.nItemDataID == y.nItemDataID)
                    return 0;
                else if (x.nItemDataID <= y.nItemDataID)
                    return 1;
                else
                    return -1;
            }
            else if (x.aItemData.quality <= y.aItemData.quality)
                return 1;
            else
                return -1;
        }
    }

    public abstract class UiResultFinishLogicBase<T> : BomberUiLogicBase where T : ResultModelBase
    {
        Game.CMoudlePlay m_aMoudlePlay;
        T  m_aResultModel;

        public Game.CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public T ResultModel { get { return m_aResultModel; } }

        public UiResultFinishLogicBase(Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public void ShowOpen(T aModel)
        {
            // Stored before Open so the window can read it while opening; Close sets it to null.
            m_aResultModel = aModel;
            Open();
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

        /// <summary>
        /// 挑战更多
        /// </summary>
        public void OnClickUpPower(E_UIForType eType)
        {
            // Opens the target UI with zero and empty extra arguments.
            MoudlePlay.OpenUiForType(eType, 0,0,"");
        }

        /// <summary>
        /// 查看物品奖励(包括无尽等等)
        /// </summary>
        public void OnClickLookAwardDetails()
        {
            // Nothing opens when there is no model or no awards.
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
                return;

            List<UiGetMulit_ItemLogic.TheItemInfo> arrThis = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
                arrThis.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            // The title comes from a text id formatted with GetInstanceName, which is empty unless
            // a subclass overrides it.
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90100335, GetInstanceName()), arrThis);
        }
        /// <summary>
        /// 直接退出副本回主城界面
        /// </summary>
        public void QuitInstance()
        {
            // The instance UI is closed before the quit message is sent.
            CloseInstanceUI();
            MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }

        protected virtual string GetInstanceName()
        {
            return "";
        }


        public virtual int GetVictoryEffectId()
        {
            return 0;
        }

        #region  私有类
        protected virtual int GetVictoryEffectIdByGrade(int passGrade)
        {
            int effectId = 0;
            // Grades 1 to 4 map to four fixed effect ids; any other grade, including 0, returns 0.
            switch (passGrade)
            {
                case 1:
                    effectId = 91100959;
                    break;
                case 2:
                    effectId = 91100960;
                    break;
                case 3:
                    effectId = 91100961;
                    break;
                case 4:
                    effectId = 91100962;
                    break;
            }
            return effectId;
        }

        /// <summary>
        /// 退出副本副本ui,
        /// </summary>
        protected virtual void CloseInstanceUI()
        {

        }
        /// <summary>
        /// 再试一次
        /// </summary>
        /// <param name="instnaceId"></param>
        public virtual void OnClickRestart(int instnaceId)
        {

        }

        #endregion
    }
}
