/*
 * Fills the offline reward window from the offline-game module's reward info and the offline game
 * config. Init wires the buttons and the list's cell callback and subscribes to the module's
 * refresh event, and Release undoes these. SetPage runs when the window finishes showing and again
 * on every refresh. It splits the rewards into configured top slots and a remainder list, then
 * tells the list control how many cells it needs. The list control then asks OnSetUpObj for each
 * cell by index, and OnSetUpObj reads the remainder list that SetPage built.
 */
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{

    /// <summary>
    /// Window shown when collecting offline rewards: fixed top slots for the configured main items
    /// and a scrolling list for every other reward.
    /// </summary>
    public class UiOffLineGameRewardDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("上方显示的物品Sprite列表")]
        private List<UISprite> m_ltSpriteItems = null;

        [SerializeField]
        [Header("上方显示的物品Label列表")]
        private List<UILabel> m_ltLabelItems = null;

        [SerializeField]
        [Header("挂机时间label")]
        private UILabel m_labelTime = null;

        [SerializeField]
        [Header("Listcontrol")]
        private RENLABEXListControl m_listControl = null;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_objClose = null;

        [SerializeField]
        [Header("赠送信息按钮")]
        private GameObject m_objDetail = null;

        [SerializeField]
        [Header("赠送信息按钮红点")]
        private GameObject m_objDetailRedPoint = null;

        [SerializeField]
        [Header("确定领取按钮")]
        private GameObject m_objConfirm = null;

        /// <summary>
        /// Set in Init by casting UiLogic. Release, the info property and the click handlers all
        /// reach the module through it.
        /// </summary>
        private UiOffLineGameRewardLogic m_iLogic = null;

        /// <summary>
        /// One entry per config offline_profit id, in config order, with zero count when that item
        /// was not earned.
        /// </summary>
        private List<ItemNeed> m_ltUperShowItems = new List<ItemNeed>();

        /// <summary>
        /// Rewards whose ids are not in offline_profit, so no item appears in both the top row and
        /// the list.
        /// </summary>
        private List<ItemNeed> m_ltCenterShowItems = new List<ItemNeed>();

        /// <summary>
        /// Read through the logic on every access, so each SetPage call sees whatever info the
        /// module holds at that moment.
        /// </summary>
        public COffLineRewardInfo OffLineRewardInfo
        {
            get { return m_iLogic.MoudlePlay.LogicOffLineGame.aOffLineRewardInfo; }
        }

        /// <summary>
        /// Must run before ShowFinished, because SetPage reaches the reward info through m_iLogic.
        /// The subscription made here is removed in Release.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiOffLineGameRewardLogic;

            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineRewardInfoRefresh += OnRewardInfoRefresh;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objConfirm, OnClickConfirm);
            ToolsForUI.AddClickEvent(m_objDetail, OnClickDetail);
            
            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = OnSetUpObj;
            }
        }

        /// <summary>
        /// Unsubscribing first stops a late refresh from rebuilding the lists after they are
        /// cleared. The list control is released with the same UiLogic that created its cells.
        /// </summary>
        public override void Release()
        {
            m_iLogic.MoudlePlay.LogicOffLineGame.EventOffLineRewardInfoRefresh -= OnRewardInfoRefresh;

            m_ltUperShowItems.Clear();
            m_ltCenterShowItems.Clear();

            if (m_listControl != null)
            {
                m_listControl.EventSetupObj = null;
                m_listControl.Release(UiLogic);
            }

            base.Release();
        }


        /// <summary>
        /// First build of the page. Later rebuilds come from OnRewardInfoRefresh.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            SetPage();
        }

        private void OnRewardInfoRefresh()
        {
            SetPage();
        }
                
        /// <summary>
        /// Returns without touching the UI when either the reward info or the config is missing, so
        /// the window keeps what it last showed.
        /// </summary>
        private void SetPage()
        {

            OffLineGameConfigData config = OffLineGameConfigData.Get();
            if (OffLineRewardInfo == null || config == null)
            {
                return;
            }

            CommonDesigner.SetObjectVisable(m_objDetailRedPoint, OffLineRewardInfo.bIsHaveBless);
            
            //设置挂机时长
            string strTime = CTools.GetTimeFormatForItemLimitedtimeForTips(OffLineRewardInfo.nUseTime * 1000);
            // The tips formatter takes milliseconds, while the times are stored in seconds, hence
            // the * 1000.
            string strTimeLeft = CTools.GetTimeFormatForItemLimitedtimeForTips(OffLineRewardInfo.nLeftTime * 1000);
            SetLabelText(m_labelTime, CTools.GetTextByStrID(90171351, strTime,strTimeLeft));

            // SetPage runs again on each refresh, so without clearing both lists would grow by one
            // full copy every time.
            m_ltUperShowItems.Clear();
            m_ltCenterShowItems.Clear();
            
            // With no reward list, both lists stay empty. The top slots then keep their previous
            // icons and numbers, and the scroll list is refreshed to zero cells.
            if (OffLineRewardInfo.ltRewards != null)
            {
                if (config.offline_profit != null)
                {
                    for (int i = 0; i < config.offline_profit.Length; i++)
                    {
                        int itemId = config.offline_profit[i];
                        // A fresh ItemNeed per configured id keeps the top slot shown even with no
                        // reward; only the number is copied from a match.
                        ItemNeed item = new ItemNeed(itemId, 0);
                        // Find takes the first reward with this id. For example, config [A, B] and
                        // rewards [A×5, C×2] give top slots A 5 and B 0, and a list holding only
                        // C×2.
                        ItemNeed result = OffLineRewardInfo.ltRewards.Find((p) =>
                        {
                            return p.nItemDataID == itemId;
                        });

                        if (result != null)
                        {
                            item.nNumber = result.nNumber;
                        }
                        m_ltUperShowItems.Add(item);
                    }

                }

                for (int i = 0; i < OffLineRewardInfo.ltRewards.Count; i++)
                {
                    ItemNeed item = OffLineRewardInfo.ltRewards[i];
                    // Each reward whose id is not configured gets its own cell, so two entries
                    // with the same id give two cells.
                    if (config.offline_profit != null && config.offline_profit.Contains(item.nItemDataID))
                    {
                        continue;
                    }

                    m_ltCenterShowItems.Add(OffLineRewardInfo.ltRewards[i]);
                }
            }

            // Extra configured items beyond the number of sprite or label slots are not shown.
            for (int i = 0; i < m_ltUperShowItems.Count; i++)
            {
                ItemNeed info = m_ltUperShowItems[i];
                // Neither sprites nor labels are updated unless both slot lists exist.
                if (m_ltSpriteItems != null && m_ltLabelItems != null)
                {
                    if (m_ltSpriteItems.Count > i)
                    {
                        UISprite sprite = m_ltSpriteItems[i];
                        // When the item data does not resolve, the sprite keeps whatever icon it
                        // had before.
                        if (info.aItemData!=null)
                        {
                            SetIcon(sprite, info.aItemData.icon);
                        }
                        
                    }

                    if (m_ltLabelItems.Count > i)
                    {
                        UILabel label = m_ltLabelItems[i];
                        if (label != null)
                        {
                            // Zero counts are still written, so an unearned configured item shows
                            // its number rather than a blank label.
                            label.text = ToolsForUI.GetOverCount(info.nNumber);
                        }
                    }
                }
            }

            if (m_listControl != null)
            {
                // The list control then requests each index from 0 to count − 1 through
                // OnSetUpObj.
                m_listControl.RefreshCellCount(m_ltCenterShowItems.Count);
            }
        }


        /// <summary>
        /// Reuses a queued cell when one is available, otherwise loads the small item prefab under
        /// the list. Returns null if loading fails. If the object lacks the panel component it is
        /// removed and null is returned. nIndex must be below the count passed to RefreshCellCount.
        /// </summary>
        private GameObject OnSetUpObj(int nIndex)
        {
            GameObject objCell = null;

            if (m_listControl.CellQueue.Count > 0)
            {
                objCell = m_listControl.CellQueue.Dequeue();
            }
            else
            {
                objCell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_listControl.transform);
            }
            if (objCell == null)
            {
                return null;
            }

            var panelItem = objCell.GetComponent<UiCommonSmallItemPanel>();
            if (panelItem == null)
            {
                UiLogic.RemovePanel(objCell);
                return null;
            }

            // Done on every setup, reused cells included, so each cell is re-initialised before
            // its data is set.
            panelItem.UiLogic = UiLogic;
            panelItem.Init();

            ItemNeed info = m_ltCenterShowItems[nIndex];
            panelItem.SetData(info.nItemDataID, info.nNumber);

            return objCell;
        }

        /// <summary>
        /// Claiming is handled entirely by the logic. This designer changes nothing itself here.
        /// </summary>
        private void OnClickConfirm(GameObject go)
        {
            m_iLogic.OnClickConfirm();
        }

        private void OnClickDetail(GameObject go)
        {
            // The red point is hidden locally as soon as details are opened, without waiting for a
            // server refresh.
            CommonDesigner.SetObjectVisable(m_objDetailRedPoint, false);

            m_iLogic.OnClickDetail();
        }
        
        /// <summary>
        /// Closing goes through UiLogic, not m_iLogic.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

    }
}
